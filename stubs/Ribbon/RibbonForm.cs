// Stand-in for the ribbon control library (plain WinForms, called members only).
// The ribbon window is an ordinary Form; the ribbon itself is a Ribbon control docked at the top.
namespace System.Windows.Forms
{
    public class RibbonForm : Form
    {
    }
}
