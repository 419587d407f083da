using System;
using System.IO;
using System.Threading;
using System.Xml;
using Velbeza.Shared;
using Xunit;

// The engine, BackupManager and RuleStat are one per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Empties the folder that the tests' app config puts every folder in, and gives each test a
/// fresh engine: no settings, no rules and an empty store.
/// </summary>
public static class TestSetup
{
    public static readonly string Root = "/tmp/velbeza-tests/";
    public static readonly int Port = new Uri(Config.WsvcUrl).Port;
    public static string Store;

    static TestSetup()
    {
        if (Directory.Exists(Root))
        {
            Directory.Delete(Root, true);
        }
        Directory.CreateDirectory(Root);
    }

    /// <summary>
    /// Makes an object of type T in a new AppDomain whose app settings are the tests' with the
    /// pairs changed. The app settings are read once in an AppDomain (and, under Mono, once a
    /// web-service proxy is built, taken over by System.Web), so a setting that a test changes is
    /// read in another.
    /// </summary>
    public static T InDomainWith<T>(params string[] pairs) where T : MarshalByRefObject
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
        XmlNode appSettings = doc.SelectSingleNode("/configuration/appSettings");
        for (int i = 0; i < pairs.Length; i += 2)
        {
            XmlElement add = doc.CreateElement("add");
            add.SetAttribute("key", pairs[i]);
            add.SetAttribute("value", pairs[i + 1]);
            appSettings.AppendChild(add);
        }
        string changed = Root + Guid.NewGuid().ToString("N") + ".config";
        doc.Save(changed);
        AppDomainSetup setup = new AppDomainSetup();
        setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
        setup.ConfigurationFile = changed;
        AppDomain domain = AppDomain.CreateDomain(changed, null, setup);
        return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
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
