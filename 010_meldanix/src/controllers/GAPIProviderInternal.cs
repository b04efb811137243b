/*
 * Bridges the GAPI provider and the PelviMex action system in both directions. Initialize installs
 * a Host whose ExecuteAction parses incoming action strings and runs them locally. It subscribes
 * OnActionExecuted so that actions run locally are reported back to GAPI. It also queues
 * ProcessOnMainThread, which calls TalkToClients and then queues itself again, so client traffic
 * keeps being serviced through the main controller's queue. CreateUIElementInfo packages a
 * scriptlet element and its action sequences for GAPI.
 */
using System;
using System.Collections.Generic;
using PelviMex.Actions;
using meldanix.gapi;
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet.actions;
using System.Web.Services.Description;

namespace meldanix.controllers
{
    public class GAPIProviderInternal : GAPIProvider
    {
        #region HOST CLASS

        /// <summary>
        /// Host adapter handed to meldanix.gapi.Provider; each action string GAPI asks to execute
        /// is forwarded to ExecuteActionString.
        /// </summary>
        class Host : GAPIProviderHost
        {

            #region GAPIProviderHost members

            public override void ExecuteAction(string action)
            {
                ExecuteActionString(action);
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Holds the Host instance; it is assigned only when GAPI reports itself enabled and
        /// otherwise stays null.
        /// </summary>
        static GAPIProviderInternal.Host host;

        ///<summary>
        /// Call Initialize to initialize the bridge between GAPI and PelviMex
        /// Fails silently if GAPI not found.
        ///</summary>
        public static void Initialize()
        {
            // Is GAPI available, and is it enabled?
            GAPIProvider.Initialize(System.Reflection.Assembly.GetExecutingAssembly().Location);

            // When GAPI is not enabled nothing is wired up: there is no host, no event handler and
            // no polling loop.
            if (GAPIProvider.IsEnabled)
            {
                // Set the PelviMex code to be the GAPI host
                GAPIProviderInternal.host = new Host();
                meldanix.gapi.Provider.SetHost(GAPIProviderInternal.host);

                // connect our handler to the action executed event
                MainController.Instance.ActionManager.OnActionExecuted += new EventHandler<ActionExecutedEvtArgs>(OnActionExecuted);

                // queue a MainController.Instance.QueuedAsynchProcess task so that we can keep processing messages
                MainController.Instance.QueueAsynchronousProcess(ProcessOnMainThread);           
            }
        }

        public static GAPIProvider.UIElementInfo CreateUIElementInfo(ScriptletElementHolder scriptletElementHolder, 
            GAPIProvider.PositionedRectangle bounds,
            List< List<IAction> > actionSequencesToEnable, 
            List< List<IAction> > actionSequencesToBringIntoView)
        {
            IGapiData scriptletElement = scriptletElementHolder.ScriptletElement;
            List<GAPIProvider.Description> descriptions = new List<GAPIProvider.Description>();

            // The plain text description is always added, and the element type follows only when
            // the holder found a non-empty type, so the list has one or two entries.
            descriptions.Add(new Description(Description.Types.PlainText, scriptletElement.Text));

            if (scriptletElementHolder.HasValidType)
                descriptions.Add(new Description(Description.Types.ElementType, scriptletElement.Type));

            return new GAPIProvider.UIElementInfo(scriptletElementHolder.Id, scriptletElement, 
                bounds, descriptions, actionSequencesToEnable, actionSequencesToBringIntoView );
        }

        static void OnActionExecuted(object sender, ActionExecutedEvtArgs e)
        {
            IAction action = e.Action;

            GAPIProvider.ActionStrings actionStrings = new GAPIProvider.ActionStrings(action);

            // Page changes and subpage updates are deferred through the asynchronous queue, using
            // the captured ActionStrings. All other actions are reported to GAPI at once as the
            // ActionStrings text.
            if (actionStrings.changedThePage)
            {
                MainController.Instance.QueueAsynchronousProcess(
                    delegate
                    {
                        meldanix.gapi.Provider.OnPageChanged(actionStrings.actionHeaderString);
                    });
            }
            else if (actionStrings.subpageUpdate != null)
            {
                MainController.Instance.QueueAsynchronousProcess(
                    delegate
                    {
                        meldanix.gapi.Provider.OnSubpageUpdate(actionStrings.subpageUpdate, actionStrings.actionHeaderString);
                    });
            }
            else
            {
                meldanix.gapi.Provider.OnActionExecuted(actionStrings.ToString());
            }
        }

        /// <summary>
        /// Self-rescheduling loop: each run services GAPI clients once and then queues itself
        /// again.
        /// </summary>
        static void ProcessOnMainThread()
        {
            meldanix.gapi.Provider.TalkToClients();

            // queue again so that we keep processing.
            MainController.Instance.QueueAsynchronousProcess(ProcessOnMainThread);
        }

        static void ExecuteActionString(string strAction)
        {
            // Splits the string into at most three parts, and the second part names the execution
            // type. Example: "x,ScriptletFunction,fn,a,b" gives parts
            // ["x","ScriptletFunction","fn,a,b"] and then parts2 ["fn","a,b"]. The string needs at
            // least two commas, and a third for ScriptletFunction, or indexing throws.
            string[] parts = strAction.Split(new char[] { ',' }, 3);


            if (parts[1] == GAPIProvider.ActionStrings.ActionExecutionTypes.MeldanixActionSystem.ToString())
            {
                // The whole string, not just its tail, is parsed back into an action.
                MainController.Instance.ActionManager.Execute(GAPIProvider.ActionStrings.ActionFromString(strAction));
            }
            else if (parts[1] == GAPIProvider.ActionStrings.ActionExecutionTypes.ScriptletFunction.ToString())
            {
                string[] parts2 = (parts[2]).Split(new char[] { ',' }, 2);
                ActionExecutor.ExecuteAction(parts2[0], parts2[1]);
            }
            else if (parts[1] == GAPIProvider.ActionStrings.ActionExecutionTypes.MeldanixDirectAction.ToString())
            {
                ActionExecutor.ExecuteAction(parts[2]);
            }
            else
            {
                throw new Exception("ExecuteActionString: action execution type " + parts[1] + " is not recognized for action string " + strAction);
            }
        }
    }
}
