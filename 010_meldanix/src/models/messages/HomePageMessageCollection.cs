/*
 * Holds the home page content: fixed categories of messages loaded from local XML files, critical
 * messages kept apart by name, and scriptlet-driven messages downloaded at run time. The single
 * instance is built on first access to Instance, which loads the files. When display content is
 * enabled and the silentenumeration option is absent, it also hooks observers for four scriptlet
 * categories. Those callbacks start downloads whose completion handlers store each result in
 * scriptletMessages, criticalMessages or a category list, then raise the matching event outside
 * any lock. The data dictionary doubles as the lock for category lists and critical messages.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using meldanix.controllers;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using System.IO;
using log4net;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.actions;
using meldanix.models.scriptlet.observers;
using meldanix.models.scriptlet.controller;
using meldanix.tonopah;
using meldanix.controllers.tonopah;

namespace meldanix.models.messages
{
    /// <summary>
    /// Index is the message's position in its category list, or -1 for a critical message, which
    /// belongs to no list.
    /// </summary>
    public class HomePageMessageEventArgs : System.EventArgs
    {
        public readonly HomePageMessage Message;
        public readonly int Index;

        public HomePageMessageEventArgs(HomePageMessage message, int index)
        {
            Message = message;
            Index = index;
        }
    };

    /// <summary>
    /// One home page category: its messages in display order plus the texts shown for it, keyed in
    /// the collection by CategoryId.
    /// </summary>
    public class HomePageCategory
    {
        public List<HomePageMessage> Messages { get; private set; }
        public string DisplayText;
        public string SelectedText;
        public string CategoryId;
        public int NumberOfNewMessages;

        #region Leak Fix
        
        private object preCacheLocker = new object();
        private bool preCacheImages = true;

        #endregion
        
        public HomePageCategory(string displayText, string selectedText, string categoryId)
        {
            Messages = new List<HomePageMessage>();
            DisplayText = displayText;
            SelectedText = selectedText;
            CategoryId = categoryId;
        }

        #region Leak Fix
        
        /// <summary>
        /// Reads and writes go through preCacheLocker, so calls from different threads are
        /// serialized; the flag starts true.
        /// </summary>
        public bool PreCacheImages
        {
            get
            {
                lock (preCacheLocker)
                    return preCacheImages;
            }
            set
            {
                lock (preCacheLocker)
                    preCacheImages = value;
            }
		}
		
		#endregion
    }

    public class HomePageMessageCollection
    {
        /// <summary>
        /// Categories by CategoryId. LoadMessages creates three, and AddMessage drops any message
        /// whose CategoryId is not a key here.
        /// </summary>
        private Dictionary<string, HomePageCategory> data;
        /// <summary>
        /// Downloaded messages by scriptlet name, guarded by locking the dictionary itself. The
        /// banner, link and information handlers skip any name already present here.
        /// </summary>
        private Dictionary<string, ISummarizableMessage> scriptletMessages;
        /// <summary>
        /// Critical messages by name, guarded by the data lock rather than by a lock of their own.
        /// </summary>
        private Dictionary<string, HomePageMessage> criticalMessages;

        public event HomePageMessageEventHandler NewMessageAvailable;
        public event HomePageMessageEventHandler NewCriticalMessageAvailable;
        public event EventHandler NewScriptletMessageAvailable;

        private static object locker = new object();
        private static HomePageMessageCollection instance_ = null;
        /// <summary>
        /// Created lazily under the static locker, so concurrent first callers share one load. The
        /// country is taken from characters 3 and 4 of the culture name; for example, "en-US" gives
        /// "us".
        /// </summary>
        public static HomePageMessageCollection Instance
        {
            get
            {
                lock (locker)
                {
                    if (instance_ == null)
                    {
                        instance_ = LoadMessages(@"Resources\homemessages\".Replace('\\', Path.DirectorySeparatorChar),
                            MeldanixLocalization.GetLanguage().ToLower(),
                            System.Threading.Thread.CurrentThread.CurrentCulture.ToString().Substring(3,2).ToLower());
                    }
                    return instance_;
                }
            }
        }

        private static ILog log { get { if (__log == null) __log = LogManager.GetLogger(typeof(HomePageMessageCollection)); return __log; } }
        private static ILog __log = null;

        private static HomePageMessageCollection LoadMessages(string directory, string language, string country)
        {
            HomePageMessageCollection homePageMessageCollection = new HomePageMessageCollection();
            homePageMessageCollection.AddCategory(MeldanixLocalization.GetString("homepage.category2"), "Useful Business Applications",
                "accessories");
            homePageMessageCollection.AddCategory(MeldanixLocalization.GetString("homepage.category1"), "The Value of a Evritra",
                HomePageMessage.ValueCategoryId);
            homePageMessageCollection.AddCategory(MeldanixLocalization.GetString("homepage.category4"), "Important Information",
                HomePageMessage.MessagesCategoryId);
            // Without the directory, the three categories are returned empty.
            if (Directory.Exists(directory))
            {
                string[] enabledMessages = AppSetting.HOMEPAGE_ENABLED_MESSAGES.StringValue.Split(',');

                string filename;
                HomePageMessage homePageMessage;
                foreach (string message in enabledMessages)
                {
                    // English uses the bare name and other languages add a suffix. For example,
                    // the entry "intro" with language "de" gives directory + "intro_de.xml".
                    // Entries are not trimmed, so spaces around commas in the setting become part
                    // of the file name.
                    filename = directory + message + ((language.ToLower() == "en") ? "" : "_" + language) + ".xml";
                    // Missing and zero-length files are skipped without logging.
                    if (File.Exists(filename) && new FileInfo(filename).Length != 0)
                    {
                        try
                        {
                            homePageMessage = new HomePageMessage();
                            homePageMessage.InitializeFromFile(filename, language.ToLower(), country.ToLower());
                            // File messages are appended in setting order rather than centered.
                            // AddMessage silently drops any whose category is unknown or whose
                            // Group is already present.
                            homePageMessageCollection.AddMessage(homePageMessage, false);
                        }
                        catch (XmlException exc)
                        {
                            // Malformed XML is logged as an error, while the culture and
                            // form-factor cases below are logged only at debug level.
                            log.Error(exc.Message);
                        }
                        catch (CultureNotSupportedException exc)
                        {
                            log.Debug(filename + ": " + exc.Message);
                        }
                        catch (FormFactorNotSupportedException exc)
                        {
                            log.Debug(filename + ": " + exc.Message);
                        }
                    }
                }
            }
            return homePageMessageCollection;
        }

        /// <summary>
        /// Constructor is private because this is a Singletone instance accessible
        /// throug Instance property.
        /// </summary>
        private HomePageMessageCollection()
        {
            data = new Dictionary<string, HomePageCategory>();
            scriptletMessages = new Dictionary<string, ISummarizableMessage>();
            criticalMessages = new Dictionary<string, HomePageMessage>();

            // When this condition fails, no observers are hooked and no downloaded content reaches
            // the collection through them.
            if (TonopahSettings.Get.GlobalDisplayContent && !MainController.Instance.CommandLineManager.HasGivenOption("silentenumeration"))
                InitializeTonopahHandlers();
        }

        /// <summary>
        /// Each registration binds a key and a scriptlet category to the handler that rescans that
        /// category.
        /// </summary>
        private void InitializeTonopahHandlers()
        {
            ScriptletCategoryObserver.ObserveCategory("HomePage:AIBanner", Category.AIBanner, AIBannersChanged);
            ScriptletCategoryObserver.ObserveCategory("HomePage:UBTPanel", Category.UBTPanel, UBTPanelsChanged);
            ScriptletCategoryObserver.ObserveCategory("HomePage:Link", Category.Link, LinksChanged);
            ScriptletCategoryObserver.ObserveCategory("HomePage:Information", Category.Information, InformationChanged);
        }

        private void InformationChanged()
        {
            List<ViewableScriptlet> scriptlets = MainController.Instance.ScriptletLoader.GetLoadedCategory(Category.Information);
            foreach (ViewableScriptlet viewableScriptlet in scriptlets)
            {
                // Only the scriptlet named WelcomeMessage is used. It is stored in
                // scriptletMessages before initialization starts, so a repeated notification does
                // not build it again. Its ContentReady event routes it through
                // OnNewMessageAvailable into a category or the critical set.
                if (viewableScriptlet.Name == "WelcomeMessage" && !scriptletMessages.ContainsKey(viewableScriptlet.Name))
                {
                    HomePageMessage homePageMessage = new HomePageMessage();
                    scriptletMessages.Add(viewableScriptlet.Name, homePageMessage);
                    homePageMessage.ContentReady += OnNewMessageAvailable;
                    string category = GetCategoryFromLocations(viewableScriptlet.Scriptlet.Value("locations"));
                    homePageMessage.InitializeFromDownload(viewableScriptlet.Scriptlet, category);
                }
            }
        }

        private void AIBannersChanged()
        {
            List<ViewableScriptlet> scriptlets = MainController.Instance.ScriptletLoader.GetLoadedCategory(Category.AIBanner);
            foreach (ViewableScriptlet viewableScriptlet in scriptlets)
            {
                // Skips names already held, dismissed names, and scriptlets that fail the
                // DisplayInUI threshold. A banner joins scriptletMessages only when its download
                // completes, so a second notification before then starts another download;
                // OnNewScriptletMessageAvailable keeps only the first one by name.
                if (!scriptletMessages.ContainsKey(viewableScriptlet.Name) && !DismissFlag.Get(viewableScriptlet.Name) &&
                    TonopahSettings.Get.MeetsQualifications(TonopahThresholdType.DisplayInUI, viewableScriptlet.Scriptlet))
                {
                    ScriptletMessage aiBanner = new ScriptletMessage();
                    aiBanner.DownloadCompleted += OnNewScriptletMessageAvailable;
                    aiBanner.Download(viewableScriptlet.Scriptlet);
                }
            }
        }

        private void LinksChanged()
        {
            List<ViewableScriptlet> scriptlets = MainController.Instance.ScriptletLoader.GetLoadedCategory(Category.Link);
            foreach (ViewableScriptlet viewableScriptlet in scriptlets)
            {
                // Same filters as AIBannersChanged, but the LinkMessage is built from the
                // scriptlet before its download starts.
                if (!scriptletMessages.ContainsKey(viewableScriptlet.Name) && !DismissFlag.Get(viewableScriptlet.Name) &&
                    TonopahSettings.Get.MeetsQualifications(TonopahThresholdType.DisplayInUI, viewableScriptlet.Scriptlet))
                {
                    LinkMessage linkMessage = new LinkMessage(viewableScriptlet.Scriptlet);
                    linkMessage.DownloadCompleted += OnNewScriptletMessageAvailable;
                    linkMessage.Download();
                }
            }
        }

        private void UBTPanelsChanged()
        {
            List<ViewableScriptlet> scriptlets = MainController.Instance.ScriptletLoader.GetLoadedCategory(Category.UBTPanel);
            foreach (ViewableScriptlet viewableScriptlet in scriptlets)
            {
                // Panels are checked against category and critical messages through
                // ContainsMessage, not against scriptletMessages, and no DisplayInUI threshold is
                // applied.
                if (!ContainsMessage(viewableScriptlet.Name) && !DismissFlag.Get(viewableScriptlet.Name))
                {
                    DownloadMessage(viewableScriptlet.Scriptlet);
                }
            }
        }

        private void OnNewScriptletMessageAvailable(object sender, EventArgs e)
        {
            ISummarizableMessage scriptletMessage = sender as ISummarizableMessage;

            // A ScriptletMessage with no locations is discarded without being recorded or
            // announced.
            if (scriptletMessage is ScriptletMessage && (scriptletMessage as ScriptletMessage).Locations.Count == 0)
                return;

            bool isNewMessage = false;
            lock (scriptletMessages)
            {
                // A sender that is not an ISummarizableMessage becomes null here and is ignored,
                // and a duplicate name keeps the earlier entry. The event fires after the lock is
                // released and passes on the original sender and args.
                if (scriptletMessage != null && !scriptletMessages.ContainsKey(scriptletMessage.Name))
                {
                    scriptletMessages.Add(scriptletMessage.Name, scriptletMessage);
                    isNewMessage = true;
                }
            }
            if (isNewMessage)
            {
                if (NewScriptletMessageAvailable != null)
                    NewScriptletMessageAvailable(sender, e);
            }
        }

        private void DownloadMessage(Scriptlet scriptlet)
        {
            // Nothing is requested when the scriptlet has no url. The callback ignores the status
            // and passes on only the response body.
            string url = scriptlet.Value("url");
            if (!String.IsNullOrEmpty(url))
            {
                AjaxRequest ajaxRequest = new AjaxRequest(url,
                                                          (response, status) => { OnMessageDownloadedCompleted(scriptlet, response); }, null, true);
                ajaxRequest.Run();
            }
        }

        private void OnMessageDownloadedCompleted(Scriptlet scriptlet, string response)
        {
            #region Leak Fix

            if (!String.IsNullOrEmpty(response))
            {
                // Empty responses, and responses whose signature fails validation for this
                // scriptlet name, are dropped before any parsing.
                if (!CodeSigningHelper.Get.ValidateSignatureFromMessage(scriptlet.Name, response))
                    return;

                // The response is loaded into the scriptlet's controller before the message is
                // initialized from the scriptlet. Any exception from these steps is logged, and no
                // message is created.
                try
                {
                    HomePageMessage homePageMessage = new HomePageMessage();
                    homePageMessage.ContentReady += OnNewMessageAvailable;
                    string category = GetCategoryFromLocations(scriptlet.Value("locations"));
                    scriptlet.ScriptletController.LoadDownloadedMessage(response);
                    homePageMessage.InitializeFromDownload(scriptlet, category);
                }
                catch (Exception exc)
                {
                    log.Error("Failed to create a new message from xml: " + exc.Message);
                }
            }

            #endregion
        }

        private string GetCategoryFromLocations(string locations)
        {
            // Takes the first non-empty comma-separated entry without trimming it; for example,
            // ",messages,accessories" gives "messages". Null, empty or comma-only input falls back
            // to ValueCategoryId.
            if (!String.IsNullOrEmpty(locations))
            {
                string[] arrayLocations = locations.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrayLocations.Length > 0)
                    return arrayLocations[0];
            }
            return HomePageMessage.ValueCategoryId;
        }

        private string FixXmlTags(string xml)
        {
            // Turns three escaped entities back into characters; for example, "&lt;b&gt;" becomes
            // "<b>". Other entities are left as they are.
            return xml.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"");
        }

        private void OnNewMessageAvailable(object sender, EventArgs e)
        {
            // Critical messages go into criticalMessages by name and are announced once, with
            // index -1. Other messages are inserted near the middle of their category and
            // announced only when AddMessage accepts them. Both events fire after the lock is
            // released.
            HomePageMessage homePageMessage = sender as HomePageMessage;
            if (homePageMessage.IsCritical)
            {
                bool isNewMessage = false;
                #region Leak Fix
                lock (data)
                {
                    if (!criticalMessages.ContainsKey(homePageMessage.Name))
                    {
                        criticalMessages.Add(homePageMessage.Name, homePageMessage);
                        isNewMessage = true;
                    }
                }
                #endregion
                if (isNewMessage && NewCriticalMessageAvailable != null)
                    NewCriticalMessageAvailable(this, new HomePageMessageEventArgs(homePageMessage, -1));
            }
            else
            {
                int index = -1;
                #region Leak Fix
                lock (data)
                {
                    index = AddMessage(homePageMessage, true);
                }
                #endregion
                if (index >= 0 && NewMessageAvailable != null)
                    NewMessageAvailable(this, new HomePageMessageEventArgs(homePageMessage, index));
            }
        }

        public List<HomePageCategory> GetCategories()
        { return new List<HomePageCategory>(this.data.Values); }

        public bool AddCategory(string displayText, string selectedText, string categoryId)
        {
            if (data.ContainsKey(categoryId))
                return false;

            data.Add(categoryId, new HomePageCategory(displayText, selectedText, categoryId));
            return true;
        }

        public HomePageCategory GetCategory(string categoryId)
        {
            if (!data.ContainsKey(categoryId))
                return null;
            return data[categoryId];
        }

        /// <summary>
        /// Returns -1 without adding anything when the category is unknown or already holds a
        /// message with the same Group. Otherwise it returns the position where the message was
        /// placed.
        /// </summary>
        public int AddMessage(HomePageMessage message, bool center)
        {
            if (!data.ContainsKey(message.CategoryId))
                return -1;
            
            foreach (HomePageMessage msg in data[message.CategoryId].Messages)
            {
                if (msg.Group == message.Group)
                    return -1;
            }

            int count = data[message.CategoryId].Messages.Count;
            // middle is count halved and rounded up: 4 messages give 2 and 5 give 3. Without
            // center, the message is appended instead, and its index is the old count.
            int middle = count / 2 + (count % 2 == 1 ? 1 : 0);
            if (center)
            {
                data[message.CategoryId].Messages.Insert(middle, message);
            }
            else
            {
                middle = count;
                data[message.CategoryId].Messages.Add(message);
            }
            return middle;
        }

        /// <summary>
        /// Searches categories in dictionary order and returns the first message with this name, or
        /// null with index -1. With centerMessage, the message is moved to (Count - 1) / 2 and
        /// index reports that new position; for example, 5 messages give 2. Otherwise, index is
        /// where the message was found.
        /// </summary>
        public HomePageMessage GetMessage(string name, out int index, bool centerMessage)
        {
            index = -1;
            foreach(HomePageCategory category in data.Values)
            {
                for (int loop1 = 0; loop1 < category.Messages.Count; loop1++)
                {
                    if (category.Messages[loop1].Name == name)
                    {
                        index = loop1;
                        break;
                    }
                }
	            if (index >= 0)
                {
                    HomePageMessage message = category.Messages[index];
                    if (centerMessage)
                    {
                        // After Remove the list holds Count - 1 items, so inserting at (Count - 1)
                        // / 2 stays within range.
                        index = (category.Messages.Count - 1) / 2;
                        category.Messages.Remove(message);
                        category.Messages.Insert(index, message);
                    }
                    return message;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Returns a copy taken under the lock, so callers can iterate it while downloads keep
        /// adding entries.
        /// </summary>
        public List<ISummarizableMessage> GetAllScriptletMessages()
        {
            List<ISummarizableMessage> messages = new List<ISummarizableMessage>();
            lock (scriptletMessages)
            {
                foreach (ISummarizableMessage message in scriptletMessages.Values)
                {
                    messages.Add(message);
                }
            }
            return messages;
        }

        /// <summary>
        /// Flattens every category into one new list under the data lock. Critical messages are not
        /// included.
        /// </summary>
        public List<HomePageMessage> GetAllHomePageMessages()
        {
            #region Leak Fix            
            List<HomePageMessage> messages = new List<HomePageMessage>();
            lock (data)
            {
                foreach (HomePageCategory category in data.Values)
                {
                    messages.AddRange(category.Messages);
                }
            }            
            #endregion
            return messages;
        }

        /// <summary>
        /// Checks critical messages and every category list, but not scriptletMessages.
        /// </summary>
        private bool ContainsMessage(string name)
        {
            #region Leak Fix
            lock (data)
            {
                if (criticalMessages.ContainsKey(name))
                    return true;

                foreach (HomePageCategory category in data.Values)
                {
                    foreach (HomePageMessage message in category.Messages)
                    {
                        if (message.Name == name)
                            return true;
                    }
                }
            }
            #endregion
            return false;
        }

        /// <summary>
        /// A HomePageMessage is removed from criticalMessages or from its category list according
        /// to IsCritical, and is never looked up in scriptletMessages. Any other message is removed
        /// from scriptletMessages by name.
        /// </summary>
        public void Remove(ISummarizableMessage message)
        {
            if (message is HomePageMessage)
            {
                HomePageMessage homePageMessage = message as HomePageMessage;
                if (homePageMessage.IsCritical)
                {                    
                    if (criticalMessages.ContainsKey(homePageMessage.Name))
                        criticalMessages.Remove(homePageMessage.Name);

                }
                else
                {
                    if (data.ContainsKey(homePageMessage.CategoryId))
                        data[homePageMessage.CategoryId].Messages.Remove(homePageMessage);
                }
            }
            else
            {
                lock (scriptletMessages)
                {
                    if (scriptletMessages.ContainsKey(message.Name))
                        scriptletMessages.Remove(message.Name);
                }
            }
        }

        /// <summary>
        /// Rescans banners, panels and links, but does not rerun InformationChanged. Each handler
        /// skips names it already holds or that are dismissed, so only new entries start downloads.
        /// </summary>
        public void ReloadDownloadedContent()
        {
            AIBannersChanged();
            UBTPanelsChanged();
            LinksChanged();
        }
    }
}
