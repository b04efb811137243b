/*
 * Keeps up to five XML log appenders, one per slot property, and lets callers rebuild, read and
 * remove them by PelviMex.ScriptLogAppender value. InitializeAppender picks the slot.
 * InitGenericScriptRunXmlAppender then takes the slot's old appender off the engine, builds a new
 * one through the static DependencyProvider, applies any filters and registers it. GetContent
 * reads a slot's XML back and resolves a few values to other slots. ClearAllAppenders removes
 * every appender and empties the slots. The default provider wraps asapi.XmlAppender and registers
 * it with asapi.asapicsharp as a diagnostic log appender.
 */
using System;

using meldanix.interfaces;

namespace meldanix.models.script {	

	public class ScriptAppender : PelviMex.IScriptLogAppender {

		private static readonly PelviMex.ILog Log = MeldanixLog.GetLogger(typeof (ScriptAppender));

		#region ctor
		/// <summary>
		/// Shared by every instance and settable within the assembly, so replacing it changes how
		/// all later appenders are built, added and removed. The default provider only adds or
		/// removes its own adapter type and skips any other.
		/// </summary>
		internal static IScriptAppenderDependencyProvider DependencyProvider = new DefaultScriptAppenderDependencyProvider();
		#endregion

		#region Properties
		/// <summary>
		/// Each slot stays null until its kind is initialized and goes back to null after
		/// ClearAllAppenders; the protected setters keep filling to this class and its subclasses.
		/// </summary>
		public IXmlAppenderAdapter FilteredScriptLogAppender { get; protected set; }

		public IXmlAppenderAdapter FilteredSysinfoAppender { get; protected set; }

		public IXmlAppenderAdapter UnfilteredSysinfoAppender { get; protected set; }

		public IXmlAppenderAdapter UnfilteredScriptLogAppender { get; protected set; }

		public IXmlAppenderAdapter FactorySnapshotSysinfoAppender { get; protected set; }

		// Convenience properties to support some basic interactions with the global, persistent appenders
		public IXmlAppenderAdapter GlobalScriptRunXmlAppender { get { return FilteredScriptLogAppender ?? UnfilteredScriptLogAppender; } }
		/// <summary>
		/// Prefers the filtered appender: with only UnfilteredSysinfo initialized this returns that
		/// one, and once FilteredSysinfo is initialized it returns the filtered one instead.
		/// </summary>
		public IXmlAppenderAdapter GlobalSysInfoXmlAppender { get { return FilteredSysinfoAppender ?? UnfilteredSysinfoAppender; } }

		#endregion

		#region IScriptAppender Methods
		/// <summary>
		/// The older overloads log a warning and forward to the three-argument form, passing null
		/// for any filter they lack, which the builder treats as no filter.
		/// </summary>
		[Obsolete("Use the three-argument version of this method")]
		public void InitializeAppender(PelviMex.ScriptLogAppender appenderInstance) {
			Log.Warn("Obsolete InitializeAppender(ScriptLogAppender) method in use!");
			InitializeAppender(appenderInstance, null, null);
		}

		[Obsolete("Use the three-argument version of this method")]
		public void InitializeAppender(PelviMex.ScriptLogAppender appenderInstance, string elementFilter) {
			Log.Warn("Obsolete InitializeAppender(ScriptLogAppender, string) method in use!");
			InitializeAppender(appenderInstance, elementFilter, null);
		}

		[Obsolete("Use the three-argument version of this method")]
		public void InitializeAppender(PelviMex.ScriptLogAppender appenderInstance, string elementFilter, string sysInfoFilter, bool includeInternalProperties) {
			Log.Warn("Obsolete InitializeAppender(ScriptLogAppender, string, string, bool) method in use!");
			InitializeAppender(appenderInstance, elementFilter, sysInfoFilter);
		}
		
