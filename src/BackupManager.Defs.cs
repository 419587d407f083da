/*
 * Defines the run kinds, status codes, completion delegate and event-argument types that
 * BackupManager hands to its listeners when a scan, backup or restore ends or the next scheduled
 * time changes. The event-argument classes are read-only once built, while FailedFileInfo records
 * are collected one per failed file during a run.
 */
using System;
using System.Security.Principal;

namespace Velbeza.Shared
{
    /// <summary>
    /// The kind of run a BackupManager performs or reports in OnComplete.
    /// </summary>
    public enum BackupType
    {
        /// <summary>
        /// Only Scheduled runs write LastScheduledBackup, and restores always report Restore in
        /// OnComplete whatever RestoreType holds.
        /// </summary>
        Scheduled,
        Manual,
        Restore,
        RestoreAll,
        RestoreCat,
        RestoreFile
    }

    /// <summary>
    /// Status codes returned by RunBackupThread, RunScanThread and RunRestoreThread.
    /// </summary>
    public enum BackupManagerErrors : uint
    {
        STATUS_GENERAL_SUCCESS = 0,
        /// <summary>
        /// Returned, cast to int, when a backup or restore thread is still alive.
        /// </summary>
        STATUS_BACKUP_OR_RESTORE_ALREADY_RUNNING = 1,
        /// <summary>
        /// ORed with the engine's return code only to look up message text, so OnComplete still
        /// receives the raw code.
        /// </summary>
        BUENG_ERROR = BuEngError.NonMicrosoftBit
    }

    /// <summary>
    /// Raised when a backup or restore ends, with the engine's code and its text.
    /// </summary>
    public delegate void CompleteDelegate(uint returnCode, string message, BackupType type, long newOrChangedFileCount);

    /// <summary>
    /// Built by the scan thread from the three counts that RuleStat fills in, once the scan ends.
    /// </summary>
    public class ScanCompletedEventArgs : EventArgs
    {
        private uint returnCode ;
        private ulong fileCount ;
        private ulong byteCount ;
        private ulong deltaByteCount ;

        public ScanCompletedEventArgs( uint returnCode, ulong fileCount, ulong byteCount, ulong deltaByteCount ) 
        {
            this.returnCode = returnCode;
            this.fileCount = fileCount;
            this.byteCount = byteCount;
            this.deltaByteCount = deltaByteCount;
        }

        public uint ReturnCode
        {
            get
            {
                return returnCode;
            }
        }

        public ulong FileCount
        {
            get
            {
                return fileCount;
            }
        }

        public ulong ByteCount
        {
            get
            {
                return byteCount;
            }
        }

        public ulong DeltaByteCount
        {
            get
            {
                return deltaByteCount;
            }
        }
    }

    public class BackupCompletedEventArgs : EventArgs
    {
        private uint returnCode ;

        public BackupCompletedEventArgs( uint returnCode) 
        {
            this.returnCode = returnCode;
        }

        public uint ReturnCode
        {
            get
            {
                return returnCode;
            }
        }
    }

    //Failed file info class
    public class FailedFileInfo
    {
        private string pathname;
        private uint  errCode;

        /// <summary>
        /// Starts with an empty path and error code 0.
        /// </summary>
        public FailedFileInfo ()
        {
            pathname = "";
            errCode = 0;
        }
        /// <summary>
        /// The failed-file callback adds one of these per file, and any entry makes
        /// isLastBackupErrorFree false.
        /// </summary>
        public FailedFileInfo(string s, uint i)
        {
            pathname = s;
            errCode = i;
        }
        public string path 
        {
            get{ return pathname; }
            set{ pathname = value; }
        }

        public uint errorCode 
        {
            get{ return errCode; }
            set{ errCode = value; }
        }
    }

    public class NextScheduledBackupChangedEventArgs : EventArgs
    {
        private DateTime nextScheduledBackup;

        /// <summary>
        /// DateTime.MaxValue here means automatic backups are turned off.
        /// </summary>
        public NextScheduledBackupChangedEventArgs(DateTime nextScheduledBackup)
        {
            this.nextScheduledBackup = nextScheduledBackup;
        }

        public DateTime NextScheduledBackupTime
        {
            get
            {
                return nextScheduledBackup;
            }
        }
    }
}
