/*
 * Records what BackupManager reports during a backup or restore and checks the results. Recorder
 * subscribes to the events of the shared BackupManager.Instance when it is built and unsubscribes
 * in Dispose. It keeps the event names in order, plus the completion code, message and
 * new-or-changed count. Run starts a backup or restore thread and blocks in TestSetup.WaitUntil
 * until the run has completed and the manager is idle. BackupTests checks event order, counters,
 * timestamps, failed files and pause or cancel handling against one source folder with two files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Velbeza.Shared;
using Xunit;

/// <summary>
/// Listens to BackupManager's events for one test, as a client does, and stops listening after.
/// </summary>
public class Recorder : IDisposable
{
    public List<string> Events = new List<string>();
    /// <summary>
    /// Starts at uint.MaxValue rather than 0, so an assertion that the code is 0 only passes once
    /// Complete has set it.
    /// </summary>
    public uint Code = uint.MaxValue;
    public string Message;
    public long NewOrChanged;
    public bool Completed;
    public bool PauseOnStart;
    BackupManager manager = BackupManager.Instance;

    public Recorder()
    {
        manager.OnBackupStarted += Started;
        manager.OnScan += Scanned;
        manager.OnTransfer += Transferred;
        manager.OnComplete += Complete;
        manager.OnBackupCompleted += BackupCompleted;
    }

    /// <summary>
    /// The lock guards the list because the handlers are called from the manager's run thread while
    /// the test reads it. Only the first "transfer" a recorder sees is kept, and every other name
    /// is appended each time. So the first test expects a single "transfer" although two files end
    /// up in the store.
    /// </summary>
    void Add(string e) { lock (Events) { if (!Events.Contains(e) || e != "transfer") Events.Add(e); } }
    void Started(object sender, EventArgs e)
    {
        Add("started");
        // As a user's click on pause during the run.
        manager.BackupPaused = PauseOnStart;
    }
    /// <summary>
    /// Records only the file name, not its directory, so the expected entries read "scan a.jpg" and
    /// "scan b.doc".
    /// </summary>
    uint Scanned(int reason, string directory, string file, ulong bytes, long delta) { Add("scan " + file); return 0; }
    uint Transferred(int phase, ulong total, ulong done)
    {
        // Only the compress/decompress phase counts; other progress phases are ignored.
        if (phase == (int)OlbEngineEnums.Progress.PROGRESS_COMPRESS_OR_DECOMPRESS_FILE) Add("transfer");
        return 0;
    }
    void Complete(uint code, string message, BackupType type, long count)
    {
        Add("complete");
        Code = code;
        Message = message;
        NewOrChanged = count;
        // Run waits on this flag; it is set after the code, message and count.
        Completed = true;
    }
    void BackupCompleted(object sender, BackupCompletedEventArgs e) { Add("backupcompleted"); }

    /// <summary>
    /// Runs one backup or restore through the manager and waits for its thread to end.
    /// </summary>
    public void Run(BackupType type)
    {
        Completed = false;
        // Manual and Scheduled start a backup; any other type starts a restore. RunRestoreThread
        // takes no type, so callers set manager.RestoreType first, as RestoreTests does.
        int status = type == BackupType.Manual || type == BackupType.Scheduled ? manager.RunBackupThread(type) : manager.RunRestoreThread();
        // If the start were refused, no completion would come and WaitUntil would wait in vain, so
        // the status is checked first.
        Assert.Equal((int)BackupManagerErrors.STATUS_GENERAL_SUCCESS, status);
        // Also waiting for IsBackingUp and IsRestoring to clear lets the next Run start on an idle
        // manager. A start during a run returns STATUS_BACKUP_OR_RESTORE_ALREADY_RUNNING, as the
        // pause test shows.
        TestSetup.WaitUntil(() => Completed && !manager.IsBackingUp && !manager.IsRestoring);
    }

    public void Dispose()
    {
        manager.OnBackupStarted -= Started;
        manager.OnScan -= Scanned;
        manager.OnTransfer -= Transferred;
        manager.OnComplete -= Complete;
        manager.OnBackupCompleted -= BackupCompleted;
        // The manager is a shared instance, so a pause left by PauseOnStart must not reach the
        // next test.
        manager.BackupPaused = false;
    }
}

public class BackupTests
{
    BackupManager manager;
    string source;

    public BackupTests()
    {
        // xUnit builds a new instance for each test, so each test starts on a fresh engine with
        // one type-0 rule. That rule covers a.jpg and docs/b.doc.
        TestSetup.FreshEngine();
        manager = BackupManager.Instance;
        source = TestSetup.NewFolder("source");
        TestSetup.MakeFiles(source, "a.jpg", "picture", "docs/b.doc", "document");
        OlbEngine.RuleAdd(0, source);
    }

    [Fact]
    public void ManualBackupCopiesTheFilesAndReportsEachStep()
    {
        using (Recorder recorder = new Recorder())
        {
            recorder.Run(BackupType.Manual);

            // The order expected is start, one scan per file, the single recorded transfer, then
            // Complete before OnBackupCompleted.
            Assert.Equal(new string[] { "started", "scan a.jpg", "transfer", "scan b.doc", "complete", "backupcompleted" }, recorder.Events);
            Assert.Equal(0u, recorder.Code);
            Assert.Equal("NoError", recorder.Message);
            Assert.Equal(2, recorder.NewOrChanged);
            Assert.Equal(100, manager.PercentCompleted);
            Assert.Equal(2, Directory.GetFiles(TestSetup.Store + "Default/data").Length);
            Assert.Equal(2, manager.LastSuccessfulBackupFileCount);
            Assert.Equal(2, manager.LastSuccessfulBackupNewOrChangedFileCount);
            Assert.Equal(DateTime.Today, manager.LastBackupTime.Date);
            Assert.Equal(manager.LastBackupTime, manager.LastSuccessfulBackupTime);
            // A manual backup leaves the scheduled time at DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, manager.LastScheduledBackupTime);
            // After a manual backup the reminder is expected 14 days after today.
            Assert.Equal(DateTime.Today.AddDays(14), Config.NextManualBackupReminder.Date);
        }
    }

    [Fact]
    public void OnlyNewOrChangedFilesCountAgain()
    {
        using (Recorder recorder = new Recorder())
        {
            recorder.Run(BackupType.Manual);
            recorder.Run(BackupType.Scheduled);
            // The scheduled run right after the manual one finds nothing new or changed, so the
            // count is 0.
            Assert.Equal(0, recorder.NewOrChanged);
            Assert.Equal(DateTime.Today, manager.LastScheduledBackupTime.Date);

            File.WriteAllText(source + "a.jpg", "another picture");
            recorder.Run(BackupType.Manual);
            // Only the rewritten a.jpg counts as changed, while the file count stays at both
            // files.
            Assert.Equal(1, recorder.NewOrChanged);
            Assert.Equal(2, manager.LastSuccessfulBackupFileCount);
        }
    }

    [Fact]
    public void UnreadableFileIsReportedAsFailed()
    {
        // A link to a file that is not there cannot be read, even by root.
        System.Diagnostics.Process.Start("ln", "-s " + source + "missing.txt " + source + "gone.txt").WaitForExit();
        using (Recorder recorder = new Recorder())
        {
            recorder.Run(BackupType.Manual);
            Assert.Equal(0u, recorder.Code);
            // The run still completes with code 0; the bad file shows up only in the failed-file
            // count and list.
            Assert.Equal(1, manager.GetFailedFileCount());
            FailedFileInfo failed = AccountEvent.Instance.failedFileInfo[0];
            Assert.Equal(TestSetup.Backslashed(source + "gone.txt"), failed.path);
            Assert.Equal(2u, failed.errorCode);
            // A failed file clears isLastBackupErrorFree even though the completion code is 0.
            Assert.False(manager.isLastBackupErrorFree);
        }
    }

    [Fact]
    public void PausedBackupWaitsAndCancelEndsItWithItsCode()
    {
        // 0 resumes the paused run; 1 and 2 are passed to SetCancel.
        foreach (int cancel in new int[] { 0, 1, 2 })
        {
            using (Recorder recorder = new Recorder())
            {
                recorder.PauseOnStart = true;
                Assert.Equal((int)BackupManagerErrors.STATUS_GENERAL_SUCCESS, manager.RunBackupThread(BackupType.Manual));
                // Waits for any event after "started" so the run is known to be under way while
                // paused.
                TestSetup.WaitUntil(() => recorder.Events.Count > 1);
                // Gives the run time to finish if the pause were ignored, so the next assertion
                // can catch that.
                System.Threading.Thread.Sleep(200);
                Assert.False(recorder.Completed);
                // A second start is refused while the paused run still holds the manager.
                Assert.Equal((int)BackupManagerErrors.STATUS_BACKUP_OR_RESTORE_ALREADY_RUNNING, manager.RunBackupThread(BackupType.Manual));

                if (cancel == 0)
                {
                    manager.BackupPaused = false;
                }
                else
                {
                    manager.SetCancel(cancel);
                }
                TestSetup.WaitUntil(() => recorder.Completed && !manager.IsBackingUp);
                // Only cancel value 2 ends with ENG_EngineCancelled; value 1 completes with 0.
                Assert.Equal(cancel == 2 ? (uint)BuEngError.ENG_EngineCancelled : 0u, recorder.Code);
                // Only the resumed run gets as far as scanning b.doc.
                Assert.Equal(cancel == 0, recorder.Events.Contains("scan b.doc"));
            }
            // The constructor runs once per test, but this loop runs three times, so the engine
            // and rule are rebuilt each pass.
            TestSetup.FreshEngine();
            OlbEngine.RuleAdd(0, source);
        }
    }
}
