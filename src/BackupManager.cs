using System;
using System.Configuration;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Security.Principal;

namespace Velbeza.Shared
{
    /// <summary>
    ///    Provides an object oriented wrapper to the OlbEngine library.  It provides
    ///    functions to start and stop the backup process as well as do scans and data
    ///    transfers.
    ///    
    ///    This is a singleton class.  Use BackupManager.Instance to get a reference.
    /// </summary>
    public class BackupManager
    {
        //Event declarations
        public event OlbEngine.TransferDelegate OnTransfer;
        public event OlbEngine.ScanDelegate OnScan;
        public event CompleteDelegate OnComplete;

        public event EventHandler<EventArgs> OnBackupStarted;
        public event EventHandler<BackupCompletedEventArgs> OnBackupCompleted;

        public event EventHandler<EventArgs> OnScanStarted;
        public event EventHandler<ScanCompletedEventArgs> OnScanCompleted;

        public event EventHandler<NextScheduledBackupChangedEventArgs> OnNextScheduledBackupChanged;

        //Threads and other members
        private Thread backupThread;
        private Thread scanThread;
        private Thread restoreThread;
        /// <summary>
        /// cancelCode is static and shared by scans, backups and restores. The engine polls it
        /// through backupEngine_OnCancel, so setting it affects whichever run is active.
        /// </summary>
        private static BackupManager inst = null;
        private static int cancelCode = 0;
        private uint returnCode;
        private static string restoreLocation;
        private static bool overwrite;
        private int phase;
        private UInt64 bytesToTransfer;
        private UInt64 bytesCompleted;
        private bool backupPaused;
        private bool scheduledBackupSuspended;
        private System.DateTime backupStartTime;
        /// <summary>
        /// Both events are manual-reset, so once set they stay set and every waiter passes until
        /// Reset is called.
        /// </summary>
        private static ManualResetEvent pauseEvent;
        private static ManualResetEvent scanEvent;

        //Callback delegates handed to the unmanaged library
        private OlbEngine.TransferDelegate transFunc;
        private OlbEngine.ScanDelegate scanFunc;
        private OlbEngine.CancelCheckDelegate cancelFunc;
        private OlbEngine.FailedFileDelegate failedFunc;

        //Store schedule options
        string[] freqList = { "Daily", "Weekly", "Monthly" };
        string[] dayList = { "Sunday", "Monday", "Tuesday", "Wednesday",
                           "Thursday", "Friday", "Saturday" };
        /// <summary>
        /// The first six entries are named periods that map to four-hour blocks starting at hours
        /// 0, 4, 8, 12, 16 and 20. The rest are clock hours, read with DateTime.Parse.
        /// </summary>
        string[] timeList = { "Early Morning",
                            "Morning",
                            "Mid-Day",
                            "Afternoon",
                            "Evening",
                            "Late Night",
                            "12:00AM",
                            "1:00AM",
                            "2:00AM",
                            "3:00AM",
                            "4:00AM",
                            "5:00AM",
                            "6:00AM",
                            "7:00AM",
                            "8:00AM",
                            "9:00AM",
                            "10:00AM",
                            "11:00AM",
                            "12:00PM",
                            "1:00PM",
                            "2:00PM",
                            "3:00PM",
                            "4:00PM",
                            "5:00PM",
                            "6:00PM",
                            "7:00PM",
                            "8:00PM",
                            "9:00PM",
                            "10:00PM",
                            "11:00PM" };

        /// <summary>
        /// Returns the single instance of the BackupManager, creating it on first use.
        /// </summary>
        public static BackupManager Instance
        {
            get
            {
                if (inst == null)
                {
                    inst = new BackupManager();
                }
                return inst;
            }
        }

        //PRIVATE CONSTRUCTOR
        /// <summary>
        /// Sets up the callback functions.
        /// 
        /// Normally, these are initialized in the constructor.  However, in this case the SetCancel
        /// may not have been properly initialized when this gets called.  So they maybe reset later.
        /// </summary>
        private BackupManager()
        {
            // Callbacks are registered before the schedule check so the engine can report through
            // them from the start.
            transFunc = new OlbEngine.TransferDelegate(backupEngine_OnTransfer);
            OlbEngine.SetTransferCallback(transFunc);
            scanFunc = new OlbEngine.ScanDelegate(backupEngine_OnScan);
            OlbEngine.SetScanCallback(scanFunc);
            cancelFunc = new OlbEngine.CancelCheckDelegate(backupEngine_OnCancel);
            OlbEngine.SetCancelCheckCallback(cancelFunc);
            failedFunc = new OlbEngine.FailedFileDelegate(backupEngine_OnFailedFile);
            OlbEngine.SetFailedFileCallback(failedFunc);

            //If The schedule has not been told to the OS, tell it.
            if (NextScheduledBackupTime == DateTime.MaxValue)
            {
                SetNextScheduledBackupTime();
            }
            // Both events start signalled, so a new manager is neither paused nor holding runs
            // back for a scan.
            pauseEvent = new ManualResetEvent(true);
            scanEvent = new ManualResetEvent(true);
        }

        private List<FailedFileInfo> failedFileInfo;

        private long totalFileCount;
        /// <summary>
        /// Allows caller to specify files to backup/restore.
        /// </summary>
        public long fileCount
        {
            get { return totalFileCount; }
            set { totalFileCount = value; }
        }

        private UInt64 totalSizeCount;
        /// <summary>
        /// Allows caller to specify files to backup/restore.
        /// </summary>
        public UInt64 sizeCount
        {
            get { return totalSizeCount; }
            set { totalSizeCount = value; }
        }

        private long newOrChangedFileCount;
        private System.DateTime transferStartTime;

        /// <summary>
        /// Returns zero before the first run and after the error state is cleared, because the list
        /// is null then.
        /// </summary>
        public int GetFailedFileCount()
        {
            if (failedFileInfo == null)
            {
                return 0;
            }
            else
            {
                return failedFileInfo.Count;
            }
        }

        /// <summary>
        /// Allows caller to set location for restore files.
        /// </summary>
        public string location
        {
            get { return restoreLocation; }
            set { restoreLocation = value; }
        }

