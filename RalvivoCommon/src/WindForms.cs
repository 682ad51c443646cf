using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace RalvivoCommon.WindForms
{
    /// <summary>Base form of the application windows, with the version helpers they share.</summary>
    public class CommonFormHelpers : Form
    {
        /// <summary>Major.Minor.Build, with the revision added when it is not zero.</summary>
        public static string VersionString(Version version)
        {
            return version.Revision > 0 ? version.ToString(4) : version.ToString(3);
        }

        /// <summary>A release has revision 0; any other revision is a beta build.</summary>
        public static bool IsReleaseVersion(Version version)
        {
            return version.Revision == 0;
        }
    }

    /// <summary>
    /// Menu item listing the most recently used files, newest first, as the user names them. Clicking one raises
    /// ItemClick with that file's item as the sender. The list is kept in a small file in the user's local
    /// application data, so it lasts from one start to the next.
    /// </summary>
    public class RecentsToolStripMenuItem : ToolStripMenuItem
    {
        public const int MaxItems = 8;
        private static event EventHandler RecentFilesChanged;

        public event EventHandler ItemClick;

        private static string StoreFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Application.ProductName, "RecentFiles.txt");

        private static List<string> RecentFiles => File.Exists(StoreFile) ? new List<string>(File.ReadAllLines(StoreFile)) : new List<string>();

        public RecentsToolStripMenuItem()
        {
            RecentFilesChanged += ListRecentFiles;
            ListRecentFiles(null, EventArgs.Empty);
        }

        /// <summary>The callers hand in the name escaped for the file command; the list keeps it unescaped.</summary>
        public static void AddRecentItem(string file)
        {
            file = Uri.UnescapeDataString(file);
            List<string> files = RecentFiles;
            files.Remove(file);
            files.Insert(0, file);
            if (files.Count > MaxItems)
                files.RemoveAt(MaxItems);
            Directory.CreateDirectory(Path.GetDirectoryName(StoreFile));
            File.WriteAllLines(StoreFile, files);
            RecentFilesChanged?.Invoke(null, EventArgs.Empty);
        }

        private void ListRecentFiles(object sender, EventArgs e)
        {
            DropDownItems.Clear();
            foreach (string file in RecentFiles)
                DropDownItems.Add(file, null, (item, args) => ItemClick?.Invoke(item, args));
            Enabled = DropDownItems.Count > 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                RecentFilesChanged -= ListRecentFiles;
            base.Dispose(disposing);
        }
    }
}

namespace RalvivoCommon.PrintPreview
{
    public class AppPrintPreviewDialog : PrintPreviewDialog
    {
        public AppPrintPreviewDialog()
        {
            WindowState = FormWindowState.Maximized;
        }
    }
}

namespace RalvivoCommon
{
    public class XY
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    /// <summary>Runs the last action handed in once no other call has come for the given delay.</summary>
    public class DelayedMethodCaller
    {
        private readonly int mDelayMs;
        private System.Threading.Timer mTimer;

        public DelayedMethodCaller(int delayMs)
        {
            mDelayMs = delayMs;
        }

        public void CallMethod(Action action)
        {
            lock (this)
            {
                mTimer?.Dispose();
                mTimer = new System.Threading.Timer(_ => action(), null, mDelayMs, Timeout.Infinite);
            }
        }
    }

    public class ThreadSafeQueue<T>
    {
        private readonly Queue<T> mQueue = new Queue<T>();

        public bool IsEmpty { get { lock (mQueue) return mQueue.Count == 0; } }

        public void Enqueue(T item) { lock (mQueue) mQueue.Enqueue(item); }

        public T Dequeue() { lock (mQueue) return mQueue.Dequeue(); }

        public T Peak() { lock (mQueue) return mQueue.Peek(); }
    }

    public static class ClipboardMetafileHelper
    {
        public static bool PutEnhMetafileOnClipboard(IntPtr hWnd, Metafile metafile)
        {
            Clipboard.SetData(DataFormats.EnhancedMetafile, metafile);
            return true;
        }
    }
}
