using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using asapi;
using PelviMex;
using PelviMex.AddOn;
using PelviMex.Actions;
using PelviMex.View;
using meldanix.controllers.actions;
using meldanix.helpers.externalinterfaces;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.views;
using meldanix.views.footers.carecenter;
using meldanix.views.footers.systemtools;
using meldanix.views.footers.touch;
using meldanix.views.headers;
using meldanix.views.headers.carecenter;
using meldanix.views.headers.lttlite;
using meldanix.views.headers.systemtools;
using meldanix.views.layouts;
using meldanix.views.panels;
using meldanix.views.panels.carecenter;
using meldanix.views.panels.lttlite;
using meldanix.views.panels.veldarex;
using meldanix.views.windows.main;
using meldanix.views.windows.messagebox;

namespace meldanix.controllers.view
{
    /// <summary>
    /// The main window: its layout of header, link panel, page and footer chosen by the page
    /// style, the pages shown in it, the queue of work run on its thread, and its message boxes.
    /// </summary>
    public class ViewController : IViewController
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ViewController));

        private readonly Queue<ExecuteOperationDelegate> asyncQueue = new Queue<ExecuteOperationDelegate>();
        private Timer asyncDelegateTimer;
        private IMainWindow mainWindow;
        private ILayout layout;
        private object currentPage;

        public event Action<bool> OnWindowVisiblilityChanged;
        public event EventHandler<FormFactorChangedEventArgs> FormFactorChanged;

        public ViewController(IActionFactory actionFactory)
        {
            ActionFactory = actionFactory;
            PageManager = new PageManager();
            NavigationManager = new NavigationManager(this);
            MessageFilter = new SettingChangeMessageFilter();
        }

        public IPageManager PageManager { get; private set; }
        public ISettingChangeMessageFilter MessageFilter { get; private set; }
        public IActionFactory ActionFactory { get; private set; }
        public INavigationManager NavigationManager { get; private set; }

        public IMainWindow MainWindow
        {
            get { return mainWindow; }
        }

        public ILayout Layout
        {
            get { return layout; }
        }

        public IntPtr Handle
        {
            get { return mainWindow.Handle; }
        }

        public bool HighContrast
        {
            get { return SystemInformation.HighContrast; }
        }

        public PelviMex.View.Color ControlTextColor
        {
            get { return ToViewColor(HighContrast ? SystemColors.ControlText : AppSetting.COLOR_FORECOLOR_TEXT.ColorValue); }
        }

        public PelviMex.View.Color ControlColor
        {
            get { return ToViewColor(HighContrast ? SystemColors.Control : AppSetting.COLOR_BACKCOLOR.ColorValue); }
        }

        private static PelviMex.View.Color ToViewColor(System.Drawing.Color color)
        {
            return new PelviMex.View.Color(color.R, color.G, color.B);
        }

        /// <summary>
        /// Netbook and portrait screens (or -netbookresolution/-portraitmode) are the small form
        /// factor.
        /// </summary>
        public FormFactor CurrentFormFactor
        {
            get
            {
                bool small = MainController.Instance.CustomizationManager.IsRunningAtNetbookResolution
                    || MainController.Instance.CommandLineManager.HasGivenOption("portraitmode");
                return small ? FormFactor.Small : FormFactor.Normal;
            }
        }

        #region window

        /// <summary>
        /// Builds the main window with the header, link panel and footer of the page style in
        /// force; -nochrome leaves them out and -silentmode keeps the window hidden.
        /// </summary>
        public void CreateUI()
        {
            PageStyle style = AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>();
            bool noChrome = MainController.Instance.CommandLineManager.HasGivenOption("nochrome");
            MainWindow window = new MainWindow();
            mainWindow = window;
            layout = CreateLayout(style);
            if (!noChrome)
            {
                layout.HeaderPanelControl = CreateHeader(style);
                layout.LinkPanelControl = CreateLinkPanel(style);
                layout.FooterPanelControl = CreateFooter(style);
            }
            layout.LinkPanelVisibility = layout.LinkPanelControl == null ? PanelVisibility.HIDDEN : PanelVisibility.VISIBLE;
            layout.FooterVisibility = layout.FooterPanelControl == null ? PanelVisibility.HIDDEN : PanelVisibility.VISIBLE;
            mainWindow.Layout = (Control)layout;
            window.VisibleChanged += delegate(object sender, EventArgs e)
            {
                if (OnWindowVisiblilityChanged != null)
                {
                    OnWindowVisiblilityChanged(window.Visible);
                }
            };
            window.SizeChanged += delegate(object sender, EventArgs e)
            {
                if (FormFactorChanged != null)
                {
                    FormFactorChanged(this, new FormFactorChangedEventArgs(CurrentFormFactor));
                }
            };
            // The handle is made now so that work can be marshalled onto this thread before the
            // window is shown.
            window.CreateControl();
            IntPtr handle = window.Handle;
            Application.AddMessageFilter(MessageFilter);
            StartAsyncDelegateTimer();
            PageManager.preCachePages();
        }

        private static ILayout CreateLayout(PageStyle style)
        {
            if (MainController.Instance.CommandLineManager.HasGivenOption("helpstandalone"))
            {
                return new HASLayout();
            }
            switch (style)
            {
                case PageStyle.lttlite:
                    return new JaldalixLiteLayout();
                case PageStyle.touch:
                    return new AllVerticalLayout();
                case PageStyle.system_tools:
                case PageStyle.system_tools_hdd:
                    return new ClassicTableLayout();
                case PageStyle.system_tools_ots:
                case PageStyle.system_tools_ots_tonopah:
                case PageStyle.system_tools_pelvitia:
                case PageStyle.system_tools_wpf:
                case PageStyle.gaming:
                    return new HeaderHomeFooterLayout();
                default:
                    return new ClassicLayout();
            }
        }

        private static UserControl CreateHeader(PageStyle style)
        {
            if (MainController.Instance.CommandLineManager.HasGivenOption("helpstandalone"))
            {
                return new HASHeader();
            }
            switch (style)
            {
                case PageStyle.lttlite:
                    return new JaldalixLiteHeader();
                case PageStyle.system_tools:
                case PageStyle.system_tools_hdd:
                    return new CareCenterHeader();
                case PageStyle.system_tools_ots:
                case PageStyle.system_tools_pelvitia:
                case PageStyle.system_tools_wpf:
                case PageStyle.gaming:
                    return new SystemToolsHeader();
                case PageStyle.system_tools_ots_tonopah:
                    return new SystemToolsTonopahHeader();
                case PageStyle.touch:
                    return null;
                default:
                    return new ClassicHeader();
            }
        }

        private static UserControl CreateLinkPanel(PageStyle style)
        {
            switch (style)
            {
                case PageStyle.lttlite:
                    return new JaldalixLiteLinkPanel();
                case PageStyle.veldarex:
                    return new VeldarexLinkPanel();
                case PageStyle.system_tools:
                case PageStyle.system_tools_hdd:
                    return new TabbedLinkPanel();
                case PageStyle.classic:
                case PageStyle.default_style:
                case PageStyle.melvato_cat:
                case PageStyle.support_center:
                case PageStyle.inception:
                    return new LinkPanel();
                default:
                    return null;
            }
        }

        private static UserControl CreateFooter(PageStyle style)
        {
            switch (style)
            {
                case PageStyle.system_tools:
                    return new CareCenterFooter();
                case PageStyle.system_tools_hdd:
                    return new CareCenterFooterHDD();
                case PageStyle.system_tools_ots:
                case PageStyle.system_tools_pelvitia:
                case PageStyle.system_tools_wpf:
                case PageStyle.gaming:
                    return new SystemToolsFooter();
                case PageStyle.system_tools_ots_tonopah:
                    return new SystemToolsTonopahFooter();
                case PageStyle.touch:
                    return new TouchFooter();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Shows the window (unless -silentmode) and runs the message loop until the window
        /// closes.
        /// </summary>
        public void StartUILoop()
        {
            StopWatchLogger.NoteClock(StopWatchLogger.noteViewContStartLoop, StopWatchLogger.Clock());
            if (MainController.Instance.CommandLineManager.HasGivenOption("silentmode"))
            {
                Application.Run();
            }
            else
            {
                Application.Run(mainWindow.AsForm());
            }
        }

        public void ResetViews()
        {
            PageManager.ClearCache();
            ClearPage();
        }

        public void AddOnMainWindowLoad(EventHandler handler)
        {
            mainWindow.Load += handler;
        }

        public void RestoreFocusToMainWindow()
        {
            if (IsMainWindowMinimized())
            {
                mainWindow.WindowState = FormWindowState.Normal;
            }
            SetFocusOnMainWindow();
        }

        public void SetFocusOnMainWindow()
        {
            mainWindow.AsForm().Activate();
            mainWindow.AsForm().Focus();
        }

        public void MinimizeMainWindow()
        {
            mainWindow.WindowState = FormWindowState.Minimized;
        }

        public bool IsMainWindowMinimized()
        {
            return mainWindow.WindowState == FormWindowState.Minimized;
        }

        public void HideMainWindow()
        {
            mainWindow.AsForm().Hide();
        }

        public void BringMainWindowToFront()
        {
            RestoreFocusToMainWindow();
            mainWindow.AsForm().BringToFront();
        }

        public Point MainWindowLocation()
        {
            return mainWindow.Location;
        }

        public Size MainWindowSize()
        {
            return mainWindow.Size;
        }

        public void SetCursor(CursorTypes type)
        {
            if (mainWindow != null)
            {
                mainWindow.Cursor = type == CursorTypes.WaitCursor ? Cursors.WaitCursor : Cursors.Default;
            }
        }

        #endregion

        #region pages

        /// <summary>
        /// Puts the page into the layout's page panel; a cached page is told it is hidden or
        /// shown again.
        /// </summary>
        public void SetPage(object newPage)
        {
            if (newPage == currentPage)
            {
                return;
            }
            ICachedPage oldCached = currentPage as ICachedPage;
            if (oldCached != null)
            {
                oldCached.HidePage();
            }
            currentPage = newPage;
            layout.PagePanelControl = newPage as UserControl;
            ICachedPage newCached = newPage as ICachedPage;
            if (newCached != null)
            {
                newCached.ShowPage();
            }
        }

        public object CurrentPage
        {
            get { return currentPage; }
        }

        public void ClearPage()
        {
            SetPage(null);
        }

        /// <summary>
        /// Hides the footer and link panel the page action asks to hide (and shows them again
        /// otherwise), then executes it.
        /// </summary>
        public void ExecuteActionWithViewTransform(IPageAction action)
        {
            if (layout != null)
            {
                layout.FooterVisibility = action.NeedsFooterHidden() || layout.FooterPanelControl == null ? PanelVisibility.HIDDEN : PanelVisibility.VISIBLE;
                layout.LinkPanelVisibility = action.NeedsLinkPanelHidden() || layout.LinkPanelControl == null ? PanelVisibility.HIDDEN : PanelVisibility.VISIBLE;
            }
            action.Execute();
        }

        public void SetHeaderOverlayImage(object image)
        {
            if (layout.HeaderPanelControl != null)
            {
                layout.HeaderPanelControl.BackgroundImage = image as Image;
            }
        }

        /// <summary>
        /// Replaces the header with the given content; hideButtons leaves the link panel out.
        /// </summary>
        public void SetHeaderContent(object content, bool hideButtons)
        {
            if (content is UserControl)
            {
                layout.HeaderPanelControl = (UserControl)content;
            }
            layout.LinkPanelVisibility = hideButtons || layout.LinkPanelControl == null ? PanelVisibility.HIDDEN : PanelVisibility.VISIBLE;
        }

        public void SetEnabledStateOfHeaderBar(bool state)
        {
            if (layout.HeaderPanelControl != null)
            {
                layout.HeaderPanelControl.Enabled = state;
            }
        }

        public void SetEnabledStateOfSublinkPanel(bool state)
        {
            if (layout.LinkPanelControl != null)
            {
                layout.LinkPanelControl.Enabled = state;
            }
        }

        /// <summary>
        /// Shows or hides the header, link panel and footer as the requirement says.
        /// </summary>
        public void SetLayoutRequirement(ILayoutRequirement layoutRequirement)
        {
            if (layout.HeaderPanelControl != null)
            {
                layout.HeaderPanelControl.Visible = !layoutRequirement.NeedsHeaderHidden;
            }
            layout.LinkPanelVisibility = layoutRequirement.NeedsLinkPanelHidden || layout.LinkPanelControl == null ? PanelVisibility.HIDDEN : PanelVisibility.VISIBLE;
            layout.FooterVisibility = layoutRequirement.NeedsFooterHidden || layout.FooterPanelControl == null ? PanelVisibility.HIDDEN : PanelVisibility.VISIBLE;
        }

        public void KeyboardIterateLinkPanelTabs(int i)
        {
            Control panel = layout.LinkPanelControl;
            if (panel != null)
            {
                panel.SelectNextControl(panel.ContainsFocus ? panel.FindForm().ActiveControl : panel, i > 0, true, true, true);
            }
        }

        [Obsolete("Use NavigationManager instead", true)]
        public void SetCurrentLinkPanelButton(string buttonName)
        {
            NavigationManager.SetCurrentLinkPanelButton(buttonName);
        }

        /// <summary>
        /// Marks the named button in the link panels that have a current button.
        /// </summary>
        internal void ShowCurrentLinkPanelButton(string buttonName)
        {
            JaldalixLiteLinkPanel lttLinkPanel = layout == null ? null : layout.LinkPanelControl as JaldalixLiteLinkPanel;
            if (lttLinkPanel != null)
            {
                lttLinkPanel.SetCurrentButton(buttonName);
            }
        }

        public void OnStartPageShown()
        {
            StopWatchLogger.NoteClockAndFlush(StopWatchLogger.FlushedNotes.StartPageRendered, StopWatchLogger.Clock());
        }

        public void ShowSettingsPage()
        {
            MainController.Instance.ActionManager.Execute(((ActionFactory)ActionFactory).CreateShowApplicationSettingsPage());
        }

        public void OnPreEnumeration()
        {
            SetEnabledStateOfHeaderBar(false);
        }

        public void OnEnumerationDone()
        {
            SetEnabledStateOfHeaderBar(true);
        }

        public void LaunchStartupScript(Script script, IEnumerable<ISoftwareDiag> softwarediags)
        {
            MainController.Instance.ActionManager.Execute(new meldanix.controllers.actions.testing.RunScriptAction(new meldanix.models.script.UIScriptContainer(script), softwarediags));
        }

        public void LaunchStartupScript(Dictionary<string, object> arguments)
        {
            MainController.Instance.ActionManager.Execute(((ActionFactory)ActionFactory).CreateShowSystemFixesPage(arguments));
        }

        public void LaunchStartupFixSession(IEnumerable<ISoftwareDiagResult> results, IEnumerable<string> issueNames)
        {
            MainController.Instance.ActionManager.Execute(((ActionFactory)ActionFactory).CreateShowFixActionPage(results, issueNames));
        }

        public void RelaunchAfterSilentEnumeration()
        {
            MainController.Instance.RelaunchAfterSilentEnumeration(MainController.Instance.CommandLineManager.GetGivenOptionFromString("silentenumeration").Argument);
        }

        public void FrameworkCorruptionChecks()
        {
            if (!System.IO.Directory.Exists("Images") || !System.IO.Directory.Exists("Resources"))
            {
                LOG.Error("The view layer's resources are missing; an update is needed");
                MainController.Instance.UpdateManager.LaunchExternalAppUpdater();
            }
        }

        public IToastWindow GetTypedToastWindow()
        {
            return null;
        }

        #endregion

        #region threading

        public bool InvokeRequired()
        {
            return mainWindow != null && mainWindow.InvokeRequired;
        }

        public object Invoke(Delegate method, params object[] args)
        {
            return mainWindow.Invoke(method, args);
        }

        public IAsyncResult BeginInvoke(Delegate method, params object[] args)
        {
            return mainWindow.AsForm().BeginInvoke(method, args);
        }

        /// <summary>
        /// Work queued from any thread runs on the UI thread at the next tick of the timer.
        /// </summary>
        public void QueueAsynchronousProcess(ExecuteOperationDelegate task)
        {
            lock (asyncQueue)
            {
                asyncQueue.Enqueue(task);
            }
        }

        public void StartAsyncDelegateTimer()
        {
            if (asyncDelegateTimer != null)
            {
                return;
            }
            asyncDelegateTimer = new Timer();
            asyncDelegateTimer.Interval = 50;
            asyncDelegateTimer.Tick += delegate(object sender, EventArgs e) { RunQueuedProcesses(); };
            asyncDelegateTimer.Start();
        }

        public void RunQueuedProcesses()
        {
            while (true)
            {
                ExecuteOperationDelegate task;
                lock (asyncQueue)
                {
                    if (asyncQueue.Count == 0)
                    {
                        return;
                    }
                    task = asyncQueue.Dequeue();
                }
                task();
            }
        }

        #endregion

        #region message boxes

        public MELDANIXMessageBoxReturn ShowMessageBox(string message)
        {
            return ShowMessageBox(message, MeldanixLocalization.GetString("title"));
        }

        public MELDANIXMessageBoxReturn ShowMessageBox(string message, string title,
            MELDANIXMessageBoxOption option = MELDANIXMessageBoxOption.OK,
            MELDANIXMessageBoxLook look = MELDANIXMessageBoxLook.PLAIN,
            MELDANIXMessageBoxType type = MELDANIXMessageBoxType.CONFIRM)
        {
            using (MessageBoxForm box = new MessageBoxForm(title, message, look, option, type))
            {
                if (mainWindow != null && mainWindow.AsForm().Visible)
                {
                    box.ShowDialog(mainWindow.AsForm());
                }
                else
                {
                    box.ShowDialog();
                }
                return box.ReturnValue;
            }
        }

        #endregion
    }
}