        private BackupType restoreType;
        public BackupType RestoreType
        {
            get { return restoreType; }
            set { restoreType = value; }
        }

        /// <summary>
        /// Reading this when it is false clears the return code and the failed-file list. A second
        /// read then returns true unless another run fails in between.
        /// </summary>
        public bool isLastBackupErrorFree
        {
            get
            {
                if ((returnCode == 0) && (GetFailedFileCount() == 0))
                {
                    return true;
                }
                else
                {
                    returnCode = 0;
                    failedFileInfo = null;
                    return false;
                }
            }
        }

        public void ClearErrorState()
        {
            returnCode = 0;
            failedFileInfo = null;
        }

        //SCHEDULE METHODS
        /// <summary>
        /// Sets next scheduled backup time based upon current backup schedule options.
        /// </summary>
        public void SetNextScheduledBackupTime()
        {
            // Goes through the NextScheduledBackupTime setter, so the value is stored and
            // OnNextScheduledBackupChanged is raised.
            NextScheduledBackupTime = CalculateNextScheduledBackupTime(null);
        }

        /// <summary>
        /// Calculates when the next backup should happen based upon the provided
        /// schedule or current backup schedule options if parameter is null.
        /// </summary>
        /// <param name="schedule"></param>
        /// <returns></returns>
        public DateTime CalculateNextScheduledBackupTime(ScheduleOptions schedule)
        {
            ScheduleOptions scheduleOpts;
            if (schedule == null)
                scheduleOpts = GetScheduleOptions();
            else
                scheduleOpts = schedule;



            //Return DateTime Max to indicate not enabled.
            if (!scheduleOpts.Automatic)
            {
                // MaxValue is the "disabled" marker that SkipBackup and the constructor test for.
                return DateTime.MaxValue;
            }

            //The earliest that a backup can occur is when the program starts up or next day if
            //scheduled start time is at a later time of day than the startup time.
            //MinValue signfies that no backups have ever been done.
            DateTime lastScheduledBackup = DateTime.MinValue;

            //Get the last scheduled backup
            string keyValue = OlbEngine.GetKeyValue("Schedule", "LastScheduledBackup");
            // The stored time is parsed with the current culture. A value that fails to parse
            // leaves MinValue, as if no scheduled backup had ever run.
            if (keyValue != null && keyValue.Length > 0)
            {
                try
                {
                    lastScheduledBackup = Convert.ToDateTime(keyValue);
                }
                catch (FormatException)
                {
                    //Do nothing
                }
            }

            //If the value was missing for a monthly backup then we do a backup on the next day
            //(as opposed to waiting until next month). Setting this back one day makes the scheduler do this.
            if (scheduleOpts.Frequency == "Monthly" && lastScheduledBackup == DateTime.MinValue)
            {
                // Using yesterday makes the later "already done this month" check move any
                // scheduled day before today to next month, while today or a later day this month
                // is kept. With today the 10th, day 5 becomes the 5th of next month and day 12
                // stays the 12th.
                lastScheduledBackup = DateTime.Now.AddDays(-1.0);
            }

            return CalculateNextScheduledBackupFromLast(scheduleOpts, lastScheduledBackup);
        }

