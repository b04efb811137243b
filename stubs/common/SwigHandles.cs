// Stand-in support for the native libraries behind the SWIG proxies (not this program's code):
// the proxies hold IntPtr handles; here a handle is a key into a table of managed objects.
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;

namespace meldanix
{
    internal static class SwigHandles
    {
        private static readonly ConcurrentDictionary<IntPtr, object> objects = new ConcurrentDictionary<IntPtr, object>();
        private static long next;

        /// <summary>Registers an object and returns its handle (IntPtr.Zero for null).</summary>
        public static IntPtr New(object o)
        {
            if (o == null)
            {
                return IntPtr.Zero;
            }
            IntPtr h = new IntPtr(Interlocked.Increment(ref next));
            objects[h] = o;
            return h;
        }

        public static T Get<T>(IntPtr h) where T : class
        {
            object o;
            return h != IntPtr.Zero && objects.TryGetValue(h, out o) ? o as T : null;
        }

        public static T Get<T>(HandleRef h) where T : class
        {
            return Get<T>(h.Handle);
        }

        /// <summary>A path of the code (with '\\', maybe relative to the program folder) as a full local path.</summary>
        public static string LocalPath(string path)
        {
            return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.Replace('\\', System.IO.Path.DirectorySeparatorChar));
        }

        public static void Delete(IntPtr h)
        {
            object o;
            objects.TryRemove(h, out o);
        }

        public static void Delete(HandleRef h)
        {
            Delete(h.Handle);
        }
    }

    /// <summary>
    /// An exception the stand-in raises in a native call, handed to the proxy that checks for it
    /// right after the call, on the same thread. Each module's SWIGPendingException derives from it.
    /// </summary>
    internal class SwigPendingException
    {
        [ThreadStatic]
        private static Exception pending;

        public static bool Pending
        {
            get { return pending != null; }
        }

        public static void Set(Exception e)
        {
            pending = e;
        }

        public static Exception Retrieve()
        {
            Exception e = pending;
            pending = null;
            return e;
        }
    }
}
