/*
 * Draws a toggle button whose only content is a small filled triangle in the system text colour,
 * centred vertically with padding on both sides.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;

namespace FtpTransferCore.UiControls.PathControl
{
    public class RecentListDropDownButton : ToggleButton
    {
        #region [-- Methods --]

        public RecentListDropDownButton()
        {
            Content = new Path
            {
                Data = Geometry.Parse("M 0 0 L 8 0 L 4 4 Z"),
                Fill = SystemColors.ControlTextBrush,
                Margin = new Thickness(4, 0, 4, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
        }

        #endregion [-- Methods --]
    }
}
