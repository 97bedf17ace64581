/*
 * Wraps MessageBox so every dialog shows the application title as its caption, with a button set
 * and icon chosen by the kind of message.
 */
using System.Windows.Forms;

internal sealed class MessageDialogs {
    public MessageDialogs() { }

    public static void ShowError(string message) {
        MessageBox.Show(message, AppConstants.ApplicationInfo.GetTitle(),
            MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    /// <summary>
    /// Returns the button pressed, OK or Cancel, so the caller can branch on DialogResult.OK.
    /// </summary>
    public static DialogResult ShowConfirm(string message) {
        return MessageBox.Show(message, AppConstants.ApplicationInfo.GetTitle(),
            MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
    }

    public static void ShowWarning(string message) {
        MessageBox.Show(message, AppConstants.ApplicationInfo.GetTitle(),
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Asterisk is the MessageBoxIcon value that shows the information icon.
    /// </summary>
    public static void ShowInformation(string message) {
        MessageBox.Show(message, AppConstants.ApplicationInfo.GetTitle(),
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// ShowAlert shows the same buttons and Warning icon as ShowWarning.
    /// </summary>
    public static void ShowAlert(string message) {
        MessageBox.Show(message, AppConstants.ApplicationInfo.GetTitle(),
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }
}
