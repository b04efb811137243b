namespace meldanix.views.pages.actionitemview
{
	using System;
	using System.IO;
    using System.Threading;
    using System.Collections.Generic;

	using System.Windows.Forms;
	using System.Drawing;

    using meldanix.controllers;

	using meldanix.helpers.externalinterfaces;

	using meldanix.models.scriptlet;
    using meldanix.models.scriptlet.loader;
    using meldanix.models.scriptlet.views;

    using meldanix.views.custom.controls;
	using meldanix.views.panels;

    using PelviMex;
    using PelviMex.AddOn;

	using meldanix.views.helpers;
	using meldanix.interfaces;

	/// <summary>
	/// Class that adds the necessary extensions to an Expander to act as an ActionItem
	/// for the advanced tools page.  This class can add itself to a
	/// System.Windows.Forms.TableLayoutPanel, handle the operations of displaying
	/// its scriptlet, update itself on the appropriate core events, and collapse
	/// and expand.
	///
	/// Add a ScriptletExpander to a System.Windows.Forms.TableLayoutPanel by calling AddToTable.
	/// </summary>
	public class ScriptletExpander : ExpandableScriptletView, ScriptletView, ScriptletDisplayer, IElementInfoGroupContainer
	{
        /// <summary>
        /// Almost every public member forwards to this, so nothing but AddToTable should construct
        /// the class.
        /// </summary>
        private Expander expander;
        private ViewableScriptlet scriptlet;
        private string templateName;
        private IWebBrowser browser;
        private TriggerValueChangeDelegate onTriggerChanged;
        private string tempFilePath;
        private Uri uri;
        private bool navigationToUriBegun;
        private bool expansionEnabled = true;
        private ViewAttributes attributes = new ViewAttributes();
        private meldanix.models.scriptlet.JavaScriptQueue queue = new meldanix.models.scriptlet.JavaScriptQueue();
        private List<ExecuteOperationDelegate> onStatusSetDelegates = new List<ExecuteOperationDelegate>();

        /// <summary>
        /// Private so instances come only from AddToTable, which sets the browser, expander and
        /// scriptlet before use.
        /// </summary>
        private ScriptletExpander()
        {
            UpdateNeedToEndRegistrationTransaction = false;
        }

		/// <summary>
		/// Creates a Scriptlet expander, adds it to the given table, and sets the remaining state needed to
		/// allow the scriptlet to display in the expander.
		///
		/// If this is not the first ScriptletExpander to be added to the table, you must give it a SpacingExpander to the table
		/// using AddToTableAsSpacerExpander.
		/// </summary>
		/// <param name="table">The TableLayoutPanel to add the expander to.</param>
		/// <param name="scriptlet">The Scriptlet to display in the expander</param>
		/// <param name="templateName">The HTML template to use to display the scriptlet.</param>
		/// <param name="onTriggerChanged">A delegate to call when the Scriptlet running in this ScriptletExpander
		/// has changed its Trigger.</param>
        public static ScriptletExpander AddToTable(TableLayoutPanel table, ViewableScriptlet scriptlet, string templateName,
            TriggerValueChangeDelegate onTriggerChanged, ElementPanel elementPanel)
		{
			ScriptletExpander sExpander  = new ScriptletExpander();
			sExpander.scriptlet = scriptlet;
			sExpander.templateName = templateName;

			sExpander.onTriggerChanged = onTriggerChanged;
            								
			// Create the browser (which the expander will contain)
			sExpander.browser = WebBrowserAdapaterFactory.CreateInstance();
			sExpander.browser.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			// Starts with zero height; the height is set later through SetBrowserHeight.
			sExpander.browser.Size = new Size(200, 0);
			// The static SizeChanged handler uses this tag to find the owning expander.
			sExpander.browser.Tag = sExpander;

			// Give the browser the window object
            sExpander.browser.ObjectForScripting = new ComBridge(sExpander);

			// The handler is static and shared, finding its expander through the sender's Tag.
			sExpander.browser.SizeChanged += new EventHandler(browser_SizeChanged);

			// Create the expander and give it the controls, and set the handlers
			// for expansion and collapsing.
            Expander expander = Expander.AddToTable(table, scriptlet.Name, elementPanel, 
                new MethodInvoker(delegate() { sExpander.DisplayScriptlet(scriptlet); }));
			// Starts collapsed; the scriptlet's style can expand it in scriptletInit.
			expander.IsExpanded = false;
			expander.Expanded += delegate(object sender, EventArgs args) 
            {
                sExpander.scriptlet.Scriptlet.Style = DisplayStyle.ExpandedActionItem;
                // Locks the same object as DisplayScriptlet, SetURI and Navigate, so the
                // navigation flag is read consistently.
                lock (sExpander)
                {
                    // Only trigger a Navigate if a navigation hasn't already started.
                    if (!sExpander.navigationToUriBegun)
                    {
                        // Passing true generates the HTML if it is not already there, then
                        // navigates.
                        sExpander.DisplayScriptlet(scriptlet, true);
                    }
                }
            };
			expander.Collapsed += delegate(object sender, EventArgs args) { sExpander.scriptlet.Scriptlet.Style = DisplayStyle.SmallActionItem;  };

            sExpander.expander = expander;
			// The browser must be created before this point, because the expander content holds
			// its control.
			expander.Content.Add(sExpander.browser.GetControl());
			// Runs last, because it uses both the expander and the browser set above.
			sExpander.scriptletInit();

			return sExpander;
		}

		/// <summary>
		/// Remove an expander from a table.
		/// </summary>
		/// <param name="expander">The expander to remove.</param>
		/// <param name="table">The table to remove it from.</param>
		public static void RemoveFromTable(ScriptletExpander expander, TableLayoutPanel table)
		{
			Expander.RemoveFromTable(expander.expander, table);
		}

		public bool IsExpanded
		{
			get
			{
				return expander.IsExpanded;
			}
			set
			{
				expander.IsExpanded = value;
			}
		}
		public event EventHandler Expanded
		{
			add
			{
				expander.Expanded += value;
			}
			remove
			{
				expander.Expanded -= value;
			}
		}
		public event EventHandler Collapsed
		{
			add
			{
				expander.Collapsed += value;
			}
			remove
			{
				expander.Collapsed -= value;
			}
		}
		public string Name
		{
			get
			{
				return expander.Name;
			}
			set
			{
				this.expander.Name = value;
			}
		}
		public object Parent
		{
			get
			{
				return expander.Parent;
			}
		}
		public GAPIProvider.UIElementInfo GetGAPIProviderElementInfo(System.Collections.Generic.List<List<IAction>> actionSequencesToBringIntoView)
		{
			return expander.GetGAPIProviderElementInfo(actionSequencesToBringIntoView);
		}
		public string ElementInfoGroupName
		{
			get
			{
				return expander.ElementInfoGroupName;
			}
		}

        /// <summary>
        /// Binds the scriptlet to this expander and shows its initial state and title.
        /// </summary>
        private void scriptletInit()
        {
            // Registers this expander as the scriptlet's view before any status or title is shown.
            this.scriptlet.Scriptlet.ScriptletController.View = this;
            this.scriptlet.Scriptlet.RegisterStateWithExpandableView();
            SetExpansionFromScriptlet();
            SetStatus(this.scriptlet.Scriptlet.Status);
            SetTitleText(this.scriptlet.Scriptlet.ScriptletController.getAttribute("title"));
        }

        #region MCF Events
        public void SetTitleText(string title)
        {
            expander.Text = title;
        }

        /// <summary>
        /// Updates the colour, status text and expandability of the expander from the given status.
        /// </summary>
        public void SetStatus(ActionItemStatus newStatus)
        {
            // Expansion comes from the scriptlet style first, so the status below can then turn
            // expandability off.
            SetExpansionFromScriptlet();
            expander.IsExpandable = expansionEnabled;
            expander.StatusText = "";

            switch (newStatus)
            {
                case ActionItemStatus.NotRun:
                case ActionItemStatus.Running:
                    // A test that has not run or is still running can never be expanded, whatever
                    // ExpansionEnabled says.
                    expander.IsExpandable = false;
                    expander.ExpanderColor = Expander.ExpanderColors.Indeterminate;
                    break;
                case ActionItemStatus.Ok:
                    expander.ExpanderColor = Expander.ExpanderColors.Green;
                    break;
                case ActionItemStatus.Attention:
                    expander.ExpanderColor = Expander.ExpanderColors.Gray;
                    expander.StatusText = "!";
                    break;
                case ActionItemStatus.Warning:
                    expander.ExpanderColor = Expander.ExpanderColors.Yellow;
                    break;
                case ActionItemStatus.Critical:
                case ActionItemStatus.Error:
                    expander.ExpanderColor = Expander.ExpanderColors.Red;
                    break;
                case ActionItemStatus.Info:
                    expander.ExpanderColor = Expander.ExpanderColors.Blue;
                    break;
                case ActionItemStatus.Recommended:
                    expander.ExpanderColor = Expander.ExpanderColors.Blue;
                    break;
                case ActionItemStatus.None:
                    expander.ExpanderColor = Expander.ExpanderColors.None;
                    break;
                default:
                    // Any status not listed throws, and the pending status delegates are then not
                    // run.
                    throw new ArgumentOutOfRangeException("newStatus");
            }

            // Runs after the colour and text are set, so waiting delegates see the new status.
            OnStatusSet();
        }

        public void SetErrorCount(int count)
        {
        }

        public void SetStatusText(string text)
        {
            // The literal "i" is shown as no status text.
            expander.StatusText = text == "i" ? "" : text;
        }

        public void SetBrowserHeight(int height)
        {
            browser.Size = new Size(browser.Size.Width, height);
        }

        public bool ExpansionEnabled
        {
            get { return expansionEnabled; }
            set { expansionEnabled = value; }
        }
        #region Scriptlet Events
        public string ScriptletName
        {
            get { return this.scriptlet.Name; }
        }

        /// <summary>
        /// This holds the set of data from the Scriptlet bound to this expander. The data in here is set by the
        /// scriptlet when asapi.GapiDataRegister() or asapi.GapiFacilityRegister() is called. 
        /// </summary>
        public List<IGapiData> GapiData
        {
            get { return this.scriptlet.Scriptlet.ScriptletController.GapiInfo; }
        }

        public bool UpdateNeedToEndRegistrationTransaction
        {
            get;
            set;
        }

        /// <summary>
        /// This event is raised when the scriptlet issues a gapi/ASAPI call that would modify what is displayed
        /// in GAPI, such as a facility register call.
        /// 
        /// This is used internally for keeping track of this scriptlet's facility, and keeping the display updated
        /// as calls are made.
        /// </summary>
        public event GapiDataUpdateDelegate OnGapiDataUpdate
        {
            add
            {
                this.scriptlet.Scriptlet.ScriptletController.GapiInfoChanged += value;
            }
            remove
            {
                this.scriptlet.Scriptlet.ScriptletController.GapiInfoChanged -= value;
            }
        }
        #endregion

        /// <summary>
        /// Displays the given Scriptlet in this ScriptletExpander.
        /// </summary>
        public void DisplayScriptlet(ViewableScriptlet scriptlet)
        {
            DisplayScriptlet(scriptlet, false);
        }

        /// <summary>
        /// With doNavigate false the HTML is only prepared in the background; with true it is
        /// prepared and loaded straight away.
        /// </summary>
        private void DisplayScriptlet(ViewableScriptlet scriptlet, bool doNavigate)
        {
            lock (this)
            {
                // Resetting uri makes SetURI build a fresh HTML file for the scriptlet being
                // displayed.
                this.navigationToUriBegun = false;
                this.uri = null;
            }

            UndisplayCurrentSciptlet();
            // The scriptlet may be redirected, so the displayed one can differ from the argument.
            scriptlet = ViewableScriptlet.CompleteScriptletConversion(scriptlet.Scriptlet.GetRedirectedScriptlet());
            this.scriptlet = scriptlet;

            Scriptlet scriptletCore = scriptlet.Scriptlet;
            scriptletCore.ScriptletController.View = this;

            // A redisplay request always navigates again, using the redirected scriptlet captured
            // here.
            scriptletCore.OnRequireRedisplay = delegate(Scriptlet doomed)
            {
                DisplayScriptlet(scriptlet, true);
            };

            /*
             * Querying the scriptlet like this with our architecture could end up blocking the thread
             * for quite some time, so this is performed even if we are not actually expanding the
             * expander.
             *
             * This is actually occurring on the thread that the user clicked on
             * the expander, but we will move the HTML string generation to a separate thread.
             */
            if (doNavigate)
            {
                /*
                 * You may ask yourself why we are setting the Expansion inside a conditional.
                 * Setting it is necessary, but if the ScriptletExpander is collapsed, it is
                 * presumed that some code following the creation of this ScriptletExpander will set it.
                 *
                 * Basically, we know that we are going to Navigate, so we do the regular functionality
                 * of actually DisplayingScriptlet.  Otherwise, the procedure is to generate the HTML first,
                 * so we just generate the HTML here.
                 */
                this.SetExpansionFromScriptlet();
                // Both steps must come before Navigate, which loads whatever uri SetURI has
                // stored.
                scriptlet.Scriptlet.RegisterStateWithExpandableView();
                SetURI();
                Navigate();
            }
            else
            {
                // The pool thread races with any later expand; the lock and the null check in
                // SetURI make sure the HTML is written only once.
                ThreadPool.QueueUserWorkItem(delegate(object obj)
                {
                    SetURI();
                });
            }
        }

        /*
         * This code is very busy, and cannot be explained very easily.
         * Refer to the comments in DisplayScriptlet for more info.
         */
        private void SetURI()
        {
            lock (this)
            {
                if (uri == null)
                {
                    string html = HtmlGenerator.GenerateHtml("ExpandableActionItem", templateName, this.scriptlet, DisplayStyle.ExpandedActionItem);
                    // GetTempFileName creates an empty file and the HTML goes to a second file
                    // with ".html" added, so each render leaves two temp files.
                    tempFilePath = Path.GetTempFileName();
                    string name = this.tempFilePath + ".html";
                    File.WriteAllText(name, html);
                    // A local path becomes a file URI here.
                    uri = new Uri(name);
                }
            }
        }

        private void Navigate()
        {
            lock (this)
            {
                if (browser != null)
                {
                    browser.EnsureInitializedForNavigation();
                    // Once set, the flag stops repeated navigation until DisplayScriptlet clears
                    // it.
                    if (! this.navigationToUriBegun)
                    {
                        this.navigationToUriBegun = true;
                        browser.Navigate(uri); 
                    }
                }
            }
        }
        #endregion

        #region ScriptletDisplayer Members

        /// <summary>
        /// This method will never need to be called, as there is one (1) ScriptletExpander for
        /// each Scriptlet.
        /// </summary>
        public void ResizeAllScriptlets(DisplayStyle newStyle)
        {
        }

        /// <summary>
        /// This method is called by the scriptlet itself to get its current style.
        /// </summary>
        public DisplayStyle GetStyle(string scriptletName)
        {
            return this.scriptlet.Scriptlet.Style;
        }

        /// <summary>
        /// This method is called by the scriptlet itself to set its new style.  Since this will
        /// never need to change with a ScriptletExpander, we simply return nothing.
        /// </summary>
        public void SetStyle(string scriptletName, DisplayStyle style)
        {
        }

        /// <summary>
        /// Called by the scriptlet to get a view attribute on the HTML render element.
        /// </summary>
        /// <param name="name">The name of the attribute.</param>
        public string GetBrowserAttribute(string name)
        {
            // Wraps the browser in a new FormsWebBrowser on every call.
            return this.attributes.Get(new FormsWebBrowser(this.browser), name);
        }

        /// <summary>
        /// Returns the Controller that is being used by the displayed Scriptlet.
        /// </summary>
        public ScriptletController GetController(string name)
        {
            return this.scriptlet.Scriptlet.ScriptletController;
        }

        /// <summary>
        /// Returns the scriptlet, since there is only one Scriptlet bound to this ScriptletExpander,
        /// there is no need to use the name of the scriptlet to distinguish it.
        /// </summary>
        public ViewableScriptlet GetScriptlet(string name)
        {
            return this.scriptlet;
        }

        /// <summary>
        /// Gets a list of Scriptlets that are currently displaying.  This will always get a 1 element sized list
        /// containing the Scriptlet that is being displayed by this ScriptletExpander object.
        /// </summary>
        public List<ViewableScriptlet> Scriptlets
        {
            // A new one-item list is built on every read, so changes to it have no effect on this
            // expander.
            get { return new List<ViewableScriptlet>(new ViewableScriptlet[] { this.scriptlet }); }
        }

        /// <summary>
        /// Translates a point usually used in an Onmousemove or "position" call in JavaScript to the new position,
        /// but a point relative to the origin of the screen.
        ///
        /// The default implementation of this method makes the assumption that we are a browser control, which we are
        /// not.  However, the code has been written to work with this functionality.
        /// </summary>
        public Point PointToScreen(Point point)
        {
            return browser.PointToScreen(point);
        }

        /// <summary>
        /// Determines if a point is within the bounds of this ScriptletExpander.
        /// </summary>
        public bool IsPointInBounds(Point point)
        {
            // The bounds are the browser's, from 0 up to but not including its width and height.
            if (point.X < 0 || point.Y < 0)
            {
                return false;
            }

            Size size = browser.Size;

            if (point.X >= size.Width || point.Y >= size.Height)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the DisplayStyle name of the currently displayed Scriptlet.
        /// </summary>
        public string GetStyleName(string scriptletName)
        {
            return GetStyle(scriptletName).Name;
        }

        /// <summary>
        /// This has no meaning with the current implementation of the ScriptletExpander, as the only
        /// DisplayStyle available in this Advanced Tools scheme is the hidden ExpandableActionItem.
        /// </summary>
        public void SetStyleName(string scriptletName, string styleName)
        {
            SetStyle(scriptletName, DisplayStyle.Lookup(styleName));
        }

        /// <summary>
        /// Displays the supplied Scriptlet in this ScriptletExpander.
        /// </summary>
        public void DisplayScriptlet(object scriptlet)
        {
            DisplayScriptlet ((ViewableScriptlet)scriptlet);
        }

        /// <summary>
        /// This method is called when the Trigger has changed, and the Category containing
        /// that scriptlet has a displayer delegate.  This displayer delegate navigates to this
        /// method with no security checks, meaning that the caller can be anything, and must
        /// be on the main thread.
        ///
        /// This method just gives the control over to the onTriggerChanged delegate given in
        /// the AddToTable() method.
        /// </summary>
        public void ScriptletTriggerValueChanged(object scriptlet, bool newValue)
        {
            if (this.onTriggerChanged != null)
            {
                // The object passed in must be a Scriptlet, or this cast throws.
                this.onTriggerChanged((Scriptlet) scriptlet, newValue);
            }
        }

        public JavaScriptQueueInterface JavaScriptQueue
        {
            get { return this.queue; }
        }
        #endregion


        #region ScriptletView Members
        public string GetWebPageContentsForDebugging()
        {
            return "Not implemented";
        }
        #endregion

        /// <summary>
        /// Expands the expander when the scriptlet's current style is an expanded one.
        /// </summary>
        private void SetExpansionFromScriptlet()
        {
            DisplayStyle style = this.scriptlet.Scriptlet.Style;
            if (style.Name != null)
            {
                // Any style name that contains "Expanded" expands the panel, e.g.
                // "ExpandedActionItem".
                expander.IsExpanded = style.Name.Contains("Expanded");
            }
            else
            {
                expander.IsExpanded = false;
            }
        }

        private void UndisplayCurrentSciptlet()
        {
            if (this.scriptlet != null)
            {
                // Removes the redisplay hook so the old scriptlet can no longer redraw into this
                // view.
                this.scriptlet.Scriptlet.OnRequireRedisplay = null;
                this.scriptlet.SetView(null);
            }
        }

        private static void browser_SizeChanged(object sender, EventArgs e)
        {
            Control control = sender as Control;
            if (control != null)
            {
                ScriptletExpander scriptletExpander = control.Tag as ScriptletExpander;
                if (scriptletExpander != null)
                {
                    // Passes the new browser width on to the scriptlet's controller.
                    scriptletExpander.scriptlet.Scriptlet.ScriptletController.SetNewBrowserWidth(control.Width);
                }
            }
        }

        /// <summary>
        /// Runs and clears the delegates waiting for the next status update.
        /// </summary>
        private void OnStatusSet()
        {
            // Copies and clears under the lock, then runs outside it, so a delegate may add itself
            // again for the next status.
            List<ExecuteOperationDelegate> pending = new List<ExecuteOperationDelegate>();
            lock (onStatusSetDelegates)
            {
                pending.AddRange(onStatusSetDelegates);
                onStatusSetDelegates.Clear();
            }

            foreach (ExecuteOperationDelegate operation in pending)
            {
                operation();
            }
        }

        /// <summary>
        /// Adds a delegate that is run once the next time the status is set.
        /// </summary>
        public void AddOnStatusSetDelegate(ExecuteOperationDelegate d)
        {
            // Null delegates are ignored.
            if (d != null)
            {
                lock (onStatusSetDelegates)
                {
                    onStatusSetDelegates.Add(d);
                }
            }
        }
    }
}
