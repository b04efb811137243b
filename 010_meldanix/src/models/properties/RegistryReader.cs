/*
 * Answers registry string lookups in one of three modes fixed at construction. Read queries the
 * registry directly. ReadFromFile answers only from a dictionary loaded from a SOAP-serialized
 * data file. WriteToFile queries the registry and records each (key, value name) result in that
 * dictionary, rewriting the whole file after each lookup, so a session recorded in one mode can
 * later be replayed from the file in the other.
 */
using System;
using System.Collections.Generic;
using System.IO;


using System.Runtime.Serialization.Formatters.Soap;

using meldanix.controllers;
using meldanix.interfaces;

namespace meldanix.models.properties
{
	/// <summary>
	/// Serializable pair of two strings, set by the constructor and exposed as public fields.
	/// </summary>
	[Serializable]
	public class RegistryKeyData
	{
		public string key_ = null;
		public string value_ = null;
		
		public RegistryKeyData(string key, string value)
		{
			this.key_ = key;
			this.value_ = value;
		}
	}

    public class RegistryReader
    {
        /// <summary>
        /// Takes its mode from GetMode, which goes through MainController.Instance, so that
        /// controller must exist before this constructor runs.
        /// </summary>
        public RegistryReader()
            : this(GetMode())
        { }
        
        public RegistryReader(RegistryReaderMode mode)
            : this(mode, defaultDataFileName_)
        { }
        
        private object mutex_ = new object();

        /// <summary>
        /// ReadFromFile loads the file here, so a missing or unreadable file makes the constructor
        /// throw. WriteToFile starts from an empty dictionary, so the file written later holds only
        /// this instance's lookups. In Read mode storedValues_ stays null.
        /// </summary>
        public RegistryReader(RegistryReaderMode mode, string storagePath)
        {
            mode_ = mode;
            dataFileName_ = storagePath;
            
            switch (mode_)
            {
                case RegistryReaderMode.ReadFromFile:
                    ReadStorage();
                    break;
                case RegistryReaderMode.WriteToFile:
                    storedValues_ = new Dictionary<KeyValuePair<string,string>, string>();
                    break;
                default:
                    // mode_ == Read... nothing else to do
                    break;
            }
            
            // otherwise (mode_ == Read), we just read directly from the registry.
        }

        /// <summary>
        /// The key argument is the registry key path and value is the value name. Every mode
        /// returns "" rather than null when nothing is found.
        /// </summary>
        public string GetString(string key, string value)
        {
            if (mode_ == RegistryReaderMode.Read)
            {
                return GetStringFromRegistry(key, value);
            }
            else if (mode_ == RegistryReaderMode.ReadFromFile)
            {
                return GetStringFromStorage(key, value);
            }
            else if (mode_ == RegistryReaderMode.WriteToFile)
            {
                string result = GetStringFromRegistry(key, value);
                WriteStringToStorage(key, value, result);
                return result;
            }
            
            throw new System.ApplicationException("This code should never execute.");
        }
        
        /// <summary>
        /// Requires a file mode, because storedValues_ is only assigned in ReadFromFile and
        /// WriteToFile.
        /// </summary>
        public List<KeyValuePair<string,string>> GetKeys()
        {
            List<KeyValuePair<string, string>> retList = new List<KeyValuePair<string, string>>();
            
            foreach (KeyValuePair<string, string> kvp in storedValues_.Keys)
            {
                retList.Add(kvp);
            }

            return retList;
        }

