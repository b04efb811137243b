// Stand-in for the native library "libDataStoreCSharp" (namespace Meldanix.DataStore; not this
// program's code): the data stores are XML files in the directories the program sets here.
// An unreadable file raises DatabaseCorrupted, a failing disk DatabaseIOError.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Meldanix.DataStore
{
    public static class DataStoreSettings
    {
        internal static string AppStateDataStorePath = "datastore";
        internal static string EventDataStorePath = "datastore";
        internal static string GeneralDataStorePath = "datastore";
        internal static string SoftwareDiagEventDataStorePath = "datastore";

        public static void setAppStateDataStorePath(string path)
        {
            AppStateDataStorePath = path;
        }

        public static void setEventDataStorePath(string path)
        {
            EventDataStorePath = path;
        }

        public static void setGeneralDataStorePath(string path)
        {
            GeneralDataStorePath = path;
        }

        public static void setSoftwareDiagEventDataStorePath(string path)
        {
            SoftwareDiagEventDataStorePath = path;
        }
    }

    public class DatabaseCorrupted : Exception
    {
        public DatabaseCorrupted(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    public class DatabaseIOError : Exception
    {
        public DatabaseIOError(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>One data store file: its root element is loaded, changed and saved under one lock per file.</summary>
    internal static class StoreFile
    {
        private static readonly Dictionary<string, object> Locks = new Dictionary<string, object>();

        public static T Use<T>(string directory, string name, bool save, Func<XElement, T> action)
        {
            string file = Path.Combine(meldanix.SwigHandles.LocalPath(directory), name);
            object fileLock;
            lock (Locks)
            {
                if (!Locks.TryGetValue(file, out fileLock))
                {
                    Locks[file] = fileLock = new object();
                }
            }
            lock (fileLock)
            {
                try
                {
                    XElement root = File.Exists(file) ? XElement.Load(file) : new XElement("datastore");
                    T result = action(root);
                    if (save)
                    {
                        Save(root, file);
                    }
                    return result;
                }
                catch (XmlException e)
                {
                    throw new DatabaseCorrupted("The data store " + file + " cannot be read.", e);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    throw new DatabaseIOError("The data store " + file + " cannot be accessed.", e);
                }
            }
        }

        /// <summary>
        /// Writes the store beside its file and moves it over the file: another process that reads
        /// the store meanwhile (a second instance) reads it whole.
        /// </summary>
        public static void Save(XElement root, string file)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            string written = file + "." + System.Diagnostics.Process.GetCurrentProcess().Id + ".tmp";
            root.Save(written);
            if (File.Exists(file))
            {
                File.Replace(written, file, null);
            }
            else
            {
                File.Move(written, file);
            }
        }
    }
}
