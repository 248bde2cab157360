/*
 * Starts Foxmail through the shell with the chosen file after /a, taking the executable from the
 * registry's open-command string.
 */
using System;
using LanleVel.Controls.EmailManager.IEmailSenderInterface;
using LanleVel.Controls.EmailManager.Models;
using WinShell;

namespace LanleVel.Controls.EmailManager.EmailSender
{
    public class FoxmailSender : IEmailSender
    {
        #region IEmailSender成员

        public EmailResult SendEmail(string application, string files, string to = "", string cc = "", string bcc = "", string subject = "", string body = "")
        {
            if (String.IsNullOrEmpty(application))
                return EmailResult.NoneArgument;
            String currentPath = AppDomain.CurrentDomain.BaseDirectory;
            String arguments = "/a ";
            arguments += ("\"" + files + "\" ");
            API.ShellExecute(IntPtr.Zero, "open",application, arguments, currentPath, ShowCommands.SW_SHOWNORMAL);
            return EmailResult.Success;
        }

        public String ExtractApplicationPath(String input)
        {
            // Cuts at the last space, so "C:\Foxmail\Foxmail.exe" "%1" yields the quoted exe path.
            // Input with no space, including empty input, makes LastIndexOf return -1, and
            // Substring then throws.
            input = input.Substring(0, input.LastIndexOf(" "));
            return input;
        }

        #endregion
    }
}
