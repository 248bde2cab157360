/*
 * Launches the client registered under the Flashmail key through the shell "open" verb, passing
 * the chosen file after /a. The registry value it receives is used unchanged as the executable
 * path.
 */
using System;
using LanleVel.Controls.EmailManager.IEmailSenderInterface;
using LanleVel.Controls.EmailManager.Models;
using WinShell;

namespace LanleVel.Controls.EmailManager.EmailSender
{
    public class FlashmailSender : IEmailSender
    {
        #region IEmailSender Members

        public EmailResult SendEmail(string application, string files, string to = "", string cc = "", string bcc = "", string subject = "", string body = "")
        {
            // An empty path, as when no registry entry was found, stops here before any launch.
            if (String.IsNullOrEmpty(application))
                return EmailResult.NoneArgument;
            String currentPath = AppDomain.CurrentDomain.BaseDirectory;
            String arguments = "/a ";
            arguments += ("\"" + files + "\" ");
            API.ShellExecute(IntPtr.Zero, "open", application, arguments, currentPath, ShowCommands.SW_SHOWNORMAL);
            return EmailResult.Success;
        }

        public string ExtractApplicationPath(String input)
        {
            return input;
        }

        #endregion
    }
}
