using System;
using System.Windows.Forms;
using iFile.iFileCore.Classes;

namespace iFile.iFileCustom.Utility
{
    /// <summary>
    /// Shows the tool's messages in a message box with the program's caption. The text is
    /// translated to the tool language first; a message key in front of a ';' (as in
    /// "BP02_01_EM33;text") is not shown.
    /// </summary>
    public static class MsgBox
    {
        private const string Caption = "MBRS Preparation Tool";

        /// <summary>
        /// Question asks Yes/No, None asks Yes/No/Cancel (save prompts), every other icon shows OK.
        /// </summary>
        public static DialogResult Show(string message, MessageBoxIcon icon)
        {
            return Show(message, icon, GetButtons(icon));
        }

        public static DialogResult Show(string message, MessageBoxIcon icon, MessageBoxButtons buttons)
        {
            return MessageBox.Show(GetText(message), Caption, buttons, icon);
        }

        /// <summary>
        /// The value (a name, a column, a list of sheets) is put in front of the message.
        /// </summary>
        public static DialogResult Show(string message, MessageBoxIcon icon, string value)
        {
            return MessageBox.Show(value + " " + GetText(message), Caption, GetButtons(icon), icon);
        }

        /// <summary>
        /// Writes the exception to the log and shows the message as an error.
        /// </summary>
        public static DialogResult Show(string message, Exception ex)
        {
            ApplicationLog.WriteLog(ex);
            return MessageBox.Show(GetText(message), Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private static MessageBoxButtons GetButtons(MessageBoxIcon icon)
        {
            if (icon == MessageBoxIcon.Question)
                return MessageBoxButtons.YesNo;
            if (icon == MessageBoxIcon.None)
                return MessageBoxButtons.YesNoCancel;
            return MessageBoxButtons.OK;
        }

        private static string GetText(string message)
        {
            if (string.IsNullOrEmpty(message))
                return string.Empty;
            return LngLbl.Get(message.Substring(message.IndexOf(';') + 1), CommonData._ToolLanguage);
        }
    }
}
