/*
 * Starts YoMail through the shell with the chosen file after /a, using the application's base
 * directory as the working folder.
 */
using System;
using LanleVel.Controls.EmailManager.IEmailSenderInterface;
using LanleVel.Controls.EmailManager.Models;
using WinShell;

namespace LanleVel.Controls.EmailManager.EmailSender
{
    public class YoMailSender : IEmailSender
    {
        #region IEmailSender成员

        public EmailResult SendEmail(string application, string files, string to = "", string cc = "", string bcc = "", string subject = "", string body = "")
        {
            // Empty input, as when the App Paths key is absent, returns NoneArgument without
            // launching.
            if (String.IsNullOrEmpty(application))
                return EmailResult.NoneArgument;
            String currentPath = AppDomain.CurrentDomain.BaseDirectory;
            String arguments = "/a ";
            arguments += ("\"" + files + "\" ");
            API.ShellExecute(IntPtr.Zero, "open", application, arguments, currentPath, ShowCommands.SW_SHOWNORMAL);
            return EmailResult.Success;
        }
        #endregion

        #region IEmailSender 成员

        public String ExtractApplicationPath(String input)
        {
            // The App Paths default value already names the executable, so it passes through
            // unchanged, quotes and all.
            return input;
        }

        #endregion
    }
}
