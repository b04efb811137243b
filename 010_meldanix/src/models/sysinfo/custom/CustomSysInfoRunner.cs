using System;

using System.Diagnostics.CodeAnalysis;

using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;


using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.properties;

using PelviMex;

namespace meldanix.models.sysinfo.custom
{
    #region Internal Implementation

    /// <summary>
    /// Main class for running the custom code.
    /// </summary>
    [SuppressMessage("Microsoft.Security", "CA2122")]

    class CustomSysInfoRunner
    {
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(CustomSysInfoRunner));

        /// <summary>
        /// This path is relative to the current directory; if the file is missing, nothing is
        /// loaded and no worker starts.
        /// </summary>
        private const string configurationPath_ = "Configuration/csharpsysinfo.xml";

        private class PropertyInfo
        {
            public string name_;
            public string deviceCapabilities_;
            public string value_;
        }

		private class SysinfoData
        {
            public Type class_;
            public Dictionary<string, PropertyInfo> propertyValues_ = new Dictionary<string, PropertyInfo>();
        }

		private List<SysinfoData> data_ = new List<SysinfoData>();
        
        private BackgroundWorker thread_;

        /// <summary>
        /// Constructor.
        /// </summary>
        internal CustomSysInfoRunner()
        {
            LoadDataFromXml();
            RegisterProperties();
			// The worker starts only when at least one sysinfo entry loaded.
			if (data_.Count > 0)
			{
				RunThread();
			}
        }

        internal void Join()
        {
            // This blocks the caller, polling every 100 ms, and returns at once if no worker was
            // started.
            while (thread_ != null && thread_.IsBusy)
            {
				System.Threading.Thread.Sleep(100);
            }
        }

	   	/// <summary>
		/// Loads the data for this class in from the given path.
		/// </summary>
		private void LoadDataFromXml()
		{
			// Load the file //
			if (System.IO.File.Exists(configurationPath_))
			{
				string xml = File.ReadAllText(configurationPath_);
				XmlDataDocument document = new XmlDataDocument();
				// With no resolver, external resources referenced by the document are not fetched.
				document.XmlResolver = null;
				document.LoadXml(xml);

				// Loop through the sysinfos //
				XmlNodeList callNodes = document.GetElementsByTagName("sysinfo");
				foreach (XmlNode node in callNodes)
				{
					LoadSysinfoCall(node);
				}
			}
		}

		/// <summary>
		/// Loads the given call data.
		/// </summary>
		private void LoadSysinfoCall(XmlNode call)
		{
			try
			{
				SysinfoData data = new SysinfoData();

				// Load the data //
				foreach (XmlNode node in call)
				{
					if (node.Name == "class")
					{
						string classPath = node.InnerXml.Trim();
						// Passing true makes an unknown type name throw; the catch below then
						// skips the whole entry.
						data.class_ = System.Type.GetType(classPath, true);
					}
					if (node.Name == "property")
					{
				        PropertyInfo property = new PropertyInfo();
		                // A property without a capability attribute throws and drops the whole
		                // entry, including properties already read.
		                if (node.Attributes["capability"] != null)
				        {
				            property.deviceCapabilities_ = node.Attributes["capability"].Value;
				            property.name_ = node.InnerXml.Trim();
						    // A later property with the same name replaces the earlier one.
						    data.propertyValues_[property.name_] = property;
				        }
                        else
				        {
				            throw new ApplicationException("Sysinfo call's property does not have a category.");
				        }
	                }
				}

				// An entry is added only if every child node parsed without an exception.
				data_.Add(data);
			}
			catch (Exception exn)
			{
				LOG.Info("Swallowed exception: " + exn);
			}
		}

		/// <summary>
		/// Registers the properties in the controller based on the parsed configuration file data.
		/// </summary>
		private void RegisterProperties()
        {
		    // we do nothing here any more.
		}

		/// <summary>
		/// Registers the property values found by this class in the controller.
		/// </summary>
		private void RegisterCompletedResults()
        {
		    // we do nothing here any more.
		}

		/// <summary>
		/// Runs the thread.
		/// </summary>
		private void RunThread()
        {
            thread_ = new BackgroundWorker();
            thread_.DoWork += new DoWorkEventHandler(DoWorkTask);
            thread_.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkCompleted);
            thread_.RunWorkerAsync();
        }

		/// <summary>
		/// Does the worker task.
		/// </summary>
		private void DoWorkTask(Object sender, DoWorkEventArgs e)
		{
			// Entries run one after another on the worker thread. An exception stops the remaining
			// entries and is reported through RunWorkerCompletedEventArgs.Error.
			foreach (SysinfoData data in data_)
			{
				StartSysinfoTask(data);
			}
		}

		/// <summary>
		/// Starts the given task.
		/// </summary>
		private void StartSysinfoTask(SysinfoData data)
		{
			// The type must have a public parameterless constructor. An instance that does not
			// implement SysinfoGathererInterface is silently skipped.
			Object sysinfo = data.class_.InvokeMember(null, System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance |
				System.Reflection.BindingFlags.Public | BindingFlags.CreateInstance, null, null, new Object[0]);
			SysinfoGathererInterface gatherer = sysinfo as SysinfoGathererInterface;
			if (gatherer != null)
			{
				GetSysinfoPropertyDelegate func = gatherer.RunQuery();
				PopulateResultsInternally(data, func);
			}
		}

		/// <summary>
		/// Populates the results of the computer interface query.
		/// </summary>
		private void PopulateResultsInternally(SysinfoData data, GetSysinfoPropertyDelegate func)
		{
			foreach (PropertyInfo info in data.propertyValues_.Values)
			{
				// Values are written on the worker thread; Join waits for them to finish.
				info.value_ = func(info.name_);
			}
		}
		
		/// <summary>
		/// Called when the work is completed.
		/// </summary>
		private void WorkCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            RegisterCompletedResults();
        }
	}
	
	#endregion
}
