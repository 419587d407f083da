/*
 * Static helpers with no shared state: MD5 hashing, a TCP reachability probe, launching the
 * program at Config.UpdaterExe, reading a hardware serial number through WMI, reading settings
 * under Config.RegistryPath in the local-machine registry, reversed-Base64 encoding and decoding
 * of package strings, and time estimates. It also holds a migration that turns category.xml and an
 * old rules file into a Rules object saved as XML, plus two input checks. Each method reads its
 * inputs, Config values, the registry, WMI or the file system at call time. Most readers catch
 * every exception and return a fixed default, so callers get a value rather than an error.
 */
using System;
using System.Text;
using System.Management;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using System.Xml;
using System.Security.Cryptography;
using System.Configuration;
using System.Web.Services;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Velbeza.Shared;

namespace Velbeza.Shared
{
    public class BackupUtils
    {
        public static byte[] Md5AsByteArray(string str)
        {
            // Encoding.Default is the system ANSI code page, so a string with non-ASCII characters
            // can hash differently on machines with different code pages.
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] pwdata = System.Text.Encoding.Default.GetBytes(str);

            return md5.ComputeHash(pwdata);
        }

        public static string Md5AsString(string str)
        {
            // BitConverter.ToString writes each byte as two uppercase hex digits joined by
            // hyphens, so the 16-byte digest becomes a 47-character string of the form 0A-1B-2C.
            return BitConverter.ToString(Md5AsByteArray(str));
        }

