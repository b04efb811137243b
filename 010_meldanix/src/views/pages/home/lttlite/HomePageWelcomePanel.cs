/*
 * Runs an HTML welcome panel inside a WinForms WebBrowser and makes itself the page's script
 * object, so page JavaScript can call its public methods and raise its events. When the document
 * has loaded, it fills the page with per-category issue totals, a support-message summary, a
 * system status line, a picture of the machine and a rotating footer link. Category results are
 * cached in cachedCategories and folded into cachedSystemColor; that color, the supportMessages
 * set and the internet-content setting decide whether the status reads good. Every page change
 * goes through the script functions showElement, setElementText and setImage, mostly marshalled to
 * the UI thread through MainController.Invoke. After each visible change, OnUpdatedVisual raises
 * UpdatedVisual about 100 ms later from a timer thread.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using meldanix.models.properties;
using asapi;
using meldanix.controllers.actions.pagenav;
using meldanix.views;
using meldanix.controllers;
using System.Timers;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.customproperties;
using meldanix.models.test;
using meldanix.models.scriptlet.actions;
using meldanix.controllers.tonopah;
using meldanix.models.messages;
using meldanix.models.alerts;
using System.Threading;
using meldanix.helpers.Utilities;
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet.loader;
using meldanix.models.sysinfo.custom;

namespace meldanix.views.pages.home.lttlite
{
    /// <summary>
    /// COM visibility is required for an instance to be assigned to WebBrowser.ObjectForScripting,
    /// which the constructor does.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class HomePageWelcomePanel
    {
        #region Constants...
            /// <summary>
            /// Placeholder that ReplaceCategory swaps for a gotoPage link in localized strings.
            /// </summary>
            private const string CATEGORY = "{Category}";
            /// <summary>
            /// Placeholder that ReplaceNumIssues swaps for a bold number in localized strings.
            /// </summary>
            private const string NUMISSUES = "{NumIssues}";
        #endregion

        #region Data fields...
            /// <summary>
            /// Status template as last set, with {SystemType} still unreplaced, so the status can
            /// be drawn again once the system type is known.
            /// </summary>
            private string currentStatusString = "";
            /// <summary>
            /// Empty until SystemType has fetched a value; while it stays empty, each read of
            /// SystemType asks again.
            /// </summary>
            private string systemType = "";

            /// <summary>
            /// Count of new messages, changed only while holding the lock on WebBrowser.
            /// </summary>
            private int numMessages;
            /// <summary>
            /// Latest issue count and color for each category, written by UpdateIssuesText under a
            /// lock on this dictionary.
            /// </summary>
            private Dictionary<Category, Pair<int, ScriptletCategoryResultManager.ScriptletCategoryColor>> cachedCategories = new Dictionary<Category, Pair<int, ScriptletCategoryResultManager.ScriptletCategoryColor>>();
            /// <summary>
            /// Worst color over cachedCategories, recomputed in UpdateIssuesText; it only ever
            /// holds green, yellow or red.
            /// </summary>
            private ScriptletCategoryResultManager.ScriptletCategoryColor cachedSystemColor = ScriptletCategoryResultManager.ScriptletCategoryColor.green;

            /// <summary>
            /// Support messages keyed by name, kept in step with the message collection by
            /// GetSupportMessages.
            /// </summary>
            private Dictionary<string, ISummarizableMessage> supportMessages = new Dictionary<string, ISummarizableMessage>();

            /// <summary>
            /// Backing delegates for the explicit events below, raised by the On* methods that page
            /// script calls.
            /// </summary>
            private EventHandler updatedVisual;
            private EventHandler mouseUp;
            private EventHandler mouseDown;
            private EventHandler mouseMove;
            private KeyEventHandler keyDown;

            /// <summary>
            /// Repeating timer that moves the footer to the next link every
            /// WelcomePanelLink.TimerDelay.
            /// </summary>
            private System.Timers.Timer timer;
            private List<WelcomePanelLink> footerLinks;
            /// <summary>
            /// The first loaded link flagged IsLastScan, or null if no link has that flag.
            /// </summary>
            private WelcomePanelLink lastScanLink;
            /// <summary>
            /// Formatted time of the last scan, or "-" when there is none; null until
            /// UpdateLastScanTime first runs.
            /// </summary>
            private string lastScanTime;
            /// <summary>
            /// Starts at -1 so the first ShowNextFooterLink call shows index 0.
            /// </summary>
            private int currentFooterLinkIndex = -1;
        #endregion

        #region Constructor
            /// <summary>
            /// Builds the browser at the requested size times the DPI factor, so 400 × 1.5 gives
            /// 600 pixels, loads the footer links and prepares the footer timer, which does not
            /// start until the document has loaded.
            /// </summary>
            public HomePageWelcomePanel(int width, int height)
            {
                WebBrowser = new WebBrowser
                {
                    Width = (int)(width * UtilDPIFactor.getDPIFactor()),
                    Height = (int)(height * UtilDPIFactor.getDPIFactor()),
                    ScrollBarsEnabled = false, 
                    Visible = true,
                    ObjectForScripting = this,
                };
                // The page is filled in only after DocumentCompleted, because InvokeScript needs a
                // loaded document with its script functions defined.
                WebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(OnDocumentCompleted);

                footerLinks = WelcomePanelLink.Load();
                foreach(WelcomePanelLink link in footerLinks)
                {
                    if (link.IsLastScan)
                    {
                        lastScanLink = link;
                        break;
                    }
                }

                // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
                // ShowNextFooterLink marshals itself onto the UI thread.
                timer = new System.Timers.Timer(WelcomePanelLink.TimerDelay);
                timer.AutoReset = true;
                timer.Elapsed += (a, b) =>
                {
                    ShowNextFooterLink();
                };
            }

            /// <summary>
            /// Starts filling the panel once the page has loaded: scan results are drawn now if the
            /// first enumeration has already run, and otherwise when it finishes. The machine
            /// picture and the first footer link are shown at once.
            /// </summary>
            private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
            {
                MainController mc = MainController.Instance;
                if (mc.EnumerationManager.HasFirstEnumerationHappened)
                {
                    UpdateLastScanTime();
                    OnEnumerationFinished(true);
                }
                else
                {
                    // Before the first enumeration there are no results to draw, so drawing waits
                    // for EnumerationFinished; the last-scan time is refreshed each time an
                    // enumeration is about to start.
                    mc.EnumerationManager.OnEnumerationFinished += (a, b) =>
                    {
                        OnEnumerationFinished(false);
                    };
                    mc.EnumerationManager.OnPreStartEnumeration += (a, b) =>
                    {
                        UpdateLastScanTime();
                    };
                }

                SetSystemImage();

                ShowNextFooterLink();
                // The timer starts after the first link is already showing, so the next change
                // comes one TimerDelay later.
                timer.Start();
            }
        #endregion

        #region Javascript Events...
            /// <summary>
            /// MethodImplOptions.Synchronized on these accessors locks the instance, so handlers
            /// can be added and removed from any thread without losing updates.
            /// </summary>
            public event EventHandler UpdatedVisual
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add { updatedVisual += value; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove { updatedVisual -= value; }
            }

            public event EventHandler MouseUp
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add { mouseUp += value; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove { mouseUp -= value; }
            }

            public event EventHandler MouseDown
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add { mouseDown += value; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove { mouseDown -= value; }
            }
            public event EventHandler MouseMove
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add { mouseMove += value; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove { mouseMove -= value; }
            }

            public event KeyEventHandler KeyDown
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                add { keyDown += value; }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
                remove { keyDown -= value; }
            }
        #endregion

        #region Javascript Function Calls...
            /// <summary>
            /// Called from page script; each {customer} in the localized text becomes the localized
            /// "customer" string.
            /// </summary>
            public string GetLocalizedString(string name)
            {
                return MeldanixLocalization.GetString(name).Replace("{customer}", MeldanixLocalization.GetString("customer"));
            }

            /// <summary>
            /// Gives today's date as full month name, day without a leading zero and four-digit
            /// year, in the current thread's culture.
            /// </summary>
            public string GetDateString()
            {
                return System.DateTime.Today.ToString("MMMM d, yyyy");
            }

            /// <summary>
            /// Plain concatenation with no separator added, so the folder value must end with one
            /// or the name must start with one.
            /// </summary>
            public string GetImagePath(string image)
            {
                return ImageManager.ImagesFolder + image;
            }

            /// <summary>
            /// Each call starts its own one-shot 100 ms timer, so UpdatedVisual is raised once per
            /// call, on a timer thread and not on the caller's thread.
            /// </summary>
            public void OnUpdatedVisual()
            {
                System.Timers.Timer timer = new System.Timers.Timer(100);
                timer.AutoReset = false;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(delegate { if (updatedVisual != null) updatedVisual(this, new EventArgs()); });
                timer.Start();
            }

            /// <summary>
            /// Maps a page name from a gotoPage link to a navigation action, ignoring case; names
            /// that match none of the four branches, Diagnostics among them, do nothing.
            /// "enableinternet" comes from the link that ReplaceLink builds when internet content
            /// is disabled.
            /// </summary>
            public void GotoPage(string category)
            {
                category = category.ToLower();
                if (category == Category.HealthActionItem.Name.ToLower())
                {
                    MainController.Instance.ActionManager.Execute(new ShowSystemHealthPage());
                }
                else if (category == Category.SecurityActionItem.Name.ToLower())
                {
                    MainController.Instance.ActionManager.Execute(new ShowSystemSecurityPage());
                }
                else if (category == Category.NewsAndInformation.Name.ToLower())
                {
                    MainController.Instance.ActionManager.Execute(new ShowScriptletOnPage(Category.NewsAndInformation, "SupportMessages"));
                }
                else if (category == "enableinternet")
                {
                    MainController.Instance.ActionManager.Execute(ActionFactoryManager.Get.CreateShowPrivacyDialog(true));
                }
            }

            /// <summary>
            /// Page mouse events are passed on with null EventArgs, so handlers must not read the
            /// arguments.
            /// </summary>
            public void OnMouseUp()
            {
                if (mouseUp != null)
                    mouseUp(this, null);
            }

            public void OnMouseMove()
            {
                if (mouseMove != null)
                    mouseMove(this, null);
            }

            public void OnMouseDown()
            {
                if (mouseDown != null)
                    mouseDown(this, null);
            }

            /// <summary>
            /// Only the browser key codes 37 and 39 are passed on, as Keys.Left and Keys.Right. The
            /// return value is true for 13 (Enter) whether or not anyone listens, so the page
            /// script can act on it.
            /// </summary>
            public bool OnKeyDown(int keyNum)
            {
                if (keyDown != null)
                {
                    if (keyNum == 37)
                    {
                        keyDown(this, new KeyEventArgs(Keys.Left));
                    }
                    else if (keyNum == 39)
                    {
                        keyDown(this, new KeyEventArgs(Keys.Right));
                    }
                }

                // Return true if Enter was pressed...
                return (keyNum == 13);
            }
        #endregion

        #region Visual Updates...
            /// <summary>
            /// The hosting control, also used as the lock object for numMessages.
            /// </summary>
            public WebBrowser WebBrowser { get; private set; }

            /// <summary>
            /// Picks the machine picture: an empty chassis type gives the combined image, "laptop"
            /// in any case gives the laptop image, and any other value gives the desktop image.
            /// </summary>
            private void SetSystemImage()
            {
                string imageName;
                string chassisType = SystemTypeInfo.ChassisType(null);
                if (string.IsNullOrEmpty(chassisType))
                {
                    imageName = "jaldalix\\home\\ubt_welcome_system_combo.png";
                }
                else
                {
                    if (chassisType.ToLower() == "laptop")
                    {
                        imageName = "jaldalix\\home\\ubt_welcome_laptop.png";
                    }
                    else
                    {
                        imageName = "jaldalix\\home\\ubt_welcome_desktop.png";
                    }
                }
                // The page is changed through the UI thread, because the browser document must be
                // touched only from there.
                MainController.Instance.Invoke(() => SetImage("pc-image", imageName));
            }

            /// <summary>
            /// Calls the page's showElement function; the document must be loaded and the call made
            /// on the UI thread.
            /// </summary>
            private void ShowElement(string id, bool show)
            {
                WebBrowser.Document.InvokeScript("showElement", new object[] { id, show });
            }

            private void SetElementText(string id, string text)
            {
                WebBrowser.Document.InvokeScript("setElementText", new object[] { id, text });
            }

            private void SetImage(string id, string image)
            {
                WebBrowser.Document.InvokeScript("setImage", new object[] { id, image });
            }
        #endregion

        #region Messages...
            /// <summary>
            /// The counter and its text change together under the lock, so two callers cannot leave
            /// the text showing a stale count.
            /// </summary>
            public void IncrementNewMessages()
            {
                lock (WebBrowser)
                {
                    ++numMessages;
                    SetNewMessagesText();
                }
                OnUpdatedVisual();
            }
            /// <summary>
            /// The counter never goes below zero; when it is already 0 it stays 0 and the text is
            /// still redrawn.
            /// </summary>
            public void DecrementNewMessages()
            {
                lock (WebBrowser)
                {
                    if (numMessages > 0)
                    {
                        --numMessages;
                    }
                    else
                    {
                        numMessages = 0;
                    }
                    SetNewMessagesText();
                }
                OnUpdatedVisual();
            }

            /// <summary>
            /// With a count such as 3, {NumIssues} becomes &lt;b&gt;3&lt;/b&gt; in the new-messages
            /// text; with 0 the no-messages text is shown.
            /// </summary>
            private void SetNewMessagesText()
            {
                if (numMessages > 0)
                    SetElementText("messages-text", ReplaceNumIssues(GetLocalizedString("homepage.welcome.new.messages"), numMessages));
                else
                    SetElementText("messages-text", GetLocalizedString("homepage.welcome.no.new.messages"));
            }
            /// <summary>
            /// Only shows or hides the element; it does not change the count text.
            /// </summary>
            public void ShowNewMessages(bool show)
            {
                ShowElement("new-messages-text", show);
            }
        #endregion

        /// <summary>
        /// Draws each of the four categories whose results are ready and subscribes to later color
        /// changes for each. It then draws the support-message summary and keeps it current
        /// whenever the setting that allows internet content changes.
        /// </summary>
        private void OnEnumerationFinished(bool hasFirstEnumerationHappened)
        {
            InitializeCategory(Category.HealthActionItem, hasFirstEnumerationHappened);
            InitializeCategory(Category.SecurityActionItem, hasFirstEnumerationHappened);
            InitializeCategory(Category.NewsAndInformation, hasFirstEnumerationHappened);
            InitializeCategory(Category.Diagnostics, hasFirstEnumerationHappened);

            // When the allow setting changes, the support summary is forced to redraw, since
            // IsIMSDisabled may have changed.
            TonopahSettings.Get.RegisterAllowTonopahObserver(() => { UpdateSupportMessages(true); });
            UpdateSupportMessages(true);

            // Ask BIOS for Chassis type, but don't wait for it...
            MainController.Instance.Invoke(() =>
            {
                DeviceProperty property = asapicsharp.findDeviceProperty(DeviceCapability.Chassis(), "ChassisType");
                if (property != null)
                {
                    bool isLaptop = (property.value().toString() == "Laptop");
                }
            });
        }

        /// <summary>
        /// When internet content is disabled, the status reads attention and the support text
        /// invites the user to enable it, and a redraw is always signalled. Otherwise the message
        /// set is refreshed and the text is redrawn only if the set changed or forceUpdate was
        /// passed in.
        /// </summary>
        private void UpdateSupportMessages(bool forceUpdate)
        {
            string categoryName = "support";
            if (IsIMSDisabled)
            {
                MainController.Instance.Invoke(delegate
                {
                    SetSystemStatus(false);
                    // ReplaceLink turns the bare <a> in the localized text into a link that
                    // GotoPage handles as "enableinternet".
                    SetElementText(categoryName + "-text", ReplaceLink(GetLocalizedString("homepage.welcome.ims.disabled"), "enableinternet"));
                });
                // Forces the UpdatedVisual signal at the end, since the page has just changed.
                forceUpdate = true;
            }
            else
            {
                if (GetSupportMessages())
                {
                    forceUpdate = true;
                }

                if (forceUpdate)
                {
                    string categoryText = MeldanixLocalization.GetString("Homebutton.newsinformation.title");
                    MainController.Instance.Invoke(delegate
                    {
                        // The status is good only when there are no support messages and
                        // cachedSystemColor is green.
                        SetSystemStatus((supportMessages.Count == 0) && (cachedSystemColor == ScriptletCategoryResultManager.ScriptletCategoryColor.green));

                        if (supportMessages.Count == 0)
                        {
                            SetElementText("support-text", ReplaceCategory(MeldanixLocalization.GetString("homepage.welcome.category.no.messages"), categoryText, Category.NewsAndInformation));
                        }
                        else
                        {
                            // For example, 2 messages turns {NumIssues} into <b>2</b>, then
                            // {Category} becomes a link to the news-and-information page.
                            string message = ReplaceNumIssues(MeldanixLocalization.GetString("homepage.welcome.category.messages"), supportMessages.Count);
                            message = ReplaceCategory(message, categoryText, Category.NewsAndInformation);
                            SetElementText("support-text", message);
                        }
                    });
                }
            }

            if (forceUpdate)
                OnUpdatedVisual();
        }

        #region Issue Category Updates...
            /// <summary>
            /// Setting this writes the text to the "status" element with {SystemType} filled in,
            /// but stores the template so that a later system type can fill it again.
            /// </summary>
            private string CurrentStatusString
            {
                get
                {
                    return currentStatusString;
                }
                set
                {
                    SetElementText("status", value.Replace("{SystemType}", SystemType));
                    currentStatusString = value;
                }
            }
            /// <summary>
            /// Fetched on first use. The callback passed in posts a task to the browser's thread
            /// that reads the type again and assigns it through the setter, which redraws the
            /// status.
            /// </summary>
            private string SystemType
            {
                get
                {
                    if (string.IsNullOrEmpty(systemType))
                    {
                        systemType = SystemTypeInfo.SystemType(() =>
                        {
                            WebBrowser.BeginInvoke(new meldanix.controllers.Action(() => { SystemType = SystemTypeInfo.SystemType(null); }));
                        });
                    }
                    return systemType;
                }
                set
                {
                    systemType = value;
                    // Assigning the property to itself runs its setter again, so the stored
                    // template is redrawn with the new system type.
                    CurrentStatusString = CurrentStatusString;
                }
            }

            /// <summary>
            /// True only when the feature is on, global content display is on and the user has not
            /// allowed it.
            /// </summary>
            private bool IsIMSDisabled
            {
                get
                {
                    return AppSetting.USE_TONOPAH && TonopahSettings.Get.GlobalDisplayContent && !TonopahSettings.Get.AllowTonopah;
                }
            }
            /// <summary>
            /// Brings supportMessages in line with the current list from the message collection,
            /// matching by name, and returns true if any message was added or removed. For example,
            /// a cached {A, B} and a current {B, C} add C, remove A and return true. The callback
            /// given to the collection redraws only on change, because it calls
            /// UpdateSupportMessages(false).
            /// </summary>
            private bool GetSupportMessages()
            {
                bool forceUpdate = false;
                lock (supportMessages)
                {
                    List<ISummarizableMessage> messages = MessageCollectionFacade.Get.GetAllSupportMessages(delegate
                    {
                        UpdateSupportMessages(false);
                    });
                    List<string> foundMessages = new List<string>();
                    foreach (ISummarizableMessage message in messages)
                    {
                        // If the list holds two messages with the same name, only the first is
                        // kept.
                        if (!supportMessages.ContainsKey(message.Name))
                        {
                            forceUpdate = true;
                            supportMessages.Add(message.Name, message);
                        }
                        foundMessages.Add(message.Name);
                    }
                    // Names to remove are collected first, because a Dictionary cannot be changed
                    // while it is being enumerated.
                    List<string> messagesToRemove = new List<string>();
                    foreach (KeyValuePair<string, ISummarizableMessage> kvp in supportMessages)
                    {
                        if (!foundMessages.Contains(kvp.Key))
                        {
                            messagesToRemove.Add(kvp.Key);
                            forceUpdate = true;
                        }
                    }
                    foreach (string name in messagesToRemove)
                    {
                        supportMessages.Remove(name);
                    }
                }

                return forceUpdate;
            }

            /// <summary>
            /// If the loader has finished this category, its color is computed and drawn now. The
            /// change callback is registered in every case, so later results arrive already holding
            /// their color.
            /// </summary>
            private void InitializeCategory(Category category, bool hasFirstEnumerationHappened)
            {
                if(ScriptletLoader.Instance.IsCategoryComplete(category))
                {
                    UpdateIssuesText(category, GetCategoryColor(category));
                }
                AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(category, (ScriptletCategoryResultManager.ScriptletCategoryColor color) =>
                {
                    UpdateIssuesText(category, color);
                });
            }

            /// <summary>
            /// Folds the category's scriptlet statuses into one color, ranked red, then yellow,
            /// then green, then blue, then gray. Red stops the loop; warning always sets yellow;
            /// success upgrades only gray or blue; unable_to_complete upgrades only gray. For
            /// example, unable, success, warning gives blue, then green, then yellow, and an empty
            /// category stays gray.
            /// </summary>
            private ScriptletCategoryResultManager.ScriptletCategoryColor GetCategoryColor(Category category)
            {
                ScriptletCategoryResultManager.ScriptletCategoryColor colorResult = ScriptletCategoryResultManager.ScriptletCategoryColor.gray;
                List<ViewableScriptlet> scriptletArray = ScriptletLoader.Instance.GetLoadedCategory(category);
                for (int i = 0; i < scriptletArray.Count; ++i)
                {
                    if (scriptletArray[i].Scriptlet.Status == ActionItemStatusCode.failure ||
                        scriptletArray[i].Scriptlet.Status == ActionItemStatusCode.fatal_failure)
                    {
                        colorResult = ScriptletCategoryResultManager.ScriptletCategoryColor.red;
                        break;
                    }
                    else if (scriptletArray[i].Scriptlet.Status == ActionItemStatusCode.warning)
                    {
                        colorResult = ScriptletCategoryResultManager.ScriptletCategoryColor.yellow;
                    }
                    else if (scriptletArray[i].Scriptlet.Status == ActionItemStatusCode.success)
                    {
                        if ((colorResult == ScriptletCategoryResultManager.ScriptletCategoryColor.gray) ||
                            (colorResult == ScriptletCategoryResultManager.ScriptletCategoryColor.blue))
                        {
                            colorResult = ScriptletCategoryResultManager.ScriptletCategoryColor.green;
                        }
                    }
                    else if (scriptletArray[i].Scriptlet.Status == ActionItemStatusCode.unable_to_complete)
                    {
                        if (colorResult == ScriptletCategoryResultManager.ScriptletCategoryColor.gray)
                        {
                            colorResult = ScriptletCategoryResultManager.ScriptletCategoryColor.blue;
                        }
                    }
                }

                return colorResult;
            }

            /// <summary>
            /// Treats gray and indeterminate as green, stores this category's count and color, then
            /// recomputes the totals. For example, Health red with 2 issues, Security yellow with 1
            /// and News green with 0 give a red system color and a total of 3.
            /// </summary>
            private void UpdateIssuesText(Category category, ScriptletCategoryResultManager.ScriptletCategoryColor color)
            {
                if (color == ScriptletCategoryResultManager.ScriptletCategoryColor.gray ||
                    color == ScriptletCategoryResultManager.ScriptletCategoryColor.indeterminate)
                {
                    color = ScriptletCategoryResultManager.ScriptletCategoryColor.green;
                }

                int numIssues;
                lock (cachedCategories)
                {
                    // If the category didn't have any issues, no need to request the number of issues.
                    // This avoids runtime exceptions when the scriptlet results aren't ready yet.
                    numIssues = (color == ScriptletCategoryResultManager.ScriptletCategoryColor.green) ? 0 : GetNumberOfIssuesForCategory(category);

                    if (cachedCategories.ContainsKey(category))
                    {
                        cachedCategories[category].first = numIssues;
                        cachedCategories[category].second = color;
                    }
                    else
                    {
                        cachedCategories.Add(category, new Pair<int, ScriptletCategoryResultManager.ScriptletCategoryColor>(numIssues, color));
                    }

                    // numIssues is reused here to hold the sum over all cached categories, not
                    // just this one.
                    numIssues = 0;
                    cachedSystemColor = ScriptletCategoryResultManager.ScriptletCategoryColor.green;
                    foreach (KeyValuePair<Category, Pair<int, ScriptletCategoryResultManager.ScriptletCategoryColor>> kvp in cachedCategories)
                    {
                        // Red, once set, stays red, since yellow replaces the system color only
                        // when it is not already red.
                        if (kvp.Value.second == ScriptletCategoryResultManager.ScriptletCategoryColor.red)
                        {
                            cachedSystemColor = ScriptletCategoryResultManager.ScriptletCategoryColor.red;
                        }
                        else if ((kvp.Value.second == ScriptletCategoryResultManager.ScriptletCategoryColor.yellow) && (cachedSystemColor != ScriptletCategoryResultManager.ScriptletCategoryColor.red))
                        {
                            cachedSystemColor = ScriptletCategoryResultManager.ScriptletCategoryColor.yellow;
                        }
                        numIssues += kvp.Value.first;
                    }
                }
                // The text is set after the lock is released: it waits for the UI thread, which may
                // itself be waiting for this lock.
                UpdateIssuesTextImp(numIssues);
                OnUpdatedVisual();
            }

            /// <summary>
            /// Calls itself through Invoke when it is not on the UI thread, so the body below
            /// always runs on the UI thread.
            /// </summary>
            private void UpdateIssuesTextImp(int numIssues)
            {
                if (MainController.Instance.InvokeRequired)
                {
                    MainController.Instance.Invoke(delegate { UpdateIssuesTextImp(numIssues); });
                }
                else
                {
                    // Uses the same rule for good status as UpdateSupportMessages, plus the check
                    // that internet content is not disabled.
                    SetSystemStatus(!IsIMSDisabled && (supportMessages.Count == 0) && (cachedSystemColor == ScriptletCategoryResultManager.ScriptletCategoryColor.green));
                    SetColor("issues", cachedSystemColor);
                    if (cachedSystemColor == ScriptletCategoryResultManager.ScriptletCategoryColor.green)
                    {
                        SetElementText("issues-text", GetLocalizedString("homepage.welcome.no.system.issues"));
                    }
                    else
                    {
                        // For example, a total of 3 puts <b>3</b> in place of {NumIssues}.
                        string issueString = ReplaceNumIssues(GetLocalizedString("homepage.welcome.address.issues"), numIssues);
                        SetElementText("issues-text", issueString);
                    }
                }
            }

            /// <summary>
            /// Picks the indicator image for a color; colors without a case, such as gray or
            /// indeterminate, leave the current image in place.
            /// </summary>
            private void SetColor(string categoryName, ScriptletCategoryResultManager.ScriptletCategoryColor color)
            {
                switch (color)
                {
                    case ScriptletCategoryResultManager.ScriptletCategoryColor.green:
                        SetImage(categoryName + "-image", "circle_green_tick.png");
                        break;
                    case ScriptletCategoryResultManager.ScriptletCategoryColor.red:
                        SetImage(categoryName + "-image", "circle_red_bang.png");
                        break;
                    case ScriptletCategoryResultManager.ScriptletCategoryColor.yellow:
                        SetImage(categoryName + "-image", "circle_yellow_bang.png");
                        break;
                    case ScriptletCategoryResultManager.ScriptletCategoryColor.blue:
                        SetImage(categoryName + "-image", "circle_blue_i.png");
                        break;
                }
            }

            /// <summary>
            /// Shows the issues table on every call and sets the status template; {SystemType}
            /// stays in the template for the CurrentStatusString setter to fill.
            /// </summary>
            private void SetSystemStatus(bool isAllGood)
            {
                ShowElement("issues-table", true);
                if (isAllGood)
                {
                    CurrentStatusString = GetLocalizedString("homepage.welcome.system.status").Replace("{Status}", GetLocalizedString("homepage.welcome.good") + "!");
                }
                else
                {
                    CurrentStatusString = GetLocalizedString("homepage.welcome.system.status").Replace("{Status}", GetLocalizedString("homepage.welcome.attention.recommended"));
                }
            }

            /// <summary>
            /// The link calls the page's gotoPage with category.Name, which GotoPage compares
            /// against the known category names ignoring case.
            /// </summary>
            private string ReplaceCategory(string str, string categoryText, Category category)
            {
                string replacement = "<a href=\"javascript:gotoPage('" + category.Name + "');\">" + categoryText + "</a>";
                return str.Replace(CATEGORY, replacement);
            }

            private string ReplaceNumIssues(string str, int num)
            {
                string replacement = "<b>" + num.ToString() + "</b>";
                return str.Replace(NUMISSUES, replacement);
            }

            /// <summary>
            /// Counts scriptlets whose status is failure, fatal_failure or warning; success and
            /// unable_to_complete are not counted.
            /// </summary>
            private int GetNumberOfIssuesForCategory(Category c)
            {
                int numIssues = 0;
                List<ViewableScriptlet> scriptletArray = ScriptletLoader.Instance.GetLoadedCategory(c);
                for (int i = 0; i < scriptletArray.Count; ++i)
                {
                    if (scriptletArray[i].Scriptlet.Status == ActionItemStatusCode.failure ||
                        scriptletArray[i].Scriptlet.Status == ActionItemStatusCode.fatal_failure ||
                        scriptletArray[i].Scriptlet.Status == ActionItemStatusCode.warning)
                    {
                        ++numIssues;
                    }
                }
                return numIssues;
            }
        #endregion

        /// <summary>
        /// Replaces only the exact text "&lt;a&gt;", so anchors that already have attributes are
        /// left as they are.
        /// </summary>
        private string ReplaceLink(string str, string pageName)
        {
            return str.Replace("<a>", "<a href=\"javascript:gotoPage('" + pageName + "');\">");
        }

        /// <summary>
        /// Passes itself as the callback, so the time is read again whenever the scan-time source
        /// calls back. DateTime.MinValue means no scan and shows "-"; otherwise "f" gives the long
        /// date and short time in the current culture. The footer is rewritten only while it is
        /// showing the last-scan link.
        /// </summary>
        private void UpdateLastScanTime()
        {
            System.DateTime time = LastHardwareCheckInfo.GetTimeOfLastScan(UpdateLastScanTime);
            if (time == System.DateTime.MinValue)
            {
                lastScanTime = "-";
            }
            else
            {
                lastScanTime = time.ToString("f");
            }

            if (currentFooterLinkIndex == footerLinks.IndexOf(lastScanLink))
            {
                MainController.Instance.Invoke(delegate
                {
                    SetElementText("footer", lastScanLink.Text.Replace("{Time}", lastScanTime));
                });
            }
        }

        /// <summary>
        /// Advances the footer cyclically; with three links the index goes -1, 0, 1, 2, 0. The text
        /// is wrapped in a link that calls window.external.FooterLinkClicked, which reaches this
        /// object through ObjectForScripting.
        /// </summary>
        private void ShowNextFooterLink()
        {
            if (MainController.Instance.InvokeRequired)
            {
                MainController.Instance.Invoke(ShowNextFooterLink);
                return;
            }

            if (++currentFooterLinkIndex >= footerLinks.Count)
            {
                currentFooterLinkIndex = 0;
            }
            string text = footerLinks[currentFooterLinkIndex].Text;
            if (footerLinks[currentFooterLinkIndex].IsLastScan)
            {
                // Only the last-scan link has its {Time} filled, using the value
                // UpdateLastScanTime last stored.
                text = text.Replace("{Time}", lastScanTime);
            }
            text = "<a href=\"javascript:window.external.FooterLinkClicked();\">" + text + "</a>";
            SetElementText("footer", text);
            OnUpdatedVisual();
        }

        /// <summary>
        /// Called from page script; it launches whichever link the footer is showing at the moment
        /// of the click.
        /// </summary>
        public void FooterLinkClicked()
        {
            footerLinks[currentFooterLinkIndex].Launch();
        }
    }
}
