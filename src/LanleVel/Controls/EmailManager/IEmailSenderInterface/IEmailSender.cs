/*
 * Contract for each mail client: ExtractApplicationPath turns a registry value into an executable
 * path, and SendEmail launches it.
 */
using LanleVel.Controls.EmailManager.Models;

namespace LanleVel.Controls.EmailManager.IEmailSenderInterface
{
    public interface IEmailSender
    {
        EmailResult SendEmail(string application, string files, string to = "", string cc = "", string bcc = "", string subject = "", string body = "");

        string ExtractApplicationPath(string input);
    }
}
