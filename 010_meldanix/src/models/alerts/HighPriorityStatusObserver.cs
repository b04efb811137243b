/*
 * Signals once that enough high-priority scriptlets have settled, by calling a delegate passed to
 * the constructor. The constructor fills a list of needed scriptlet names from a comma-separated
 * setting. It then subscribes to status changes and to the end of scriptlet loading. Each status
 * change or load completion updates the shared state under a lock and then asks
 * GetIsCompleteFunction whether to fire. That method clears the stored delegate when it hands it
 * out, so later checks return null. The chosen delegate is invoked after the lock is released.
 */
using System;
using System.Collections.Generic;
using PelviMex.AddOn;

using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.observers;

using meldanix.controllers;

using meldanix.helpers.externalinterfaces;

namespace meldanix.models.alerts
{
	public class HighPriorityStatusObserver
	{
        /// <summary>
        /// Scriptlets with priority at or above this value count, so 7.0 does and 6.9 does not.
        /// </summary>
        private const double minInterestingPriority = 7; // inclusive
        /// <summary>
        /// Once the needed list shrinks to this many names or fewer, the remaining scriptlets are
        /// inspected directly rather than waiting on further status events.
        /// </summary>
        private const int requiredInterestingScriptletCount = 4;
        /// <summary>
        /// Failed and Good are the statuses that keep a scriptlet in the needed list during
        /// TestRemainingScriptlets.
        /// </summary>
        private readonly List<ActionItemStatus> invalidStatusCodes_ = GetInvalidStatusCodes();
        private List<string> interestingScriptletsNeeded_ = new List<string>();
        private ExecuteOperationDelegate onComplete_;
        private bool allScriptletsFinished_;
        /// <summary>
        /// Static, so one lock is shared by every instance of this observer.
        /// </summary>
        private static object mutex_ = new Object();

        public HighPriorityStatusObserver(string uniqueId, ExecuteOperationDelegate onPartialCompletion)
        {
            onComplete_ = onPartialCompletion;
            PopulateHighPriorityList();
            StatusChangeObserver.Register(uniqueId, new StatusChangeObserver.ScriptletChangedDelegate(StatusChanged));
            MainController.Instance.RegisterAllScriptletLoadingComplete(uniqueId, new MainController.AllScriptletsFinishedLoadingEvent(AllScriptletsFinished));
        }

        /// <summary>
        /// A high-priority scriptlet whose status is neither Failed nor Good is dropped from the
        /// needed list. A Failed or Good status leaves it there.
        /// </summary>
        private void StatusChanged(Scriptlet script)
        {
            if (script.Priority >= minInterestingPriority)
            {
                ActionItemStatus code = script.Status;
                if (code != ActionItemStatus.Failed && code != ActionItemStatus.Good)
                {
                    RemoveInterestingScriptlet(script.Name);
                }
            }
        }

        /// <summary>
        /// Once loading has finished, the next completion check hands out the delegate regardless
        /// of what is still in the needed list.
        /// </summary>
        private void AllScriptletsFinished()
        {
            ExecuteOperationDelegate func = null;
            lock (mutex_)
            {
                allScriptletsFinished_ = true;
                func = GetIsCompleteFunction();
            }

            if (func != null)
                func();
        }

        /// <summary>
        /// Removing an unknown name is harmless, but the completion check still runs on every call.
        /// </summary>
        private void RemoveInterestingScriptlet(string name)
        {
            ExecuteOperationDelegate func = null;
            lock (mutex_)
            {
                if (interestingScriptletsNeeded_.Contains(name))
                    interestingScriptletsNeeded_.Remove(name);
                func = GetIsCompleteFunction();
            }

            if (func != null)
                func();
        }

        /// <summary>
        /// Decides in order: loading finished, then an empty list, then four or fewer left, which
        /// triggers a direct check. With six needed and two removed, four remain and
        /// TestRemainingScriptlets runs. Must be called under mutex_.
        /// </summary>
        private ExecuteOperationDelegate GetIsCompleteFunction()
        {
            ExecuteOperationDelegate func = null;
            if (allScriptletsFinished_)
            {
                func = onComplete_;
            }
            else if (interestingScriptletsNeeded_.Count == 0)
            {
                func = onComplete_;
            }
            else if (interestingScriptletsNeeded_.Count <= requiredInterestingScriptletCount)
            {
                func = TestRemainingScriptlets();
            }

            // Nulling the stored delegate makes this return null from then on, so the callback
            // cannot run twice.
            if (func != null)
                onComplete_ = null;

            return func;
        }

        /// <summary>
        /// Iterates a copy because names are removed from the live list inside the loop. A name
        /// stays only if its scriptlet is loaded, triggered and in Failed or Good status.
        /// </summary>
        private ExecuteOperationDelegate TestRemainingScriptlets()
        {
            List<string> names = new List<string>(interestingScriptletsNeeded_);
            foreach (string name in names)
            {
                ScriptletLoader loader = MainController.Instance.ScriptletLoader;
                Scriptlet script = loader.GetLoadedScriptlet(name);
                if (script == null || !script.IsTriggered || !invalidStatusCodes_.Contains(script.Status))
                {
                    interestingScriptletsNeeded_.Remove(name);
                }
            }

            if (interestingScriptletsNeeded_.Count == 0)
                return onComplete_;

            return null;
        }

        private void PopulateHighPriorityList()
        {
            if (AppSetting.HighPriorityScriptletList != null)
            {
                // Entries are split on commas without trimming, so surrounding spaces stay part of
                // each name. If the setting is null, the list stays empty and the first completion
                // check fires.
                string[] list = AppSetting.HighPriorityScriptletList.Split(new char[] { ',' });
                interestingScriptletsNeeded_ = new List<string>(list);
            }
        }

        private static List<ActionItemStatus> GetInvalidStatusCodes()
        {
            return new List<ActionItemStatus>(new ActionItemStatus[] { ActionItemStatus.Failed, ActionItemStatus.Good });
        }
    }
}
