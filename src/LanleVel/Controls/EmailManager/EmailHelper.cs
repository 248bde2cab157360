using System;
using System.Collections.Generic;
using System.Linq;
using LanleVel.Controls.EmailManager.Factory;
using LanleVel.Controls.EmailManager.Models;

namespace LanleVel.Controls.EmailManager
{
    /// <summary>
    /// Client keys come from EmailSenderFactory.Email, and each key must also be accepted by
    /// EmailSenderFactory.BuildSender, or building the sender throws.
    /// </summary>
    public static class EmailHelper
    {
        /// <summary>
        /// 获取机器中可用的客户端名称集合
        /// </summary>
        public static ICollection<String> GetEmailNameCollection()
        {
            // A key is listed only if its registry value leads to a file that exists.
            var nameCollection = new HashSet<String>();
            foreach (var item in EmailSenderFactory.Email)
            {
                var emailSender = EmailSenderFactory.BuildSender(item.Key);
                string softwarePath = TryGetSoftwarePath(item.Key);
                if (!String.IsNullOrEmpty(softwarePath))
                {
                    string applicationPath = emailSender.ExtractApplicationPath(softwarePath);
                    // Registry command values often quote the executable path, and File.Exists
                    // would not match the quoted string.
                    string replaceString = applicationPath.Replace("\"", "");
                    if (System.IO.File.Exists(replaceString))
                    {
                        nameCollection.Add(item.Key);
                    }
                }
            }
            return nameCollection;
        }

        public static EmailResult Send(string emailKey, ICollection<string> filePath, bool isZip, string to = "", string cc = "", string bcc = "", string subject = "", string body = "",string zipFileName="")
        {
            var emailSender = EmailSenderFactory.BuildSender(emailKey);
            string softwarePath = TryGetSoftwarePath(emailKey);
            // With no registry entry softwarePath is empty. Senders that cut at a space or comma then
            // throw; the others pass an empty path, and SendEmail answers NoneArgument.
            string applicationPath = emailSender.ExtractApplicationPath(softwarePath);
            string files = String.Empty;
            if (!isZip)
            {
                // Without zipping, only the first path is sent; an empty collection gives null.
                files = filePath.FirstOrDefault();
            }
            else
            {
                if (String.IsNullOrEmpty(zipFileName))
                {
                    DateTime dateTime = DateTime.Now;
                    // Parts are joined without zero padding, e.g. hour 9, minute 5, second 7 add
                    // "957".
                    string timeNum = dateTime.Year.ToString() + dateTime.Month.ToString() + dateTime.Day.ToString() + dateTime.Hour.ToString()+dateTime.Minute.ToString()+dateTime.Second.ToString();

                    string tempPath = System.IO.Path.GetTempPath();
                    files = tempPath + timeNum + ".zip";
                }
                else
                {
                    files = zipFileName;
                }
                CreateZipFile(filePath, files);
            }
            return emailSender.SendEmail(applicationPath, files, to, cc, bcc, subject, body);
        }

        /// <summary>
        /// Reads the default value of an HKLM subkey. Returns empty when the key or its default value
        /// is absent, or the value kind is anything but String.
        /// </summary>
        private static string TryGetSoftwarePath(string softName)
        {
            var path = String.Empty;
            string subKeyPath = EmailSenderFactory.Email[softName];
            object obj = null;
            Microsoft.Win32.RegistryValueKind valueKind;
            Microsoft.Win32.RegistryKey localMachine = null;
            Microsoft.Win32.RegistryKey subKey = null;
            try
            {
                localMachine = Microsoft.Win32.Registry.LocalMachine;
                subKey = localMachine.OpenSubKey(subKeyPath, false);
                if (subKey == null)
                    return String.Empty;
                obj = subKey.GetValue(String.Empty);
                // GetValueKind throws when the default value does not exist, so such a key is skipped.
                if (obj == null)
                    return String.Empty;
                valueKind = subKey.GetValueKind(String.Empty);
                if (valueKind == Microsoft.Win32.RegistryValueKind.String)
                {
                    path = obj.ToString();
                }
                return path;
            }
            catch (System.Security.SecurityException se)
            {
                // Permission failures keep their exception type, so callers can catch them apart
                // from other read errors.
                throw new System.Security.SecurityException("You have no right to read the registry!", se);
            }
            catch (Exception ex)
            {
                throw new Exception("Reading registry error!", ex);
            }
            finally
            {
                if (localMachine != null)
                {
                    localMachine.Close();
                    localMachine = null;
                }
                if (subKey != null)
                {
                    subKey.Close();
                    subKey = null;
                }
            }
        }

        /// <summary>
        /// Packs every path into one archive, with entries named by file name alone and folders
        /// dropped. An empty collection creates no file. Errors are written to the console and
        /// rethrown, so no client is started with a missing or partial archive.
        /// </summary>
        private static void CreateZipFile(ICollection<String> filePath, string zipFilePath)
        {
            if (filePath.Count <= 0)
            {
                return;
            }
            try
            {
                using (ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipOut = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(System.IO.File.Create(zipFilePath)))
                {
                    zipOut.SetLevel(ICSharpCode.SharpZipLib.Zip.Compression.Deflater.BEST_COMPRESSION); // 0 - store only to 9 - means best compression   

                    byte[] buffer = new byte[4096];

                    foreach (String file in filePath)
                    {
                        ICSharpCode.SharpZipLib.Zip.ZipEntry entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(System.IO.Path.GetFileName(file));

                        entry.DateTime = DateTime.Now;
                        zipOut.PutNextEntry(entry);

                        using (System.IO.FileStream fileStream = System.IO.File.OpenRead(file))
                        {
                            int sourceBytes;
                            // Copies in 4 KB chunks until Read returns 0.
                            do
                            {
                                sourceBytes = fileStream.Read(buffer, 0, buffer.Length);
                                zipOut.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }

                    // Finish/Close arbitrary stream
                    zipOut.Finish();

                    zipOut.Close();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception during processing {0}", ex);
                throw;
            }
        }
    }
}
