/*
 * Collects statistics about the files a backup scan reports, through one shared instance created
 * on first use of Instance. Creating it subscribes to BackupManager's scan-started, per-file and
 * scan-completed events. Scan start clears everything and turns collection on; each file callback
 * updates running totals, six per-category tallies chosen by extension, and the file and directory
 * lists; completion either replaces the three running totals with the engine's final numbers or
 * marks the scan failed. A static mutex guards the two lists, which callers query through Files,
 * IsFileInRuleStat and IsDirPartOfBackup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Management;
using Microsoft.Win32;
using System.Threading;

using Velbeza.Shared;

namespace Velbeza.Shared
{
    public class RuleStat
    {
        //Singleton members
        private static RuleStat inst = null;

        private static BackupManager backupManager;
        /// <summary>
        /// Guards the files and dirs lists; the counters are written without it.
        /// </summary>
        private static Mutex mutex = new Mutex();
        private ulong fileCount;
        private ulong byteCount;
        /// <summary>
        /// Running total of the engine's per-file deltas; signed deltas are folded into this
        /// unsigned sum in OnScan.
        /// </summary>
        private ulong deltaByteCount;
        private long imageFileCount;
        private ulong imageByteCount;
        private long imageDeltaByteCount;
        private long docFileCount;
        private ulong docByteCount;
        private long docDeltaByteCount;
        private long videoFileCount;
        private ulong videoByteCount;
        private long videoDeltaByteCount;
        private long musicFileCount;
        private ulong musicByteCount;
        private long musicDeltaByteCount;
        private long emailFileCount;
        private ulong emailByteCount;
        private long emailDeltaByteCount;
        private long financialFileCount;
        private ulong financialByteCount;
        private long financialDeltaByteCount;
        /// <summary>
        /// Set when a reported file's extension matches none of the six category lists.
        /// </summary>
        private bool containsCustomFiles;
        private bool lastScanSuccessful;
        /// <summary>
        /// Gate for OnScan: true from OnScanStarted until OnScanCompleted, so file callbacks
        /// outside a scan are ignored.
        /// </summary>
        private bool scanning;

        /// <summary>
        /// Last non-null directory the engine reported; a file callback with a null directory is
        /// joined to it.
        /// </summary>
        private static string curDir;
        public event EventHandler<ScanStatsUpdatedEventArgs> OnScanStatsUpdated;

        private List<String> files = new List<String>();//full path of files to be backedup
        private List<String> dirs = new List<String>();  //dirs containing the files
        /// <summary>
        /// DateTime.MinValue until the first scan completes, whether it succeeded or not.
        /// </summary>
        private DateTime lastScanCompletedTime = DateTime.MinValue;

        /// <summary>
        /// Created lazily on the first read; the constructor hooks the event handlers, so merely
        /// reading Instance starts listening to the backup manager.
        /// </summary>
        public static RuleStat Instance
        {
            get
            {
                if (inst == null)
                {
                    inst = new RuleStat();
                }
                return inst;
            }
        }

        private RuleStat()
        {
            backupManager = BackupManager.Instance;
            backupManager.OnScanStarted += new EventHandler<EventArgs>(OnScanStarted);
            backupManager.OnScan += new OlbEngine.ScanDelegate(OnScan);
            backupManager.OnScanCompleted += new EventHandler<ScanCompletedEventArgs>(OnScanCompleted);
            lastScanSuccessful = false;
        }

        /// <summary>
        /// Zeroes every counter and clears both lists under the mutex; lastScanSuccessful and
        /// lastScanCompletedTime are left alone, so they keep describing the previous scan until
        /// this one ends.
        /// </summary>
        private void Reset()
        {
            try
            {
                mutex.WaitOne();
                this.fileCount = 0;
                this.byteCount = 0;
                this.deltaByteCount = 0;
                this.imageFileCount = 0;
                this.imageByteCount = 0;
                this.imageDeltaByteCount = 0;
                this.docFileCount = 0;
                this.docByteCount = 0;
                this.docDeltaByteCount = 0;
                this.videoFileCount = 0;
                this.videoByteCount = 0;
                this.videoDeltaByteCount = 0;
                this.musicFileCount = 0;
                this.musicByteCount = 0;
                this.musicDeltaByteCount = 0;
                this.emailFileCount = 0;
                this.emailByteCount = 0;
                this.emailDeltaByteCount = 0;
                this.financialFileCount = 0;
                this.financialByteCount = 0;
                this.financialDeltaByteCount = 0;
                this.containsCustomFiles = false;
                this.dirs.Clear();
                this.files.Clear();
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        public void OnScanStarted(object sender, EventArgs e)
        {
            // Each scan start discards the results of the previous scan.
            this.scanning = true;
            this.Reset();
        }

        //Handler for scan updates from OlbEngine.dll
        public uint OnScan(int reason, string directory, string file,
            ulong byteCount, long deltaByteCount)
        {
            // Every path returns 0 and reason is never read; callbacks outside a scan, or with a
            // null file name, change nothing.
            if (!this.scanning)
            {
                return 0;
            }

            if (file != null)
            {
                mutex.WaitOne();

                // A directory is recorded once, however many files it holds.
                if (directory != null && !this.dirs.Contains(directory))
                {
                    this.dirs.Add(directory);
                }

                if (directory != null)
                {
                    curDir = directory;
                }

                // Directory and file name are joined with no separator, so directory must end with
                // one; IsDirPartOfBackup likewise compares against directories ending in a
                // backslash.
                String filePath = curDir + file;
                this.files.Add(filePath);
                // Only the lists are locked; the counter updates below run outside the mutex.
                mutex.ReleaseMutex();

                // custom turns true when the file matches a category; each loop stops at its first
                // match, so a file counts at most once per category but can count in several if
                // its extension appears in more than one list.
                bool custom = false;
                // Filter file stats based on extension
                foreach (string filter in Rules.PictureFiles)
                {
                    if (file.EndsWith("." + filter,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        this.imageFileCount++;
                        this.imageByteCount += byteCount;
                        this.imageDeltaByteCount += deltaByteCount;
                        custom = true;
                        break;
                    }
                }

                foreach (string filter in Rules.DocumentFiles)
                {
                    if (file.EndsWith("." + filter,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        this.docFileCount++;
                        this.docByteCount += byteCount;
                        this.docDeltaByteCount += deltaByteCount;
                        custom = true;
                        break;
                    }
                }

                foreach (string filter in Rules.VideoFiles)
                {
                    if (file.EndsWith("." + filter,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        this.videoFileCount++;
                        this.videoByteCount += byteCount;
                        this.videoDeltaByteCount += deltaByteCount;
                        custom = true;
                        break;
                    }
                }

                foreach (string filter in Rules.MusicFiles)
                {
                    if (file.EndsWith("." + filter,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        this.musicFileCount++;
                        this.musicByteCount += byteCount;
                        this.musicDeltaByteCount += deltaByteCount;
                        custom = true;
                        break;
                    }
                }

                foreach (string filter in Rules.EmailFiles)
                {
                    if (file.EndsWith("." + filter,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        this.emailFileCount++;
                        this.emailByteCount += byteCount;
                        this.emailDeltaByteCount += deltaByteCount;
                        custom = true;
                        break;
                    }
                }

                foreach (string filter in Rules.FinancialFiles)
                {
                    if (file.EndsWith("." + filter,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        this.financialFileCount++;
                        this.financialByteCount += byteCount;
                        this.financialDeltaByteCount += deltaByteCount;
                        custom = true;
                        break;
                    }
                }

                // No category matched, so the scan includes a file outside the predefined
                // categories.
                if (!custom)
                {
                    this.containsCustomFiles = true;
                }

                this.fileCount++;
                this.byteCount += byteCount;
                // In the default unchecked context a negative delta casts to a huge unsigned value
                // and the addition wraps back, so a total of 100 plus a delta of -30 becomes 70.
                this.deltaByteCount += (ulong)deltaByteCount;

                // Handlers run synchronously on the thread that delivered the callback and receive
                // running totals, not final ones.
                if (OnScanStatsUpdated != null)
                    OnScanStatsUpdated(this, new ScanStatsUpdatedEventArgs(this.fileCount, this.byteCount, this.deltaByteCount));
            }

            return 0;
        }

        /// <summary>
        /// The time is recorded for every completion. On return code 0 the three running totals are
        /// replaced by the engine's own counts, while the per-category tallies and lists keep what
        /// the callbacks gathered; any other code keeps the partial numbers and marks the scan
        /// failed.
        /// </summary>
        public void OnScanCompleted(object sender, ScanCompletedEventArgs e)
        {
            this.lastScanCompletedTime = DateTime.Now;
            if (e.ReturnCode == 0)
            {
                this.fileCount = e.FileCount;
                this.byteCount = e.ByteCount;
                this.deltaByteCount = e.DeltaByteCount;
                this.lastScanSuccessful = true;
            }
            else
            {
                this.lastScanSuccessful = false;
            }
            // Clearing scanning last stops later file callbacks from changing the totals just set.
            this.scanning = false;
        }

        public ulong FileCount
        {
            get { return this.fileCount; }
        }

        public ulong TotalByteCount
        {
            get { return this.byteCount; }
        }

        public ulong DeltaByteCount
        {
            get { return this.deltaByteCount; }
        }

        public long ImageFileCount
        {
            get { return this.imageFileCount; }
        }

        public ulong ImageByteCount
        {
            get { return this.imageByteCount; }
        }

        public long ImageDeltaByteCount
        {
            get { return this.imageDeltaByteCount; }
        }

        public long DocumentFileCount
        {
            get { return this.docFileCount; }
        }

        public ulong DocumentByteCount
        {
            get { return this.docByteCount; }
        }

        public long DocumentDeltaByteCount
        {
            get { return this.docDeltaByteCount; }
        }

        public long VideoFileCount
        {
            get { return this.videoFileCount; }
        }

        public ulong VideoByteCount
        {
            get { return this.videoByteCount; }
        }

        public long VideoDeltaByteCount
        {
            get { return this.videoDeltaByteCount; }
        }

        public long MusicFileCount
        {
            get { return this.musicFileCount; }
        }

        public ulong MusicByteCount
        {
            get { return this.musicByteCount; }
        }

        public long MusicDeltaByteCount
        {
            get { return this.musicDeltaByteCount; }
        }

        public long EmailFileCount
        {
            get { return this.emailFileCount; }
        }

        public ulong EmailByteCount
        {
            get { return this.emailByteCount; }
        }

        public long EmailDeltaByteCount
        {
            get { return this.emailDeltaByteCount; }
        }

        public long FinancialFileCount
        {
            get { return this.financialFileCount; }
        }

        public ulong FinancialByteCount
        {
            get { return this.financialByteCount; }
        }

        public long FinancialDeltaByteCount
        {
            get { return this.financialDeltaByteCount; }
        }

        public bool ContainsCustomFiles
        {
            get { return this.containsCustomFiles; }
        }

        /// <summary>
        /// Returns a copy taken under the mutex, so callers can enumerate it while a scan keeps
        /// adding files.
        /// </summary>
        public String[] Files
        {
            get
            {
                mutex.WaitOne();
                String[] f = this.files.ToArray();
                mutex.ReleaseMutex();
                return f;
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the full paths recorded in OnScan, checked one by
        /// one.
        /// </summary>
        public bool IsFileInRuleStat(String pathName)
        {
            mutex.WaitOne();
            bool ret = this.files.Contains(pathName);
            mutex.ReleaseMutex();
            return ret;
        }

        /// <summary>
        /// A trailing backslash is added first so the prefix match stays on folder boundaries: with
        /// C:\Docs\Work\ recorded, C:\Docs matches but C:\Doc does not. The folder itself and any
        /// recorded subfolder count; a null searchDir throws.
        /// </summary>
        public bool IsDirPartOfBackup(String searchDir)
        {
            bool ret = false;

            if (!searchDir.EndsWith("\\"))
            {
                searchDir += "\\";
            }

            mutex.WaitOne();

            foreach (String d in this.dirs)
            {
                if (d.StartsWith(searchDir))
                {
                    ret = true;
                    break;
                }
            }

            mutex.ReleaseMutex();

            return ret;
        }

        /// <summary>
        /// Stays false until a scan completes with return code 0 and goes back to false after a
        /// failed one; starting a new scan does not change it.
        /// </summary>
        public bool LastScanSuccessful
        {
            get { return this.lastScanSuccessful; }
        }

        public DateTime LastScanCompletedTime
        {
            get { return this.lastScanCompletedTime; }
        }
    }

    /// <summary>
    /// The event arguments for the OnScanStatsUpdated event when a file is
    /// reported during a backup scan.
    /// </summary>
    public class ScanStatsUpdatedEventArgs : System.EventArgs
    {
        /// <summary>The number of files scanned</summary>
        private ulong fileCount;

        /// <summary>The number of bytes scanned in at the current time</summary>
        private ulong byteCount;

        /// <summary>The change in the number of bytes scanned since the last scan</summary>
        private ulong deltaByteCount;

        /// <summary>
        /// Carries the running totals at the moment one file was reported, as built in OnScan.
        /// </summary>
        public ScanStatsUpdatedEventArgs(ulong fileCount, ulong byteCount, ulong deltaByteCount)
        {
            this.fileCount = fileCount;
            this.byteCount = byteCount;
            this.deltaByteCount = deltaByteCount;
        }

        public ulong FileCount
        {
            get { return this.fileCount; }
        }

        public ulong ByteCount
        {
            get { return this.byteCount; }
        }

        public ulong DeltaByteCount
        {
            get { return this.deltaByteCount; }
        }
    }
}