		/// <summary>
		/// Calling this again for the same kind replaces that slot's appender. Only the filtered
		/// kinds use the given filters; the unfiltered and factory kinds pass null for both, and
		/// only FactorySnapshotSysinfo includes internal properties. Values with no case here, such
		/// as AppropriateScriptLog, leave every slot as it was.
		/// </summary>
		public void InitializeAppender(PelviMex.ScriptLogAppender appenderInstance, string elementFilter, string sysInfoFilter) {
			Log.Debug(string.Format("Initializing appender={0} with elementFilter={1}, sysInfoFilter={2}", appenderInstance, elementFilter, sysInfoFilter));

			switch (appenderInstance) {
				case PelviMex.ScriptLogAppender.FilteredScriptLog:
				case PelviMex.ScriptLogAppender.FilteredScriptLogPreserveCDATA:
					// Both filtered script log values share one slot, so initializing the
					// PreserveCDATA value replaces an appender made for the plain value, and the
					// reverse.
					FilteredScriptLogAppender = InitGenericScriptRunXmlAppender(FilteredScriptLogAppender, elementFilter, sysInfoFilter, false);
					break;

				case PelviMex.ScriptLogAppender.FilteredSysinfo:
				case PelviMex.ScriptLogAppender.FilteredSysinfoPreserveCDATA:
					FilteredSysinfoAppender = InitGenericScriptRunXmlAppender(FilteredSysinfoAppender, elementFilter, sysInfoFilter, false);
					break;
				
				case PelviMex.ScriptLogAppender.UnfilteredSysinfo:
					UnfilteredSysinfoAppender = InitGenericScriptRunXmlAppender(UnfilteredSysinfoAppender, null, null, false);
					break;

				case PelviMex.ScriptLogAppender.UnfilteredScriptLog:
					UnfilteredScriptLogAppender = InitGenericScriptRunXmlAppender(UnfilteredScriptLogAppender, null, null, false);
					break;

				case PelviMex.ScriptLogAppender.FactorySnapshotSysinfo:
					FactorySnapshotSysinfoAppender = InitGenericScriptRunXmlAppender(FactorySnapshotSysinfoAppender, null, null, true);
					break;
			}
		}

		/// <summary>
		/// Returns null when the matching slot was never initialized or has been cleared.
		/// </summary>
		public string GetContent(PelviMex.ScriptLogAppender appenderInstance) {
			switch (appenderInstance) {
				case PelviMex.ScriptLogAppender.FilteredScriptLog:
				case PelviMex.ScriptLogAppender.FilteredScriptLogPreserveCDATA:
					return FilteredScriptLogAppender != null ? FilteredScriptLogAppender.GetContentXml() : null;
				case PelviMex.ScriptLogAppender.FilteredSysinfo:
				case PelviMex.ScriptLogAppender.FilteredSysinfoPreserveCDATA:
					return FilteredSysinfoAppender != null ? FilteredSysinfoAppender.GetContentXml() : null;
				case PelviMex.ScriptLogAppender.UnfilteredSysinfo:
					return UnfilteredSysinfoAppender != null ? UnfilteredSysinfoAppender.GetContentXml() : null;
				case PelviMex.ScriptLogAppender.UnfilteredScriptLog:
					return UnfilteredScriptLogAppender != null ? UnfilteredScriptLogAppender.GetContentXml() : null;
				case PelviMex.ScriptLogAppender.FactorySnapshotSysinfo:
					return FactorySnapshotSysinfoAppender != null ? FactorySnapshotSysinfoAppender.GetContentXml() : null;
				case PelviMex.ScriptLogAppender.AppropriateScriptLog:
					// Example: with FilteredScriptLogAppender set, this recurses with
					// FilteredScriptLogPreserveCDATA, which reads the filtered slot; with it null,
					// it reads the unfiltered script log, itself null if that slot is empty too.
					return GetContent(FilteredScriptLogAppender != null ? PelviMex.ScriptLogAppender.FilteredScriptLogPreserveCDATA : PelviMex.ScriptLogAppender.UnfilteredScriptLog);
				// The names the enumeration saves its snapshots under: the factory snapshot, the
				// unfiltered system information, and the filtered one (unfiltered when no filter).
				case PelviMex.ScriptLogAppender.ALERTS:
					return GetContent(PelviMex.ScriptLogAppender.FactorySnapshotSysinfo);
				case PelviMex.ScriptLogAppender.UNFILTERED_XML:
					return GetContent(PelviMex.ScriptLogAppender.UnfilteredSysinfo);
				case PelviMex.ScriptLogAppender.FILTERED_XML:
					// Unlike the other names, this uses the fallback property, so it yields the
					// unfiltered system information when no filtered appender exists.
					return GlobalSysInfoXmlAppender != null ? GlobalSysInfoXmlAppender.GetContentXml() : null;
				default:
					Log.Warn("If this case is hit, there is an unmatched ScriptLogAppender enum definition!");
					return null;
			}
		}
		#endregion