        /// <summary>
        /// Builds the next run from today's date, the schedule's hour and the last scheduled
        /// backup. The result can lie before now when no backup was recorded, for example today's
        /// slot when its hour has already passed.
        /// </summary>
        private DateTime CalculateNextScheduledBackupFromLast( ScheduleOptions scheduleOpts, DateTime lastScheduledBackup )
        {
            int scheduledStartHour = 0;
            bool backupTimeIsExact = false;

            //Convert string representation to number hours.
            if (scheduleOpts.Time == "Early Morning")
            {
                scheduledStartHour = 0;
            }
            else if (scheduleOpts.Time == "Morning")
            {
                scheduledStartHour = 4;
            }
            else if (scheduleOpts.Time == "Mid-Day")
            {
                scheduledStartHour = 8;
            }
            else if (scheduleOpts.Time == "Afternoon")
            {
                scheduledStartHour = 12;
            }
            else if (scheduleOpts.Time == "Evening")
            {
                scheduledStartHour = 16;
            }
            else if (scheduleOpts.Time == "Late Night")
            {
                scheduledStartHour = 20;
            }
            else
            {
                // Explicit clock times keep only the hour and drop any minutes. An unparsable or
                // missing time leaves hour 0.
                try
                {
                    DateTime dt = DateTime.Parse(scheduleOpts.Time);
                    scheduledStartHour = dt.Hour;
                }
                catch (FormatException)
                {
                    //Do nothing
                }
                catch (ArgumentNullException)
                {
                    //Do nothing
                }
                // Clock times are flagged here, which stops the random minutes from being added
                // below, so only the named periods get them.
                backupTimeIsExact = true;
            }

            DateTime nowTime = DateTime.Now;
            //Pick random minutes integer that is within 4 hours (240 minutes)
            Random rnd = new Random();
            // The offset is 0 to 239 minutes, just under the 240-minute width of a period, so a
            // named period's start plus the offset stays inside it. For example, "Evening" at
            // 16:00 plus 239 gives 19:59.
            int minutesOffset = rnd.Next() % 240;

            DateTime solution = DateTime.MinValue;

            if (scheduleOpts.Frequency == "Daily")
            {
                // Example at hour 20: with the last scheduled backup yesterday at 20:37, today
                // 20:00 is kept; with it today at 20:10, the loop moves to tomorrow 20:00.
                solution = new DateTime(nowTime.Year,
                                        nowTime.Month,
                                        nowTime.Day,
                                        scheduledStartHour,   //Backup occurs at approximate or actual this time of day.
                                        0,
                                        0);    //seconds

                //find the next immediate time where we can schedule a backup
                while (lastScheduledBackup >= solution)
                {
                    solution = solution.AddDays(1.0);
                }

                if (!backupTimeIsExact)
                {
                    //If backup was originally approximate to a general period then
                    //add some random minutes to spread loading on server.
                    //Do not add minutes the other two cases above because it might
                    //push into the next period.
                    solution = solution.AddMinutes(minutesOffset);
                }
            }
            else if (scheduleOpts.Frequency != "Monthly")
            {
                //Weekly (also used when the frequency is not recognised)
                solution = new DateTime(nowTime.Year,
                                       nowTime.Month,
                                       nowTime.Day,
                                       scheduledStartHour,   //Backup occurs at approximate or actual this time of day.
                                       0,
                                       0);    //seconds

                // An unrecognised or missing day name leaves Sunday.
                DayOfWeek dayOfWeek = DayOfWeek.Sunday;
                if (scheduleOpts.Day == "Sunday")
                {
                    dayOfWeek = DayOfWeek.Sunday;
                }
                else if (scheduleOpts.Day == "Monday")
                {
                    dayOfWeek = DayOfWeek.Monday;
                }
                else if (scheduleOpts.Day == "Tuesday")
                {
                    dayOfWeek = DayOfWeek.Tuesday;
                }
                else if (scheduleOpts.Day == "Wednesday")
                {
                    dayOfWeek = DayOfWeek.Wednesday;
                }
                else if (scheduleOpts.Day == "Thursday")
                {
                    dayOfWeek = DayOfWeek.Thursday;
                }
                else if (scheduleOpts.Day == "Friday")
                {
                    dayOfWeek = DayOfWeek.Friday;
                }
                else if (scheduleOpts.Day == "Saturday")
                {
                    dayOfWeek = DayOfWeek.Saturday;
                }

                //Now get the day of week correct
                while (solution.DayOfWeek != dayOfWeek)
                {
                    // Moves forward zero to six days, so today counts when it is the chosen
                    // weekday.
                    solution = solution.AddDays(1.0);
                }

                //If we've already done a backup this week - make sure that the scheduled
                //backup is pushed out at least a week otherwise it might be too soon.
                if (lastScheduledBackup.Date >= solution.Date)
                {
                    // Compares dates only. With a Monday schedule, today Monday and a scheduled
                    // backup already earlier today, the result is next Monday.
                    solution = solution.AddDays(7.0);
                }

                if( !backupTimeIsExact )
                {
                    //If backup was originally approximate to a general period then
                    //add some random minutes to spread loading on server.
                    //Do not add minutes the other two cases above because it might
                    //push into the next period.
                    solution = solution.AddMinutes(minutesOffset);
                }
            }
            else if (scheduleOpts.Frequency == "Monthly")
            {
                //Ensure backup is not scheduled too soon after last monthly backup.

                //At this time of month for this month            
                solution = new DateTime(nowTime.Year,
                                       nowTime.Month,
                                       nowTime.Day,
                                       scheduledStartHour,   //Backup occurs at approximate or actual this time of day.
                                       0,
                                       0);    //seconds

                // When today is past the chosen day, this walks back within this month. That
                // leaves a date before today, which stays in the past unless the last scheduled
                // backup is on or after it.
                if (solution.Day > scheduleOpts.Date)
                {
                    //if too late ie. day 10 > schedule day 5
                    while (solution.Day > scheduleOpts.Date)
                        solution = solution.AddDays(-1);
                }
                else if (solution.Day < scheduleOpts.Date)
                {
                    //if too early ie. day 5 < scheduled day 10
                    int numDaysInMonth = DateTime.DaysInMonth(solution.Year, solution.Month);

                    // Days beyond the month's end are clamped, so day 31 in a 30-day month gives
                    // the 30th.
                    int dayToSolve = Math.Min(scheduleOpts.Date, numDaysInMonth);

                    while (solution.Day < dayToSolve)
                        solution = solution.AddDays(1);
                }

                //If we've already done a backup this month - make sure that the scheduled
                //backup is pushed out at least a month otherwise it might be too soon.
                if (lastScheduledBackup.Date >= solution.Date)
                {
                    // AddMonths keeps the day when it exists and otherwise uses the last day of
                    // the new month. The 31st therefore moves to the 30th of a 30-day month, and
                    // the chosen day is not restored.
                    solution = solution.AddMonths(1);
                }

                if (!backupTimeIsExact)
                {
                    //If backup was originally approximate to a general period then
                    //add some random minutes to spread loading on server.
                    //Do not add minutes the other two cases above because it might
                    //push into the next period.
                    solution = solution.AddMinutes(minutesOffset);
                }
            }

            return solution;
        }

        /// <summary>
        /// Save the schedule options to the OS and set up the OS to 
        /// callus when the next backup is scheduled to occur.
        /// </summary>
        /// <param name="scheduleOpts"></param>
        public void SaveScheduleOptions(ScheduleOptions scheduleOpts)
        {
            // Values are stored as text. Automatic and Date are read back with Convert, so they
            // must stay in their ToString forms. Only the options are stored;
            // NextScheduledBackupTime is not recalculated here.
            OlbEngine.SetKeyValue("Schedule", "Automatic", scheduleOpts.Automatic.ToString());
            OlbEngine.SetKeyValue("Schedule", "Frequency", scheduleOpts.Frequency);
            OlbEngine.SetKeyValue("Schedule", "Day", scheduleOpts.Day);
            OlbEngine.SetKeyValue("Schedule", "Date", scheduleOpts.Date.ToString());
            OlbEngine.SetKeyValue("Schedule", "Time", scheduleOpts.Time);
            OlbEngine.SetKeyValue("Schedule", "LabelFrequency", scheduleOpts.LabelFrequency);
            OlbEngine.SetKeyValue("Schedule", "LabelDay", scheduleOpts.LabelDay);
            OlbEngine.SetKeyValue("Schedule", "LabelTime", scheduleOpts.LabelTime);
        }

