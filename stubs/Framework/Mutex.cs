// Stand-in for the Windows named mutex that Framework.Main takes to find a running instance
// (System.Threading.Mutex with a name: under Mono it is seen by one process only). Compiled into
// Framework.exe, where it takes the place of System.Threading.Mutex: a lock file in the temp folder,
// held with flock for the life of the process, tells a second start that the first one runs. Like the
// Windows mutex, which is local to the logon session, it is local to the X display the program runs on.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace VelmeTro.Framework
{
    internal sealed class Mutex
    {
        public Mutex(bool initiallyOwned, string name, out bool createdNew)
        {
            string session = Environment.GetEnvironmentVariable("DISPLAY") ?? "";
            lockFile = File.Open(Path.Combine(Path.GetTempPath(), name + session.Replace(':', '-') + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            createdNew = flock(Descriptor, LOCK_EX | LOCK_NB) == 0;
        }

        public void ReleaseMutex()
        {
            flock(Descriptor, LOCK_UN);
            lockFile.Dispose();
        }

        private int Descriptor
        {
            get { return (int)lockFile.SafeFileHandle.DangerousGetHandle(); }
        }

        [DllImport("libc")]
        private static extern int flock(int fd, int operation);

        private const int LOCK_EX = 2, LOCK_NB = 4, LOCK_UN = 8;
        private readonly FileStream lockFile;
    }
}
