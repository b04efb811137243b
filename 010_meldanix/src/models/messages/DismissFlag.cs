using System.Collections.Generic;
using System;

using PelviMex;
using PelviMex.DataStore;
using PelviMex.Utilities.Numeric;


using meldanix.controllers;
using meldanix.interfaces;


namespace meldanix.models.messages
{
    /// <summary>
    ///  Keeps track of the persistent flag that indicates that the user has dismissed a particular
    ///  message.
    /// </summary>
    public class DismissFlag
    {
        /// <summary>
        ///  Gets whether the specified message has been dismissed, registering a delegate that will
        ///  be called should this flag's value change in the future
        /// </summary>
        public static bool Get(string scriptletName, ExecuteOperationDelegate onChange)
        {
            // A null delegate is not registered, so the read-only overload never adds to the
            // callback table.
            RegisterOnChange(scriptletName, onChange);
            // Any stored value other than "true", in any letter case, counts as not dismissed.
            // This includes an empty value for a key that was never written.
            return (Core.Instance.DataStore.GetValue(MessageDismissedKey + scriptletName).ToLowerInvariant() == "true");
        }

        public static bool Get(string scriptletName)
        {
            return Get(scriptletName, null);
        }

        /// <summary>
        ///  Like Get(scriptletName, onChange), but the delegate is registered for the given domain
        ///  (the list showing the message): a later call for the same domain replaces it.
        /// </summary>
        public static bool Get(string scriptletName, string domainId, ExecuteOperationDelegate onChange)
        {
            // The domain's previous delegate is removed first, so a list that asks again replaces
            // its callback instead of collecting one per call.
            RemoveOnChangeRegistration(scriptletName, domainId);
            if (onChange != null)
            {
                // domainFuncs_ is guarded by the same lock as onChangeFuncs_, so the two tables
                // are updated together.
                lock (onChangeFuncs_)
                {
                    // The domain key joins both names with a bar, e.g. "welcome" and "list1" give
                    // "welcome|list1".
                    domainFuncs_[scriptletName + "|" + domainId] = onChange;
                }
            }
            // Passing onChange on also adds it to the per-message list, which is the list that is
            // actually invoked.
            return Get(scriptletName, onChange);
        }

        /// <summary>
        ///  Removes the delegate registered for the given domain.
        /// </summary>
        public static void RemoveOnChangeRegistration(string scriptletName, string domainId)
        {
            lock (onChangeFuncs_)
            {
                ExecuteOperationDelegate onChange;
                if (domainFuncs_.TryGetValue(scriptletName + "|" + domainId, out onChange))
                {
                    domainFuncs_.Remove(scriptletName + "|" + domainId);
                    if (onChangeFuncs_.ContainsKey(scriptletName))
                    {
                        // A delegate that has already fired was cleared from this list, so Remove
                        // may find nothing; List.Remove then just returns false.
                        onChangeFuncs_[scriptletName].Remove(onChange);
                    }
                }
            }
        }

        /// <summary>
        ///  Sets the dismissed flag for the specified message to the specified state.
        /// </summary>
        public static void Set(string scriptletName, bool newValue)
        {
            string newValueString = (newValue ? "true" : "false");
            // The old value is read before the write so that listeners fire only on a real change.
            // The comparison is exact, so a stored "True" counts as different from "true".
            string oldValueString = Core.Instance.DataStore.GetValue(MessageDismissedKey + scriptletName);

            Core.Instance.DataStore.WriteValue(MessageDismissedKey + scriptletName, newValueString);

            // Clearing a single flag never lowers the "any dismissed" state; only
            // ResetAllDismissedFlags sets it back to false.
            if (newValue)
            {
                SetAreAnyDismissed(true);
            }
            
            // Only call if the value has actually changed.  
            if (oldValueString != newValueString)
            {
                // Callbacks are one-shot: CallOnChangedFunction empties the list, so a caller must
                // call Get again to hear later changes.
                CallOnChangedFunction(scriptletName);
            }
        }
                                        
