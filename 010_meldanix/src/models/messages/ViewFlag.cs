using System;
using System.Collections.Generic;

using PelviMex;
using PelviMex.Utilities.Numeric;

using meldanix.controllers;
using meldanix.interfaces;

namespace meldanix.models.messages
{
    /// <summary>
    ///  Keeps track of the persistent flag that indicates that the user has viewed a particular message.
    /// </summary>
    public class ViewFlag
    {
        /// <summary>
        /// This dictionary also serves as the lock object for registration and invocation.
        /// </summary>
        static readonly private Dictionary<string, List<ExecuteOperationDelegate>> OnChangeFuncs = 
            new Dictionary<string, List<ExecuteOperationDelegate>>();
            
        /// <summary>
        ///  Gets whether the specified message has been viewed, registering a delegate that will
        ///  be called should this flag's value change in the future
        /// </summary>
        public static bool Get(string messageName, ExecuteOperationDelegate onChange)
        {
            RegisterOnChange(messageName, onChange);
            // Unlike DismissFlag, this key is not per user, so all Windows accounts share the
            // viewed state.
            return (Core.Instance.DataStore.GetValue(GetKey(messageName)).ToLowerInvariant() == "true");
        }

        /// <summary>
        ///  Sets the viewed flag for the specified message to the specified state.
        /// </summary>
        public static void Set(string messageName, bool value)
        {
            string newValue = (value ? "true" : "false");
            // The value is lowercased because Set stores bool.ToString(), which gives
            // "True"/"False". Without this, every call would look like a change.
            string oldValue = Core.Instance.DataStore.GetValue(GetKey(messageName)).ToLowerInvariant();

            // "True"/"False" is written here; Get compares in lowercase, so both spellings read
            // correctly.
            Core.Instance.DataStore.WriteValue(GetKey(messageName), value.ToString());
            if (oldValue != newValue)
            {
                CallOnChangedFunction(messageName);
            }
        }

        private static string GetKey(string messageName)
        {
            return ("MessageViewed." + messageName);
        }

        static private void RegisterOnChange(string messageName, ExecuteOperationDelegate onChange)
        {
            if (onChange != null)
            {
                lock (OnChangeFuncs)
                {
                    if (!OnChangeFuncs.ContainsKey(messageName))
                    {
                        OnChangeFuncs.Add(messageName, new List<ExecuteOperationDelegate>());
                    }
                    OnChangeFuncs[messageName].Add(onChange);
                }
            }
        }
        
        static private void CallOnChangedFunction(string messageName)
        {
            // Copy the functions over into a temporary list so that the list can be locked
            // only while the functions are being copied, then unlocked while the functions
            // are executed.
            List<ExecuteOperationDelegate> funcs = new List<ExecuteOperationDelegate>();
            lock (OnChangeFuncs)
            {
                if (OnChangeFuncs.ContainsKey(messageName))
                {
                    OnChangeFuncs[messageName].ForEach(f => funcs.Add(f));
                    // Clearing under the lock makes each registration one-shot, as in DismissFlag.
                    OnChangeFuncs[messageName].Clear();
                }
            }
            // There is no null check because RegisterOnChange only ever adds non-null delegates.
            funcs.ForEach((ExecuteOperationDelegate f) => {f.Invoke(); });
        }

        private static string MessageDateKey(string messageName)
        {
            return "MessageReceivedDate." + messageName;
        }
        
        /// <summary>
        ///  Retrieves the date that the message was received, from the persistent data store.  If a date has not yet been set
        ///  for the message it is set to the current date.
        /// </summary>
        public static DateTime GetMessageReceivedDate(string messageName)
        {
            string dateStoreString = Core.Instance.DataStore.GetValue(MessageDateKey(messageName));
            DateTime date = DateTime.Now;
            // An empty or unparsable stored value falls through, and the value is written now, so
            // later calls return the first recorded time.
            if (!String.IsNullOrEmpty(dateStoreString) && 
                (DateTimeParser.TryParseDateWithUSCulture(dateStoreString, out date)))
           {
               return date;
           }
                        
            // Date was never set, so set it now...
            System.Globalization.CultureInfo usc = new System.Globalization.CultureInfo("en-US", false);
            // en-US "G" (M/d/yyyy h:mm:ss tt) is written so that the US-culture parse above reads
            // it back the same way, whatever the user's culture.
            Core.Instance.DataStore.WriteValue(MessageDateKey(messageName), date.ToString("G", usc));
        
            return date;
        }
        
    } // class ViewFlag...


} // namespace meldanix.models.messages
