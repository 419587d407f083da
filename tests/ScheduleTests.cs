/*
 * Checks the backup schedule kept by the single BackupManager: saving options and reading them
 * back after the engine is pointed at the same folder again, working out the next scheduled backup
 * from the frequency and the last scheduled backup in the engine's settings, and skipping one
 * backup. The constructor gives each test a fresh engine, so no saved schedule or last-backup time
 * carries over from an earlier test.
 */
using System;
using Velbeza.Shared;
using Xunit;

public class ScheduleTests
{
    BackupManager manager;

    public ScheduleTests()
    {
        TestSetup.FreshEngine();
        // The same manager instance serves every test, so each test sets the schedule values it
        // later reads.
        manager = BackupManager.Instance;
    }

    [Fact]
    public void SavedScheduleIsReadBackAfterTheEngineRestarts()
    {
        // The static flag is false on a fresh engine and is expected to read true only once the
        // saved options have been read back.
        Assert.False(BackupManager.IniLabelScheduleSet);
        ScheduleOptions saved = new ScheduleOptions(false, "Weekly", "Friday", 12, "3:00PM");
        saved.LabelDay = "Friday";
        // The labels are set apart from the constructor's values; the read-back checks below cover
        // only the constructor's fields and the indexes.
        saved.LabelTime = "3 PM";
        manager.SaveScheduleOptions(saved);

        // A new process starts the engine on the same folder.
        OlbEngine.SetAppDataPath(Config.AppDataPath);
        ScheduleOptions read = manager.GetScheduleOptions();

        Assert.False(read.Automatic);
        Assert.Equal("Weekly", read.Frequency);
        Assert.Equal("Friday", read.Day);
        Assert.Equal(12, read.Date);
        Assert.Equal("3:00PM", read.Time);
        // Weekly reads back as frequency index 1, Friday as day index 5 and 3:00PM as time index
        // 21; IndextoFrequency turns index 1 back into Weekly, while IndextoDay(7) gives an empty
        // string.
        Assert.Equal(1, read.FrequencyIndex);
        Assert.Equal(5, read.DayIndex);
        Assert.Equal(21, read.TimeIndex);
        Assert.Equal("Weekly", manager.IndextoFrequency(read.FrequencyIndex));
        Assert.Equal("", manager.IndextoDay(7));
        Assert.True(BackupManager.IniLabelScheduleSet);

        // The saved schedule is not automatic, so no next backup is set and the time stays at
        // DateTime.MaxValue.
        manager.SetNextScheduledBackupTime();
        Assert.Equal(DateTime.MaxValue, manager.NextScheduledBackupTime);
    }

    [Fact]
    public void NextScheduledBackupFollowsTheFrequencyAndTheLastScheduledBackup()
    {
        DateTime today = DateTime.Today;
        // The last scheduled backup is stored as text for today at 3:30, and every case below is
        // measured against it.
        OlbEngine.SetKeyValue("Schedule", "LastScheduledBackup", today.AddHours(3).AddMinutes(30).ToString());

        // Daily at 3 AM, already done today: tomorrow.
        DateTime daily = manager.CalculateNextScheduledBackupTime(new ScheduleOptions(true, "Daily", null, 1, "3:00AM"));
        Assert.Equal(today.AddDays(1).AddHours(3), daily);

        // Weekly on today's weekday, already done today: a week on.
        string weekday = today.DayOfWeek.ToString();
        DateTime weekly = manager.CalculateNextScheduledBackupTime(new ScheduleOptions(true, "Weekly", weekday, 1, "2:00PM"));
        Assert.Equal(today.AddDays(7).AddHours(14), weekly);

        // Weekly on tomorrow's weekday: tomorrow.
        string tomorrow = today.AddDays(1).DayOfWeek.ToString();
        weekly = manager.CalculateNextScheduledBackupTime(new ScheduleOptions(true, "Weekly", tomorrow, 1, "2:00PM"));
        Assert.Equal(today.AddDays(1).AddHours(14), weekly);

        // Monthly on today's date, already done today: next month.
        DateTime monthly = manager.CalculateNextScheduledBackupTime(new ScheduleOptions(true, "Monthly", null, today.Day, "1:00AM"));
        Assert.Equal(today.AddMonths(1).AddHours(1), monthly);

        // A missing time is hour 0.
        daily = manager.CalculateNextScheduledBackupTime(new ScheduleOptions(true, "Daily", null, 1, null));
        Assert.Equal(today.AddDays(1), daily);

        // A named period later today gets random minutes inside its four hours.
        DateTime evening = manager.CalculateNextScheduledBackupTime(new ScheduleOptions(true, "Daily", null, 1, "Evening"));
        // Unlike the 3 AM daily case, the evening window still falls today, between 16:00 and
        // 20:00, although a backup already ran today.
        Assert.InRange(evening, today.AddHours(16), today.AddHours(20));
    }

    [Fact]
    public void SkipBackupMovesTheNextBackupOnByTheFrequency()
    {
        DateTime next = DateTime.Today.AddDays(2).AddHours(9);
        foreach (string frequency in new string[] { "Daily", "Weekly", "Monthly" })
        {
            // Each frequency is saved first, because SkipBackup goes by the saved schedule, and
            // the monthly day is taken from next.
            manager.SaveScheduleOptions(new ScheduleOptions(true, frequency, "Monday", next.Day, "9:00AM"));
            manager.NextScheduledBackupTime = next;
            manager.SkipBackup();
            // With next two days ahead at 9:00, a skip moves it one day for Daily, seven days for
            // Weekly and one calendar month for Monthly, counted from next and not from now.
            DateTime expected = frequency == "Daily" ? next.AddDays(1) : frequency == "Weekly" ? next.AddDays(7) : next.AddMonths(1);
            Assert.Equal(expected, manager.NextScheduledBackupTime);
        }

        manager.NextScheduledBackupTime = DateTime.MaxValue;
        // With no backup scheduled, DateTime.MaxValue is left as it is rather than moved on by the
        // frequency.
        manager.SkipBackup();
        Assert.Equal(DateTime.MaxValue, manager.NextScheduledBackupTime);
    }
}
