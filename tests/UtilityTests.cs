/*
 * Checks the shared helpers one behaviour at a time: the category scan and its events, string and
 * time utilities, settings read from the machine registry with defaults, and what gets run or
 * written for updates, the debug log and the system event log. Calls whose result depends on app
 * settings go through Probe, built in a fresh AppDomain by TestSetup.InDomainWith, so each changed
 * setting is read anew. MigrationTests checks that old category and rule files are turned into the
 * rules XML, and that old engine databases are moved across.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using Velbeza.Shared;
using Xunit;

public class UtilityTests
{
    public UtilityTests()
    {
        // Each test starts from an empty app data folder, so log files and settings from earlier
        // tests are gone.
        TestSetup.FreshEngine();
    }

    [Fact]
    public void CategoryStatCountsEachCategorysFiles()
    {
        string tree = TestSetup.NewFolder("tree");
        // Pictures should find a.jpg and trip/b.jpg, 5 + 3 = 8 bytes, and Documents should find
        // trip/c.doc with 7 bytes; notes.txt sits in the tree, where only jpg and doc are
        // registered.
        TestSetup.MakeFiles(tree, "a.jpg", "12345", "trip/b.jpg", "123", "trip/c.doc", "1234567", "notes.txt", "1");
        CategoryStat stat = new CategoryStat();
        stat.AddFileType("Pictures", tree, "jpg");
        stat.AddFileType("Documents", tree, "doc");
        stat.AddFileType("Documents", Path.GetTempPath(), "txt");
        int updates = 0;
        ManualResetEvent done = new ManualResetEvent(false);
        // Handlers may run off the test thread, so the count is raised with Interlocked and
        // completion is signalled with an event.
        stat.OnStatsUpdated += delegate(object sender, StatsUpdatedEventArgs e) { Interlocked.Increment(ref updates); };
        stat.OnScanCompleted += delegate(object sender, EventArgs e) { done.Set(); };

        Assert.False(stat.HasScanned);
        stat.Scan();
        Assert.True(done.WaitOne(30000));
        Assert.True(stat.HasScanned);
        // The scan is expected to report exactly three updates across its categories.
        Assert.Equal(3, updates);
        Assert.Equal(2, stat["Pictures"].FileCount);
        Assert.Equal(8, stat["Pictures"].ByteCount);
        // The temp folder is excluded, so its notes.txt is not counted.
        Assert.Equal(1, stat["Documents"].FileCount);
        Assert.Equal(7, stat["Documents"].ByteCount);

        // A handler that throws ends its category's scan, and the scan still completes.
        CategoryStat failing = new CategoryStat();
        failing.AddFileType("Pictures", tree, "jpg");
        failing.OnStatsUpdated += delegate(object sender, StatsUpdatedEventArgs e) { throw new InvalidOperationException(); };
        failing.OnScanCompleted += delegate(object sender, EventArgs e) { done.Set(); };
        // The event was set by the first scan, so it is reset before the second scan can be waited
        // on.
        done.Reset();
        failing.Scan();
        Assert.True(done.WaitOne(30000));
        // Only one of the tree's two jpg files is counted, so the throwing handler stopped the
        // Pictures scan after its first file.
        Assert.Equal(1, failing["Pictures"].FileCount);
    }

    [Fact]
    public void UtilitiesGiveTheirDocumentedResults()
    {
        Assert.Equal("5D-41-40-2A-BC-4B-2A-76-B9-71-9D-91-10-17-C5-92", BackupUtils.Md5AsString("hello"));
        Assert.True(BackupUtils.IsEmail("ann.lee@mail.example.com"));
        Assert.False(BackupUtils.IsEmail("ann.lee@"));
        Assert.False(BackupUtils.IsEmail(null));
        Assert.True(BackupUtils.CheckDangerTags("plain <b>text</b>"));
        Assert.False(BackupUtils.CheckDangerTags("a <script>x</script>"));
        Assert.False(BackupUtils.CheckDangerTags("a <SCRIPT>x</SCRIPT>"));
        Assert.False(BackupUtils.CheckDangerTags("<% x %>"));
        Assert.Equal("cba", BackupUtils.Reverse("abc"));

        string guid, installDate;
        string[] namevals;
        // A package made by TacoEncode splits into the part before '?', the '&'-separated pairs
        // and the last part.
        BackupUtils.DecodePackage(BackupUtils.TacoEncode("G?a=1&b=2&D"), out guid, out installDate, out namevals);
        Assert.Equal("G", guid);
        Assert.Equal("D", installDate);
        Assert.Equal(new string[] { "a=1", "b=2" }, namevals);
        // Input that cannot be decoded gives an empty guid and no pairs instead of throwing.
        BackupUtils.DecodePackage("not base64!", out guid, out installDate, out namevals);
        Assert.Equal("", guid);
        Assert.Empty(namevals);

        DateTime start = DateTime.Now.AddSeconds(-10);
        // A fifth of the bytes done in about ten seconds leaves about forty seconds for the other
        // four fifths; the range allows for the clock moving during the call.
        Assert.InRange(BackupUtils.CalcTimeRemaining(start, 1000000, 5000000).TotalSeconds, 38, 40);
        // A start time in the future with nothing done still gives one second instead of an error.
        Assert.Equal(TimeSpan.FromSeconds(1), BackupUtils.CalcTimeRemaining(DateTime.Now.AddSeconds(5), 0, 96000));
        Assert.Equal(TimeSpan.FromMinutes(90), BackupUtils.CalcTimeElapsed(start, start.AddMinutes(90)));
    }

    [Fact]
    public void MachineSettingsComeFromTheRegistryOrTheirDefaults()
    {
        // The false argument means an absent key is not an error, so the defaults are read from a
        // clean state.
        Registry.LocalMachine.DeleteSubKeyTree(Config.RegistryPath, false);
        Assert.Equal("us", BackupUtils.GetLocale());
        Assert.Equal(14, BackupUtils.GetReminderDelay());
        Assert.Equal(14, BackupUtils.GetReminderInterval());
        Assert.Equal(-1, BackupUtils.GetUpsell());
        Assert.Equal("", BackupUtils.GetPackage());

        RegistryKey key = Registry.LocalMachine.CreateSubKey(Config.RegistryPath);
        key.SetValue("Locale", "de");
        // RDelay is stored as a number and RInterval as text; both read back as ints, while an
        // Upsell that is not a number falls back to -1.
        key.SetValue("RDelay", 3);
        key.SetValue("RInterval", "7");
        key.SetValue("Upsell", "not a number");
        key.SetValue("DSOE", "=QXP");
        key.Close();
        try
        {
            Assert.Equal("de", BackupUtils.GetLocale());
            Assert.Equal(3, BackupUtils.GetReminderDelay());
            Assert.Equal(7, BackupUtils.GetReminderInterval());
            Assert.Equal(-1, BackupUtils.GetUpsell());
            Assert.Equal("=QXP", BackupUtils.GetPackage());
        }
        finally
        {
            // The key is deleted even if an assertion fails, so the other tests still see the
            // default values.
            Registry.LocalMachine.DeleteSubKeyTree(Config.RegistryPath, false);
        }
    }

    /// <summary>
    /// Runs the calls whose app settings a test changes, in an AppDomain of their own.
    /// </summary>
    public class Probe : MarshalByRefObject
    {
        /// <summary>
        /// The tag is read inside the Probe's own AppDomain, so it reflects the settings that
        /// domain was created with.
        /// </summary>
        public string ServiceTag()
        {
            return BackupUtils.GetServiceTag();
        }

        public void Debug(bool enable, string message)
        {
            Logger.EnableLogging = enable;
            Logger.Debug(message);
        }
    }

    [Fact]
    public void ServiceTagIsTheSpoofedOneWhenSet()
    {
        // With no spoofing setting the tag is empty; with the prefix set, the rest of the tag
        // after its four characters parses as a date that is today.
        Assert.Equal("", TestSetup.InDomainWith<Probe>().ServiceTag());
        string tag = TestSetup.InDomainWith<Probe>("SpoofedServiceTag", "TAG-").ServiceTag();
        Assert.StartsWith("TAG-", tag);
        Assert.Equal(DateTime.Today, DateTime.Parse(tag.Substring(4)).Date);
    }

    [Fact]
    public void NoConnectionReadsAsOffline()
    {
        // Where the tests run no connection is expected, so the property must read false and not
        // throw.
        Assert.False(BackupUtils.IsConnectedToInternet);
    }

    [Fact]
    public void UpdaterStartsFromTheModuleFolder()
    {
        // No updater yet: nothing starts and nothing is thrown.
        BackupUtils.CheckForUpdates(true);
        Directory.CreateDirectory(Config.ModulePath);
        string updater = Path.Combine(Config.ModulePath, Config.UpdaterExe);
        File.WriteAllText(updater, "#!/bin/sh\necho \"$1\" > " + TestSetup.Root + "updater-args\n");
        Process.Start("chmod", "+x " + updater).WaitForExit();
        BackupUtils.CheckForUpdates(false);
        // The updater runs as a separate process, so the test waits until the argument has
        // actually been written.
        TestSetup.WaitUntil(() => File.Exists(TestSetup.Root + "updater-args") && File.ReadAllText(TestSetup.Root + "updater-args").Length > 0);
        // A false argument makes the updater start with -q.
        Assert.Equal("-q\n", File.ReadAllText(TestSetup.Root + "updater-args"));
    }

    [Fact]
    public void DebugLogIsWrittenOnlyWhenEnabledAtDebugLevel()
    {
        string log = Config.AppDataPath + "ClientLog.txt";
        TestSetup.InDomainWith<Probe>().Debug(false, "not enabled");
        TestSetup.InDomainWith<Probe>("LogLevel", "info").Debug(true, "info level");
        // Neither a disabled logger nor the info level writes the log file.
        Assert.False(File.Exists(log));
        TestSetup.InDomainWith<Probe>().Debug(true, "first");
        TestSetup.InDomainWith<Probe>().Debug(true, "second");
        string[] lines = File.ReadAllLines(log);
        // Two separate AppDomains each add a line, so the log is appended to rather than
        // overwritten, and each line ends with ": " and its message.
        Assert.Equal(2, lines.Length);
        Assert.EndsWith(": first", lines[0]);
        Assert.EndsWith(": second", lines[1]);
    }

    [Fact]
    public void EventLoggerEntriesCanBeRead()
    {
        string folder = TestSetup.NewFolder("eventlog");
        // The variable points Mono's event log at files in a new folder, and it is cleared
        // afterwards so later tests use the default log.
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
        try
        {
            SysUtils.EventLogger("something failed");
            EventLog log = new EventLog("Application");
            // The newest entry is the last one, so it must be the error just written under the
            // program's long name.
            EventLogEntry last = log.Entries[log.Entries.Count - 1];
            Assert.Equal("something failed", last.Message);
            Assert.Equal(Config.ProgramLongName, last.Source);
            Assert.Equal(EventLogEntryType.Error, last.EntryType);
        }
        finally
        {
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
        }
    }
}

public class MigrationTests
{
    public MigrationTests()
    {
        // Each test starts on an empty app data folder, so no rules XML is left over from another
        // test.
        TestSetup.FreshEngine();
    }

    [Fact]
    public void OldCategoriesAndRulesMoveToRulesXml()
    {
        string old = Config.OldAppDataPath;
        Directory.CreateDirectory(Config.OldAppWorkDataPath);
        File.WriteAllText(Config.CategoryXmlFilePath,
            "<categories><category id=\"photo\" checked=\"true\" /><category id=\"audio\" checked=\"false\" />"
            + "<category id=\"financial\" checked=\"true\" /><category id=\"games\" checked=\"true\" /></categories>");
        // The old rules file is the engine's own: one include rule, one exclude rule.
        File.WriteAllText(Config.OldRulesIclFilePath, "0\t/home/ann/letter.doc\n1\t/home/ann/tmp\n");
        // keep.txt is not a database; it only shows that the whole old folder is removed, not just
        // its databases.
        TestSetup.MakeFiles(Config.OldAppWorkDataPath, "set1.@db", "db one", "set2.@db", "db two", "keep.txt", "x");
        File.WriteAllText(Config.AutoUpdaterInstallerPath, "installer");
        File.WriteAllText(Config.DoubleUpInstallerPath, "installer");

        BackupUtils.MigrateCategoryAndRulesToXml();

        XmlDocument rules = new XmlDocument();
        rules.Load(Config.RuleXmlFilePath);
        System.Collections.Generic.List<string> patterns = new System.Collections.Generic.List<string>();
        foreach (XmlElement rule in rules.GetElementsByTagName("rule"))
        {
            patterns.Add(rule.GetAttribute("pattern"));
        }
        string home = SysUtils.UserHomePath + "\\*.";
        // The count leaves room for the picture and financial patterns plus a single rule from the
        // old file, its include rule, which comes last with its slashes turned into backslashes.
        Assert.Equal(Rules.PictureFiles.Length + Rules.FinancialFiles.Length + 1, patterns.Count);
        Assert.Contains(home + "jpg", patterns);
        Assert.Contains(home + "qdf", patterns);
        Assert.DoesNotContain(home + "mp3", patterns);
        Assert.Equal("\\home\\ann\\letter.doc", patterns[patterns.Count - 1]);

        // Both engine databases are expected under BuEng in the user folder, with their contents
        // kept.
        Assert.Equal("db two", File.ReadAllText(Config.UserFolderPath + "BuEng/set2.@db"));
        Assert.True(File.Exists(Config.UserFolderPath + "BuEng/set1.@db"));
        Assert.False(Directory.Exists(old));
        Assert.False(File.Exists(Config.AutoUpdaterInstallerPath));
        Assert.False(File.Exists(Config.DoubleUpInstallerPath));
    }

    [Fact]
    public void WithoutAnOldCategoryFileNothingIsMigrated()
    {
        // On a fresh engine with no old category file, no rules XML is written.
        BackupUtils.MigrateCategoryAndRulesToXml();
        Assert.False(File.Exists(Config.RuleXmlFilePath));
    }
}
