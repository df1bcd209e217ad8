/*
 * Shows a PathControl alone in a WPF window that fits its content height and starts at the
 * process's current directory. Each open request for a directory that exists adds that path to the
 * control's recent list and puts it in the window title.
 */
using System;
using System.IO;
using System.Windows;
using FtpTransferCore.UiControls.PathControl;

namespace PathControlExample
{
    public static class Program
    {
        /// <summary>
        /// WPF needs its UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var pathControl = new PathControl
            {
                IsAutoSuggestEnabled = true,
                CurrentPath = Environment.CurrentDirectory
            };
            var window = new Window
            {
                Title = "PathControl example",
                Width = 600,
                SizeToContent = SizeToContent.Height,
                Content = pathControl
            };

            pathControl.OpenDirectoryRequested += (sender, e) =>
            {
                // Paths that do not name an existing directory are ignored, so they never reach
                // the recent list.
                if (!Directory.Exists(e.SelectedPath))
                    return;

                pathControl.AddToRecentPaths(e.SelectedPath);
                window.Title = e.SelectedPath;
            };

            new Application().Run(window);
        }
    }
}