        /// <summary>
        /// Get schedule options from the OS.
        /// </summary>
        /// <returns></returns>
        public ScheduleOptions GetScheduleOptions()
        {
            ScheduleOptions scheduleOpts = new ScheduleOptions();
            // A missing Automatic key means automatic backups are on. An unparsable one keeps
            // whatever the new ScheduleOptions holds.
            string keyValue = OlbEngine.GetKeyValue("Schedule", "Automatic");
            if (keyValue != null && keyValue.Length > 0)
            {
                try
                {
                    scheduleOpts.Automatic = Convert.ToBoolean(keyValue);
                }
                catch (FormatException)
                {
                    //Do nothing
                }
            }
            else
            {
                scheduleOpts.Automatic = true;
            }

            // Frequency, Day and Time may come back null or empty, and their indexes then fall
            // back to 0.
            scheduleOpts.Frequency = OlbEngine.GetKeyValue("Schedule", "Frequency");
            scheduleOpts.LabelFrequency = OlbEngine.GetKeyValue("Schedule", "LabelFrequency");
            scheduleOpts.FrequencyIndex = GetFrequencyIndex(scheduleOpts.Frequency);

            scheduleOpts.Day = OlbEngine.GetKeyValue("Schedule", "Day");
            scheduleOpts.LabelDay = OlbEngine.GetKeyValue("Schedule", "LabelDay");
            scheduleOpts.DayIndex = GetDayIndex(scheduleOpts.Day);

            keyValue = OlbEngine.GetKeyValue("Schedule", "Date");
            // The day of month defaults to 1 when missing or unparsable. No range check is made
            // here.
            scheduleOpts.Date = 1;
            if (keyValue != null && keyValue.Length > 0)
            {
                try
                {
                    scheduleOpts.Date = Convert.ToInt32(keyValue);
                }
                catch (FormatException)
                {
                    //Do nothing
                }
            }

            scheduleOpts.Time = OlbEngine.GetKeyValue("Schedule", "Time");
            scheduleOpts.LabelTime = OlbEngine.GetKeyValue("Schedule", "LabelTime");
            scheduleOpts.TimeIndex = GetTimeIndex(scheduleOpts.Time);

            return scheduleOpts;
        }

        public int GetFrequencyIndex(string freq)
        {
            for (int cnt = 0; cnt < freqList.Length; cnt++)
            {
                if (freqList[cnt] == freq)
                {
                    return cnt;
                }
            }
            // Unknown or null strings map to the first list entry.
            return 0;
        }

        public int GetDayIndex(string day)
        {
            for (int cnt = 0; cnt < dayList.Length; cnt++)
            {
                if (dayList[cnt] == day)
                {
                    return cnt;
                }
            }
            return 0;
        }

        public int GetTimeIndex(string time)
        {
            for (int cnt = 0; cnt < timeList.Length; cnt++)
            {
                if (timeList[cnt] == time)
                {
                    return cnt;
                }
            }
            return 0;
        }

        public string IndextoFrequency(int i)
        {
            // An index past the end gives an empty string.
            if (i < freqList.Length)
            {
                return freqList[i];
            }
            else
            {
                return "";
            }
        }

        public string IndextoDay(int i)
        {
            if (i < dayList.Length)
            {
                return dayList[i];
            }
            else
            {
                return "";
            }
        }

