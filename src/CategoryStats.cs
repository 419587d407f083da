using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Management;
using Microsoft.Win32;
using System.Threading;
using Velbeza.Shared.Native;

namespace Velbeza.Shared
{
    /// <summary>
    /// This class and its categories represent statistics on the number and size
    /// of the files a user has categorized. It publishes an event for each file
    /// scanned in <see cref="OnStatsUpdated"/> and an event when the statistics
    /// are completed in <see cref="OnScanCompleted"/>.
    ///
    /// The individual <see cref="Category"/> classes represent the data for
    /// an individual category, such as Photographs with the list of
    /// <see cref="CategoryRule"/>s used to build up the statistics.
    /// </summary>
    public class CategoryStat
    {
        /// <summary>
        /// Keyed by category name. A category is created the first time AddFileType names it.
        /// </summary>
        private Dictionary<string, Category> categories = new Dictionary<string, Category>();

        private bool hasScanned = false;

        private Thread scanThread;
        /// <summary>
        /// Folders whose trees are never scanned. They are matched by exact string after trailing
        /// backslashes are trimmed.
        /// </summary>
        private string[] excludeDirs;

        public event EventHandler<StatsUpdatedEventArgs> OnStatsUpdated;
        public event EventHandler<System.EventArgs> OnScanCompleted;

        public CategoryStat()
        {
            // Built from the current user's shell folders and temp paths. A rule directory, or any
            // subfolder reached, that equals one of these is skipped along with everything under
            // it.
            excludeDirs = new string[]{
                Shell32.GetFolderPath(Shell32.CSIDL.CSIDL_INTERNET_CACHE),
                Shell32.GetFolderPath(Shell32.CSIDL.CSIDL_LOCAL_APPDATA),
                Shell32.GetFolderPath(Shell32.CSIDL.CSIDL_APPDATA),
                System.IO.Path.GetTempPath(),
                SysUtils.UserHomePath + "\\localsettings\\temp",
                @"c:\temp"};
        }

        /// <summary>
        /// Adds a category file type with a directory to scan for files with
        /// the extension given.
        /// </summary>
        /// <param name="category">
        /// A string with the category  this file type should be associated with
        /// - for example "Documents", "Music" or "Pictures"
        /// </param>
        /// <param name="directory">The directory to scan for the file type in</param>
        /// <param name="extension">A list of filename extensions to apply this rule to</param>
        public void AddFileType(string category, string directory, string extension)
        {
            Category cat = null;
            // A category can hold several rules. Each call adds one more, even if an identical
            // rule already exists.
            if (this.categories.ContainsKey(category))
            {
                cat = this.categories[category];
            }
            else
            {
                cat = new Category(this, category);
                this.categories.Add(category, cat);
            }

            cat.AddRule(directory, extension);
        }

        /// <summary>Gets a category by its name</summary>
        /// <param name="category">The name of the category to get</param>
        /// <returns>A Category object with the requested name</returns>
        public Category this[string category]
        {
            // Throws KeyNotFoundException for a name that was never passed to AddFileType.
            get { return this.categories[category]; }
        }

        /// <summary>
        /// This function should be called whenever a new file was scanned for the
        /// category to publish the OnStatsUpdated event.
        /// </summary>
        /// <param name="catName">The name of the category that matched the file</param>
        /// <param name="filename">The name of the matching file</param>
        public void StatsUpdated(string catName, string filename)
        {
            // The category is only looked up when someone listens. This is called from the
            // category scan threads, so handlers run on those threads, possibly several at once.
            if (this.OnStatsUpdated != null)
            {
                Category category = this.categories[catName];

                // Carries the category's running totals, not the rule's.
                StatsUpdatedEventArgs e = new StatsUpdatedEventArgs(
                    category.Name,
                    filename,
                    category.FileCount,
                    category.ByteCount);

                this.OnStatsUpdated(this, e);
            }
        }

        /// <summary>
        /// Starts the process of gathering category statistics in a background
        /// thread. Use the OnScanCompleted and OnStatsUpdated events to be notified
        /// of progress and change in the stats.
        /// </summary>
        public void Scan()
        {
            // If a scan is already running, it is left alone and this call returns at once.
            if (this.scanThread != null && this.scanThread.IsAlive)
            {
                return;
            }

            // Stays false until every category thread has finished.
            hasScanned = false;
            this.scanThread = new Thread(ScanThread);
            this.scanThread.Start();
        }

