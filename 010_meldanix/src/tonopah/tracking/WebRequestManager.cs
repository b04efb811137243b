/*
 * Sends tracking URLs as HTTP GET requests through one lazily created shared instance, and keeps
 * trigger URLs that were sent without repeating them. The constructor loads the list of already
 * sent trigger URLs from the "triggerdata" key. It also registers a handler that writes the list
 * back when MainController raises InitiatedExit. SendData returns early when internet access is
 * not allowed or the trigger was already sent, runs the network call under a lock, and treats OK
 * and NotFound as success. A successful trigger URL is cached without the part from "&tm" onward,
 * so later sends that differ only in that tail are skipped.
 */
using System;
using System.Collections.Generic;
using System.Net;

using meldanix.models.properties;
using System.Threading;
using meldanix.controllers;
using meldanix.helpers.externalinterfaces;

namespace meldanix.tonopah.tracking
{
    class WebRequestManager
    {
        static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(WebRequestManager));
        static WebRequestManager _instance = null;

        static readonly object LockObject = new object();
        List<string> _pendingrequest;
        object _triggerCacheLock = new object();
        /// <summary>
        /// This serializes GetResponse calls, so at most one request is waiting on the network at a
        /// time.
        /// </summary>
        object _sendingDataLock;
        int _count;
        List<String> _triggercache;
        TrackingDataSerializer _triggerserializer;
                
        private WebRequestManager()
        {
            // The null check in this handler covers an exit that is raised before the cache below
            // has been assigned.
            MainController.Instance.InitiatedExit += delegate
            {
                if (_triggercache == null)
                {
                    LOG.Error("_triggercache was null early");
                    return;
                }

                // The same lock as Success, so no URL is added to the list while it is being
                // serialized.
                lock(_triggerCacheLock)
                {
                    _triggerserializer.SerializeData(_triggercache);
                }
            };

            _sendingDataLock = new object();
            _triggerserializer = new TrackingDataSerializer(typeof(List<String>), "triggerdata");

            // DeSerializeData returns null on the first run or on any read error, and an empty
            // list is used in that case.
            _triggercache = (List<String>)_triggerserializer.DeSerializeData();
            if (_triggercache == null)
            {
                _triggercache = new List<string>();
            }
        }

        public static WebRequestManager Instance
        {
            get
            {
                lock (LockObject)
                {
                    if (_instance == null)
                    {
                        _instance = new WebRequestManager();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Only URLs containing "trigger?" are checked; for example,
        /// "h/trigger?data=a&amp;id=1&amp;tm=5" is looked up as "h/trigger?data=a&amp;id=1".
        /// </summary>
        bool AlreadyTriggered(String fullurl)
        {
            if (!fullurl.Contains("trigger?"))
            {
                return false;
            }

            if (_triggercache.Contains(fullurl.Remove(fullurl.IndexOf("&tm"))))
            {
                return true;
            }

            return false;
        }

        public void SendData(string fullurl)
        {
            // Skipped sends return quietly and are not passed to Failure.
            if (!InternetAccess.IsAllowed || AlreadyTriggered(fullurl))
            {
                return;
            }

            Uri url = new Uri(fullurl);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.Timeout = 10000;

            HttpWebResponse response = null;
            try
            {
                lock (_sendingDataLock)
                {
                    try
                    {
                        // The catch takes the response attached to the WebException, so HTTP error
                        // statuses such as 404 still reach the switch below.
                        response = request.GetResponse() as HttpWebResponse;
                    }
                    catch (Exception ex)
                    {
                        // Trying to catch New S3 hostname doesn't reply correctly for Error 404
                        response = ((WebException)ex).Response as HttpWebResponse;
                    }

                    _count++;
                    // On the 71st request the lease timeout is set to 0, so the pooled connection
                    // closes after this request, and the count starts over.
                    if (_count > 70)
                    {
                        request.ServicePoint.ConnectionLeaseTimeout = 0;
                        _count = 0;
                    }
                }

                if (response != null)
                {
                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                        // NotFound counts as success, so a trigger answered with 404 is cached and
                        // not sent again.
                        case HttpStatusCode.NotFound:
                            Success(fullurl);
                            return;

                        case HttpStatusCode.RequestUriTooLong:
                            try
                            {
                                // A 414 answer triggers a second GET of the first 100 characters
                                // plus ":REQUESTTOOLONG". Its result is ignored, and neither
                                // Success nor Failure runs.
                                System.Net.HttpWebResponse errResponse = WebRequest.Create(fullurl.Substring(0, 100) + ":REQUESTTOOLONG").GetResponse() as System.Net.HttpWebResponse;
                                return;
                            }
                            catch (Exception)
                            {
                                // if we catch this we still submitted the data
                                return;
                            }
                    }

                    //can pass through here to reach failure
                    Failure(fullurl);
                }
            }
            catch (Exception)
            {
                // This is reached for exceptions thrown inside the lock block or the switch; the
                // Uri and request creation above sit outside the try.
                Failure(fullurl);
                return;
            }
            finally
            {
                // The response is closed on every path that produced one, including the early
                // returns.
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        void Success(String fullurl)
        {
            if (!fullurl.Contains("trigger?"))
            {
                return;
            }

            if (_triggercache == null)
            {
                LOG.Error("_triggercache was null early");
                return;
            }
            lock (_triggerCacheLock)
            {
                // The stored key is the same stripped form that AlreadyTriggered compares against.
                _triggercache.Add(fullurl.Remove(fullurl.IndexOf("&tm")));
            }
        }
        
        void Failure(String fullurl)
        {
            if (_pendingrequest != null)
            {
                _pendingrequest.Add(fullurl);
            }
        }
    }
}
