using meldanix.interfaces;
using System;
using System.ComponentModel;
using System.Collections.Generic;

using meldanix.models.properties;

using meldanix.models.sysinfo.custom;

using meldanix.helpers.Utilities;
using meldanix.helpers.externalinterfaces;


namespace meldanix.controllers.actions.tracking
{
   
    /// <summary>
    /// Action that posts an anonymous usage ping to the tracking address on a background worker, so
    /// the caller never blocks on the network.
    /// </summary>
    public class SendPingAction : IAction  
    {          
        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SendPingAction));

        public SendPingAction() {}

        void IAction.Execute()
                
        {
            // When internet use is not allowed by customization, nothing is sent and no worker is
            // started.
            if (MainController.Instance.CustomizationManager.CanUseInternet) 
            {
                BackgroundWorker bgworker = new BackgroundWorker();
                bgworker.DoWork += new DoWorkEventHandler(DoWork);
                bgworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RunWorkerCompleted);
                bgworker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Returning false means this action is never kept for later replay.
        /// </summary>
        bool IAction.CacheAction() { return false; }

        public string HeaderString
        {
            get
            {
                return "SendPingAction";
            }
        }

        bool IAction.CanExecute() { return true; }

        #region Private Helper Functions 
        private void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The response text is only read back here; nothing acts on it.
            if (e.Error == null && e.Result is string)
            {
                string result = (string)e.Result;
            }            
            
        }
        /// <summary>
        /// Runs on a thread-pool thread, so it must not touch UI controls.
        /// </summary>
        private void DoWork(object sender, DoWorkEventArgs e)
        {

            // Create the postback request data.
            Dictionary<string, string> postVars = new Dictionary<string, string>();
            // Keys use bracketed form-field names; values go through unencoded and a null value is
            // sent as "n/a" by the form poster.
            postVars.Add("event[customer_name]", EvritraTrackingInfo.Customer);
            postVars.Add("event[data][os]", EvritraTrackingInfo.OperatingSystem);
            postVars.Add("event[data][lang]", EvritraTrackingInfo.Language);

            postVars.Add("event[data][machine]", EvritraTrackingInfo.MachineVariety);
            postVars.Add("event[data][version]", EvritraTrackingInfo.ProductVersion);
            postVars.Add("event[data][uuid]", EvritraTrackingInfo.Guid);

            postVars.Add("event[data][background]", EvritraTrackingInfo.BackgroundScanOptions);

            // Get the tracking DB address. For some reason
            // this condition can happen - so account for it.
            String url = "";
            // If the setting throws, the URL stays empty and the post below fails inside
            // GetWebPage.Post, which returns null rather than throwing.
            try
            {
                url = AppSetting.URL_TRACKING_DB.StringValue;
            }
            catch (ApplicationException e2)
            {
                LOG.Info("Swallowed exception: " + e2);
            }

            // Get a response to the post.
            string responseString = GetWebPage.Post(url, postVars);

            // Set the result so the UI thread can use it.
            e.Result = responseString;
        }
        #endregion


    } // End of SendPingAction
}
