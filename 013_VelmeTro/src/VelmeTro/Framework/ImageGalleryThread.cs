/*
 * Feeds an image gallery from three lazily started background threads, and hands finished work to
 * the gallery's UI thread through BeginInvoke. A folder search lists non-hidden image and movie
 * files by extension and queues them in batches tagged with the current sync key. The preparation
 * thread turns each batch into thumbnail controls that show a default image, then queues them for
 * the UI to add. Controls pushed for loading are popped newest-first by the thumbnail thread,
 * which reads or builds a JPEG cached in an NTFS alternate data stream and sends the scaled result
 * back. Incrementing the sync key discards every batch and control made under an older key, and
 * one manual-reset event ends all three loops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Framework.NTFS;
using VelmeTro.General;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
    internal class ImageGalleryThread
    {
        /// <summary>
        /// A batch of file paths, stamped with the sync key current when it was queued;
        /// DequeueFiles drops any batch whose key no longer matches.
        /// </summary>
        struct SyncedFiles
        {
            public int Sync;
            /// <summary>
            /// Copied onto every control made from the batch; AddFileToQueue sets it, and the
            /// folder search leaves it false.
            /// </summary>
            public bool Selected;
            public string[] Files;
            public SyncedFiles(int sync)
            {
                Sync = sync;
                // An empty array rather than null, because the prep loop reads Files.Length to
                // know when the queue is drained.
                Files = new string[] { };
                Selected = false;
            }

            public SyncedFiles(int sync, string[] files)
            {
                Sync = sync;
                Files = files;
                Selected = false;
            }
        }

        #region Variables

        IxleNor m_trace = new IxleNor("Gallery");

        // Events
        ManualResetEvent m_quitGalleryThreads = new ManualResetEvent(false);
        /// <summary>
        /// Auto-reset, so several Set calls before a wait collapse into one wake-up; each consumer
        /// therefore drains its whole queue on each wake.
        /// </summary>
        AutoResetEvent m_startFileSearch = new AutoResetEvent(false);
        AutoResetEvent m_checkFileQue = new AutoResetEvent(false);
        AutoResetEvent m_processThumbs = new AutoResetEvent(false);

        // Threads
        Thread m_searchThread = null;
        Thread m_prepThread = null;
        Thread m_thumbThread = null;
        /// <summary>
        /// Read by GetNonHiddenFiles on the search thread between files, so a stop takes effect
        /// within one file of the directory being listed.
        /// </summary>
        volatile bool m_stopCurrentFileSearch = false;
        ImageIO m_thumbImageIO = null;

        // Lists
        object m_thumbsToAddLock = new object();
        object m_searchLock = new object();
        object m_fileQueueLock = new object();
        /// <summary>
        /// Batches of prepared controls waiting for the UI thread, each entry matching one
        /// BeginInvoke of UI_AddThumbnailsFromQueue; shares m_thumbsToAddLock with the stack below.
        /// </summary>
        Queue<ImageThumbnailControl[]> m_thumbsToAdd = new Queue<ImageThumbnailControl[]>();
        /// <summary>
        /// Batches from the folder search and from the single-file adds, guarded by
        /// m_fileQueueLock.
        /// </summary>
        Queue<SyncedFiles> m_fileQueue = new Queue<SyncedFiles>();
        Stack<ImageThumbnailControl> m_thumbStack = new Stack<ImageThumbnailControl>();

        /// <summary>
        /// Generation counter: batches and controls carry the value seen when they were made and
        /// are discarded once it changes.
        /// </summary>
        volatile int m_syncKey = 0;
        string m_rootFileSearchPath;
        bool m_recursiveFileSearch;
        /// <summary>
        /// Milliseconds the thumbnail thread waits on the quit event before each load.
        /// </summary>
        const int PAUSE_TIME = 10;

        StopWatch searchTime = new StopWatch("Gallery");
        Image m_defaultThumbnail;
        ImageGalleryControl m_gallery;

        #endregion

        #region Construction
        public ImageGalleryThread(ImageGalleryControl gallery)
        {
            m_gallery = gallery;

            System.Reflection.Assembly ass = this.GetType().Assembly;
            // The stream is not disposed, since an Image made from a stream needs that stream kept
            // open for its lifetime.
            System.IO.Stream im = ass.GetManifestResourceStream("VelmeTro.Framework.Resources.defaultThumb.ico");

            m_defaultThumbnail = Image.FromStream(im, true);
        }

        /// <summary>
        /// Only the search thread is joined, for at most one second; the other two are background
        /// threads that leave their loops when they see the quit event.
        /// </summary>
        public void KillAll()
        {
            m_quitGalleryThreads.Set();
            if (null != m_searchThread && m_searchThread.ThreadState != System.Threading.ThreadState.Unstarted)
            {
                m_searchThread.Join(1000);
            }
        }
        #endregion

        #region External interface

        /// <summary>
        /// The flag makes the running directory scan queue nothing more, and clearing the stack and
        /// queue drops pending loads and UI adds. Bumping the key under the same lock makes
        /// anything still in flight stale. For example, with key 3, a batch already queued for the
        /// UI carries 3 and is refused by UI_AddThumbnailsFromQueue once the key is 4.
        /// </summary>
        public void StopFileSearch()
        {
            m_stopCurrentFileSearch = true;
            using (TimedLock.Lock(m_thumbsToAddLock))
            {
                m_thumbStack.Clear();
                m_thumbsToAdd.Clear();

                // Just wipe out the queue!
                ++SyncKey;
            }
        }

        internal int SyncKey
        {
            get { return m_syncKey; }
            set { m_syncKey = value; }
        }

        /// <summary>
        /// Only the latest root and recursion setting are kept, so if several calls arrive before
        /// the search thread wakes, it searches the last one once.
        /// </summary>
        public void AddImagesFromFolder(string root, bool recursive)
        {
            // Start thread if necessary
            Initialise();

            using (TimedLock.Lock(m_searchLock))
            {
                m_rootFileSearchPath = root;
                m_recursiveFileSearch = recursive;
            }

            // Fire a search event
            m_stopCurrentFileSearch = false;
            m_startFileSearch.Set();
        }

        public void AddFilesToQueue(string[] files)
        {
            // An empty array, which GetNonHiddenFiles returns after a stop, queues nothing and
            // wakes nobody.
            if (files.Length == 0)
            {
                return;
            }

            // Start thread if necessary
            Initialise();

            using (TimedLock.Lock(m_fileQueueLock))
            {
                m_fileQueue.Enqueue(new SyncedFiles(SyncKey, files));
            }
            m_checkFileQue.Set();
        }

        public void AddFileToQueue(string file)
        {
            // Start thread if necessary
            Initialise();

            using (TimedLock.Lock(m_fileQueueLock))
            {
                // A single file is queued as a selected batch, so its control gets Selected set
                // once it is made.
                var files = new SyncedFiles(SyncKey, new[] { file }) { Selected = true };
                m_fileQueue.Enqueue(files);
            }
            m_checkFileQue.Set();
        }


        /// <summary>
        /// Uses a stack, so the most recently queued thumbnail loads first. The push and the pop
        /// in DequeueNextThumbnail both run under m_thumbsToAddLock.
        /// </summary>
        internal void QueueThumbnailForProcessing(ImageThumbnailControl thumb)
        {
            using (TimedLock.Lock(m_thumbsToAddLock))
            {
                m_thumbStack.Push(thumb);
            }
            m_processThumbs.Set();
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// Called from every add method, including from the search thread through AddFilesToQueue;
        /// each piece is created when its field is still null. The thumbnail thread later replaces
        /// m_thumbImageIO with its own instance.
        /// </summary>
        private void Initialise()
        {
            if (null == m_thumbImageIO)
            {
                m_thumbImageIO = new ImageIO();
            }

            if (null == m_searchThread)
            {
                m_searchThread = new Thread(Thread_FileSearch);
                m_searchThread.Name = "Gallery File Search";
                m_searchThread.IsBackground = true;
                Log("starting search...");
                m_searchThread.Start();
            }

            if (null == m_prepThread)
            {
                m_prepThread = new Thread(Thread_PrepareControls);
                m_prepThread.Name = "Gallery control Preparation";
                m_prepThread.IsBackground = true;
                Log("starting prepare...");
                m_prepThread.Start();
            }

            if (null == m_thumbThread)
            {
                m_thumbThread = new Thread(Thread_LoadThumbnails);
                m_thumbThread.Name = "Gallery Thumb";
                m_thumbThread.IsBackground = true;
                Log("starting thumb...");
                m_thumbThread.Start();
            }
        }

        #endregion

        #region Threads

        void Thread_FileSearch()
        {
            try
            {
                Log("Enter search thread");
                string rootFile = "";
                bool includeSubdirs = false;
                WaitHandle[] handles = new WaitHandle[] { m_quitGalleryThreads, m_startFileSearch };

                // WaitAny returns the lowest signalled index, so a set quit event at index 0 wins
                // over a pending search and ends the loop.
                while (WaitHandle.WaitAny(handles) != 0)
                {
                    searchTime.Start("search");

                    using (TimedLock.Lock(m_searchLock))
                    {
                        rootFile = m_rootFileSearchPath;
                        includeSubdirs = m_recursiveFileSearch;
                    }

                    // Null until AddImagesFromFolder first stores a root.
                    if (rootFile != null)
                        SearchForImageFiles(rootFile, includeSubdirs);

                    searchTime.TraceStop("done");
                }
            }
            catch (Exception x)
            {
                Log("ERROR: Exit File Thread\r\n\t{0}\r\n\t{1}", x.Message, x.StackTrace);
                throw;
            }
            finally
            {
                Log("Exit search thread");
            }
        }

        void Thread_PrepareControls()
        {
            Log("Enter prep thread");
            StopWatch prepareTime = new StopWatch("Gallery");
            WaitHandle[] handles = new WaitHandle[] { m_quitGalleryThreads, m_checkFileQue };

            // Same quit-first wait as the search thread.
            while (WaitHandle.WaitAny(handles) != 0)
            {
                prepareTime.Start("prep");

                SyncedFiles files;
                // Ends on the first empty batch. Stale batches are skipped by DequeueFiles.
                do
                {
                    // Drains every current batch on each wake-up; the empty batch from
                    // DequeueFiles passes through CreateAndAddThumbnailsFromFileList, which
                    // returns at once, and then ends the do-while.
                    files = DequeueFiles();
                    CreateAndAddThumbnailsFromFileList(files);

                    prepareTime.Trace("created");
                } while (files.Files.Length > 0);

                prepareTime.TraceStop("done");
            }

            Log("Exit prep thread");
        }


        void Thread_LoadThumbnails()
        {
            StopWatch thumbTime = new StopWatch("Gallery");
            try
            {
                Log("Enter thumb Thread");

                // one per thread!
                m_thumbImageIO = new ImageIO();

                ImageThumbnailControl current = null;
                WaitHandle[] handles = new WaitHandle[] { m_quitGalleryThreads, m_processThumbs };
                Image thumbnail = null;

                while (WaitHandle.WaitAny(handles) != 0)
                {
                    thumbTime.Start("thumb");

                    current = DequeueNextThumbnail();

					// Each load is preceded by a 10 ms wait on the quit event, which paces loading
					// and lets a quit stop the loop between controls.
					while (null != current && !m_quitGalleryThreads.WaitOne(PAUSE_TIME, false))
                    {
                        thumbnail = LoadOrCreateThumbnail(current);

                        thumbTime.Trace("loaded");

                        if (thumbnail != null)
                        {
							SetImage(current, thumbnail);
						}
						else
						{
							// SetImage is not called for this control, and this loop does not push
							// it back.
							Log("there was an error with file {0} so try again", current.ImageFilename);
                        }

                        // get next!
                        current = DequeueNextThumbnail();
                    }
                    thumbTime.TraceStop("done");
                }
            }
            catch (Exception x)
            {
                Log("ERROR: Exit Thumb Thread\r\n\t{0}\r\n\t{1}", x.Message, x.StackTrace);
                throw;
            }
            finally
            {

                Log("Exit thumb thread");
            }
        }

        #endregion

        #region Queue Manipulation

        /// <summary>
        /// Discards stale batches under the lock until it finds one with the current key. With key
        /// 5 and queued keys 4, 4, 5, the two 4s are dropped and the 5 is returned. When nothing
        /// matches, an empty batch keyed -1 is returned.
        /// </summary>
        SyncedFiles DequeueFiles()
        {
            using (TimedLock.Lock(m_fileQueueLock))
            {
                while (m_fileQueue.Count > 0)
                {
                    SyncedFiles files = m_fileQueue.Dequeue();
                    if (files.Sync == SyncKey)
                        return files;
                }
            }

            return new SyncedFiles(-1);
        }

        /// <summary>
        /// Returns false when the root is missing or listing throws. A false from a subdirectory
        /// stops the remaining siblings at that level, while the parent call still returns true.
        /// </summary>
        bool SearchForImageFiles(string root, bool IncludeSubdirs)
        {
            if (!System.IO.Directory.Exists(root))
            {
                return false;
            }

            // Files are queued one extension at a time, so thumbnails arrive grouped by extension
            // rather than in directory order.
            List<string> allSupportedFormats = new List<string>(ImageIO.SupportedImageFormats);
            allSupportedFormats.AddRange(MovieIO.SupportedMovieFormats);

            foreach (string ext in allSupportedFormats)
            {
                try
                {
                    searchTime.Trace("pre get");
                    // After a stop or quit this yields an empty array, so the traversal keeps
                    // walking directories but queues nothing.
                    string[] files = GetNonHiddenFiles(root, "*" + ext);
                    searchTime.Trace("post get");
                    AddFilesToQueue(files);
                    searchTime.Trace("post queue");
                }
                catch (System.UnauthorizedAccessException)
                {
                    Log("SearchForImageFiles # UnauthorizedAccessException");
                    return false;
                }
                catch (Exception x)
                {
                    Log("SearchForImageFiles # {0}:{1}", x.GetType().Name, x.Message);
                    return false;
                }
            }

            if (IncludeSubdirs)
            {
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(root);
                // Hidden subdirectories are skipped, and recursion is depth-first.
                System.IO.DirectoryInfo[] subdirs = di.GetDirectories();

                foreach (System.IO.DirectoryInfo d in subdirs)
                {
                    if ((d.Attributes & System.IO.FileAttributes.Hidden) == 0)
                    {
                        searchTime.Trace("pre recurse");
                        if (!SearchForImageFiles(d.FullName, IncludeSubdirs))
                            break;
                    }
                }
            }
            return true;
        }

        // on prepare thread
        void CreateAndAddThumbnailsFromFileList(SyncedFiles files)
        {
            if (files.Files.Length == 0)
                return;

            // list temp thumbnails
            ImageThumbnailControl[] thumbControls = new ImageThumbnailControl[files.Files.Length];

            // create them in original sort order
            for (int i = 0; i < files.Files.Length; ++i)
            {
                // CreateThumbnail returns null when the file has disappeared, and that entry is
                // skipped.
                thumbControls[i] = AddThumbnail(files.Files[i]);
                if (thumbControls[i] != null)
                    thumbControls[i].Selected = files.Selected;
            }

            // Removes the entries for files that vanished, keeping the rest in list order.
            thumbControls = Array.FindAll(thumbControls, c => c != null);
            if (thumbControls.Length == 0)
                return;

            // add to queue - invokes UI_AddThumbnailsFromQueue()
            EnqueueAndInvokeAddFromQueue(thumbControls);
        }

        ImageThumbnailControl AddThumbnail(string filename)
        {

            var control = CreateThumbnail(filename);
            if (control != null)
                control.Image = m_defaultThumbnail;

            return control;
        }

        /// <summary>
        /// Returns null when the file no longer exists.
        /// </summary>
        ImageThumbnailControl CreateThumbnail(string filename)
        {
            ImageThumbnailControl thumb = null;
            if (System.IO.File.Exists(filename))
            {

                thumb = new ImageThumbnailControl();
                thumb.HostGallery = m_gallery;
                // The key read here at creation is the one UI_AddThumbnailsFromQueue later
                // compares with the current key.
                thumb.SyncKey = SyncKey;
                thumb.RALVONOContextMenu = m_gallery.RALVONOContextMenu;
                m_gallery.SetThumbnameAndToolTip(filename, thumb);
            }

            return thumb;
        }


        // on thumb thread
        ImageThumbnailControl DequeueNextThumbnail()
        {
            ImageThumbnailControl thumb = null;

            using (TimedLock.Lock(m_thumbsToAddLock))
            {
                if (m_thumbStack.Count > 0)
                {
                    thumb = m_thumbStack.Pop();
                }
            }

            return thumb;
        }

        #endregion

        delegate void SetImageCallback(ImageThumbnailControl thumbControl, Image image);

        /// <summary>
        /// Reads the cached thumbnail from the file's "LAS.Thumbnail.jpg" stream, or creates and
        /// stores one when none is read. It then stamps movie durations and scales the image to the
        /// control's size. Returns null if any step outside the overlay throws.
        /// </summary>
        Image LoadOrCreateThumbnail(ImageThumbnailControl thumb)
        {
            Image retImage = null;
            Image currImage = null;

            try
            {
                AlternateDataStreams ads;
                ads = new AlternateDataStreams(thumb.ImageFilename);

                // Recreate is cleared before the cache is deleted, so one request forces one
                // rebuild.
                if (thumb.Recreate)
                {
                    thumb.Recreate = false;
                    DeleteThumbnailCache(ads);
                }

                currImage = m_thumbImageIO.GetImageFromAds(ads, "LAS.Thumbnail.jpg");

                if (currImage == null)
                {
                    currImage = m_thumbImageIO.CreateThumbAndSaveToAds(ads, "LAS.Thumbnail.jpg", null);
                }

                if (currImage != null)
                {

                    // MOVIE FILES
                    try
                    {
                        // Overlay failures are swallowed, so the image without a banner still gets
                        // scaled and returned.
                        if (MovieIO.IsMovieFile(thumb.ImageFilename))
                        {
                            TimeSpan durationTs = MovieIO.GetDuration(thumb.ImageFilename);
                            // Duration is truncated to whole seconds before formatting; 83.7 s
                            // becomes 83 s and prints as 00:01:23.
                            string durationString = new TimeSpan(0, 0, 0, (int)durationTs.TotalSeconds).ToString();

                            using (Graphics gr = Graphics.FromImage(currImage))
                            {
                                Font font = global::VelmeTro.General.FontHelper.F03_Large;
                                SizeF stringSize = gr.MeasureString(durationString, font);
                                // A strip as wide as the image and as tall as the text, flush with
                                // the bottom edge. It is filled with black at alpha 128, then the
                                // duration is drawn right-aligned in white.
                                RectangleF rect = new RectangleF(new PointF(0, currImage.Height - stringSize.Height), new SizeF(currImage.Width, stringSize.Height));

                                using (Brush backcolorBrush = new SolidBrush(Color.FromArgb(128, Color.Black)))
                                {
                                    gr.FillRectangle(backcolorBrush, rect);
                                }

                                StringFormat format = new StringFormat();
                                format.Trimming = StringTrimming.None;
                                format.FormatFlags = StringFormatFlags.NoWrap  ;
                                format.Alignment = StringAlignment.Far;
                                gr.DrawString(durationString, font, Brushes.White, rect, format);
                            }
                        }
                    }
                    catch (Exception) { }

                    // Now get the thumbnail
                    retImage = m_thumbImageIO.GetThumbnail(currImage, thumb.Width, thumb.Height);
                }
            }
            catch (Exception x)
            {
                Log("ERROR:Image:{3}\r\n{0}\r\nSource: {1}\r\n{2}", x.Message, x.Source, x.StackTrace, thumb == null ? "null thumb" : thumb.ImageFilename);
            }
            finally
            {
                // The full-size source is disposed whether or not scaling succeeded; only the
                // result of GetThumbnail leaves the method.
                if (currImage != null)
                {
                    currImage.Dispose();
                }
            }

            return retImage;
        }

        /// <summary>
        /// Posts to the gallery's UI thread and returns without waiting.
        /// </summary>
        void SetImage(ImageThumbnailControl thumbControl, Image thumbnail)
        {
            m_gallery.BeginInvoke(new SetImageCallback(UI_SetImage), thumbControl, thumbnail);
        }

        void EnqueueAndInvokeAddFromQueue(ImageThumbnailControl[] thumbs)
        {
            using (TimedLock.Lock(m_thumbsToAddLock))
            {
                m_thumbsToAdd.Enqueue(thumbs);
            }
            // One invoke per enqueued batch, so each UI call removes exactly one batch; after
            // StopFileSearch clears the queue, the leftover calls find it empty and return.
            m_gallery.BeginInvoke(new MethodInvoker(UI_AddThumbnailsFromQueue));
        }

        /// <summary>
        /// Returns the files in root matching filter, minus hidden ones, or an empty array as soon
        /// as a quit or a stop is seen.
        /// </summary>
        string[] GetNonHiddenFiles(string root, string filter)
        {
            searchTime.Trace("\tpre get files");
            string[] files = System.IO.Directory.GetFiles(root, filter);

            List<int> interesting = new List<int>();

            for (int i = 0; i < files.Length; ++i)
            {
                searchTime.Trace("\tpre file");
                if (m_quitGalleryThreads.WaitOne(0, false))
                    return new string[0];

                if (m_stopCurrentFileSearch)
                    return new string[0];

                searchTime.Trace("\tpre attrib");
                // interesting holds the indexes of hidden files, which are removed below.
                if ((System.IO.File.GetAttributes(files[i]) & System.IO.FileAttributes.Hidden) != 0)
                    interesting.Add(i);
            }

            searchTime.Trace("\tpre tidy");
            if (interesting.Count > 0)
            {
                var blist = new List<string>(files);

                // Removing from the highest index down keeps the lower indexes valid. With a, b,
                // c, d and hidden indexes 1 and 3, removing 3 then 1 leaves a, c.
                for (int i = interesting.Count - 1; i >= 0; --i)
                {
                    blist.RemoveAt(interesting[i]);
                }

                files = blist.ToArray();
            }
            return files;
        }

        /// <summary>
        /// Formats through the tracer named "Gallery".
        /// </summary>
        private void Log(string format, params string[] args)
        {
            m_trace.Trace(format, args);
        }

        #region UI Side

        /// <summary>
        /// Runs on the UI thread through SetImage, then repaints only that control's area, children
        /// included.
        /// </summary>
        void UI_SetImage(ImageThumbnailControl thumbControl, Image thumbnail)
        {
            thumbControl.ImageLoaded(thumbnail);
            m_gallery.UpdateTooltip(thumbControl);
            m_gallery.Invalidate(thumbControl.Bounds, true);
        }

        /// <summary>
        /// Runs on the UI thread and takes one batch per call; only the first control's key is
        /// compared with the current one.
        /// </summary>
        void UI_AddThumbnailsFromQueue()
        {
            // list temp thumbnails
            ImageThumbnailControl[] thumbControls = null;
            using (TimedLock.Lock(m_thumbsToAddLock))
            {
                if (m_thumbsToAdd.Count == 0)
                    return;

                thumbControls = m_thumbsToAdd.Dequeue();
                if ((thumbControls == null) || (thumbControls.Length == 0) || (thumbControls[0].SyncKey != SyncKey))
                {
                    Log("Out of sync Add: {0}", thumbControls[0].ImageFilename);
                    return;
                }
            }

            // Called outside the lock, so the worker threads are not held while the gallery adds
            // controls.
            m_gallery.AddThumbnails(thumbControls);
        }

        #endregion

        //this method gets rid of the ADS Thumbnail cache
        private static void DeleteThumbnailCache(AlternateDataStreams ads)
        {
            // Removes the cached thumbnail stream from the file before LoadOrCreateThumbnail reads
            // it.
            ads.Remove("LAS.Thumbnail.jpg");
        }
    }
}
