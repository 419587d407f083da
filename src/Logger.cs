/*
 * Appends timestamped lines to ClientLog.txt under the application data path. It writes only when
 * EnableLogging has switched logging on and the LogLevel app setting equals "debug" in any letter
 * case. Failures while writing go to the event logger instead of being thrown.
 */
using System;
using System.Configuration;
using System.IO;

namespace Velbeza.Shared
{
    public class Logger
    {
        public static bool enableLogging = false;


        public static bool EnableLogging
        {
            set { 
                   enableLogging = value; 
                }
        }

        public static string dateStamp()
        {
            DateTime nowTime = DateTime.Now;
            return nowTime.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + ": ";
        }


        public static void Debug(string msg)
        {
            try
            {
                // Checked first, so a disabled logger does no config lookup or file access.
                if (!enableLogging)
                    return;

                object o = ConfigurationSettings.AppSettings["LogLevel"];
                if (o != null)
                {
                    String logLevel = o.ToString();

                    if (logLevel.Equals("debug", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string logFileName = Config.AppDataPath + "ClientLog.txt";
                        // Append mode with a using block closes the file after each line, so every
                        // call reopens it.
                        using (StreamWriter fw = new StreamWriter(logFileName, true)) // append
                        {
                            fw.WriteLine(dateStamp() + msg);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                SysUtils.EventLogger(e.ToString());
            }
        }


    }

}
