using System;
using System.Configuration;
using System.Net;

namespace Velbeza.Shared
{
    /// <summary>
    /// Reports each run's outcome to the stats server named by the StatsUrl app setting.
    /// </summary>
    public class RestfulStats
    {
        /// <summary>
        /// Sends one GET request with the run's values as query parameters. A failure is written
        /// to the event log and never ends the run.
        /// </summary>
        public static void CallStatServer(string accountId, string osVersion, string programLongName,
            string programVersion, string engineVersion, string returnCode, string runType)
        {
            try
            {
                object o = ConfigurationSettings.AppSettings["StatsUrl"];
                string url = (o == null) ? "" : o.ToString();
                url += "?accountid=" + Uri.EscapeDataString(accountId)
                    + "&os=" + Uri.EscapeDataString(osVersion)
                    + "&program=" + Uri.EscapeDataString(programLongName)
                    + "&version=" + Uri.EscapeDataString(programVersion)
                    + "&engine=" + Uri.EscapeDataString(engineVersion)
                    + "&rc=" + Uri.EscapeDataString(returnCode)
                    + "&type=" + Uri.EscapeDataString(runType);

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 10000;
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                response.Close();
            }
            catch (Exception e)
            {
                SysUtils.EventLogger("Stats Server Error: " + e.ToString());
            }
        }
    }
}
