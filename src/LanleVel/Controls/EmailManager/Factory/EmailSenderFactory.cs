/*
 * Maps each supported mail client name to the HKLM subkey whose default value locates its
 * executable, and builds the matching IEmailSender for a name. EmailHelper walks Email to find
 * installed clients and passes each key to BuildSender. Every key in Email therefore needs a case
 * in the switch, or BuildSender throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using LanleVel.Controls.EmailManager.EmailSender;
using LanleVel.Controls.EmailManager.IEmailSenderInterface;

namespace LanleVel.Controls.EmailManager.Factory
{
    public static class EmailSenderFactory
    {
        private const String FOXMAIL = "Foxmail";
        private const String OUTLOOK = "Microsoft Outlook";
        private const String QQMAIL = "QQmail";
        private const String WPSMAIL = "WPSmail";
        private const String YOMAIL = "YoMail";
        private const String THUNDERBIRD = "Thunderbird";
        private const String FLASHMAIL = "Flashmail";
        public static IDictionary<String, String> Email { get; set; }

        /// <summary>
        /// Runs once before the class is first used, so Email is filled before any lookup. Add
        /// throws on a duplicate name.
        /// </summary>
        static EmailSenderFactory()
        {
            Email = new Dictionary<String, String>();
            // An open-command value carries arguments after the path, which FoxmailSender cuts at
            // the last space. The WPSmail and Thunderbird senders cut their DefaultIcon values
            // below at the last comma.
            Email.Add(EmailSenderFactory.FOXMAIL, "SOFTWARE\\Classes\\Foxmail\\shell\\open\\command\\");
            Email.Add(EmailSenderFactory.OUTLOOK, "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\OUTLOOK.exe\\");
            Email.Add(EmailSenderFactory.WPSMAIL, "SOFTWARE\\Classes\\WPSMail.Url.mailto\\DefaultIcon\\");
            Email.Add(EmailSenderFactory.YOMAIL, "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\YoMail.exe\\");
            Email.Add(EmailSenderFactory.THUNDERBIRD, "SOFTWARE\\Classes\\Thunderbird.Url.mailto\\DefaultIcon\\");
            Email.Add(EmailSenderFactory.FLASHMAIL, "SOFTWARE\\Classes\\mailto\\DefaultIcon\\");
        }

        public static IEmailSender BuildSender(String emailKey)
        {
            switch (emailKey)
            {
                case EmailSenderFactory.FOXMAIL:
                    return new FoxmailSender();
                case EmailSenderFactory.OUTLOOK:
                    return new OutlookSender();
                case EmailSenderFactory.WPSMAIL:
                    return new WPSmailSender();
                case EmailSenderFactory.YOMAIL:
                    return new YoMailSender();
                case EmailSenderFactory.THUNDERBIRD:
                    return new ThunderbirdSender();
                case EmailSenderFactory.FLASHMAIL:
                    return new FlashmailSender();
                default:
                    throw new ArgumentException("参数不正确:" + emailKey);
            }
        }
    }
}