        /// <summary>
        /// The startup function for the scanning background thread.
        /// </summary>
        private void ScanThread()
        {
            List<WaitHandle> waitHandles = new List<WaitHandle>();

            foreach (Category cat in this.categories.Values)
            {
                // Counters are zeroed before each category's thread starts, so the totals describe
                // this scan only.
                cat.ResetCounters();

                AutoResetEvent e = new AutoResetEvent(false);
                waitHandles.Add(e);
                // One thread per category. That category's rules run one after another on that
                // thread.
                Thread t = new Thread(CategoryScanThread);
                t.Start(new CategoryWithEvent(cat, e));
            }

            // WaitAll accepts at most 64 handles, so more than 64 categories makes it throw.
            WaitHandle.WaitAll(waitHandles.ToArray());
            foreach (WaitHandle handle in waitHandles)
            {
                handle.Close();
            }

            // Set before OnScanCompleted is raised, so handlers already see HasScanned as true.
            hasScanned = true;

            if (this.OnScanCompleted != null)
            {
                this.OnScanCompleted(this, new EventArgs());
            }
        }

        private void CategoryScanThread(object state)
        {
            CategoryWithEvent catWithEvent = state as CategoryWithEvent;

            // Async process the rules one by one. An error, such as one thrown by an
            // OnStatsUpdated handler, ends this category's scan, which still reports itself done.
            try
            {
                foreach (CategoryRule rule in catWithEvent.Category.Rules)
                {
                    GetDirStats(rule, rule.Directory);
                }
            }
            catch (Exception e)
            {
                SysUtils.EventLogger("Category scan error: " + e.ToString());
            }

            // Tells ScanThread that this category is finished.
            catWithEvent.Event.Set();
        }

