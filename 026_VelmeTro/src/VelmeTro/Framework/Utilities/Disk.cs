using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.IO;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework.Utilities
{
    /// <summary>
    /// Static class that utilizes the performance counter to access the
    /// free space available for the current process.
    /// </summary>
    public static class Disk
    {
        #region Constants
        private const string Category = "LogicalDisk";
        private const string CounterName = "Free Megabytes";
        private const string InstanceName = "_Total";
        #endregion

        #region Static Members
        /// <summary>
        /// The existence check runs once and is cached. A false checked flag means it has not run
        /// yet, or the last run hit bad counter data.
        /// </summary>
        private static bool _perfCounterExists;
        private static bool _perfCounterExistsChecked;
        private static PerformanceCounter _freeMegabytesAllDrives;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the total number of free megabytes available on the machine
        /// in drives without quotas. Returns -1 if the counter could not be
        /// accessed.
        /// </summary>
        /// <value>An  float.</value>
        public static float FreeMegabytes
        {
            get {
                if(PerfCounterExists)
                {
                    if(_freeMegabytesAllDrives == null)
                    {
                        _freeMegabytesAllDrives = new PerformanceCounter(Category, CounterName, InstanceName);
                    }
                    return _freeMegabytesAllDrives.NextValue();
                }
                // Returned when the LogicalDisk category or its Free Megabytes counter is missing.
                return -1;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the total number of free megabytes available at a specified drive.
        /// </summary>
        /// <param name="disk">The disk to use.</param>
        /// <returns>The amount of free space in megabytes.</returns>
        public static float GetFreeMegabytes(string disk)
        {
            // If $ is used in a shared drive, the backslashes need to be removed.
            string instance = disk.Replace(@"\", "");

            // Try using the cool performance counter if it's available.
            if(PerfCounterExistsForDisk(instance))
            {
                // The cleaned disk string is used as the LogicalDisk instance name, such as "C:".
                // A new counter is created on each call.
                PerformanceCounter freeMegabytes = new PerformanceCounter(Category, CounterName, instance);
                return freeMegabytes.NextValue(); 
            }

            // Otherwise use P-invoke.
            ulong dummy1 = 0, dummy2 = 0, freeBytes = 0;

            // The return value is ignored. On failure freeBytes stays 0, so the method returns 0.
            SafeNativeMethods.GetDiskFreeSpaceEx(disk, ref dummy1, ref dummy2, ref freeBytes);

            // Integer division truncates before the float cast. Example: 1,572,864 bytes (1.5 MB)
            // gives 1.
            return (float)(freeBytes / 1048576);
        }
        #endregion

        #region Private Methods

        private static bool PerfCounterExists
        {
            get
            {
                if(!_perfCounterExistsChecked)
                {
                    // Set before the query, so an exception other than FormatException leaves it
                    // true. Later calls then return false without checking again.
                    _perfCounterExistsChecked = true;

                    try
                    {
                        if(PerformanceCounterCategory.Exists(Category))
                        {
                            _perfCounterExists = PerformanceCounterCategory.CounterExists(CounterName, Category);
                        }
                    }
                    catch (FormatException)
                    {
                        // Bad data in the counter.
                        _perfCounterExistsChecked = false;
                    }
                }

                return _perfCounterExists;
            }
        }

        private static bool PerfCounterExistsForDisk(string disk)
        {
            return PerfCounterExists &&
                PerformanceCounterCategory.InstanceExists(disk, Category);
        }

        /// <summary>
        /// Returns true only if the directory exists, is not the bare separator, and a randomly
        /// named file can be created, written and deleted in it.
        /// </summary>
        public static bool CanUseDirectory(string directory)
        {
            bool result = true;
            if((directory != System.IO.Path.DirectorySeparatorChar.ToString()) &&
                (Directory.Exists(directory)))
            {
                try
                {
                    string fileName = Path.Combine(directory, Path.GetRandomFileName());
                    using (StreamWriter stream = new StreamWriter(fileName))
                    {
                        stream.WriteLine("test write");
                    }
                    // A failure at any step, including this delete, makes the result false.
                    File.Delete(fileName);
                }
                catch
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// Skips the code-access security stack walk on each call into the native method.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal class SafeNativeMethods
    {
        // Prevent instantiation.
        private SafeNativeMethods()
        {
        }

        [DllImport("kernel32.dll")]
        internal static extern int GetDiskFreeSpaceEx(string directoryName, 
                                ref ulong freeBytesAvailableToThisUser, 
                                ref ulong totalBytesAvailableToThisUser, 
                                ref ulong totalFreeBytes);
    }
}
