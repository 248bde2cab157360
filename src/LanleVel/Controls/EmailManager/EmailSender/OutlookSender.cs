/*
 * Opens a new Outlook message through the shell, filling recipients, subject and body from a
 * mailto-style /m string and attaching the file with /a.
 */
using System;
using LanleVel.Controls.EmailManager.IEmailSenderInterface;
using LanleVel.Controls.EmailManager.Models;
using WinShell;

namespace LanleVel.Controls.EmailManager.EmailSender
{
    public class OutlookSender : IEmailSender
    {
        #region IEmailSender 成员

        public EmailResult SendEmail(string application, string files, string to = "", string cc = "", string bcc = "", string subject = "", string body = "")
        {
            if (String.IsNullOrEmpty(application))
                return EmailResult.NoneArgument;
            String currentPath = AppDomain.CurrentDomain.BaseDirectory;
            String arguments = "/c ipm.note /m " + "\"" + StripQuotes(to) + "?cc=" + StripQuotes(cc) + " &bcc=" + StripQuotes(bcc) + " &subject="
                + StripQuotes(subject) + " &body=" + StripQuotes(body) + "\" " + "/a " + "\"" + files + "\" ";
            API.ShellExecute(IntPtr.Zero, "open", application, arguments, currentPath, ShowCommands.SW_SHOWNORMAL);
            return EmailResult.Success;
        }

        public String ExtractApplicationPath(String input)
        {
            return input;
        }

        #endregion

        /// <summary>
        /// Removes double quotes so a value cannot end the quoted /m argument early. Null stays
        /// null and concatenates as empty.
        /// </summary>
        private static String StripQuotes(String value)
        {
            return value == null ? null : value.Replace("\"", "");
        }
    }
}
