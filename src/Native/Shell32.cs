namespace Velbeza.Shared.Native
{
    using System;

    public class Shell32
    {
        /// <summary>
        /// Shell folder ids. Each number is that of the same folder in Environment.SpecialFolder.
        /// </summary>
        public enum CSIDL
        {
            CSIDL_APPDATA = 0x001a,
            CSIDL_LOCAL_APPDATA = 0x001c,
            CSIDL_INTERNET_CACHE = 0x0020
        }

        public static string GetFolderPath(CSIDL csidl)
        {
            return Environment.GetFolderPath((Environment.SpecialFolder)csidl);
        }
    }
}