        /// <summary>
        /// Gives "" both when the lookup fails and when no string comes back, so callers cannot
        /// tell a missing value from an empty one.
        /// </summary>
        private string GetStringFromRegistry(string key, string value)
        {
            MeldanixStringReference stringReference = new MeldanixStringReference();
            if (!WindowsSystem.getRegistryStringValue(key, value, stringReference))
            {
                return "";
            }
            
            if (stringReference != null)
            {
                return stringReference.toString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// A pair that was never recorded gives "" and does not fall back to the registry.
        /// </summary>
        private string GetStringFromStorage(string key, string value)
        {
            KeyValuePair<string, string> kvp = new KeyValuePair<string, string>(key, value);
            string result = null;

            if (storedValues_.TryGetValue(kvp, out result)) 
            {
                return result;
            } 
            else 
            {
                return "";
            }
        }

        /// <summary>
        /// Serializes the full dictionary on every recorded lookup, so each lookup costs time in
        /// proportion to the number of entries already stored.
        /// </summary>
        private void WriteStringToStorage(string key, string value, string result)
        {
            KeyValuePair<string, string> kvp = new KeyValuePair<string, string>(key, value);
            storedValues_[kvp] = result;
            
            SaveStorage();
        }

        private void ReadStorage()
        {
		    lock (mutex_)
		    {
                Stream s = null;
                try
                {
                    s = File.OpenRead(dataFileName_);
                    SoapFormatter serializer = new SoapFormatter();
                    
                    storedValues_ = new Dictionary<KeyValuePair<string,string>, string>();
                    // Reads the format that SaveStorage writes: an int count, then three
                    // separately serialized strings per entry (key, value name, result). A count
                    // of 2 is therefore followed by 6 strings.
                    int count = (int)serializer.Deserialize(s);
                    for (int i = 0; i < count; i++)
                    {
                        string keyFirstPart = serializer.Deserialize(s) as string;
                        string keySecondPart = serializer.Deserialize(s) as string;
                        string value = serializer.Deserialize(s) as string;

                        storedValues_.Add(new KeyValuePair<string, string>(keyFirstPart, keySecondPart), value);
                    }
                }
                finally
                {
                    if (s != null) {
                        s.Close();
                    }
                }
		    }
        }
        
        private void SaveStorage()
        {
		    lock (mutex_)
		    {
                Stream s = null;
                try
                {
                    // Serialization errors are logged at Info level and swallowed, so GetString
                    // still returns the registry result in WriteToFile mode.
                    try
                    {
                        s = File.OpenWrite(dataFileName_);
                        SoapFormatter serializer = new SoapFormatter();

                        serializer.Serialize(s, storedValues_.Count);
                        foreach (KeyValuePair<string, string> kvp in storedValues_.Keys)
                        {
                            serializer.Serialize(s, kvp.Key);
                            serializer.Serialize(s, kvp.Value);
                            serializer.Serialize(s, storedValues_[kvp]);
                        }
                    } 
                    catch (Exception exn)
                    {
                        LOG.Info("Swallowed exception: " + exn);
                    }
                }
                finally
                {
                    if (s != null) {
                        s.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Only the exact, case-sensitive strings "WriteToFile" and "ReadFromFile" select a file
        /// mode. Any other setting value, or a missing setting, gives Read.
        /// </summary>
        private static RegistryReaderMode GetMode()
        {
            MeldanixStringReference value = new MeldanixStringReference();
            string modeString = "Read";
            MainController.Instance.EnsureProperCustomerVariant();
            if (Resource.getSetting("pcdroverrides", "RegistryReaderMode", value))
            {
                modeString = value.toString();
            }
            
            if (modeString == "WriteToFile")
            {
                return RegistryReaderMode.WriteToFile;
            }
            else if (modeString == "ReadFromFile")
            {
                return RegistryReaderMode.ReadFromFile;
            }
            else
            {
                return RegistryReaderMode.Read;
            }
        }

        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(RegistryReader));
                
        private static string defaultDataFileName_ = ".\\datastore\\registry.data";
        private string dataFileName_;
        private RegistryReaderMode mode_;
        
        /// <summary>
        /// Keyed by the (registry key, value name) pair. KeyValuePair compares by the contents of
        /// its fields, so separately built pairs with equal strings find the same entry.
        /// </summary>
        Dictionary<KeyValuePair<string, string>, string> storedValues_;
    
    }
}
