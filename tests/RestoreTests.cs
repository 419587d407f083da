/*
 * Restores from a backup made in the constructor of three files under one rule. ListIndex walks
 * the engine's index of backed-up files and maps each file name to its index id. Restore queues
 * chosen ids, sets the target location, overwrite flag, restore type and file count on the
 * manager, then runs through a Recorder. The tests check where files land, overwrite handling,
 * restore packages and the XML run log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Velbeza.Shared;
using Xunit;

public class RestoreTests
{
    BackupManager manager;
    string source;
    string target;

    public RestoreTests()
    {
        TestSetup.FreshEngine();
        manager = BackupManager.Instance;
        source = TestSetup.NewFolder("source");
        target = TestSetup.NewFolder("restore");
        TestSetup.MakeFiles(source, "a.jpg", "picture", "docs/b.doc", "document", "docs/old/c.txt", "text");
        OlbEngine.RuleAdd(0, source);
        using (Recorder recorder = new Recorder())
        {
            recorder.Run(BackupType.Manual);
        }
    }

    /// <summary>
    /// The backed-up files by name, as a client lists them to choose from.
    /// </summary>
    Dictionary<string, ulong> ListIndex(List<string> details)
    {
        Dictionary<string, ulong> ids = new Dictionary<string, ulong>();
        // All out values the engine fills for each file; they are reused for every call.
        ulong index = 0, create = 0, access = 0, write = 0, size = 0, backup = 0;
        uint attributes = 0;
        int state = 0, directorySize = 260;
        StringBuilder shortName = new StringBuilder(14), name = new StringBuilder(260), directory = new StringBuilder(260);
        OlbEngine.IndexResetEnumeration();
        // Enumeration ends at the first non-zero result.
        while (OlbEngine.IndexGetNextFile(ref index, ref attributes, ref create, ref access, ref write, ref size,
            shortName, name, ref backup, ref state, directory, ref directorySize) == 0)
        {
            // Keyed by bare file name, so two files of the same name in different folders would
            // keep only the last id.
            ids[name.ToString()] = index;
            details.Add(directory + name.ToString() + " " + size + " " + shortName);
            // The backup time is a Windows file time and must be today, and the last write must
            // not be after it.
            Assert.Equal(DateTime.Today, DateTime.FromFileTime((long)backup).Date);
            Assert.True(write <= backup);
        }
        return ids;
    }

    void Restore(bool overwrite, BackupType type, params ulong[] ids)
    {
        foreach (ulong id in ids)
        {
            // Each chosen id is queued before the run; with no ids the list stays empty for a
            // restore of everything.
            OlbEngine.RestoreListAdd(id, 0);
        }
        manager.location = target;
        BackupManager.SetOverwrite(overwrite);
        manager.RestoreType = type;
        // With no ids, the count is set to all three files; otherwise it is the number chosen.
        manager.fileCount = ids.Length == 0 ? 3 : ids.Length;
        using (Recorder recorder = new Recorder())
        {
            recorder.Run(type);
            Assert.Equal(0u, recorder.Code);
            Assert.Equal("NoError", recorder.Message);
        }
    }

    [Fact]
    public void ChosenFilesAreRestoredUnderTheLocation()
    {
        List<string> details = new List<string>();
        Dictionary<string, ulong> ids = ListIndex(details);
        // The sizes 7, 8 and 4 are the byte lengths of "picture", "document" and "text".
        Assert.Equal(new string[] {
            TestSetup.Backslashed(source) + "a.jpg 7 a.jpg",
            TestSetup.Backslashed(source) + "docs\\b.doc 8 b.doc",
            TestSetup.Backslashed(source) + "docs\\old\\c.txt 4 c.txt" }, details);

        Restore(true, BackupType.RestoreFile, ids["b.doc"]);
        // The file keeps its path below the source folder, so it lands in target's docs folder.
        Assert.Equal("document", File.ReadAllText(target + "docs/b.doc"));
        Assert.False(File.Exists(target + "a.jpg"));
        Assert.Equal(0, manager.GetFailedFileCount());
    }

    [Fact]
    public void WithoutOverwriteAnExistingFileIsKeptAndFails()
    {
        // A newer a.jpg already in the target lets the restore without overwrite hit an existing
        // file.
        TestSetup.MakeFiles(target, "a.jpg", "newer picture");
        Restore(false, BackupType.RestoreAll);
        Assert.Equal("newer picture", File.ReadAllText(target + "a.jpg"));
        Assert.Equal("document", File.ReadAllText(target + "docs/b.doc"));
        Assert.Equal("text", File.ReadAllText(target + "docs/old/c.txt"));
        Assert.Equal(1, manager.GetFailedFileCount());
        // The one failure is that a.jpg, with ENG_FileExists, while the other two files are
        // restored.
        Assert.Equal((uint)BuEngError.ENG_FileExists, AccountEvent.Instance.failedFileInfo[0].errorCode);

        Restore(true, BackupType.RestoreAll);
        Assert.Equal("picture", File.ReadAllText(target + "a.jpg"));
        Assert.Equal(0, manager.GetFailedFileCount());
    }

    [Fact]
    public void RestorePackageUnpacksABackupSet()
    {
        Assert.Equal(0u, OlbEngine.UnpackRestorePackage(TestSetup.Store + "Default", target));
        Assert.Equal("text", File.ReadAllText(target + "docs/old/c.txt"));
        // A set folder that does not exist in the store gives a non-zero code.
        Assert.NotEqual(0u, OlbEngine.UnpackRestorePackage(TestSetup.Store + "None", target));
    }

    [Fact]
    public void LogKeepsEachRunNewestFirstWithItsFailedFiles()
    {
        TestSetup.MakeFiles(target, "a.jpg", "newer picture");
        // Events are found by their start time, written to the second.
        System.Threading.Thread.Sleep(1100);
        Restore(false, BackupType.RestoreAll);

        XmlDocument log = new XmlDocument();
        log.Load(Config.LogXmlFilePath);
        XmlNodeList events = log.DocumentElement.ChildNodes;
        // One event for the constructor's backup and one for the restore, with the newest first.
        Assert.Equal(2, events.Count);
        Assert.Equal("typeRestoreAll", events[0]["type"].InnerText);
        // Three files were listed but one failed, so two count as changed, while the total comes
        // from manager.fileCount.
        Assert.Equal("2", events[0]["changedfilecount"].InnerText);
        Assert.Equal("3", events[0]["totalfilecount"].InnerText);
        Assert.Equal("1", events[0]["failedcount"].InnerText);
        Assert.Equal("typeManualBackup", events[1]["type"].InnerText);
        Assert.Equal("0", events[1]["errorcode"].InnerText);
        Assert.Equal("3", events[1]["changedfilecount"].InnerText);

        AccountLog accountLog = new AccountLog();
        // The failed-file text is found by the run's start time, and target's trailing slash is
        // trimmed from the path.
        Assert.Equal("File:  a.jpg\nPath:  " + target.TrimEnd('/') + "\nError:  ENG_FileExists",
            accountLog.GetFailedFileString(events[0]["start"].InnerText));
        // The backup had no failed files, so its entry gives null.
        Assert.Null(accountLog.GetFailedFileString(events[1]["start"].InnerText));
    }

    [Fact]
    public void LogKeepsFiftyEvents()
    {
        // Clears the failed list so each written event carries none.
        AccountEvent.Instance.failedFileInfo = new List<FailedFileInfo>();
        for (int i = 0; i < 55; i++)
        {
            AccountEvent.Instance.eventType = "run" + i;
            new AccountLog().WriteToXml();
        }
        XmlDocument log = new XmlDocument();
        log.Load(Config.LogXmlFilePath);
        Assert.Equal(50, log.DocumentElement.ChildNodes.Count);
        // After 55 writes only 50 are kept; the newest, run54, comes first and the five oldest are
        // gone.
        Assert.Equal("run54", log.DocumentElement.FirstChild["type"].InnerText);
    }
}
