/*
 * Starts Thunderbird through the shell with the chosen file as its only argument, in quotes. The
 * executable comes from a DefaultIcon registry value.
 */
using System;
using LanleVel.Controls.EmailManager.IEmailSenderInterface;
using LanleVel.Controls.EmailManager.Models;
using WinShell;

namespace LanleVel.Controls.EmailManager.EmailSender
{
    /// <summary>
    /// Thunderbird邮件发送客户端
    /// </summary>
    public class ThunderbirdSender : IEmailSender
    {
        #region IEmailSender Members

        public EmailResult SendEmail(string application, string files, string to = "", string cc = "", string bcc = "", string subject = "", string body = "")
        {
            if (String.IsNullOrEmpty(application))
                return EmailResult.NoneArgument;
            String currentPath = AppDomain.CurrentDomain.BaseDirectory;
            // Unlike the /a senders, no switch precedes the file.
            String arguments = "";
            arguments += ("\"" + files + "\" ");
            API.ShellExecute(IntPtr.Zero, "open", application, arguments, currentPath, ShowCommands.SW_SHOWNORMAL);
            return EmailResult.Success;
        }

        #endregion

        #region IEmailSender 成员
        public String ExtractApplicationPath(String input)
        {
            // DefaultIcon values take the form path,index, so "C:\App\thunderbird.exe,0" becomes
            // "C:\App\thunderbird.exe". A value without a comma makes LastIndexOf return -1, and
            // Substring then throws.
            input = input.Substring(0, input.LastIndexOf(","));
            return input;
        }
        #endregion
    }
}
