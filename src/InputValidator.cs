/*
 * Validates user-entered text for hours, minutes and length limits, either as plain boolean checks
 * or as WinForms checks that show an error dialog and focus the control at the first failed rule.
 * The Validate methods trim the text first and then check emptiness, ASCII digits only, and the
 * numeric range or length in that order, so each call shows at most one message.
 */
using System;
using System.Windows.Forms;

   internal sealed class InputValidator
    {



        /// <summary>
        /// Accepts only the characters '0' to '9' (codes 48 to 57) and stops at the first other
        /// character; an empty string returns true, which is why callers test for emptiness first.
        /// </summary>
        public static bool IsDigitsOnly(String txt)
        {
            bool valid = true;
            for (int i = 0; valid && i < txt.Length; i++)
            {
                int ch = (int)txt[i];
                valid = (ch >= 48 && ch <= 57);
            }
            return valid;
        }
        /// <summary>
        /// Int32.TryParse accepts a sign and surrounding spaces, so the digit check runs before it
        /// in the callers; text too long for an int fails the parse and returns false.
        /// </summary>
        public static bool IsIntegerInRange(String txt, int min, int max)
        {
            int value;
            if (!Int32.TryParse(txt, out value))
                return false;

            return value >= min && value <= max;
        }


        public static bool ValidateHourTextBox(TextBox t)
        {
            String strText = t.Text.Trim();
            if (strText.Length == 0) {
                MessageDialogs.ShowError(StringResources.bin(205957977));
                t.Focus();
                return false;
            }
            if (!IsDigitsOnly(strText)) {
                MessageDialogs.ShowError(StringResources.bin(205958002));
                t.Focus();
                return false;
            }
            if (!IsIntegerInRange(strText, 0, 23)) {
                MessageDialogs.ShowError(StringResources.bin(205958041));
                t.Focus();
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Applies the same rules as ValidateHourTextBox but without trimming or messages, so "007"
        /// is valid (7) while " 7" fails the digit check.
        /// </summary>
        public static bool IsValidHour(String strText)
        {
            if (strText.Length == 0)
                return false;
            
            if (!IsDigitsOnly(strText))
                return false;
            
            if (!IsIntegerInRange(strText, 0, 23))
                return false;
                
            return true;
        }

        public static bool ValidateMinuteTextBox(TextBox t)
        {
            String strText = t.Text.Trim();
            if (strText.Length == 0)
            {
                MessageDialogs.ShowError(StringResources.bin(205957977));
                t.Focus();
                return false;
            }
            if (!IsDigitsOnly(strText))
            {
                MessageDialogs.ShowError(StringResources.bin(205958002));
                t.Focus();
                return false;
            }
            if (!IsIntegerInRange(strText, 0, 59))
            {
                MessageDialogs.ShowError(StringResources.bin(205958093));
                t.Focus();
                return false;
            }
            return true;
        }

        public static bool IsValidMinute(String strText)
        {
            if (strText.Length == 0)
                return false;

            if (!IsDigitsOnly(strText))
                return false;

            if (!IsIntegerInRange(strText, 0, 59))
                return false;

            return true;
        }

        /// <summary>
        /// Length is measured after trimming. Blank text is rejected with the empty-field message
        /// even when min is 0, and a length outside min..max inclusive gets a message that includes
        /// both limits.
        /// </summary>
        public static bool ValidateTextBoxLength(TextBox t
            , int min
            , int max)
        {
            String strText = t.Text.Trim();
            if (strText.Length == 0)
            {
                MessageDialogs.ShowError(StringResources.bin(205957977));
                t.Focus();
                return false;
            }

            if (strText.Length < min || strText.Length > max)
            {
                MessageDialogs.ShowError(StringResources.bin(205957633) + min + StringResources.bin(205957679) + max + StringResources.bin(205957691));
                t.Focus();
                return false;
            }

            return true;
        }
        
    /// <summary>
    /// Applies the same rules as ValidateTextBoxLength to the text the combo box currently shows.
    /// </summary>
    public static bool ValidateComboBoxLength(ComboBox cmb
        , int min
        , int max)
    {
        String strText = cmb.Text.Trim();
        if (strText.Length == 0)
        {
            MessageDialogs.ShowError(StringResources.bin(205957977));
            cmb.Focus();
            return false;
        }

        if (strText.Length < min || strText.Length > max)
        {
            MessageDialogs.ShowError(StringResources.bin(205957633) + min + StringResources.bin(205957679) + max + StringResources.bin(205957691));
            cmb.Focus();
            return false;
        }

        return true;
    }
    }
