/*
 * Starts WPS mail through the shell with the chosen file as its quoted argument after a leading
 * space, reading the executable from a DefaultIcon registry value.
 */
using System;
using LanleVel.Controls.EmailManager.IEmailSenderInterface;
using LanleVel.Controls.EmailManager.Models;
using WinShell;

namespace LanleVel.Controls.EmailManager.EmailSender
{
    public class WPSmailSender : IEmailSender
    {
        #region IEmailSender成员

        public EmailResult SendEmail(string application, string files, string to = "", string cc = "", string bcc = "", string subject = "", string body = "")
        {
            if (String.IsNullOrEmpty(application))
                return EmailResult.NoneArgument;
            String currentPath = AppDomain.CurrentDomain.BaseDirectory;
            String arguments = " ";
            arguments += ("\"" + files + "\" ");
            API.ShellExecute(IntPtr.Zero, "open", application, arguments, currentPath, ShowCommands.SW_SHOWNORMAL);
            return EmailResult.Success;
        }

        #endregion

        #region IEmailSender Members

        public String ExtractApplicationPath(String input)
        {
            // Keeps everything before the last comma, dropping the icon index from a path,index
            // value. No comma, or empty input, throws ArgumentOutOfRangeException.
            input = input.Substring(0, input.LastIndexOf(","));
            return input;
        }


        #endregion
    }
}
