/*
 * Runs scans through BackupManager and reads the totals that RuleStat.Instance collects. The
 * constructor gives each test a fresh engine with one rule over a.jpg, docs/b.doc and docs/c.xyz
 * of 5, 3 and 1 bytes. Scan starts the scan thread and waits until it ends. The tests check
 * per-category totals, file listing, overlapping rules, deltas after a backup, and cancelling.
 */
using System;
using System.Collections.Generic;
using Velbeza.Shared;
using Xunit;

public class ScanTests
{
    BackupManager manager;
    RuleStat stats;
    string source;

    public ScanTests()
    {
        TestSetup.FreshEngine();
        manager = BackupManager.Instance;
        stats = RuleStat.Instance;
        source = TestSetup.NewFolder("source");
        TestSetup.MakeFiles(source, "a.jpg", "12345", "docs/b.doc", "123", "docs/c.xyz", "1");
        OlbEngine.RuleAdd(0, source);
    }

    void Scan()
    {
        Assert.Equal((int)BackupManagerErrors.STATUS_GENERAL_SUCCESS, manager.RunScanThread());
        // Waits only on IsScanning, since no completion event is subscribed.
        TestSetup.WaitUntil(() => !manager.IsScanning);
    }

    [Fact]
    public void ScanTotalsEachCategoryAndListsTheFiles()
    {
        List<ulong> updates = new List<ulong>();
        EventHandler<ScanStatsUpdatedEventArgs> onUpdate = delegate(object sender, ScanStatsUpdatedEventArgs e) { updates.Add(e.FileCount); };
        stats.OnScanStatsUpdated += onUpdate;
        try
        {
            Scan();
        }
        finally
        {
            stats.OnScanStatsUpdated -= onUpdate;
        }

        Assert.True(stats.LastScanSuccessful);
        // One update per file, with the running count 1, 2, 3.
        Assert.Equal(new ulong[] { 1, 2, 3 }, updates);
        Assert.Equal(3ul, stats.FileCount);
        // 5 + 3 + 1 = 9 bytes, and before any backup all of them count as delta.
        Assert.Equal(9ul, stats.TotalByteCount);
        Assert.Equal(9ul, stats.DeltaByteCount);
        Assert.Equal(1, stats.ImageFileCount);
        Assert.Equal(5ul, stats.ImageByteCount);
        Assert.Equal(1, stats.DocumentFileCount);
        Assert.Equal(0, stats.MusicFileCount);
        // c.xyz is neither image, document nor music, so it counts as custom.
        Assert.True(stats.ContainsCustomFiles);

        string docs = TestSetup.Backslashed(source + "docs\\");
        Assert.Equal(3, stats.Files.Length);
        Assert.True(stats.IsFileInRuleStat(docs + "b.doc"));
        // b.doc lies under docs, so the same name directly under the source is not in the scan.
        Assert.False(stats.IsFileInRuleStat(TestSetup.Backslashed(source + "b.doc")));
        // The source folder is matched without its trailing separator.
        Assert.True(stats.IsDirPartOfBackup(TestSetup.Backslashed(source.TrimEnd('/'))));
        Assert.False(stats.IsDirPartOfBackup(TestSetup.Backslashed(source + "other")));
    }

    [Fact]
    public void FileThatTwoRulesReachIsCountedOnce()
    {
        // A second rule that also reaches b.doc must not add it twice.
        OlbEngine.RuleAdd(0, source + "docs\\*.doc");
        Scan();
        Assert.Equal(3ul, stats.FileCount);
        Assert.Equal(3, stats.Files.Length);
    }

    [Fact]
    public void ScanAfterABackupCountsNoDelta()
    {
        using (Recorder recorder = new Recorder())
        {
            recorder.Run(BackupType.Manual);
        }
        Scan();
        Assert.Equal(3ul, stats.FileCount);
        // After a backup nothing has changed, so the delta is 0 overall and for images.
        Assert.Equal(0ul, stats.DeltaByteCount);
        Assert.Equal(0, stats.ImageDeltaByteCount);
    }

    [Fact]
    public void CancelScanStopsAtTheNextFile()
    {
        // Cancels on the first scan callback; the test then expects exactly one file counted.
        OlbEngine.ScanDelegate cancel = delegate(int reason, string directory, string file, ulong bytes, long delta)
        {
            manager.CancelScan(false);
            return 0;
        };
        manager.OnScan += cancel;
        try
        {
            Scan();
        }
        finally
        {
            manager.OnScan -= cancel;
        }
        Assert.Equal(1ul, stats.FileCount);
        Assert.Single(stats.Files);
    }
}
