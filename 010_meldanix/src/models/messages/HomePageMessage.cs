/*
 * Represents one home-page message, built either from a local XML file or from a downloaded
 * scriptlet, and exposes it to the UI through ISummarizableMessage. InitializeFromFile reads the
 * first Message element and throws when the message's form factor or cultures do not fit this
 * machine. InitializeFromDownload fills priority and alert flags, then raises ContentReady once a
 * HomePageMessageContent has loaded, or at once when the body is empty. Viewed persists the viewed
 * state and raises NewMessageViewed. Static delegate lists and Launch serve callers that have no
 * message instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Microsoft.Win32;
using log4net;
using meldanix;
using meldanix.helpers;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.actions;
using meldanix.models.scriptlet.controller;
using meldanix.controllers.tonopah;


namespace meldanix.models.messages
{
    /// <summary>
    /// This class pulls data from the XML file and is tied to the UI.
    /// </summary>
    public class HomePageMessage : ISummarizableMessage
    {
        /// <summary>
        /// Maps the chassis property to Laptop, and any other reported value to Desktop; Invalid is
        /// returned only when the property cannot be found.
        /// </summary>
        private static int GetFormFactor()
        {
            asapi.DeviceProperty property = asapi.asapicsharp.findDeviceProperty(asapi.DeviceCapability.Chassis(), "ChassisType");

            if (property != null)
            {
                if ( property.value().toString() == "Laptop" )
                    return (int)FormFactorType.Laptop;
                else
                    return (int)FormFactorType.Desktop;
            }

            return (int)FormFactorType.Invalid;
        }

        /// <summary>
        /// Computed once per process, on first use of the type, and compared with each file's
        /// formfactor element.
        /// </summary>
        private static readonly int CurrentFormFactor = GetFormFactor();

        public string CategoryId { get; private set; }
        public string Name { get; private set; }
        public string Group { get; private set; }
        public HomePageMessageContent Content { get; private set; }
        public event EventHandler ContentReady;

        /// <summary>
        /// The default locale and the category ids are public static fields, not constants, so any
        /// caller can reassign them.
        /// </summary>
        public static string DefaultLocale = "en-us";
        
        public static string MessagesCategoryId = "messages";
        public static string ValueCategoryId = "evritra_value";

        /// <summary>
        /// Lazily creates the logger in __log on first access and reuses it after that.
        /// </summary>
        private static ILog log
        {
            get
            {
                if (__log == null) __log = LogManager.GetLogger(typeof(HomePageMessage));
                return __log;
            }
        }


        public double Priority { get; private set; }
        public DateTime ReceivedDate { get; private set; }
        public bool IsNew { get; private set; }
        public bool IsCritical { get; private set; }
        public bool IsImportant { get; private set; }
        public double Marketing { get; private set; }

        /// <summary>
        /// Critical takes precedence over Important, so a message with both flags reports Critical.
        /// </summary>
        public MessageAlertType AlertType
        {
            get { return IsCritical ? MessageAlertType.Critical : IsImportant ? MessageAlertType.Important : MessageAlertType.None; }
        }

        public event System.EventHandler NewMessageViewed;
        public event System.EventHandler NavigateToMessage;

        /// <summary>
        /// Used by Title only when Content stays null, which happens for a downloaded message whose
        /// stripped body is empty.
        /// </summary>
        private string defaultTitle = "";

        public HomePageMessage()
        {
            Priority = 0;
            IsNew = false;
            IsCritical = false;
            IsImportant = false;
            // Only downloaded messages set this to true, so Viewed sends click tracking only for
            // them.
            shouldTrack = false;
            Marketing = 0;
        }

        public void InitializeFromFile(string file, string language, string country)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops external entities and DTDs referenced by the file from being
            // fetched while it loads.
            doc.XmlResolver = null;
            doc.Load(file);

            XmlNodeList messageNodes = doc.GetElementsByTagName("Message");

            if (messageNodes.Count == 0)
                throw new XmlException("The Message element does not exist in " + file);

            // Example: language "EN" and country "US" give "en-us", which the cultures checks
            // below look for as a substring.
            string culture = language.ToLower() + "-" + country.ToLower();
         
            foreach( XmlNode child in messageNodes[0].ChildNodes )
            {
                switch( child.Name.ToLower() )
                {
                    case "name":
                        Name = child.InnerText;
                        Group = Name;

                        // Only the name element reads the received date from storage, so a file
                        // without a name keeps the default DateTime.
                        if (AppSetting.USE_TONOPAH)
                            ReceivedDate = Storage.GetMessageReceivedDate(Name);
                        break;

                    // An XmlException from the content node is only logged, so the message still
                    // loads with whatever Content holds.
                    case "content":
                        try
                        {
                            Content = new HomePageMessageContent();
                            Content.Initialize(child);
                        }
                        catch (XmlException e)
                        {
                            log.Warn(e.Message + " File: " + file);
                        }
                        break;

                    case "category":
                        CategoryId = child.InnerText;
                        break;

                    case "formfactor":

                        int formFactor;

                        if (int.TryParse(child.InnerText, out formFactor) == true)
                        {
                            // Example: when this machine is a Laptop and the file says Desktop,
                            // loading stops. A value that does not parse as an integer is ignored.
                            if (formFactor != (int)FormFactorType.Any && formFactor != CurrentFormFactor)
                                throw new FormFactorNotSupportedException(CurrentFormFactor);
                        }

                        break;

                    case "cultures":

                        string inclusionCultures = child.InnerText.ToLower();

                        // This is a plain substring test on the lowercased text, so "en-us" passes
                        // when the element holds "en-us,fr-fr".
                        if (inclusionCultures.Contains(culture) == false)
                           throw new CultureNotSupportedException(culture, inclusionCultures);

                        break;

                    case "excludedcultures":

                        string exclusionCultures = child.InnerText.ToLower();

                        // The single-argument exception leaves SupportedCultures empty, so its
                        // Message reads as an exclusion.
                        if (exclusionCultures.Contains(culture) == true)
                            throw new CultureNotSupportedException(culture);
                            
                        break;
                }
            }
        }

        public void InitializeFromDownload(Scriptlet scriptlet, string categoryId)
        {
            Name = scriptlet.Name;
            // A message counts as new until Storage records that it has been viewed.
            IsNew = ! Storage.GetMessageViewed(Name);
            ReceivedDate = Storage.GetMessageReceivedDate(Name);
            // Messages that share a view-group share a Group; without one, the message forms its
            // own group under its Name.
            Group = scriptlet.Value("view-group");

            if (string.IsNullOrEmpty(Group))
                Group = Name;

            // A missing value, or one that does not parse as a double, leaves Marketing at 0.
            string marketing = scriptlet.Value("marketing");

            if (string.IsNullOrEmpty(marketing) == false)
            {
                double marketingAsDouble;

                if (double.TryParse(marketing, out marketingAsDouble) == true)
                    Marketing = marketingAsDouble;
            }

            IsCritical = TonopahSettings.IsScriptletCritical(scriptlet);
            shouldTrack = true;

            Priority = scriptlet.Priority;

            // Importance is judged on the scriptlet's own priority before any boost below is
            // added.
            IsImportant = TonopahSettings.Get.MeetsQualifications(TonopahThresholdType.ImportantMessage, Priority, Marketing);

            // Example: priority 5 becomes 1005 when critical, 105 when only important, and stays 5
            // otherwise, which ranks critical messages first.
            if (IsCritical == true)
                Priority += 1000;
            else if (IsImportant == true)
                Priority += 100;


            CategoryId = categoryId;

            // After script blocks are removed, an empty body means no Content object is made; the
            // scriptlet's title is used and ContentReady fires at once.
            if (String.IsNullOrEmpty(HomePageMessageContent.StripScript(scriptlet.BodyHtml(DisplayStyle.Information))) == true)
            {
                defaultTitle = scriptlet.Value("title");
                OnContentReady();
                return;
            }

            // The handler is attached before Initialize, because Initialize can raise ContentReady
            // synchronously, and it would be missed if attached later.
            Content = new HomePageMessageContent();
            Content.ContentReady += (object sender, EventArgs args) =>
            {
                OnContentReady();
            };

            Content.Initialize(scriptlet);
        }

        private void OnContentReady()
        {
            if (ContentReady != null)
                ContentReady(this, new EventArgs());
        }

        public string Title
        {
            get
            {
                if (Content != null)
                    return Content.Title;
                else
                    return defaultTitle;
            }
        }

        /// <summary>
        /// Sends tracking on every call for downloaded messages, but writes storage and raises
        /// NewMessageViewed only on the first call while IsNew is true.
        /// </summary>
        public void Viewed()
        {
            if (shouldTrack == true)
                ClickTracker.SendViewInfo(Name);

            if (IsNew)
            {
                Storage.WriteMessageViewed(Name, true);
                IsNew = false;

                if (NewMessageViewed != null)
                    NewMessageViewed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Shared by all instances and never cleared, so every registered delegate runs on every
        /// later notification.
        /// </summary>
        private static List<ExecuteOperationDelegate> newCriticalPanelDelegates = new List<ExecuteOperationDelegate>();
        private static List<ExecuteOperationDelegate> removeCriticalPanelDelegates = new List<ExecuteOperationDelegate>();

        public static void RegisterCriticalPanelNotification(ExecuteOperationDelegate onNewCriticalPanel, ExecuteOperationDelegate onRemoveCriticalPanel)
        {
            if (onNewCriticalPanel != null)
                lock (newCriticalPanelDelegates) newCriticalPanelDelegates.Add(onNewCriticalPanel);

            if (onRemoveCriticalPanel != null)
                lock (removeCriticalPanelDelegates) removeCriticalPanelDelegates.Add(onRemoveCriticalPanel);
        }


        /// <summary>
        /// Invokes from a copy taken under the lock, so a delegate can register further delegates
        /// without changing the list being enumerated.
        /// </summary>
        public static void ExecuteNewCriticalPanelNotifications()
        {
            List<ExecuteOperationDelegate> notifications = new List<ExecuteOperationDelegate>();

            lock (newCriticalPanelDelegates)
                newCriticalPanelDelegates.ForEach((ExecuteOperationDelegate d) => notifications.Add(d));

            foreach (ExecuteOperationDelegate d in notifications)
                if (d != null)
                    d();
        }


        public static void ExecuteRemoveCriticalPanelNotifications()
        {
            List<ExecuteOperationDelegate> notifications = new List<ExecuteOperationDelegate>();

            lock (removeCriticalPanelDelegates)
                removeCriticalPanelDelegates.ForEach((ExecuteOperationDelegate d) => notifications.Add(d));


            foreach (ExecuteOperationDelegate d in notifications)
                if (d != null)
                    d();
        }


        /// <summary>
        /// The secondary target is tried only when the primary is not a scheme URL and
        /// Process.Start throws for it; failures of the secondary are swallowed.
        /// </summary>
        public static void Launch(string primary, string secondary)
        {
            // Try to launch primary process

            if (true != LaunchCommand(primary))
            {
                try
                { 
                    System.Diagnostics.Process.Start(new ProcessStartInfo(primary));
                }
                catch (Exception)
                {

                    // Try to launch secondary process

                    if (true != LaunchCommand(secondary))
                    {
                        try
                        {
                            System.Diagnostics.Process.Start(new ProcessStartInfo(secondary));
                        }
                        catch (Exception) { }                        
                    }                    
                }
            }
        }

        /// <summary>
        /// Returns true for scheme-style commands and hands them to UrlExecutor; any other command
        /// goes back to Launch for Process.Start.
        /// </summary>
        private static bool LaunchCommand(string command)
        {
            if (prefixRegex_.IsMatch(command))
            {
                UrlExecutor.Execute(command);

                return true;
            }

            return false;
        }

        #region ISummarizableMessage Members

        /// <summary>
        /// Critical and important messages both get the red background; all other messages get
        /// gray.
        /// </summary>
        public string SummaryBackgroundImage
        {
            get
            {
                if (IsCritical || IsImportant)
                    return "jaldalix\\msg_icon_bg_red";
                else
                    return "jaldalix\\msg_icon_bg_gray";
            }
        }


        public void OnNavigateToMessage()
        {
            if (NavigateToMessage != null)
                NavigateToMessage(this, new EventArgs());
        }

        public string SummaryOverlayImage
        {
            get
            {
                return "jaldalix\\evritra_value_small_msgs";
            }
        }

        public IAction ClickAction
        {
            get
            {
                return new HomePageMessageClick(this);
            }
        }

        #endregion

        private static readonly Regex prefixRegex_ = new Regex("^[a-z]+://.+");

        private bool shouldTrack = false;

        private static ILog __log = null;
    }


    /// <summary>
    /// Click action for a summarized message: always executable, cached, and it shows the home page
    /// before the message's NavigateToMessage handlers run.
    /// </summary>
    public class HomePageMessageClick : IAction
    {
        HomePageMessage message_;

        public HomePageMessageClick(HomePageMessage message)
        {
            this.message_ = message;
        }

        public void Execute()
        {
            ActionFactoryManager.Get.CreateShowHomePage().Execute();
            message_.OnNavigateToMessage();
        }

        public bool CacheAction()
        {
            return true;
        }

        public string HeaderString
        {
            get { return "HomePageMessageClick"; }
        }

        public bool CanExecute()
        {
            return true;
        }
    }

}
