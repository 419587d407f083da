using System;
using System.Diagnostics;
using System.Globalization;
using System.Management;

namespace Velbeza.Shared
{
    /// <summary>
    /// Facts of the machine and the user that the client and the web-service requests need.
    /// </summary>
    public class SysUtils
    {
        /// <summary>
        /// The user's culture name, such as "en-US", sent as a request's Lang.
        /// </summary>
        public static string CurrentCultureInfo()
        {
            return CultureInfo.CurrentCulture.Name;
        }

        /// <summary>
        /// The user's two-letter region code, such as "US", sent as a request's CCode.
        /// </summary>
        public static string CurrentRegionInfo()
        {
            return RegionInfo.CurrentRegion.TwoLetterISORegionName;
        }

        /// <summary>
        /// Writes an error entry to the Application event log under the program's name. Logging
        /// never fails the caller: an entry that cannot be written is dropped.
        /// </summary>
        public static void EventLogger(string message)
        {
            try
            {
                string source = Config.ProgramLongName;
                if (source.Length == 0)
                {
                    source = "Velbeza.Shared";
                }
                if (!EventLog.SourceExists(source))
                {
                    EventLog.CreateEventSource(source, "Application");
                }
                EventLog.WriteEntry(source, message, EventLogEntryType.Error);
            }
            catch
            {
            }
        }

        /// <summary>
        /// When the operating system was installed, as WMI reports it. Throws where WMI cannot
        /// answer.
        /// </summary>
        public static DateTime GetOSInstallDate()
        {
            ManagementObjectSearcher searcher = new
                ManagementObjectSearcher("select InstallDate from Win32_OperatingSystem");
            foreach (ManagementObject mo in searcher.Get())
            {
                return ManagementDateTimeConverter.ToDateTime(mo["InstallDate"].ToString());
            }
            throw new InvalidOperationException("No operating system reported");
        }

        /// <summary>
        /// The user's home folder.
        /// </summary>
        public static string UserHomePath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile); }
        }
    }
}