        /// <summary>
        ///  Sets the "dismiss until" key so that the specified message stays hidden until
        ///  numDays have elapsed.  No onChange event is triggered.
        /// </summary>
        public static void SetForNumberOfDays(string scriptletName, int numDays)
        {
            // Local time is stored in the current culture's "G" format, and IsRemindMeLater reads
            // it back with the local culture. For example, numDays = 3 stores a time three days
            // from now.
            DateTime newDate = DateTime.Now.AddDays(numDays);
            Core.Instance.DataStore.WriteValue(MessageDismissedUntilKey + scriptletName, newDate.ToString("G"));
        }

        /// <summary>
        ///  Gets whether or not a "dismiss until" flag of the specified name is currently set in a way that indicates the
        ///  message should not be shown again until a certain number of days have passed ("Remind me later" was pressed!).
        /// </summary>
        public static bool IsRemindMeLater(string scriptletName)
        {
            string delayedBackUntilDate = Core.Instance.DataStore.GetValue(MessageDismissedUntilKey + scriptletName);

            DateTime parsedDate;
            // Only calendar dates are compared, so the message stays hidden until the stored day
            // begins, whatever the stored time of day. An empty or unparsable value means "not
            // delayed".
            if (!String.IsNullOrEmpty(delayedBackUntilDate) &&
                DateTimeParser.TryParseDateWithLocalCulture(delayedBackUntilDate, out parsedDate) &&
                DateTime.Today < parsedDate.Date)
            {
                return true;
            }
            return false;
        }
            
        /// <summary>
        ///  Resets all dismissed flags, meaning that messages that would previously not appear
        ///  because they have been dismissed will now re-appear.  It also calls all of the
        ///  registered OnChange events for previously-dismissed messages.
        /// </summary>
        public static void ResetAllDismissedFlags()
        {
            // The prefixes include the Windows user name, so only the current user's flags are
            // reset. Clearing "dismiss until" to empty makes IsRemindMeLater return false.
            DataStore.ChangeMatchingSettings((string s) => s.StartsWith(MessageDismissedKey), "false");
            DataStore.ChangeMatchingSettings((string s) => s.StartsWith(MessageDismissedUntilKey), "");
            
            // The cached flag is set before any callback runs, so listeners that read it see
            // false.
            SetAreAnyDismissed(false);
            
            // Every registered per-message delegate fires, whether or not its message was
            // dismissed, and all of them are dropped afterwards.
            CallAllOnChangedFunction();
        }


        /// <summary>
        ///  Returns whether any messages have been dismissed by the current user.
        ///  An onChange delegate can be registered to let anyone who cares know when
        ///  this changes.
        /// </summary>
        public static bool AreAnyDismissed(ExecuteOperationDelegate onChange)
        {
            // The store is scanned only on the first call; after that the cached value changes
            // only through SetAreAnyDismissed.
            if (!areAnyDismissed.HasValue)
            {
                areAnyDismissed = DataStore.GetUnmatchingSettings((string s) => s.StartsWith(MessageDismissedKey), "false");
            }
            
            if (onChange != null)
            {
                lock (onAnyDismissedChangeFuncs)
                {
                    // These delegates are also one-shot; CallAnyDismissedChangedFunction clears
                    // them after firing.
                    onAnyDismissedChangeFuncs.Add(onChange);
                }
            }

            return areAnyDismissed.Value;
        }

        //
        // Remaining methods are private
        //
                                        
        private static string MessageDismissedKey
        {
            get
            {
                // Flags are kept per Windows account, e.g. "MessageDismissed.<user>.<scriptlet>".
                return "MessageDismissed." + System.Environment.UserName + ".";
            }
        }

        private static string MessageDismissedUntilKey
        {
            get
            {
                return "MessageDismissUntil." + System.Environment.UserName + ".";
            }
        }

