/*
 * Event data carrying one path string, set once by the constructor and read-only to handlers
 * afterwards.
 */
using System;

namespace FtpTransferCore.UiControls.PathControl
{
    public class OpenDirectoryRequestedEventArgs : EventArgs
    {
        #region [-- Properties --]

        public string SelectedPath { get; private set; }

        #endregion [-- Properties --]

        #region [-- Methods --]

        public OpenDirectoryRequestedEventArgs(string selectedPath)
        {
            // Stored exactly as passed, with no null, empty or format check.
            SelectedPath = selectedPath;
        }

        #endregion [-- Methods --]
    }
}
