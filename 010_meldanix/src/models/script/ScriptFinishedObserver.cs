/*
 * Static registry, shared by the whole process, of callbacks run when a script finishes. One-time
 * callbacks sit in a list that each RunObservers call empties, so each runs at most once. Fixed
 * callbacks are keyed by name with a regex on the script name and stay until ClearObservers.
 * RunObservers runs the one-time callbacks first, then the fixed ones whose regex matches. Each
 * set is copied under its lock and invoked after the lock is released.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using asapi;
using meldanix.interfaces;

namespace meldanix.models.script {
	public class ScriptFinishedObserver {

		private static readonly List<ScriptFinishedDelegate> Functions = new List<ScriptFinishedDelegate>();
		private static readonly Dictionary<string, KeyValuePair<Regex, ScriptFinishedDelegate>> FixedFunctions = new Dictionary<string, KeyValuePair<Regex, ScriptFinishedDelegate>>();

		private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(ScriptFinishedObserver));

		#region Registration Methods
		public static void AddObserver(ScriptFinishedDelegate function) {
			lock (Functions) {
				Functions.Add(function);
			}
		}

		/// <summary>
		/// Re-registering a name replaces its regex and callback rather than adding a second entry.
		/// </summary>
		public static void AddFixedObserver(string nameOfDelegate, Regex nameRegex, ScriptFinishedDelegate function) {
			lock (FixedFunctions) {
				if (FixedFunctions.ContainsKey(nameOfDelegate)) {
					FixedFunctions.Remove(nameOfDelegate);
				}
				FixedFunctions.Add(nameOfDelegate, new KeyValuePair<Regex, ScriptFinishedDelegate>(nameRegex, function));
			}
		}

		public static void ClearObservers() {
			lock (Functions) {
				Functions.Clear();
			}
			lock (FixedFunctions) {
				FixedFunctions.Clear();
			}
		}
		#endregion
		#region Observer Triggering
		public static void RunObservers(Script script) {
			RunOneTimeObservers(script);
			RunFixedObservers(script);
		}

		private static void RunOneTimeObservers(Script script) {
			List<ScriptFinishedDelegate> internalFunctions = new List<ScriptFinishedDelegate>();
			lock (Functions) {
				foreach (ScriptFinishedDelegate f in Functions) {
					internalFunctions.Add(f);
				}
				// Emptying the list under the lock means a callback that registers another
				// one-time observer adds it for the next RunObservers, not this run.
				Functions.Clear();
			}

			Log.Debug("Running " + internalFunctions.Count + " script finished observers.");
			foreach (ScriptFinishedDelegate func in internalFunctions) {
				func(script);
			}
		}

		private static void RunFixedObservers(Script script) {
			List<ScriptFinishedDelegate> internalFunctions = new List<ScriptFinishedDelegate>();
			lock (FixedFunctions) {
				string scriptName = script.name();
				foreach (string functionName in FixedFunctions.Keys) {
					// IsMatch succeeds on a match anywhere in the name unless the pattern is
					// anchored.
					if (FixedFunctions[functionName].Key.IsMatch(scriptName)) {
						internalFunctions.Add(FixedFunctions[functionName].Value);
					}
				}
			}
			foreach (ScriptFinishedDelegate func in internalFunctions) {
				func(script);
			}
		}
		#endregion
	}
}