		#region Initialization Methods

		/// <summary>
		/// The old appender leaves the engine before its replacement is added, so a slot never has
		/// two registered appenders. An empty or null sysInfoFilter is skipped, and an empty
		/// element filter gives an appender built without one. Reassigning the parameter does not
		/// touch the slot; the caller stores the return value.
		/// </summary>
		private IXmlAppenderAdapter InitGenericScriptRunXmlAppender(IXmlAppenderAdapter appender, string elementFilter, string sysInfoFilter, bool includeInternalProperties) {
			Log.Debug("Initializing generic script run XML appender");
			// Cleanup a previously existing appender of the same type
			ClearAppender(appender);

			appender = DependencyProvider.Build(elementFilter);
			if (!string.IsNullOrEmpty(sysInfoFilter)) {
				appender.SetSysinfoFilter(sysInfoFilter);
			}
			if (includeInternalProperties) {
				appender.IncludeInternalProperties();
			}
			DependencyProvider.AddAppenderToEngine(appender);

			return appender;
		}

		#endregion

		#region Cleanup Methods

		/// <summary>
		/// Nulls the slots after removing them, so GetContent then returns null for every kind and
		/// a later initialization has no old appender to remove.
		/// </summary>
		public void ClearAllAppenders() {
			Log.Debug("Clearing all XML appenders");
			// Cleanup any existing appenders
			ClearAppender(FilteredScriptLogAppender);
			ClearAppender(FilteredSysinfoAppender);
			ClearAppender(UnfilteredSysinfoAppender);
			ClearAppender(UnfilteredScriptLogAppender);
			ClearAppender(FactorySnapshotSysinfoAppender);

			FilteredScriptLogAppender = null;
			FilteredSysinfoAppender = null;
			UnfilteredSysinfoAppender = null;
			UnfilteredScriptLogAppender = null;
			FactorySnapshotSysinfoAppender = null;
		}

		/// <summary>
		/// Skips null and leaves the caller's slot untouched; ClearAllAppenders does the nulling
		/// itself.
		/// </summary>
		public void ClearAppender(IXmlAppenderAdapter appender) {
			if (appender == null) return;
			Log.Debug("Clearing XML appender");
			DependencyProvider.RemoveAppenderFromEngine(appender);
		}

		#endregion

		#region Helper Classes
		#region Default Dependency Provider
		private class DefaultScriptAppenderDependencyProvider : IScriptAppenderDependencyProvider {

			private class DefaultXmlAppenderAdapter : IXmlAppenderAdapter {
				private readonly asapi.XmlAppender _appender;

				public DefaultXmlAppenderAdapter(string elementFilter) {
					_appender = string.IsNullOrEmpty(elementFilter) ? 
						new asapi.XmlAppender() : 
						new asapi.XmlAppender(elementFilter);
				}
				public void SetSysinfoFilter(string sysinfoFilterFile) {
					_appender.setSysinfoFilter(sysinfoFilterFile);
				}
				public void IncludeInternalProperties() {
					_appender.includeInternalProperties();
				}
				public string GetContentXml() {
					return _appender.getContent();
				}

				public void AddAppenderToEngine() {
					asapi.asapicsharp.addDiagLogAppender(_appender);
				}

				public void RemoveAppenderFromEngine() {
					asapi.asapicsharp.removeDiagLogAppender(_appender);
				}
			}

			public IXmlAppenderAdapter Build(string elementFilterFile = null) {
				return new DefaultXmlAppenderAdapter(elementFilterFile);
			}

			public void AddAppenderToEngine(IXmlAppenderAdapter appenderAdapter) {
				var adapter = appenderAdapter as DefaultXmlAppenderAdapter;
				if (adapter == null) return;
				adapter.AddAppenderToEngine();
			}

			public void RemoveAppenderFromEngine(IXmlAppenderAdapter appenderAdapter) {
				var adapter = appenderAdapter as DefaultXmlAppenderAdapter;
				if (adapter == null) return;
				adapter.RemoveAppenderFromEngine();
			}

			public string GetAppenderContent(IXmlAppenderAdapter appenderAdapter) {
				return appenderAdapter.GetContentXml();
			}
		}
		#endregion
		#endregion
	}

}
