using System.Collections.Generic;

namespace PelviMex.Utilities.SystemInformation
{
    /// <summary>
    /// The BIOS identity of the machine (service tag, serial numbers, product, version), read from
    /// the BIOS device's properties and kept until the next Update; observers are told of each update.
    /// </summary>
    public sealed class BiosInfoCache
    {
        private static readonly BiosInfoCache instance = new BiosInfoCache();
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private readonly Dictionary<string, ExecuteOperationDelegate> observers = new Dictionary<string, ExecuteOperationDelegate>();

        public static BiosInfoCache Instance
        {
            get { return instance; }
        }

        public string ServiceTag()
        {
            return Get("ServiceTag");
        }

        public string SerialNumber()
        {
            return Get("SerialNumber");
        }

        public string T2Serial()
        {
            return Get("T2Serial");
        }

        public string Product()
        {
            return Get("Product");
        }

        public string T0Version()
        {
            return Get("T0Version");
        }

        /// <summary>
        /// Calls onUpdate after each update, under the key (one observer per key).
        /// </summary>
        public void RegisterForUpdate(ExecuteOperationDelegate onUpdate, string key)
        {
            lock (this.observers)
            {
                this.observers[key] = onUpdate;
            }
        }

        /// <summary>
        /// Reads the BIOS properties again and tells the observers.
        /// </summary>
        public void Update()
        {
            lock (this.values)
            {
                this.values.Clear();
            }
            List<ExecuteOperationDelegate> toCall;
            lock (this.observers)
            {
                toCall = new List<ExecuteOperationDelegate>(this.observers.Values);
            }
            toCall.ForEach(observer => observer());
        }

        private string Get(string property)
        {
            lock (this.values)
            {
                string value;
                if (!this.values.TryGetValue(property, out value))
                {
                    value = Core.Instance.SystemInformation.Devices.GetFirstProperty("BIOS", property) ?? "";
                    this.values[property] = value;
                }
                return value;
            }
        }
    }
}
