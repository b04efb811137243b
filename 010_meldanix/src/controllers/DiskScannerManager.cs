/*
 * Wraps a libDiskScanner.DiskScanner and registers two observers that push scan results and
 * progress strings into lock-protected FIFO queues on DiskScannerManager, which raises
 * OnScanDataReceived after each result is queued. Consumers drain the queues one item per read of
 * ObserverData and ProgressData. An AutoResetEvent gates observer scans: Start blocks until the
 * event is set, which happens at construction, when a result with key -1 arrives, or after the
 * background stop worker has stopped the scanner and disposed the queued results. Cache scans
 * bypass both the gate and the scanning flag.
 */
namespace meldanix.controllers
{
    using meldanix.interfaces;
    using PelviMex;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;

    public class DiskScannerManager
    {
        private readonly DiskObserver diskObserver;
        private readonly ProgressObserver progressObserver;
        private readonly BackgroundWorker thdShutDown = new BackgroundWorker();
        private readonly libDiskScanner.DiskScanner diskScanner = new libDiskScanner.DiskScanner();
        private readonly object lockObject = new object();
        /// <summary>
        /// Created unset; as an AutoResetEvent, each Set lets exactly one waiting observer-scan
        /// Start through and then resets itself.
        /// </summary>
        private readonly AutoResetEvent areClearCache = new AutoResetEvent(false);
        private readonly List<string> listProgressData = new List<string>();
        private readonly List<libDiskScanner.DiskScannerObserverData> listObserverData = new List<libDiskScanner.DiskScannerObserverData>();

        private bool isScanning;

        public event ExecuteOperationDelegate OnScanDataReceived;

        public bool IsScanningInternal
        {
            get
            {
                return this.isScanning;
            }

            set
            {
                this.isScanning = value;
            }
        }

        public string ProgressData
        {
            get
            {
                // Reading is destructive: the oldest entry is removed and returned, or an empty
                // string when the queue is empty.
                string result = string.Empty;
                lock (this.listProgressData)
                {
                    if (this.listProgressData.Count > 0)
                    {
                        result = this.listProgressData[0];
                        this.listProgressData.RemoveAt(0);
                    }
                }

                return result;
            }

            set
            {
                lock (this.listProgressData)
                {
                    this.listProgressData.Add(value);
                }
            }
        }

        public libDiskScanner.DiskScannerObserverData ObserverData
        {
            get
            {
                // Same destructive FIFO read as ProgressData, but an empty queue yields null.
                libDiskScanner.DiskScannerObserverData result = null;
                lock (this.listObserverData)
                {
                    if (this.listObserverData.Count > 0)
                    {
                        result = this.listObserverData[0];
                        this.listObserverData.RemoveAt(0);
                    }
                }

                return result;
            }

            set
            {
                lock (this.listObserverData)
                {
                    this.listObserverData.Add(value);
                }

                // Raised once per added item, after the lock is released, on whichever thread
                // assigned the value.
                if (this.OnScanDataReceived != null)
                {
                    this.OnScanDataReceived();
                }
            }
        }

        public DiskScannerManager()
        {
            this.diskObserver = new DiskObserver(this);
            this.progressObserver = new ProgressObserver(this);
            this.diskScanner.Add(this.diskObserver);
            this.diskScanner.AddProgress(this.progressObserver);
            this.thdShutDown.DoWork += this.worker_DoWork;

            // Sets the gate once so the first observer scan can start without a prior Stop.
            this.SignalRelease();
        }

        public void ClearObserverData()
        {
            // Every queued result is disposed through InternalDelete while the lock is held, so
            // concurrent adds wait until the clear finishes.
            lock (this.listObserverData)
            {
                foreach (var item in this.listObserverData)
                {
                    InternalDelete(item);
                }

                this.listObserverData.Clear();
            }

            lock (this.listProgressData)
            {
                this.listProgressData.Clear();
            }
        }

