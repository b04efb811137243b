/*
 * Turns a scriptlet into a downloadable link message and the action that opens it. Download
 * fetches the scriptlet's url asynchronously. The response must pass a signature check before it
 * is loaded into the scriptlet's controller. The message's display properties are then copied from
 * the scriptlet, and listeners get DownloadCompleted only if a title came through.
 * LinkMessageClick marks a new message as viewed in storage and raises NewMessageViewed before
 * launching the message's destination through the panel.
 */
using System;
using meldanix.models.scriptlet;
using PelviMex;
using meldanix.tonopah;
using meldanix.controllers.tonopah;
using meldanix.models.scriptlet.controller;
using meldanix.models.scriptlet.actions;

using meldanix.helpers.externalinterfaces;
using meldanix.interfaces;

namespace meldanix.models.messages
{
    public class LinkMessage : ISummarizableMessage
    {
        private Scriptlet scriptlet_;

        public double Priority { get; private set; }
        public string Name { get; private set; }
        public string Group { get; private set; }
        public string Title { get; private set; }
        public DateTime ReceivedDate { get; private set; }
        public string Url { get; private set; }
        public bool IsNew { get; set; }
        public MessageAlertType AlertType { get; private set; }
        public string SummaryBackgroundImage { get; private set; }
        public double Marketing { get; private set; }

        private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(LinkMessage));

        public LinkMessage(Scriptlet scriptlet)
        {
            // These defaults stay in effect until a download succeeds, and remain if it never
            // does.
            this.AlertType = MessageAlertType.TemplateDefault;
            this.IsNew = false;
            this.scriptlet_ = scriptlet;
            this.Marketing = (double)0;
            this.SummaryBackgroundImage = "jaldalix\\msg_icon_bg_gray";
        }

        public event EventHandler DownloadCompleted;

        /// <summary>
        /// An empty or missing url means no request is made and DownloadCompleted never fires.
        /// </summary>
        public void Download()
        {
            string link = scriptlet_.Value("url");
            if (!string.IsNullOrEmpty(link))
            {
                // get details from the url
                AjaxRequest request = new AjaxRequest(link,
                    new AjaxRequest.AjaxResponseDelegate((string response, System.Net.HttpStatusCode status) => {
                            // The HTTP status is ignored; only the response text is handled.
                            OnMessageDownloadedCompleted(response); }),
                    null, true);
                request.Run();
            }
        }

        private void OnMessageDownloadedCompleted(string response)
        {
            if (!string.IsNullOrEmpty(response))
            {
                // A response that fails signature validation is dropped without logging or raising
                // any event.
                if (!CodeSigningHelper.Get.ValidateSignatureFromMessage(scriptlet_.Name, response))
                {
                    return;
                }
                try
                {
                    // The downloaded content must be loaded first, because every property below is
                    // read back from the scriptlet afterwards.
                    scriptlet_.ScriptletController.LoadDownloadedMessage(response);
                    // finish the information

                    Priority = scriptlet_.Priority;
                    Title = scriptlet_.Value("title");
                    Name = scriptlet_.Name;
                    // Name is set on the line above because both viewed state and received date
                    // are looked up by it.
                    IsNew = !Storage.GetMessageViewed(this.Name);
                    AlertType = TonopahSettings.GetAlertType(scriptlet_);
                    ReceivedDate = Storage.GetMessageReceivedDate(Name);
                    Group = scriptlet_.Value("view-group");
                    // A message with no view group forms a group of its own, keyed by its name.
                    if (String.IsNullOrEmpty(Group))
                    {
                        Group = Name;
                    }
                    String xslMarketing = scriptlet_.Value("marketing");
                    double marketingDouble;
                    // An unparseable marketing value leaves Marketing at 0.
                    if (!string.IsNullOrEmpty(xslMarketing) && double.TryParse(xslMarketing, out marketingDouble))
                        this.Marketing = marketingDouble;
                    bool isImportantMessage = TonopahSettings.Get.MeetsQualifications(TonopahThresholdType.ImportantMessage, Priority, Marketing);
                    if(isImportantMessage)
                    {
                        //update priority and color
                        Priority = Priority + 100;
                        SummaryBackgroundImage = "jaldalix\\msg_icon_bg_red";
                    }
                    
                    Url = scriptlet_.Value("destination-url");
                    // Without a title no completion event is raised, although the properties above
                    // are already set.
                    if (!string.IsNullOrEmpty(Title))
                    {
                        OnDownloadCompleted();
                    }
                }
                catch (Exception ex)
                {
                    // An exception here leaves the properties set up to the failing step, and
                    // DownloadCompleted is not raised.
                    LOG.Error("Failed to create a new message from xml: " + ex.Message);
                }
            }
        }

        private void OnDownloadCompleted()
        {
            if (DownloadCompleted != null)
            {
                DownloadCompleted(this, new EventArgs());
            }
        }

        public string SummaryOverlayImage
        {
            get { return "jaldalix\\external_link"; }
        }

        public IAction ClickAction
        {
            get { return new LinkMessageClick(this); }
        }

        public event EventHandler NewMessageViewed;
        internal void OnNewMessageViewed()
        {
            if (NewMessageViewed != null)
            {
                NewMessageViewed(this, new EventArgs());
            }
        }

        internal void Click()
        {
            PanelMessage.Launch(scriptlet_, Url);
        }
    }

    public class LinkMessageClick : IAction
    {
        private LinkMessage message_;

        public LinkMessageClick(LinkMessage message)
        {
            message_ = message;
        }

        public void Execute()
        {
            // Storage is updated before the flag and event so that listeners see the message as
            // already viewed. Messages that are not new skip straight to launching.
            if (message_.IsNew)
            {
                Storage.WriteMessageViewed(message_.Name, true);
                message_.IsNew = false;
                message_.OnNewMessageViewed();
            }

            message_.Click();
        }

        public bool CacheAction()
        {
            // Always false, so this action is never cached.
            return false;
        }

        public string HeaderString
        {
            get { return "LinkMessageClick"; }
        }

        public bool CanExecute()
        {
            return true;
        }
    }
} 