        static private void RegisterOnChange(string scriptletName, ExecuteOperationDelegate onChange)
        {
            if (onChange != null)
            {
                lock (onChangeFuncs_)
                {
                    if (!onChangeFuncs_.ContainsKey(scriptletName))
                    {
                        onChangeFuncs_.Add(scriptletName, new List<ExecuteOperationDelegate>());
                    }
                    // The same delegate can be added more than once, and each copy is invoked.
                    onChangeFuncs_[scriptletName].Add(onChange);
                }
            }
        }

        static private void CallAllOnChangedFunction()
        {
            // Copy the functions over into a temporary list so that the list can be locked
            // only while the functions are being copied, then unlocked while the functions
            // are executed.
            List<ExecuteOperationDelegate> funcs = new List<ExecuteOperationDelegate>();
            lock (onChangeFuncs_)
            {
                foreach (List<ExecuteOperationDelegate> funcList in onChangeFuncs_.Values)
                {
                    funcs.AddRange(funcList);
                }
                
                // Clearing under the lock means each registration fires at most once. A delegate
                // that re-registers while it runs lands in the emptied table, not in the copy
                // being run.
                onChangeFuncs_.Clear();
            }
        
            foreach (ExecuteOperationDelegate func in funcs)
            {
                if (func != null)
                {
                    func.Invoke();
                }
            }
        }

        static private void CallOnChangedFunction(string scriptletName)
        {
            // Copy the functions over into a temporary list so that the list can be locked
            // only while the functions are being copied, then unlocked while the functions
            // are executed.
            List<ExecuteOperationDelegate> funcs = new List<ExecuteOperationDelegate>();
            lock (onChangeFuncs_)
            {
                if (onChangeFuncs_.ContainsKey(scriptletName))
                {
                    funcs.AddRange(onChangeFuncs_[scriptletName]);
                    // The key is kept with an empty list. Messages with no listeners are skipped
                    // silently.
                    onChangeFuncs_[scriptletName].Clear();
                }
            }
        
            foreach (ExecuteOperationDelegate func in funcs)
            {
                if (func != null)
                {
                    func.Invoke();
                }
            }
        }
        
        private static void SetAreAnyDismissed(bool newValue)
        {
            // The old value is read first, which also loads the cache on the first call, so the
            // comparison below sees the stored state.
            bool dismissed = AreAnyDismissed(null);
        
            areAnyDismissed = newValue;
            // Listeners are told only about a real transition.
            if (dismissed != newValue)
            {
                CallAnyDismissedChangedFunction();
            }
        }

        private static void CallAnyDismissedChangedFunction()
        {
            {
                // Copy the functions over into a temporary list so that the list can be locked
                // only while the functions are being copied, then unlocked while the functions
                // are executed.
                List<ExecuteOperationDelegate> funcs = new List<ExecuteOperationDelegate>();
                lock (onAnyDismissedChangeFuncs)
                {
                    onAnyDismissedChangeFuncs.ForEach((ExecuteOperationDelegate f) => { funcs.Add(f); });
                    onAnyDismissedChangeFuncs.Clear();
                }

                funcs.ForEach((ExecuteOperationDelegate f) =>
                {
                    if (f != null)
                    {
                        f.Invoke();
                    }
                });
            }
        }
                                        
        static private Dictionary<string, List<ExecuteOperationDelegate>> onChangeFuncs_ = 
            new Dictionary<string, List<ExecuteOperationDelegate>>();

        static private Dictionary<string, ExecuteOperationDelegate> domainFuncs_ =
            new Dictionary<string, ExecuteOperationDelegate>();

        static private List<ExecuteOperationDelegate> onAnyDismissedChangeFuncs = 
            new List<ExecuteOperationDelegate>();

        /// <summary>
        /// Null means the value has not yet been read from the data store.
        /// </summary>
        static private bool? areAnyDismissed = null;

    } // class DismissFlag..

} // namespace meldanix.models.messages