        public void Stop()
        {
            lock (this.lockObject)
            {
                // A Stop requested while the worker is still running is ignored. Resetting under
                // lockObject makes any later observer Start wait until the worker calls
                // SignalRelease.
                if (this.thdShutDown.IsBusy)
                {
                    return;
                }

                this.areClearCache.Reset();
                this.thdShutDown.RunWorkerAsync();
            }
        }

        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Order matters: clearing isScanning makes late observer callbacks discard their data
            // instead of queueing it, then the queues are emptied, and only then is a waiting
            // Start released.
            this.diskScanner.Stop();
            this.isScanning = false;
            this.ClearObserverData();
            this.SignalRelease();
        }

        public void StopCaching()
        {
            this.diskScanner.StopCaching();
        }

        public void Start(string driveLetter, ScanType scanType)
        {
            if (scanType == ScanType.Cache)
            {
                this.diskScanner.ScanDrive(driveLetter, true);
            }
            else
            {
                // WaitOne consumes the signal, so a second observer scan blocks until the first
                // ends with key -1 or Stop's worker completes.
                this.areClearCache.WaitOne();
                this.isScanning = true;
                this.diskScanner.ScanDrive(driveLetter, false);
            }
        }

        /// <summary>
        /// Cache passes true to ScanDrive and starts immediately; ObserverScanning passes false and
        /// waits on the gate.
        /// </summary>
        public enum ScanType
        {
            Cache,

            ObserverScanning
        }

        public void DeleteMemory(libDiskScanner.DiskScannerObserverData o)
        {
            // Disposal runs on the thread pool, so the observer callback returns without waiting
            // for Dispose.
            WaitCallback wc = new WaitCallback(InternalDelete);
            ThreadPool.QueueUserWorkItem(wc, o);
        }

        private static void InternalDelete(object obj)
        {
            // The cast throws on a non-null object of another type; null is ignored.
            libDiskScanner.DiskScannerObserverData o1 = (libDiskScanner.DiskScannerObserverData)obj;
            if (o1 != null)
            {
                o1.setMemOwn(true);
                o1.Dispose();
            }
        }

        public void SignalRelease()
        {
            lock (this.lockObject)
            {
                this.areClearCache.Set();
            }
        }
    }

    class DiskObserver : libDiskScanner.NamedDiskScannerObserver
    {
        private readonly DiskScannerManager myParent;
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DiskObserver));

        public DiskObserver(DiskScannerManager parent)
            : base()
        {
            this.myParent = parent;
        }

        public override void ReceiveData(libDiskScanner.DiskScannerObserverData data)
        {
            if (!this.myParent.IsScanningInternal)
            {
                // if we din't ask for it, throw it out
                this.myParent.DeleteMemory(data);
                return;
            }

            try
            {
                // Key -1 marks the end of a scan. The flag is cleared and the gate released, but
                // this final item is still queued and the event still raised.
                if (data.m_key == -1)
                {
                    this.myParent.IsScanningInternal = false;
                    this.myParent.SignalRelease();
                }

                this.myParent.ObserverData = data;
            }
            catch (Exception e)
            {
                // Exceptions are logged at Info and not rethrown to the scanner.
                DiskObserver.LOG.Info("Swallowed exception: " + e);
            }
        }
    }

    class ProgressObserver : libDiskScanner.NamedProgresssObserver
    {
        private readonly DiskScannerManager myParent;
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ProgressObserver));

        public ProgressObserver(DiskScannerManager parent)
            : base()
        {
            this.myParent = parent;
        }

        public override void ReceiveData(libDiskScanner.ProgressObserverData data)
        {
            // Progress arriving when no observer scan is running is dropped without being queued.
            if (!this.myParent.IsScanningInternal)
            {
                return;
            }

            try
            {
                string x = data.GetUpdate();

                // The first four characters are stripped, e.g. "abcdefg" becomes "efg"; updates of
                // four characters or fewer are dropped.
                if (x.Length > 4)
                {
                    this.myParent.ProgressData = x.Substring(4);
                }
            }
            catch (Exception e)
            {
                ProgressObserver.LOG.Info("Swallowed exception: " + e);
            }
        }
    }
}