        public string IndextoTime(int i)
        {
            if (i < timeList.Length)
            {
                return timeList[i];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Skip the next scheduled backup.
        /// </summary>
        public void SkipBackup()
        {
            //Get the current next scheduled backup
            //rely on the backup manager to update the ini file.
            DateTime nextScheduled = this.NextScheduledBackupTime;

            //Perform no action if disabled.
            if (nextScheduled == DateTime.MaxValue)
            {
                return;
            }

            ScheduleOptions schedOpts = GetScheduleOptions();

            //Do the first scheduling...
            if (nextScheduled == DateTime.MinValue)
            {
                // With no schedule yet, now is treated as the last scheduled backup, so the first
                // slot after now is chosen.
                this.NextScheduledBackupTime =
                    CalculateNextScheduledBackupFromLast(schedOpts, DateTime.Now);
                return;
            }

            //otherwise push on next frequency.
            //put in next backup time
            if (schedOpts.Frequency == "Daily")
            {
                // Daily and weekly skips add to the stored time, keeping its hour and random
                // minutes. LastScheduledBackup is not changed.
                this.NextScheduledBackupTime = nextScheduled.AddDays(1.0);
                return;
            }
            else if (schedOpts.Frequency == "Weekly")
            {
                this.NextScheduledBackupTime = nextScheduled.AddDays(7.0);
                return;
            }
            else if (schedOpts.Frequency == "Monthly")
            {
                // Example: a next backup on the 28th with day 31 chosen becomes the 28th of next
                // month, then walks forward to the 31st, or to the last day if that month is
                // shorter.
                nextScheduled = nextScheduled.AddMonths(1);
                int dayToSolve = Math.Min(schedOpts.Date, DateTime.DaysInMonth(nextScheduled.Year, nextScheduled.Month));
                while (nextScheduled.Day < dayToSolve)
                    nextScheduled = nextScheduled.AddDays(1);

                this.NextScheduledBackupTime = nextScheduled;
                return;
            }

            //Failed to figure out frequency.  Punt.
        }

        /// <summary>
        /// Allows caller to set restore location to be used.
        /// Used for direct restore.
        /// </summary>
        /// <param name="s"></param>
        public static void SetRestoreLocation(string s)
        {
            restoreLocation = s;
        }

        /// <summary>
        /// Allows caller to set overwrite flag to be used.
        /// Used for direct restore.
        /// </summary>
        /// <param name="b"></param>
        public static void SetOverwrite(bool b)
        {
           overwrite = b;
        }


        public int SetCancel(int code)
        {
            // The code is set first, so that a paused engine released below sees it.
            int previous = Interlocked.Exchange(ref cancelCode, code);
            //Signal the pauseEvent just in case we are paused and need to cancel out.
            pauseEvent.Set();
            // Returns the previous code. The BackupPaused flag is left as it was even though the
            // event is now set.
            return previous;
        }

        public bool IsCancelSet()
        {
            // Any non-zero code counts as a cancel.
            if (cancelCode == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //
        // PROPERTIES
        //
        public DateTime LastScheduledBackupTime
        {
            get
            {
                DateTime lastScheduledBackup = DateTime.MinValue;
                string keyValue = OlbEngine.GetKeyValue("Schedule", "LastScheduledBackup");
                if (keyValue != null && keyValue.Length > 0)
                {
                    try
                    {
                        lastScheduledBackup = Convert.ToDateTime(keyValue);
                    }
                    catch (FormatException)
                    {
                        //Do nothing
                    }
                }
                return lastScheduledBackup;
            }
        }

        public DateTime LastBackupTime
        {
            get
            {
                DateTime lastBackup = DateTime.MinValue;
                string keyValue = OlbEngine.GetKeyValue("Schedule", "LastBackup");
                if (keyValue != null && keyValue.Length > 0)
                {
                    try
                    {
                        lastBackup = Convert.ToDateTime(keyValue);
                    }
                    catch (FormatException)
                    {
                        //Do nothing
                    }
                }
                return lastBackup;
            }
        }

        public DateTime LastSuccessfulBackupTime
        {
            get
            {
                // An unparsable stored time reports today. A missing one falls back to the OS
                // install date, then to today if that lookup throws.
                DateTime lastSuccessfulBackup = DateTime.MinValue;
                string keyValue = OlbEngine.GetKeyValue("Schedule", "LastSuccessfulBackup");
                if (keyValue != null && keyValue.Length > 0)
                {
                    try
                    {
                        lastSuccessfulBackup = Convert.ToDateTime(keyValue);
                    }
                    catch (FormatException)
                    {
                        lastSuccessfulBackup = DateTime.Today;
                    }
                }
                else
                {
                    try
                    {
                        lastSuccessfulBackup = SysUtils.GetOSInstallDate();
                    }
                    catch (System.Exception)
                    {
                        lastSuccessfulBackup = DateTime.Today;
                    }
                }
                return lastSuccessfulBackup;
            }
        }

        public long LastSuccessfulBackupFileCount
        {
            get
            {
                // Zero when the key is missing or unparsable.
                long lastSuccessfulBackupFileCount = 0;
                string keyValue = OlbEngine.GetKeyValue("Schedule", "LastSuccessfulBackupFileCount");
                if (keyValue != null && keyValue.Length > 0)
                {
                    try
                    {
                        lastSuccessfulBackupFileCount = Convert.ToInt64(keyValue);
                    }
                    catch (FormatException)
                    {
                        //Do nothing
                    }
                }
                return lastSuccessfulBackupFileCount;
            }
        }

        public long LastSuccessfulBackupNewOrChangedFileCount
        {
            get
            {
                long lastSuccessfulBackupNewOrChangedFileCount = 0;
                string keyValue = OlbEngine.GetKeyValue("Schedule", "LastSuccessfulBackupNewOrChangedFileCount");
                if (keyValue != null && keyValue.Length > 0)
                {
                    try
                    {
                        lastSuccessfulBackupNewOrChangedFileCount = Convert.ToInt64(keyValue);
                    }
                    catch (FormatException)
                    {
                        //Do nothing
                    }
                }
                return lastSuccessfulBackupNewOrChangedFileCount;
            }
            set
            {
                OlbEngine.SetKeyValue("Schedule", "LastSuccessfulBackupNewOrChangedFileCount", value.ToString());
            }
        }

        /// <summary>
        /// Sets/gets the time of the next scheduled backup
        /// </summary>
        public DateTime NextScheduledBackupTime
        {
            get
            {
                DateTime nextScheduledBackup = DateTime.MaxValue;
                string keyValue = OlbEngine.GetKeyValue("Schedule", "NextScheduledBackup");
                if (keyValue != null && keyValue.Length > 0)
                {
                    try
                    {
                        nextScheduledBackup = Convert.ToDateTime(keyValue);
                    }
                    catch (FormatException)
                    {
                        //Do nothing
                    }
                }
                return nextScheduledBackup;
            }
            set
            {
                // Stored in the round-trip format, so that DateTime.MaxValue (disabled) reads back
                // as MaxValue. The event is raised synchronously on the calling thread, which
                // inside RunBackup is the backup thread.
                OlbEngine.SetKeyValue("Schedule", "NextScheduledBackup", value.ToString("o"));
                if (OnNextScheduledBackupChanged != null)
                {
                    NextScheduledBackupChangedEventArgs arg = new NextScheduledBackupChangedEventArgs(value);
                    OnNextScheduledBackupChanged(this, arg);
                }
            }
        }

        public DateTime BackupStartTime
        {
            get
            {
                return backupStartTime;
            }
            set
            {
                backupStartTime = value;
            }
        }

        //If the backup thread reference is not null (meaning that the backup is running), then
        //return true.
        public bool IsBackingUp
        {
            get
            {
                // A thread that has finished counts as not running, so a new run may start once it
                // ends.
                return ((backupThread != null) && (backupThread.IsAlive));
            }
        }

        //If the backup thread reference is not null (meaning that the restore is running), then
        //return true.
        public bool IsRestoring
        {
            get
            {
                return ((restoreThread != null) && (restoreThread.IsAlive));
            }
        }

        //If the scan thread reference is not null (meaning that the scan is running), then
        //return true.
        public bool IsScanning
        {
            get
            {
                return ((scanThread != null) && (scanThread.IsAlive));
            }
        }

        public bool BackupPaused
        {
            get
            {
                return backupPaused;
            }
            set
            {
                backupPaused = value;
                //Pause or unpause here.  The event signaling code displays the state.
                if (backupPaused)
                {
                    // Reset makes the engine callbacks block on their next call during a backup.
                    // Restores and scans are not held.
                    pauseEvent.Reset();
                }
                else
                {
                    pauseEvent.Set();
                }
            }

        }

        public bool ScheduledBackupSuspended
        {
            get
            {
                return scheduledBackupSuspended;
            }
            set
            {
                scheduledBackupSuspended = value;
            }
        }

        public int Phase
        {
            get
            {
                return phase;
            }
        }

        public int PercentCompleted
        {
            get
            {
                if (bytesToTransfer > 0)
                {
                    // The result is truncated: 250 of 1000 bytes gives 25, and 999 of 1000 gives
                    // 99. A zero total returns 0 instead of dividing.
                    return (int)(((double)bytesCompleted / (double)bytesToTransfer) * 100);
                }
                else
                {
                    return 0;
                }
            }
        }

        public UInt64 BytesCompleted
        {
            get
            {
                return bytesCompleted;
            }
        }

        public UInt64 BytesToTransfer
        {
            get
            {
                return bytesToTransfer;
            }
        }

        //
        // BACKUP AND RESTORE METHODS
        //

        /// <summary>
        /// Starts the backup thread.
        /// </summary>
        public int RunBackupThread(BackupType backupType)
        {
            //We're already backing up.
            if (IsBackingUp || IsRestoring)
            {
                // Only one backup or restore may run at a time.
                return (int)BackupManagerErrors.STATUS_BACKUP_OR_RESTORE_ALREADY_RUNNING;
            }

            // A running scan is cancelled without waiting. The new thread then blocks on scanEvent
            // until the scan thread signals it.
            if (IsScanning)
            {
                // Stop scan, do backup
                CancelScan(false);
            }

            // The field is assigned before Start so IsBackingUp sees the new thread.
            backupThread = new Thread(RunBackup);

            backupThread.Start(backupType);

            return (int)BackupManagerErrors.STATUS_GENERAL_SUCCESS;
        }

        private void RunBackup(object param)
        {
            // param is the BackupType boxed by RunBackupThread.
            BackupType backupType = (BackupType)param;
            AccountEvent accountEvent = AccountEvent.Instance;

             // Other backup types leave eventType unchanged.
             if(backupType == BackupType.Scheduled)
             {
                 accountEvent.eventType = "typeScheduledBackup";
             }
             else if (backupType == BackupType.Manual)
             {
                 accountEvent.eventType = "typeManualBackup";
             }

            //Extract the bandwidth throttle setting (guess this could be a genuine bug in OLB engine)
            OlbEngine.SetBandwidthThrottle(GetBandwidthThrottle());

            //Extract the backup set name
            string backupSetName = GetBackupSetName();
            // An empty name skips the call.
            if (backupSetName != "")
            {
                OlbEngine.SetBackupSetName(backupSetName);
            }

            // A fresh list per run keeps failed-file counts to this run only. It must exist before
            // the engine calls backupEngine_OnFailedFile.
            failedFileInfo = new List<FailedFileInfo>();
            accountEvent.startTime = DateTime.Now;
            backupStartTime = DateTime.Now;

            //Suspend thread until this event is signalled.
            //This event only gets signalled when the Scan is not running.
            scanEvent.WaitOne();

            //This is an important reset - keep it! It comes after the wait, so the callbacks of a
            //scan still ending are not counted for this backup.
            newOrChangedFileCount = 0;

            //Set the cancel flag to 0
            SetCancel(0);

            // The wait above ends only after any scan has set scanEvent, and the cancel code is
            // cleared after that wait. This way the cancel that stopped the scan does not stop
            // this backup, though a cancel requested during the wait is lost as well.
            if (OnBackupStarted != null)
            {
                OnBackupStarted(this, new EventArgs());
            }

            // Blocks until the engine finishes. Progress, scan and failed-file callbacks arrive
            // while it runs.
            returnCode = OlbEngine.RunBackup();
            // BUENG_ERROR is combined with the code only to look up the message. returnCode itself
            // stays the raw engine value.
            uint modifiedErrorCode = (uint)BackupManagerErrors.BUENG_ERROR | returnCode;
            string errMsgString = BuEngError.GetString(modifiedErrorCode);

            DateTime now = DateTime.Now;
            // LastBackup is written for every attempt. LastSuccessfulBackup and its counts are
            // written only for return code 0.
            OlbEngine.SetKeyValue("Schedule", "LastBackup", now.ToString());

            if (returnCode == 0)
            {
                OlbEngine.SetKeyValue("Schedule", "LastSuccessfulBackup", now.ToString());
                OlbEngine.SetKeyValue("Schedule", "LastSuccessfulBackupFileCount", OlbEngine.GetBackupFileCount().ToString());
                OlbEngine.SetKeyValue("Schedule", "LastSuccessfulBackupNewOrChangedFileCount", newOrChangedFileCount.ToString());
            }

            // Update LastScheduledBackup
            // We've at least attempted, so CalculateNextScheduleBackupTime can use it in the future.
            // We do this also in the event of errors, so we don't keep trying on failed backups.
            if (backupType == BackupType.Scheduled)
            {
                OlbEngine.SetKeyValue("Schedule", "LastScheduledBackup", now.ToString());
            }

            // Reset next reminder if this is a manual backup that worked!
            if (backupType == BackupType.Manual && returnCode == 0)
            {
                // The reminder moves to 14 days from now.
                Config.NextManualBackupReminder = DateTime.Now.AddDays(14);
            }

            if(accountEvent.eventType == "typeScheduledBackup")
            {
                RecordStats(returnCode, "a-backup");
            }
            else
            {
                RecordStats(returnCode, "m-backup");
            }

            // This must come after LastScheduledBackup is written above, because the calculation
            // reads it back from the store.
            NextScheduledBackupTime = CalculateNextScheduledBackupTime(null);

            if (OnComplete != null)
            {
                // totalFileCount, the account event and the XML log are updated only when an
                // OnComplete handler is attached.
                totalFileCount = (long)OlbEngine.GetBackupFileCount();

                accountEvent.errorCode = returnCode.ToString();
                accountEvent.finishTime = now;
                accountEvent.failedFileInfo = failedFileInfo;

                if (returnCode != 0)
                {
                    accountEvent.changeCount = newOrChangedFileCount.ToString();
                    accountEvent.totalCount = totalFileCount.ToString();
                }
                else
                {
                    accountEvent.changeCount = newOrChangedFileCount.ToString();
                    accountEvent.totalCount = totalFileCount.ToString();
                }

                // The log is written after the account event is filled and before the handler
                // runs.
                WriteLogToXml();
                OnComplete(returnCode, errMsgString, backupType, newOrChangedFileCount);
            }

            if (OnBackupCompleted != null)
            {
                BackupCompletedEventArgs e = new BackupCompletedEventArgs(returnCode);

                OnBackupCompleted(this, e);
            }

            backupThread.Abort();
        }

        /// <summary>
        /// Starts the scan thread.
        /// </summary>
        public int RunScanThread()
        {
            //Nothing to do when a scan, backup or restore is already running
            if (IsScanning || IsBackingUp || IsRestoring)
            {
                return (int)BackupManagerErrors.STATUS_BACKUP_OR_RESTORE_ALREADY_RUNNING;
            }

            //Set the cancel flag to 0
            SetCancel(0);

            //Hold back any backup or restore until the scan is finished. This is done before the
            //thread starts, so a backup asked for at once still waits for the scan.
            scanEvent.Reset();

            // The cancel code is cleared before the thread starts, so a leftover cancel does not
            // end the scan at once.
            scanThread = new Thread(ScanThread);

            scanThread.Start();

            return (int)BackupManagerErrors.STATUS_GENERAL_SUCCESS;
        }

        private void ScanThread()
        {
            // scanEvent stays reset for the whole scan, including the OnScanCompleted handlers. A
            // waiting backup or restore therefore starts only after they return.
            if (OnScanStarted != null)
            {
                OnScanStarted(this, new EventArgs());
            }

            ulong scanFileCount = 0;
            ulong scanByteCount = 0;
            ulong scanDeltaByteCount = 0;
            // The three counts are filled by reference and stay 0 if the engine leaves them
            // untouched.
            uint scanReturnCode = OlbEngine.RuleStat(ref scanFileCount, ref scanByteCount, ref scanDeltaByteCount);

            if (OnScanCompleted != null)
            {
                ScanCompletedEventArgs e = new ScanCompletedEventArgs(scanReturnCode, scanFileCount, scanByteCount, scanDeltaByteCount);

                OnScanCompleted(this, e);
            }

            scanEvent.Set();
        }

        /// <summary>
        /// Cancels a running scan, optionally waiting for the scan thread to end.
        /// </summary>
        /// <param name="block"></param>
        public void CancelScan(bool block)
        {
            // Code 1 is the plain cancel. Passing true waits for the scan thread, which must
            // already have been started.
            SetCancel(1);
            if (block)
            {
                scanThread.Join();
            }
        }

        /// <summary>
        /// Starts the restore thread.
        /// </summary>
        public int RunRestoreThread()
        {
            //No need to do a restore when backup is already running
            if (IsBackingUp || IsRestoring)
            {
                return (int)BackupManagerErrors.STATUS_BACKUP_OR_RESTORE_ALREADY_RUNNING;
            }

            if (IsScanning)
            {
                // Stop scan, do restore
                CancelScan(false);
            }

            restoreThread = new Thread(RunRestore);

            restoreThread.Start();

            return (int)BackupManagerErrors.STATUS_GENERAL_SUCCESS;
        }

        /// <summary>
        /// Runs on restoreThread. It uses the static restoreLocation and overwrite set through
        /// location, SetRestoreLocation and SetOverwrite.
        /// </summary>
        public void RunRestore()
        {
            AccountEvent accountEvent = AccountEvent.Instance;

            // restoreType must be set before RunRestoreThread. Values not listed record
            // "typeRestore".
            if (restoreType == BackupType.RestoreAll)
            {
                accountEvent.eventType = "typeRestoreAll";
            }
            else if (restoreType == BackupType.RestoreCat)
            {
                accountEvent.eventType = "typeRestoreCategory";
            }
            else if (restoreType == BackupType.RestoreFile)
            {
                accountEvent.eventType = "typeRestoreFiles";
            }
            else
            {
                accountEvent.eventType = "typeRestore";
            }

            accountEvent.startTime = DateTime.Now;
            
            //Extract the bandwidth throttle setting (guess this could be a genuine bug in OLB engine)
            OlbEngine.SetBandwidthThrottle(GetBandwidthThrottle());
            
            // A fresh list per restore, created before the engine can report failed files.
            failedFileInfo = new List<FailedFileInfo>();

            //Suspend thread until this event is signalled.
            //This event only gets signalled when the Scan is not running.
            scanEvent.WaitOne();

            //Set the cancel flag to 0
            SetCancel(0);

            //Reset the callback functions
            transFunc = new OlbEngine.TransferDelegate(backupEngine_OnTransfer);
            OlbEngine.SetTransferCallback(transFunc);
            cancelFunc = new OlbEngine.CancelCheckDelegate(backupEngine_OnCancel);
            OlbEngine.SetCancelCheckCallback(cancelFunc);

            // Restores raise OnBackupStarted too, but never OnBackupCompleted.
            if (OnBackupStarted != null)
            {
                OnBackupStarted(this, new EventArgs());
            }

            //Client restore to the chosen location, overwriting files if requested.
            returnCode = OlbEngine.RunOverwriteRestore(restoreLocation, overwrite);

            // The enumeration and restore list are reset after every restore, whatever its result.
            OlbEngine.IndexResetEnumeration();
            OlbEngine.RestoreListReset();

            RecordStats(returnCode, "Restore");
            if (OnComplete != null)
            {
                // As for a backup, BUENG_ERROR is combined with the code only to look up the message.
                string errMsgString = BuEngError.GetString((uint)BackupManagerErrors.BUENG_ERROR | returnCode);
                OnComplete(returnCode, errMsgString, BackupType.Restore,0);

                accountEvent.failedFileInfo = failedFileInfo;
                accountEvent.errorCode = returnCode.ToString();
                accountEvent.finishTime = DateTime.Now;

                if (returnCode != 0)
                {
                    accountEvent.changeCount = "0";
                    accountEvent.totalCount = "0";
                }
                else
                {
                    // fileCount is the count set by the caller. With 10 files set and 2 failures,
                    // the change count is 8.
                    accountEvent.changeCount = (fileCount - failedFileInfo.Count).ToString();
                    accountEvent.totalCount = fileCount.ToString();
                }
            }

            // The log is written for every restore, whether or not a handler is attached.
            WriteLogToXml();
            restoreThread.Abort();
        }

        private void RecordStats(uint returnCode, string backupType)
        {
            // Sends the return code and run type to the stats server. The type is "a-backup",
            // "m-backup" or "Restore".
            RestfulStats.CallStatServer(Config.GetAccountId(),
                Environment.OSVersion.VersionString,
                Config.ProgramLongName,
                Config.ProgramVersion,
                Config.BuEngVersion,
                returnCode.ToString(),
                backupType);
        }

        private void WriteLogToXml()
        {
            AccountLog accountLogger = new AccountLog();

            accountLogger.WriteToXml();
        }

        public static void SetBandwidthThrottle(uint bwPercent)
        {
            OlbEngine.SetKeyValue("User-Settings", "Bandwidth", bwPercent.ToString());
        }

        public static uint GetBandwidthThrottle()
        {
            try
            {
                // Returns 100 when the key is missing or not a valid unsigned number.
                return uint.Parse(OlbEngine.GetKeyValue("User-Settings", "Bandwidth"));
            }
            catch
            {
                return 100;
            }
        }

        public static string GetBackupSetName()
        {
            try
            {
                return OlbEngine.GetKeyValue("User-Settings", "BackupSetName");
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Returns true is InI file has entries that indicate the user has
        /// made conscious choices about when the computer is on (always assummed
        /// on because it's that kind of store-and-forward service).
        /// </summary>
        public static bool IniLabelScheduleSet
        {
            get
            {
                // True only when both LabelDay and LabelTime are non-empty.
                string labelday = OlbEngine.GetKeyValue("Schedule", "LabelDay");
                if (labelday == null || labelday.Length == 0)
                {
                    return false;
                }

                string labeltime = OlbEngine.GetKeyValue("Schedule", "LabelTime");
                if (labeltime == null || labeltime.Length == 0)
                {
                    return false;
                }
                return true;
            }
        }

        //
        // UNMANAGED LIBRARY CALLBACK METHODS
        //
        /// <summary>
        /// Relays the callback request from the unmanaged DLL to the managed BackupManager
        /// which relays the request from the BackupManager to the owner of the 
        /// BackupManager class (typically the BackupManagerWrapper).
        /// </summary>
        /// <param name="reason"></param>
        /// <param name="directory"></param>
        /// <param name="file"></param>
        /// <param name="byteCount"></param>
        /// <param name="deltaByteCount"></param>
        /// <returns></returns>
        public uint backupEngine_OnScan(int reason, string directory, string file, ulong byteCount, long deltaByteCount)
        {
            uint returnValue = 0;

            //Call if GUI provided a call back
            if (OnScan != null)
            {
                // The GUI handler's return value is passed back to the engine.
                returnValue = OnScan(reason, directory, file, byteCount, deltaByteCount);
            }

            //If this is being called for a file during backup (not a scan or restore)
            //track very important change count.
            if (IsBackingUp)
            {
                // Counts only entries with a file name and a positive delta, so unchanged files
                // are not included. The wait below blocks the engine's calling thread while
                // paused, and SetCancel releases it.
                if (file != null && file.Length > 0 && deltaByteCount > 0)
                {
                    newOrChangedFileCount++;
                }

                //Wait here if they hit the pause button.
                pauseEvent.WaitOne();
            }

            return returnValue;
        }

        /// <summary>
        /// Relays the callback request from the unmanaged DLL to the managed BackupManager
        /// which relays the request from the BackupManager to the owner of the
        /// BackupManager class (typically the BackupManagerWrapper).
        /// </summary>
        /// <param name="phase"></param>
        /// <param name="bytesToTransfer"></param>
        /// <param name="bytesCompleted"></param>
        /// <returns></returns>
        public uint backupEngine_OnTransfer(int phase, UInt64 bytesToTransfer, UInt64 bytesCompleted)
        {
            uint returnValue = 0;

            //Remember these values for any query functions the owner may call.
            this.phase = phase;
            // Stored before the handler runs so queries made from it see current values.
            this.bytesToTransfer = bytesToTransfer;
            this.bytesCompleted = bytesCompleted;

            if (OnTransfer != null)
            {
                returnValue = OnTransfer(phase, bytesToTransfer, bytesCompleted);
            }

            //Track transfer start time for whole file transfers (used for estimations of bandwidth)
            if (phase == (int)OlbEngineEnums.Progress.PROGRESS_COMPRESS_OR_DECOMPRESS_FILE &&
                    bytesToTransfer > 0 && transferStartTime == DateTime.MinValue)
            {
                // Recorded on the first compress-or-decompress callback with bytes to move, and
                // only while the field still holds MinValue.
                transferStartTime = DateTime.Now;
            }

            //Wait here if they hit the pause button.
            if (IsBackingUp)
            {
                // Pausing applies only while the backup thread is alive.
                pauseEvent.WaitOne();
            }

            return returnValue;
        }

        /// <summary>
        /// Relays the callback request from the unmanaged DLL to the managed BackupManager
        /// which relays the request from the BackupManager to the owner of the 
        /// BackupManager class (typically the BackupManagerWrapper).
        /// </summary>
        /// <param name="pathname"></param>
        /// <param name="errcode"></param>
        /// <returns></returns>
        public uint backupEngine_OnFailedFile(string pathname, uint errcode)
        {
            FailedFileInfo fileInfo = new FailedFileInfo(pathname, errcode);
            // Appends to the list created at the start of the current backup or restore.
            failedFileInfo.Add(fileInfo);
            return 0;
        }

        /// <summary>
        /// Checks the cancellation code before each file is transferred.
        /// If the cancellation code is OperationCanceled.Canceled (1) then the current
        /// file will not be transferred and the overall process will end in STATUS_SUCCESS.
        /// If the cancellation code is OperationCanceled.AbortOnError (2) then the current
        /// file will not be transferred and the overall process will end STATUS_BACKUP_ABORTED.
        /// </summary>
        /// <returns></returns>
        public uint backupEngine_OnCancel()
        {
            // Read without a lock, while SetCancel writes it with Interlocked.Exchange.
            return (uint)cancelCode;
        }
    }
}
