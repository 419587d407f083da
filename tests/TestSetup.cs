using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using Velbeza.Shared;
using Xunit;

// The engine, BackupManager and RuleStat are one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Points the app settings at a temporary folder of this run and at a free port of 127.0.0.1
/// (before anything reads them), and gives each test a fresh engine: no settings, no rules and
/// an empty store.
/// </summary>
public static class TestSetup
{
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "velbeza-tests-" + Guid.NewGuid().ToString("N")) + "/";
    public static readonly int Port = FreePort();
    public static string Store;

    static TestSetup()
    {
        Directory.CreateDirectory(Root);
        SetAppSettings(
            "AppDataPath", Root + "appdata/",
            "UserFolderPath", Root + "user/",
            "OldAppDataPath", Root + "old/",
            "OldAppWorkDataPath", Root + "old/work/",
            "AutoUpdaterInstallerPath", Root + "AutoUpdaterInstaller.exe",
            "DoubleUpInstallerPath", Root + "DoubleUpInstaller.exe",
            "ModulePath", Root + "modules",
            "WsvcUrl", "http://127.0.0.1:" + Port + "/uswsvc/Service.asmx",
            "StatsUrl", "http://127.0.0.1:" + Port + "/stats",
            "RalvaTo_com_backup_wsvcsolvimex_Service", "http://127.0.0.1:" + Port + "/wsvcsolvimex/Service.asmx");
    }

    /// <summary>
    /// Writes the pairs into the tests' app settings (or application settings), in the app config
    /// and in the copy System.Web reads under Mono.
    /// </summary>
    static void SetAppSettings(params string[] pairs)
    {
        string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        foreach (string file in new string[] { config, Path.Combine(Path.GetDirectoryName(config), "System.Web.dll.config") })
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlNode appSettings = doc.SelectSingleNode("/configuration/appSettings");
            for (int i = 0; i < pairs.Length; i += 2)
            {
                XmlNode setting = doc.SelectSingleNode("//setting[@name='" + pairs[i] + "']/value");
                if (setting != null)
                {
                    setting.InnerText = pairs[i + 1];
                    continue;
                }
                XmlElement add = (XmlElement)appSettings.SelectSingleNode("add[@key='" + pairs[i] + "']");
                if (add == null)
                {
                    add = doc.CreateElement("add");
                    add.SetAttribute("key", pairs[i]);
                    appSettings.AppendChild(add);
                }
                add.SetAttribute("value", pairs[i + 1]);
            }
            doc.Save(file);
        }
        ConfigurationManager.RefreshSection("appSettings");
    }

    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Starts the engine afresh on the configured app data folder and a new, empty store.
    /// </summary>
    public static void FreshEngine()
    {
        Directory.CreateDirectory(Config.AppDataPath);
        foreach (string file in Directory.GetFiles(Config.AppDataPath))
        {
            File.Delete(file);
        }
        Store = NewFolder("store");
        OlbEngine.SetAppDataPath(Config.AppDataPath);
        OlbEngine.SetBackupUrl(Store);
        OlbEngine.SetBackupSetName("Default");
    }

    public static string NewFolder(string name)
    {
        string folder = Root + name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "/";
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>
    /// Makes the files, each given as a path under the folder and its text.
    /// </summary>
    public static void MakeFiles(string folder, params string[] pathsAndTexts)
    {
        for (int i = 0; i < pathsAndTexts.Length; i += 2)
        {
            string path = Path.Combine(folder, pathsAndTexts[i]);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, pathsAndTexts[i + 1]);
        }
    }

    /// <summary>
    /// The engine reports paths with backslashes.
    /// </summary>
    public static string Backslashed(string path)
    {
        return path.Replace('/', '\\');
    }

    public static void WaitUntil(Func<bool> condition)
    {
        DateTime end = DateTime.Now.AddSeconds(30);
        while (!condition())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Thread.Sleep(20);
        }
    }
}