        public static bool IsConnectedToInternet
        {
            get
            {
                try
                {
                    String host = "connectivity-check.example";
                    int port = 80;
                    // The TcpClient constructor resolves the host and connects synchronously, so
                    // every read of this property blocks on the network; any failure, from name
                    // lookup to a refused or timed-out connection, lands in the catch and reads as
                    // offline.
                    TcpClient tcpClient = new TcpClient(host, port);
                    tcpClient.Close();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Starts Config.UpdaterExe under Config.ModulePath with -Q when silent and -q otherwise,
        /// and returns at once without waiting for it; a failure to start is ignored.
        /// </summary>
        public static void CheckForUpdates(bool silent)
        {
            string strParam = "";
            if (silent)
            {
                strParam = "-Q";
            }
            else
            {
                strParam = "-q";
            }

            try
            {
                Process.Start(Path.Combine(Config.ModulePath, Config.UpdaterExe), strParam);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns a nonempty SpoofedServiceTag setting plus the current time, else the first
        /// non-null SerialNumber that WMI reports for Win32_SystemEnclosure, else an empty string;
        /// any exception also yields an empty string.
        /// </summary>
        public static string GetServiceTag()
        {
            string uuid = "";

            try
            {
                // test guid for replacing original guid.
                object o = ConfigurationSettings.AppSettings["SpoofedServiceTag"];
                if (o != null)
                {
                    string spoofedServiceTag = o.ToString();
                    if (spoofedServiceTag != "")
                    {
                        // The appended time means the result changes as the clock moves, so two
                        // calls need not return the same tag.
                        return spoofedServiceTag + DateTime.Now.ToString();
                    }
                }

                WqlObjectQuery query = new
                    WqlObjectQuery("select * from Win32_SystemEnclosure");
                ManagementObjectSearcher searcher = new
                    ManagementObjectSearcher(query);
                foreach (ManagementObject mo in searcher.Get())
                {
                    if (mo.Properties["SerialNumber"] != null &&
                    mo.Properties["SerialNumber"].Value != null)
                    {
                        uuid = mo.Properties["SerialNumber"].Value.ToString();
                        break; //one time is enought
                    }
                }
            }
            catch
            {
                uuid = "";
            }

            return uuid;
        }

        public static string GetLocale()
        {
            try
            {
                // Opens the key read-only; a missing key, a missing Locale value or any exception
                // all fall back to "us".
                RegistryKey regKey = Registry.LocalMachine;
                regKey = regKey.OpenSubKey(Config.RegistryPath);
                if (regKey == null)
                {
                    return "us";
                }
                object obj = regKey.GetValue("Locale");
                regKey.Close();
                if (obj == null)
                {
                    return "us";
                }
                return obj.ToString();
            }
            catch
            {
                return "us";
            }
        }

        /// <summary>
        /// Same lookup for RDelay; Convert.ToInt32 accepts a DWORD or a numeric string, and a
        /// non-numeric string throws FormatException, which also returns the default 14.
        /// </summary>
        public static int GetReminderDelay()
        {
            try
            {
                RegistryKey regKey = Registry.LocalMachine;
                regKey = regKey.OpenSubKey(Config.RegistryPath);
                if (regKey == null)
                {
                    return 14;
                }
                object obj = regKey.GetValue("RDelay");
                regKey.Close();
                if (obj == null)
                {
                    return 14;
                }
                return Convert.ToInt32(obj);
            }
            catch
            {
                return 14;
            }
        }

        /// <summary>
        /// Same lookup for RInterval, with the same default of 14 for a missing key, a missing
        /// value or unconvertible data.
        /// </summary>
        public static int GetReminderInterval()
        {
            try
            {
                RegistryKey regKey = Registry.LocalMachine;
                regKey = regKey.OpenSubKey(Config.RegistryPath);
                if (regKey == null)
                {
                    return 14;
                }
                object obj = regKey.GetValue("RInterval");
                regKey.Close();
                if (obj == null)
                {
                    return 14;
                }
                return Convert.ToInt32(obj);
            }
            catch
            {
                return 14;
            }
        }

        /// <summary>
        /// Reads Upsell the same way; -1 comes back when the value cannot be read, which callers
        /// can tell apart from any stored value other than -1.
        /// </summary>
        public static int GetUpsell()
        {
            try
            {
                RegistryKey regKey = Registry.LocalMachine;
                regKey = regKey.OpenSubKey(Config.RegistryPath);
                if (regKey == null)
                {
                    return -1;
                }
                object obj = regKey.GetValue("Upsell");
                regKey.Close();
                if (obj == null)
                {
                    return -1;
                }
                return Convert.ToInt32(obj);
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the DSOE string value, or an empty string when the key or value is missing or
        /// reading fails.
        /// </summary>
        public static string GetPackage()
        {
            try
            {
                RegistryKey regKey = Registry.LocalMachine;
                regKey = regKey.OpenSubKey(Config.RegistryPath);
                if (regKey == null)
                {
                    return "";
                }
                object obj = regKey.GetValue("DSOE");
                regKey.Close();
                if (obj == null)
                {
                    return "";
                }
                return obj.ToString();
            }
            catch
            {
                return "";
            }
        }
        
        /// <summary>
        /// Reverses the string, Base64-decodes it, reads the bytes as ASCII and splits on both
        /// &amp; and ?. The first piece is the GUID, the last is the install date and any pieces
        /// between go to namevals; "G?a=1&amp;b=2&amp;D" gives G, D and {a=1, b=2}.
        /// </summary>
        public static void DecodePackage(string encodedPackage, out string PackageGuid, out string InstallDate, out string[] namevals)
        {
            try
            {
                string reverseEncodedPackage = Reverse(encodedPackage);
                byte[] encodedPackageBytes = Convert.FromBase64String(reverseEncodedPackage);

                System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                string package = enc.GetString(encodedPackageBytes);
                char[] splitChars = { '&', '?' };
                string[] splitPackage = package.Split(splitChars);
                PackageGuid = splitPackage[0];
                // With a single piece the GUID and install date both get that same piece; with one
                // or two pieces namevals is empty.
                if (splitPackage.Length > 2)
                {
                    namevals = new string[splitPackage.Length - 2];
                    for (int i = 1; i < splitPackage.Length - 1; i++)
                    {
                        namevals.SetValue(splitPackage[i], i - 1);
                    }
                }
                else
                {
                    namevals = new string[0];
                }
                InstallDate = splitPackage[splitPackage.Length - 1];
            }
            catch (Exception)
            {
                // A null input, bad Base64 or anything else that throws leaves all three outputs
                // empty, so the out parameters are always assigned.
                PackageGuid = "";
                InstallDate = "";
                namevals = new string[0];
            }
        }

        /// <summary>
        /// Encodes as UTF-8, Base64s the bytes and reverses the result; DecodePackage reverses and
        /// decodes the same way but reads the bytes as ASCII, so only ASCII text comes back
        /// unchanged.
        /// </summary>
        public static string TacoEncode(string str)
        {
            byte[] encodedBytes = System.Text.Encoding.UTF8.GetBytes(str);
            return Reverse(Convert.ToBase64String(encodedBytes));
        }

        /// <summary>
        /// Each call moves the first character after the reversed remainder, so "abc" becomes
        /// Reverse("bc") + "a" = "cb" + "a" = "cba"; strings of length 0 or 1 come back as they
        /// are, and call depth grows with the string's length.
        /// </summary>
        public static string Reverse(string strParam)
        {
            if (strParam.Length <= 1)
            {
                return strParam;
            }

            return Reverse(strParam.Substring(1)) + strParam.Substring(0, 1);
        }

        /// <summary>
        /// Estimates remaining time from the average rate since startTime: 1,000,000 of 5,000,000
        /// bytes after 10 seconds is 100,000 bytes per second, leaving 4,000,000 bytes, so 40
        /// seconds; the int cast drops fractional seconds.
        /// </summary>
        public static TimeSpan CalcTimeRemaining(DateTime startTime,
                ulong bytesProcessed, ulong totalBytes)
        {
            TimeSpan timeElapsed = DateTime.Now - startTime;
            // Zero elapsed seconds is replaced by 1 to avoid dividing by zero.
            double bytesPerSecond = bytesProcessed / (timeElapsed.TotalSeconds > 0 ? timeElapsed.TotalSeconds : 1);
            // When nothing has been processed yet the rate is 0, so the fixed fallback rate 96000
            // is used as the divisor instead.
            double secondsRemaining = (totalBytes - bytesProcessed) / (bytesPerSecond > 0 ? bytesPerSecond : 96000);
            return new TimeSpan(0, 0, (int)secondsRemaining);
        }

        public static TimeSpan CalcTimeElapsed(DateTime startTime, DateTime finishTime)
        {
            return finishTime - startTime;
        }

        /// <summary>
        /// Converts from category.xml/rules.icl to the new rules.xml file 
        /// without the redundant category level.
        /// </summary>
        public static void MigrateCategoryAndRulesToXml()
        {
            // load category.xml
            XmlDocument categoryDoc = new XmlDocument();
            // Category checks and file rules collect in this Rules object and are written to the
            // rules XML file only at the very end.
            Rules rule = new Rules();
            string category = "";
            bool check;

            try
            {
                categoryDoc.Load(Config.CategoryXmlFilePath);
            }
            catch (Exception e)
            {
                SysUtils.EventLogger(e.ToString());
                // If category.xml cannot be loaded, the method logs and stops before touching
                // rules, old files or the rules XML.
                return;
            }

            XmlNode root = categoryDoc.DocumentElement;

            // iterate over all nodes in xml doc to populate file types
            foreach (XmlNode node in root.ChildNodes)
            {
                // Each child of the root needs checked and id attributes, or the lookup throws out
                // of the method; any checked value other than exactly "true" counts as unchecked.
                if (node.Attributes["checked"].Value == "true")
                {
                    check = true;
                }
                else
                {
                    check = false;
                }

                switch (node.Attributes["id"].Value)
                {
                    case "documents":
                        category = "Documents";
                        rule.CheckCategory(category, check);
                        break;
                    // The calendar id maps to the Email category; ids not listed in this switch
                    // are skipped.
                    case "calendar":
                        category = "Email";
                        rule.CheckCategory(category, check);
                        break;
                    case "financial":
                        category = "Financial";
                        rule.CheckCategory(category, check);
                        break;
                    case "photo":
                        category = "Pictures";
                        rule.CheckCategory(category, check);
                        break;
                    case "audio":
                        category = "Music";
                        rule.CheckCategory(category, check);
                        break;
                    case "video":
                        category = "Video";
                        rule.CheckCategory(category, check);
                        break;
                }//switch
            }//foreach

            // load rules.icl
            if (File.Exists(Config.OldRulesIclFilePath))
            {
                uint retcode = 0;
                int len = 0;
                int bufferlen = 1024;  //in the future, to support even very long path, this may need to dynamically resized to the right length.
                StringBuilder buf = new StringBuilder(bufferlen);

                try
                {
                    // A failed copy logs and returns, so nothing after it runs and no rules XML is
                    // saved.
                    File.Copy(Config.OldRulesIclFilePath, Config.RulesFilePath, true);
                }
                catch (Exception e)
                {
                    SysUtils.EventLogger(e.ToString());
                    return;
                }

                // Restarts the engine's rule enumeration; each RuleGetNext call fills buf with one
                // entry, which is added as a checked file only when len comes back 0, and the loop
                // ends at the first nonzero return code.
                OlbEngine.RuleResetEnumeration();

                do
                {
                    retcode = OlbEngine.RuleGetNext(ref len, buf, ref bufferlen);
                    if (len == 0)
                    {
                        rule.CheckFile(buf.ToString(), true);
                    }
                }
                while (retcode == 0);
            }

            // move the .db dataase files
            if (Directory.Exists(Config.OldAppWorkDataPath))
            {
                DirectoryInfo dir = new DirectoryInfo(Config.OldAppWorkDataPath);
                try
                {
                    // Moves every *.@db file into the BuEng folder under the user folder, creating
                    // it first; any error, such as a file of that name already at the target,
                    // silently ends the remaining moves.
                    FileInfo[] oldDbFiles = dir.GetFiles("*.@db");
                    if (!Directory.Exists(Config.UserFolderPath + "BuEng"))
                    {
                        Directory.CreateDirectory(Config.UserFolderPath + "BuEng");
                    }
                    foreach (FileInfo file in oldDbFiles)
                    {
                        file.MoveTo(Config.UserFolderPath + "BuEng\\" + file.Name);
                    }
                }
                catch (Exception)
                {
                }
            }

            // delete all old files/folders
            try
            {
                // Each cleanup step has its own try, so a failure is logged and the next deletion
                // still runs; the old data folder is removed with everything inside it.
                Directory.Delete(Config.OldAppDataPath, true);
            }
            catch (Exception e)
            {
                SysUtils.EventLogger(e.ToString());
            }
            try
            {
                if (File.Exists(Config.AutoUpdaterInstallerPath))
                {
                    File.Delete(Config.AutoUpdaterInstallerPath);
                }
            }
            catch (Exception e)
            {
                SysUtils.EventLogger(e.ToString());
            }

            try
            {
                if (File.Exists(Config.DoubleUpInstallerPath))
                {
                    File.Delete(Config.DoubleUpInstallerPath);
                }
            }
            catch (Exception e)
            {
                SysUtils.EventLogger(e.ToString());
            }
            // Saving runs even when deletions failed; an exception here is not caught.
            rule.Save(Config.RuleXmlFilePath);
        }

        public static bool IsEmail(string inputEmail)
        {
            if (inputEmail == null)
            {
                return false;
            }
            string pattern = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            Regex patternRegex = new Regex(pattern);
            if (patternRegex.IsMatch(inputEmail))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when none of these markers appears anywhere in the text, in any letter case.
        /// A null argument throws.
        /// </summary>
        public static bool CheckDangerTags(string strText)
        {
            bool passed = false;
            // The first four checks ignore case and the last three use the default comparison;
            // every branch that finds a marker sets false, so the order of the chain never changes
            // the result, and an empty string passes.
            if (strText.LastIndexOf("<script", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                passed = false;
            }
            else if (strText.LastIndexOf("<object", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                passed = false;
            }
            else if (strText.LastIndexOf("<embed", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                passed = false;
            }
            else if (strText.LastIndexOf("<iframe", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                passed = false;
            }
            else if (strText.LastIndexOf("<?") >= 0)
            {
                passed = false;
            }
            else if (strText.LastIndexOf("<%") >= 0)
            {
                passed = false;
            }
            else if (strText.LastIndexOf("<!") >= 0)
            {
                passed = false;
            }
            else
            {
                passed = true;
            }
            return passed;
        }
    }
}
