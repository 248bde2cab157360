/*
 * With no arguments, prints each client name EmailHelper reports. Otherwise args[0] is the client,
 * the rest are sorted into options and attachment paths, and the EmailHelper.Send result is
 * printed.
 */
using System;
using System.Collections.Generic;
using LanleVel.Controls.EmailManager;

namespace SendMail
{
    /// <summary>
    /// SendMail: lists the clients found. SendMail CLIENT FILE... [--zip[=ARCHIVE]] [--to=ADDR]
    /// [--cc=ADDR] [--bcc=ADDR] [--subject=TEXT] [--body=TEXT]: opens CLIENT with the files.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                foreach (String name in EmailHelper.GetEmailNameCollection())
                {
                    Console.WriteLine(name);
                }
                return;
            }
            var files = new List<String>();
            bool isZip = false;
            String to = "", cc = "", bcc = "", subject = "", body = "", zipFileName = "";
            // Starts at 1 because args[0] is the client. Any argument matching no option prefix
            // becomes a file, so a mistyped option is sent as a path.
            for (int i = 1; i < args.Length; i++)
            {
                String arg = args[i];
                // A bare --zip leaves zipFileName empty. A repeated option overwrites, so the last
                // one wins.
                if (arg == "--zip" || ReadOption(arg, "--zip=", ref zipFileName))
                    isZip = true;
                else if (!ReadOption(arg, "--to=", ref to) && !ReadOption(arg, "--cc=", ref cc) && !ReadOption(arg, "--bcc=", ref bcc)
                    && !ReadOption(arg, "--subject=", ref subject) && !ReadOption(arg, "--body=", ref body))
                    files.Add(arg);
            }
            Console.WriteLine(EmailHelper.Send(args[0], files, isZip, to, cc, bcc, subject, body, zipFileName));
        }

        /// <summary>
        /// Ordinal, case-sensitive prefix match; --to= alone sets value to the empty string.
        /// </summary>
        private static bool ReadOption(String arg, String option, ref String value)
        {
            if (!arg.StartsWith(option, StringComparison.Ordinal))
                return false;
            value = arg.Substring(option.Length);
            return true;
        }
    }
}
