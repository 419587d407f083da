using System;
using System.Configuration;

namespace Velbeza.Shared
{
    /// <summary>
    /// The client's settings in one place. Deployment values (web-service addresses and
    /// credentials, vendor ids, folders, program names) come from the app config's appSettings;
    /// the user's and account's values are kept in the engine's settings through
    /// OlbEngine.GetKeyValue and SetKeyValue.
    /// </summary>
    public class Config
    {
        private static string AppSetting(string name)
        {
            object o = ConfigurationSettings.AppSettings[name];
            return (o == null) ? "" : o.ToString();
        }

        /// <summary>
        /// A folder from the app config, with a trailing separator so that a file name can be
        /// appended to it.
        /// </summary>
        private static string FolderSetting(string name)
        {
            string folder = AppSetting(name);
            if (folder.Length > 0 && !folder.EndsWith("\\") && !folder.EndsWith("/"))
            {
                folder += System.IO.Path.DirectorySeparatorChar;
            }
            return folder;
        }

        //
        // WEB SERVICES
        //
        public static string WsvcUrl
        {
            get { return AppSetting("WsvcUrl"); }
        }

        public static string VendorId
        {
            get { return AppSetting("VendorId"); }
        }

        public static string SolvimexVendorId
        {
            get { return AppSetting("SolvimexVendorId"); }
        }

        public static string WsvcAuthUser
        {
            get { return AppSetting("WsvcAuthUser"); }
        }

        public static string WsvcAuthDomain
        {
            get { return AppSetting("WsvcAuthDomain"); }
        }

        public static string WsvcAuthPassword
        {
            get { return AppSetting("WsvcAuthPassword"); }
        }

        public static string WsvcSolvimexAuthUser
        {
            get { return AppSetting("WsvcSolvimexAuthUser"); }
        }

        public static string WsvcSolvimexAuthDomain
        {
            get { return AppSetting("WsvcSolvimexAuthDomain"); }
        }

        public static string WsvcSolvimexAuthPassword
        {
            get { return AppSetting("WsvcSolvimexAuthPassword"); }
        }

        //
        // ACCOUNT (kept in the engine's settings)
        //
        /// <summary>
        /// The account's service id, a string of digits; "0" when no account is kept yet.
        /// </summary>
        public static string GetAccountId()
        {
            string accountId = OlbEngine.GetKeyValue("Account", "AccountId");
            if (accountId == null || accountId.Length == 0)
            {
                return "0";
            }
            return accountId;
        }

        public static int GetAccountIdInt()
        {
            return Convert.ToInt32(GetAccountId());
        }

        public static string Username
        {
            get { return OlbEngine.GetKeyValue("Account", "Username"); }
        }

        /// <summary>
        /// A machine is activated once an account is kept for it.
        /// </summary>
        public static bool IsMachineActivated
        {
            get { return GetAccountId() != "0"; }
        }

        /// <summary>
        /// When the client next reminds the user to back up by hand; MinValue when never set.
        /// </summary>
        public static DateTime NextManualBackupReminder
        {
            get
            {
                DateTime reminder = DateTime.MinValue;
                string keyValue = OlbEngine.GetKeyValue("User-Settings", "NextManualBackupReminder");
                if (keyValue != null && keyValue.Length > 0)
                {
                    try
                    {
                        reminder = Convert.ToDateTime(keyValue);
                    }
                    catch (FormatException)
                    {
                        //Do nothing
                    }
                }
                return reminder;
            }
            set
            {
                OlbEngine.SetKeyValue("User-Settings", "NextManualBackupReminder", value.ToString());
            }
        }

        //
        // FOLDERS AND FILES
        //
        /// <summary>
        /// The client's data folder, also handed to OlbEngine.SetAppDataPath; ends in a separator.
        /// </summary>
        public static string AppDataPath
        {
            get { return FolderSetting("AppDataPath"); }
        }

        public static string LogXmlFilePath
        {
            get { return AppDataPath + "Log.xml"; }
        }

        public static string RuleXmlFilePath
        {
            get { return AppDataPath + "rules.xml"; }
        }

        /// <summary>
        /// The engine's own rules file, in the folder given to OlbEngine.SetAppDataPath.
        /// </summary>
        public static string RulesFilePath
        {
            get { return AppDataPath + "rules.icl"; }
        }

        /// <summary>
        /// The user's folder; the engine's databases live in its BuEng subfolder.
        /// </summary>
        public static string UserFolderPath
        {
            get { return FolderSetting("UserFolderPath"); }
        }

        /// <summary>
        /// The data folder of an old installation, removed once it is migrated.
        /// </summary>
        public static string OldAppDataPath
        {
            get { return FolderSetting("OldAppDataPath"); }
        }

        public static string OldAppWorkDataPath
        {
            get { return FolderSetting("OldAppWorkDataPath"); }
        }

        public static string CategoryXmlFilePath
        {
            get { return OldAppDataPath + "category.xml"; }
        }

        public static string OldRulesIclFilePath
        {
            get { return OldAppDataPath + "rules.icl"; }
        }

        public static string AutoUpdaterInstallerPath
        {
            get { return AppSetting("AutoUpdaterInstallerPath"); }
        }

        public static string DoubleUpInstallerPath
        {
            get { return AppSetting("DoubleUpInstallerPath"); }
        }

        /// <summary>
        /// The folder of the program's modules, where the updater sits; no trailing separator.
        /// </summary>
        public static string ModulePath
        {
            get { return AppSetting("ModulePath").TrimEnd('\\', '/'); }
        }

        public static string UpdaterExe
        {
            get { return AppSetting("UpdaterExe"); }
        }

        /// <summary>
        /// The key under HKEY_LOCAL_MACHINE that holds the machine's settings.
        /// </summary>
        public static string RegistryPath
        {
            get { return AppSetting("RegistryPath"); }
        }

        //
        // PROGRAM
        //
        public static string ProgramLongName
        {
            get { return AppSetting("ProgramLongName"); }
        }

        public static string ProgramVersion
        {
            get { return AppSetting("ProgramVersion"); }
        }

        public static string BuEngVersion
        {
            get { return AppSetting("BuEngVersion"); }
        }
    }
}
