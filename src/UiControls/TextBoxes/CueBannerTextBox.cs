/*
 * A TextBox subclass that adds no members, so it behaves as a plain TextBox.
 */
using System.Windows.Controls;

namespace FtpTransferCore.UiControls.TextBoxes
{
    public class CueBannerTextBox : TextBox
    {
    }
}