        /// <summary>Gets the files for a directory and marks them with the given rule</summary>
        /// <param name="rule">The rule to be assigned to the files found</param>
        /// <param name="dir">The directory to scan</param>
        public void GetDirStats(CategoryRule rule, string dir)
        {
            // Returns before touching the folder when it matches an excluded directory.
            foreach (string excludeDir in this.excludeDirs)
            {
                string trimDir = dir.TrimEnd(new char[] { '\\' });
                string trimExclude = excludeDir.TrimEnd(new char[] { '\\' });
                if (trimExclude == trimDir)
                {
                    return;
                }
            }

            // A folder that vanished, is denied, has too long a path or fails to read (a device
            // that is not ready) is skipped silently. An error while adding a file also drops the
            // rest of that folder's files.
            try
            {
                // Depth first: all subfolders are scanned before the files of this folder.
                string[] dirs = Directory.GetDirectories(dir);
                foreach (string d in dirs)
                {
                    GetDirStats(rule, d);
                }

                // Add stats for the files in this dir
                String[] files = Directory.GetFiles(dir, "*." + rule.Extension);

                foreach (string file in files)
                {
                    // Ensure that the file matches the extension, this is
                    // a problem with old versions of .NET which is matches
                    // 8.3 locations of extensions ("TXT509~1.TX")
                    if (rule.Extension.Contains("*") || file.EndsWith("." + rule.Extension,
                        StringComparison.OrdinalIgnoreCase))
                    {
                        rule.AddFile(file);
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
            }
            catch (FileNotFoundException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (PathTooLongException)
            {
            }
            catch (IOException)
            {
            }
        }

        public bool HasScanned
        {
            get { return this.hasScanned; }
        }

        /// <summary>
        /// True only while the background scan thread is alive.
        /// </summary>
        public bool IsScanning
        {
            get { return this.scanThread != null && this.scanThread.IsAlive; }
        }

    }

    /// <summary>
    /// One named category with its rules. Its totals are the sums of its rules' counts.
    /// </summary>
    public class Category
    {
        private CategoryStat catStat;
        private string name;
        private List<CategoryRule> rules = new List<CategoryRule>();
        private long fileCount;
        private long byteCount;

        public Category(CategoryStat catStat, string name)
        {
            this.catStat = catStat;
            this.name = name;
        }

        /// <summary>
        /// Adds a category file type with a directory to scan for files with
        /// the extension given.
        /// </summary>
        /// <param name="directory">The directory to scan for the file type in</param>
        /// <param name="extension">A list of filename extensions to apply this rule to</param>
        public void AddRule(string directory, string extension)
        {
            this.rules.Add(new CategoryRule(this, directory, extension));
        }

        /// <summary>
        /// This function should be called whenever a new file was scanned with a
        /// rule of this category to update the statistics and publish the
        /// OnStatsUpdated event.
        /// </summary>
        /// <param name="filename">The name of the matching file</param>
        /// <param name="fileCountDelta">The change in the number of files</param>
        /// <param name="byteCountDelta">The change in the number of bytes</param>
        public void UpdateCounters(string filename, long fileCountDelta, long byteCountDelta)
        {
            // During Scan, only this category's own thread calls here, so the counters are not
            // locked.
            this.fileCount += fileCountDelta;
            this.byteCount += byteCountDelta;

            this.catStat.StatsUpdated(this.name, filename);
        }

        public void ResetCounters()
        {
            this.fileCount = 0;
            this.byteCount = 0;

            foreach (CategoryRule rule in this.rules)
            {
                rule.ResetCounters();
            }
        }

        public string Name
        {
            get { return this.name; }
        }

        public List<CategoryRule> Rules
        {
            get { return this.rules; }
        }

        public long FileCount
        {
            get { return this.fileCount; }
        }

        public long ByteCount
        {
            get { return this.byteCount; }
        }
    }

    /// <summary>
    /// Packs a category with the event its scan thread sets when done, as the single object a
    /// thread start accepts.
    /// </summary>
    public class CategoryWithEvent
    {
        private Category cat;
        private AutoResetEvent ev;

        public CategoryWithEvent(Category cat, AutoResetEvent ev)
        {
            this.cat = cat;
            this.ev = ev;
        }

        public Category Category
        {
            get { return this.cat; }
        }

        public AutoResetEvent Event
        {
            get { return this.ev; }
        }
    }

    /// <summary>
    /// One directory and extension pattern, scanned recursively. A file found by two rules of the
    /// same category counts twice in it.
    /// </summary>
    public class CategoryRule
    {
        private Category category;
        private string directory;
        private string extension;
        private long fileCount;
        private long byteCount;

        public CategoryRule(Category category, string directory, string extension)
        {
            this.category = category;
            this.directory = directory;
            this.extension = extension;
        }
    
        public void ResetCounters()
        {
            this.fileCount = 0;
            this.byteCount = 0;
        }

        /// <summary>
        /// Updates the stats for this rule and its category
        /// </summary>
        /// <param name="filename">The name of the matching file</param>
        /// <param name="fileCountDelta">The change in the number of files</param>
        /// <param name="byteCountDelta">The change in the number of bytes</param>
        public void UpdateCounters(string filename, long fileCountDelta, long byteCountDelta)
        {
            this.fileCount += fileCountDelta;
            this.byteCount += byteCountDelta;

            // Signal that stats for this rule's category has just been incremented
            this.category.UpdateCounters(filename, fileCountDelta, byteCountDelta);
        }

        /// <summary>
        /// Counts the file once with its current length in bytes. The event gets the bare file
        /// name, without its directory.
        /// </summary>
        public void AddFile(string filePath)
        {
            FileInfo fi = new FileInfo(filePath);
            this.UpdateCounters(fi.Name, 1, fi.Length);
        }

        public Category Category
        {
            get { return this.category; }
        }

        public string Directory
        {
            get { return this.directory; }
        }

        public string Extension
        {
            get { return this.extension; }
        }

        public long FileCount
        {
            get { return this.fileCount; }
        }

        public long ByteCount
        {
            get { return this.byteCount; }
        }
    }

    /// <summary>
    /// The event arguments for the OnStatsUpdated event when a file is
    /// scanned during category statistics collection.
    /// </summary>
    public class StatsUpdatedEventArgs : System.EventArgs
    {
        private string category;
        private string filename;
        private long fileCount;
        private long byteCount;

        public StatsUpdatedEventArgs(string category, string filename, long fileCount, long byteCount)
        {
            this.category = category;
            this.filename = filename;
            this.fileCount = fileCount;
            this.byteCount = byteCount;
        }

        public string Category
        {
            get { return this.category; }
        }

        public string Filename
        {
            get { return this.filename; }
        }

        public long FileCount
        {
            get { return this.fileCount; }
        }

        public long ByteCount
        {
            get { return this.byteCount; }
        }
    }
}
