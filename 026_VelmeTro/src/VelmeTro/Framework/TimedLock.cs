/*
 * Takes a Monitor lock that gives up after a timeout, ten seconds by default, throwing
 * LockTimeoutException instead of blocking forever. The returned struct releases the lock in
 * Dispose, so it suits a using block.
 */
using System;
using System.Threading;

namespace VelmeTro.Framework
{

    public struct TimedLock : IDisposable
    {
        public static TimedLock Lock(object o)
        {
            return Lock(o, TimeSpan.FromSeconds(10));
        }

        public static TimedLock Lock(object o, TimeSpan timeout)
        {
            TimedLock tl = new TimedLock(o);
            if (!Monitor.TryEnter(o, timeout))
            {
                throw new LockTimeoutException();
            }
            return tl;
        }

        object target;

        private TimedLock(object o)
        {
            target = o;
        }

        public void Dispose()
        {
            // Must run on the thread that acquired the lock.
            Monitor.Exit(target);
        }
    }

    public class LockTimeoutException : ApplicationException
    {
        public LockTimeoutException() : base("Timeout waiting for lock") { }
    }
}
