using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using LanleVel.Controls.EmailManager;
using LanleVel.Controls.EmailManager.Factory;
using LanleVel.Controls.EmailManager.Models;
using Microsoft.Win32;
using Xunit;

namespace LanleVel.Tests
{
    /// <summary>
    /// Writes the HKLM keys of EmailSenderFactory.Email as each client's installer would, pointing at
    /// scripts that write down their arguments, and removes keys and files after.
    /// </summary>
    public class EmailHelperTests : IDisposable
    {
        private readonly String folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        /// <summary>
        /// Records every key written so Dispose deletes it even when an assertion fails.
        /// </summary>
        private readonly List<String> keys = new List<String>();

        public EmailHelperTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            foreach (String key in keys)
            {
                // false tolerates a key already removed, as when one key is listed twice.
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The script is named after the client without spaces, so Microsoft Outlook becomes
        /// MicrosoftOutlook.sh. The key's default value is format with {0} replaced by that path.
        /// </summary>
        private String Register(String client, String format)
        {
            String script = Path.Combine(folder, client.Replace(" ", "") + ".sh");
            // Writes each received argument on its own line to the script path plus .args, which
            // Arguments reads back line by line.
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$0.args\"\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            // The key path comes from the factory's table, so the test writes where EmailHelper
            // looks.
            String key = EmailSenderFactory.Email[client];
            keys.Add(key);
            using (RegistryKey subKey = Registry.LocalMachine.CreateSubKey(key))
            {
                subKey.SetValue(String.Empty, String.Format(format, script));
            }
            return script;
        }

        private String CreateFile(String name)
        {
            String path = Path.Combine(folder, name);
            File.WriteAllText(path, name);
            return path;
        }

        [Fact]
        public void GetEmailNameCollection_ListsClientsWhoseRegisteredFileExists()
        {
            // The formats cover a quoted path with %1, a ,0 suffix, a bare path, and a path whose
            // file does not exist.
            Register("Foxmail", "\"{0}\" \"%1\"");
            Register("Thunderbird", "{0},0");
            Register("Microsoft Outlook", "{0}");
            Register("YoMail", "{0}.missing");

            // Ordinal sorting makes the check ignore return order; YoMail must be absent because
            // its registered file is missing.
            Assert.Equal(new[] { "Foxmail", "Microsoft Outlook", "Thunderbird" }, new SortedSet<String>(EmailHelper.GetEmailNameCollection(), StringComparer.Ordinal));
        }

        private static String[] Arguments(String script)
        {
            return File.ReadAllLines(script + ".args");
        }

        private static String[] Entries(String zipFile)
        {
            using (ZipFile zip = new ZipFile(zipFile))
            {
                return zip.Cast<ZipEntry>().Select(entry => entry.Name).ToArray();
            }
        }

        [Fact]
        public void Send_WithoutZip_StartsClientWithFirstFile()
        {
            String script = Register("Foxmail", "\"{0}\" \"%1\"");
            String first = CreateFile("a b.txt");

            Assert.Equal(EmailResult.Success, EmailHelper.Send("Foxmail", new[] { first, CreateFile("c.txt") }, false));
            // Only the first file is passed, after /a, and a b.txt arrives as one argument despite
            // the space.
            Assert.Equal(new[] { "/a", first }, Arguments(script));
        }

        [Fact]
        public void Send_WithZip_PassesArchiveOfAllFiles()
        {
            String script = Register("Thunderbird", "{0},0");
            String[] files = { CreateFile("a.txt"), CreateFile("b.txt") };
            String archive = Path.Combine(folder, "files.zip");

            // A missing input must make Send throw before any client starts, so no .args file may
            // exist.
            Assert.Throws<FileNotFoundException>(() => EmailHelper.Send("Thunderbird", files.Concat(new[] { Path.Combine(folder, "missing.txt") }).ToArray(), true, zipFileName: archive));
            Assert.False(File.Exists(script + ".args"));
            Assert.Equal(EmailResult.Success, EmailHelper.Send("Thunderbird", files, true, zipFileName: archive));
            Assert.Equal(new[] { archive }, Arguments(script));
            // Entries hold bare file names, not the folder path.
            Assert.Equal(new[] { "a.txt", "b.txt" }, Entries(archive));

            // Without zipFileName the archive lands in the temp directory under a digits-only .zip
            // name, outside the folder Dispose removes, hence the explicit delete.
            EmailHelper.Send("Thunderbird", files, true);
            String stamped = Arguments(script).Single();
            try
            {
                Assert.Equal(Path.GetTempPath(), Path.GetDirectoryName(stamped) + Path.DirectorySeparatorChar);
                Assert.Matches(@"^\d+\.zip$", Path.GetFileName(stamped));
                Assert.Equal(new[] { "a.txt", "b.txt" }, Entries(stamped));
            }
            finally
            {
                File.Delete(stamped);
            }
        }

        [Fact]
        public void Send_Outlook_CarriesFieldsInMailtoValue()
        {
            String script = Register("Microsoft Outlook", "{0}");
            String file = CreateFile("a.txt");

            EmailHelper.Send("Microsoft Outlook", new[] { file }, false, "to@x", "cc@x", "bcc@x", "Say \"hi\"", "Body text");
            // The fields join into one value after /m, with a space before each separator and the
            // subject's double quotes dropped.
            Assert.Equal(new[] { "/c", "ipm.note", "/m", "to@x?cc=cc@x &bcc=bcc@x &subject=Say hi &body=Body text", "/a", file }, Arguments(script));
        }

        [Fact]
        public void Send_Outlook_WithoutRegistryEntry_ReturnsNoneArgument()
        {
            // Nothing is registered here, so Outlook yields NoneArgument instead of throwing.
            Assert.Equal(EmailResult.NoneArgument, EmailHelper.Send("Microsoft Outlook", new[] { CreateFile("a.txt") }, false));
        }

        [Fact]
        public void Send_UnknownClient_Throws()
        {
            Assert.Throws<ArgumentException>(() => EmailHelper.Send("QQmail", new[] { CreateFile("a.txt") }, false));
        }
    }
}
