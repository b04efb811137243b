// Stand-in for the native library "tonopahclient" behind the SWIG proxy TonopahClient (not this
// program's code): the payload store is the file payloads.xml in the client's writable profile
// directory, settings are those of module "tonopah" (Resources\tonopah.settings), and downloadFile
// fetches a URL over HTTP into a file, reporting progress to the observer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using meldanix;

namespace tonopahclient
{
    internal static class tonopahclientcsharpPINVOKE
    {
        public class SWIGPendingException : meldanix.SwigPendingException
        {
        }

        /// <summary>The payload records of one profile directory.</summary>
        private class PayloadStore
        {
            private static readonly object FileLock = new object();
            private readonly string file;

            public PayloadStore(string directory)
            {
                file = Path.Combine(SwigHandles.LocalPath(directory), "payloads.xml");
            }

            public List<Payload> Load()
            {
                lock (FileLock)
                {
                    if (!File.Exists(file))
                    {
                        return new List<Payload>();
                    }
                    return XDocument.Load(file).Root.Elements("payload")
                        .Select(e => new Payload(e.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value))).ToList();
                }
            }

            /// <summary>Applies change to the stored list and saves it when change answers true.</summary>
            public bool Change(Func<List<Payload>, bool> change)
            {
                lock (FileLock)
                {
                    List<Payload> payloads = Load();
                    if (!change(payloads))
                    {
                        return false;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    new XElement("payloads", payloads.Select(p => new XElement("payload", p.Fields.Select(f => new XAttribute(f.Key, f.Value ?? ""))))).Save(file);
                    return true;
                }
            }
        }

        private static PayloadStore Store(HandleRef self)
        {
            return SwigHandles.Get<PayloadStore>(self);
        }

        private static Payload Take(HandleRef payload)
        {
            Payload p = SwigHandles.Get<Payload>(payload);
            SwigHandles.Delete(payload);
            return p;
        }

        public static IntPtr new_TonopahClient(string writableProfileDirectory)
        {
            return SwigHandles.New(new PayloadStore(writableProfileDirectory));
        }

        public static void delete_TonopahClient(HandleRef self)
        {
            SwigHandles.Delete(self);
        }

        public static bool TonopahClient_downloadFile(HandleRef self, HandleRef observer, string url, string filePath)
        {
            IDownloadObserver progress = SwigHandles.Get<IDownloadObserver>(observer);
            string target = SwigHandles.LocalPath(filePath);
            bool completed = false;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)WebRequest.Create(url).GetResponse())
                using (Stream input = response.GetResponseStream())
                using (FileStream output = File.Create(target))
                {
                    double total = response.ContentLength;
                    double done = 0;
                    byte[] buffer = new byte[64 * 1024];
                    int read;
                    completed = true;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        done += read;
                        if (progress != null && progress.handleProgress(total, done) != 0)
                        {
                            completed = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception e) when (e is WebException || e is IOException || e is UriFormatException || e is NotSupportedException)
            {
                completed = false;
            }
            if (!completed && File.Exists(target))
            {
                File.Delete(target);
            }
            return completed;
        }

        public static bool TonopahClient_addPayload(HandleRef self, HandleRef payload)
        {
            Payload p = Take(payload);
            return Store(self).Change(list =>
            {
                if (list.Any(x => x.guid() == p.guid()))
                {
                    return false;
                }
                list.Add(p);
                return true;
            });
        }

        public static bool TonopahClient_updatePayload(HandleRef self, HandleRef payload)
        {
            Payload p = Take(payload);
            return Store(self).Change(list =>
            {
                int i = list.FindIndex(x => x.guid() == p.guid());
                if (i < 0)
                {
                    return false;
                }
                list[i] = p;
                return true;
            });
        }

        public static bool TonopahClient_removePayload(HandleRef self, HandleRef payload)
        {
            Payload p = Take(payload);
            return Store(self).Change(list => list.RemoveAll(x => x.guid() == p.guid()) > 0);
        }

        /// <summary>Whether the file carries a code-signing certificate that chains to a trusted root of the store.</summary>
        public static bool TonopahClient_check(HandleRef self, string path)
        {
            try
            {
                X509Certificate2 certificate = new X509Certificate2(X509Certificate.CreateFromSignedFile(SwigHandles.LocalPath(path)));
                // No revocation list can be had for it here: the chain is checked up to its root.
                X509Chain chain = new X509Chain();
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                return chain.Build(certificate);
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        public static IntPtr TonopahClient_getAllPayloads(HandleRef self)
        {
            return SwigHandles.New(Store(self).Load());
        }

        public static IntPtr TonopahClient_getPayloadsByStatus(HandleRef self, HandleRef status)
        {
            string name = SwigHandles.Get<string>(status);
            SwigHandles.Delete(status);
            return SwigHandles.New(Store(self).Load().Where(p => p.status().toString() == name).ToList());
        }

        public static IntPtr TonopahClient_getPayloadByGuid(HandleRef self, string guid)
        {
            return SwigHandles.New(Store(self).Load().Where(p => p.guid() == guid).ToList());
        }

        private static IntPtr NotInStandIn(string what)
        {
            SWIGPendingException.Set(new NotSupportedException(what + " is not part of the tonopahclient stand-in."));
            return SwigHandles.New("");
        }

        public static IntPtr TonopahClient_getSystemXml__SWIG_0(HandleRef self, string filterFileName, uint fromTime, uint toTime)
        {
            return NotInStandIn("getSystemXml");
        }

        public static IntPtr TonopahClient_getSystemXml__SWIG_1(HandleRef self, string filterFileName, uint fromTime)
        {
            return NotInStandIn("getSystemXml");
        }

        public static IntPtr TonopahClient_getSystemXml__SWIG_2(HandleRef self, string filterFileName)
        {
            return NotInStandIn("getSystemXml");
        }

        public static IntPtr TonopahClient_getRMATipXml__SWIG_0(HandleRef self, string testGuid, HandleRef result, string deviceGuid, string filterDir)
        {
            return NotInStandIn("getRMATipXml");
        }

        public static IntPtr TonopahClient_getRMATipXml__SWIG_1(HandleRef self, HandleRef test, HandleRef result, HandleRef device, string filterDir)
        {
            return NotInStandIn("getRMATipXml");
        }

        public static IntPtr TonopahClient_getRMATipXml__SWIG_2(HandleRef self, string testGuid, HandleRef result, HandleRef device, string filterDir)
        {
            return NotInStandIn("getRMATipXml");
        }

        public static bool TonopahClient_getSetting(HandleRef self, string key, HandleRef value)
        {
            return Resource.getSetting("tonopah", key, SwigHandles.Get<MeldanixStringReference>(value));
        }
    }
}
