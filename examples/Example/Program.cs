/*
 * Runs a command-line backup and restore through the engine and prints what each step reports. It
 * points the engine at the configured data folder and adds the source folder as a rule. It then
 * saves a schedule, scans, backs up by hand, restores everything into the second folder and prints
 * the log's first event. Each run starts on a manager thread and is waited for by polling. The
 * static completed flag is set by the OnComplete handler and reset by Run, so the handler must be
 * attached before the first run.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using Velbeza.Shared;

namespace Velbeza.Example
{
    /// <summary>
    /// Backs up one folder and restores it into another, through the library's public calls:
    /// Example.exe FOLDER-TO-BACK-UP FOLDER-TO-RESTORE-TO
    /// </summary>
    class Program
    {
        /// <summary>
        /// Set on completion of each run and cleared by Run, so one flag serves both the backup and
        /// the restore.
        /// </summary>
        static bool completed;

        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("usage: Example.exe FOLDER-TO-BACK-UP FOLDER-TO-RESTORE-TO");
                // Exit code 2 means a wrong argument count; a full run returns 0.
                return 2;
            }
            // Relative arguments are resolved against the current directory before the engine sees
            // them.
            string source = Path.GetFullPath(args[0]);
            string restoreTo = Path.GetFullPath(args[1]);

            // The engine keeps its settings and rules in the app data folder, and the backups in a
            // store beside it.
            OlbEngine.SetAppDataPath(Config.AppDataPath);
            OlbEngine.SetBackupUrl(Config.AppDataPath + "store");
            OlbEngine.RuleAdd(0, source);

            BackupManager manager = BackupManager.Instance;
            manager.SaveScheduleOptions(new ScheduleOptions(true, "Daily", "Monday", 1, "Evening"));
            manager.SetNextScheduledBackupTime();
            Console.WriteLine("Next scheduled backup: " + manager.NextScheduledBackupTime);

            RuleStat stats = RuleStat.Instance;
            manager.RunScanThread();
            // Polls every 50 ms until the scan ends, so the RuleStat counts printed below are
            // those of a finished scan.
            while (manager.IsScanning)
            {
                Thread.Sleep(50);
            }
            Console.WriteLine("Scan: " + stats.FileCount + " files, " + stats.TotalByteCount + " bytes ("
                + stats.ImageFileCount + " pictures, " + stats.DocumentFileCount + " documents, "
                + stats.MusicFileCount + " music, " + stats.VideoFileCount + " videos, other files: "
                + stats.ContainsCustomFiles + ")");

            manager.OnComplete += delegate(uint returnCode, string message, BackupType type, long newOrChangedFileCount)
            {
                Console.WriteLine(type + " complete: code " + returnCode + ", " + message + ", "
                    + newOrChangedFileCount + " new or changed files");
                completed = true;
            };
            Run(manager, manager.RunBackupThread(BackupType.Manual));

            // Restore settings go on the manager before RunRestoreThread starts; fileCount is the
            // engine's count of backed-up files.
            manager.location = restoreTo;
            BackupManager.SetOverwrite(true);
            manager.RestoreType = BackupType.RestoreAll;
            manager.fileCount = (long)OlbEngine.GetBackupFileCount();
            Run(manager, manager.RunRestoreThread());
            Console.WriteLine("Restored: " + Directory.GetFiles(restoreTo, "*", SearchOption.AllDirectories).Length
                + " files in " + restoreTo);

            XmlDocument log = new XmlDocument();
            log.Load(Config.LogXmlFilePath);
            // The first child of the log's root element is read as the newest event.
            XmlNode newest = log.DocumentElement.FirstChild;
            Console.WriteLine("Newest log event: " + newest["type"].InnerText + ", code " + newest["errorcode"].InnerText
                + ", " + newest["changedfilecount"].InnerText + " of " + newest["totalfilecount"].InnerText
                + " files, " + newest["failedcount"].InnerText + " failed");
            return 0;
        }

        /// <summary>
        /// Returns at once if the start status is not success; otherwise waits until the handler
        /// has fired and no backup or restore is running, then clears the flag.
        /// </summary>
        static void Run(BackupManager manager, int status)
        {
            if (status != (int)BackupManagerErrors.STATUS_GENERAL_SUCCESS)
            {
                Console.WriteLine("Could not start: " + (BackupManagerErrors)status);
                return;
            }
            while (!completed || manager.IsBackingUp || manager.IsRestoring)
            {
                Thread.Sleep(50);
            }
            completed = false;
        }
    }
}
