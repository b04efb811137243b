/*
 * Shows one category's scriptlets as expander rows in a scrolling table, with links that expand or
 * collapse every row at once. The constructor asks the scriptlet loader for the category and
 * passes LoadScriptlets as the completion callback. LoadScriptlets fills the table and then runs
 * any navigation requests that were queued while loading. ScriptletTriggerChanged adds or removes
 * a single row when a scriptlet's trigger flips. The factory at the end builds these pages per
 * category and supplies a hash string for each.
 */
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.loader;
using meldanix.models.properties;
using meldanix.interfaces;
using meldanix.views.panels;
using meldanix.views.helpers;
using meldanix.views.custom.controls;
using meldanix.controllers.actions.pagenav;
using meldanix.helpers.externalinterfaces;
using meldanix.views.custom.utilities;
using meldanix.controllers;
using System.Drawing;
using meldanix.controllers.actions;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

using System;

namespace meldanix.views.pages.actionitemview {
    /// <summary>
    /// A cached page: HidePage and ShowPage revoke and re-register element infos while GAPIProvider
    /// is enabled.
    /// </summary>
    public class ActionItemView : ElementPanel, ICachedPage {
        /// <summary>
        /// Returns a factory that builds this page for the given category on demand.
        /// </summary>
        public static IPageFactory getPageFactory(Category cat) {
            return new ActionItemViewFactory(cat);
        }

        Category category;
        /// <summary>
        /// Handed back to the loader from LoadScriptlets; it routes trigger changes to
        /// ScriptletTriggerChanged.
        /// </summary>
        TriggerChangeDisplayFacade thisFacade_;
        /// <summary>
        /// Work waiting for loading to finish, filled by NavigateToScriptlet; all access goes
        /// through a lock on this list.
        /// </summary>
        List<ExecuteOperationDelegate> onScriptletsLoadedDelegates = new List<ExecuteOperationDelegate>();
        /// <summary>
        /// Set by OnScriptletsLoaded; NavigateToScriptlet reads it to choose between acting now and
        /// queuing.
        /// </summary>
        bool scriptletsLoaded = false;

        public ActionItemView(Category category) : base(true) {
            this.InitializeComponent();
            this.Name = category.Name;

            expandLink.SmartFont = seperator1.SmartFont = collapseLink.SmartFont = new SmartFont(SmartFontSize.Small_1); ;

            expandLink.LinkColor = seperator1.ForeColor = collapseLink.LinkColor = Color.White;

            expandLink.Text = MeldanixLocalization.GetString("SystemInformation.expandAllDetails");
            // The collapse action is also placed in the helper's action group below; the expand
            // action is not.
            expandLink.Action = new SubpageSimple(expandLink.Name, SubpageUpdates.AddAll, expandLink.Text);

            collapseLink.Text = MeldanixLocalization.GetString("SystemInformation.collapseAllDetails");
            collapseLink.Action = new SubpageSimple(collapseLink.Name, SubpageUpdates.RemoveAll, collapseLink.Text);

            this.category = category;
            thisFacade_ = new TriggerChangeDisplayFacade(null, new TriggerValueChangeDelegate(ScriptletTriggerChanged));

            ScriptletLoader loader = MainController.Instance.ScriptletLoader;
            // PreEnumerate runs before LoadCategory; LoadScriptlets receives the loaded scriptlets
            // when loading completes.
            MainController.PreEnumerate();
            loader.LoadCategory(category, new OnCompleteDelegate(LoadScriptlets));

            Initialize(scrollingPanel,
                new ActionableElementHelper(
                    new Control[] { expandLink, collapseLink },
                    new List<List<IAction>>() { new List<IAction>() { collapseLink.Action } }
                    )
                );

            // This transaction label must match the EndRegistrationTransaction call in
            // LoadScriptlets, which closes it.
            if (GAPIProvider.IsEnabled) {
                GAPIProvider.BeginRegistrationTransaction(this, "Constructor and LoadScriplets");
            }
        }

        private ScriptletDisplayer LoadScriptlets(List<ViewableScriptlet> scripts) {
            // The comparison takes y before x, so the order is by descending Priority; priorities
            // 1, 5, 3 become rows 5, 3, 1.
            scripts.Sort(delegate(ViewableScriptlet x, ViewableScriptlet y) { return y.Scriptlet.Priority.CompareTo(x.Scriptlet.Priority); });

            foreach (ViewableScriptlet script in scripts) {
                // Each row gets the same trigger callback, so later trigger changes can add or
                // remove rows from this table.
                ScriptletExpander e = ScriptletExpander.AddToTable(scriptletTable, script, "JALDALIXExpanderTemplate", new TriggerValueChangeDelegate(ScriptletTriggerChanged), this);
                actionableElementHelper.AddActionableElementToTypeGroup(e);
            }

            if (GAPIProvider.IsEnabled) {
                StandardElementInfoProviderInitialization();
                GAPIProvider.EndRegistrationTransaction(this, "Constructor and LoadScriplets");
            }

            // Logs the elapsed load time under the note key followed by the page name.
            double clock = StopWatchLogger.Clock();
            StopWatchLogger.NoteClock(StopWatchLogger.noteAIVPageLoadedForCat + this.Name, clock);
            
            // Runs after every row is in place, so queued navigations can find their expanders.
            OnScriptletsLoaded();

            return thisFacade_;
        }

        /// <summary>
        /// A true trigger converts the scriptlet and appends a new row. A false trigger removes the
        /// first expander whose scriptlet name matches, and the break ensures at most one row is
        /// removed.
        /// </summary>
        private void ScriptletTriggerChanged(Scriptlet script, bool newTrigger) {
            if (newTrigger) {
                ViewableScriptlet viewableScriptlet = ViewableScriptlet.CompleteScriptletConversion(script);
                ScriptletExpander e = ScriptletExpander.AddToTable(scriptletTable, viewableScriptlet, "JALDALIXExpanderTemplate", new TriggerValueChangeDelegate(ScriptletTriggerChanged), this);
                actionableElementHelper.AddActionableElementToTypeGroup(e);
            } else {
                foreach (object o in actionableElementHelper.GetActionableElementsInGroup(typeof(ScriptletExpander))) {
                    ScriptletExpander es = o as ScriptletExpander;
                    if (es.GetScriptlet(script.Name).Scriptlet.Name == script.Name) {
                        ScriptletExpander.RemoveFromTable(es, scriptletTable);
                        actionableElementHelper.RemoveActionableElement(es);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Revokes element infos while hidden; ShowPage registers them again.
        /// </summary>
        public void HidePage() {
            if (GAPIProvider.IsEnabled) {
                this.RevokeElementInfos();
            }
        }

        public void ShowPage() {
            if (GAPIProvider.IsEnabled) {
                this.ReregisterElementInfos();
            }


            // Logs the show time per category, like the load note in LoadScriptlets.
            double clock = StopWatchLogger.Clock();
            StopWatchLogger.NoteClock(StopWatchLogger.noteAIVPageShownForCat + this.Name, clock);
        }

        private void expandLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // The UpdateTransaction groups the action and all the expander state changes under a
            // single "expandAll" update.
            using (UpdateTransaction ut = new UpdateTransaction(this, "expandAll")) {
                MainController.Instance.ActionManager.Execute(this.expandLink.Action);
                foreach (ScriptletExpander es in actionableElementHelper.GetActionableElementsInGroup(typeof(ScriptletExpander))) {
                    es.IsExpanded = true;
                }
            }
        }

        private void collapseLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Same pattern as expand, with every expander set to collapsed.
            using (UpdateTransaction ut = new UpdateTransaction(this, "collapseAll")) {
                MainController.Instance.ActionManager.Execute(this.collapseLink.Action);

                foreach (ScriptletExpander es in actionableElementHelper.GetActionableElementsInGroup(typeof(ScriptletExpander))) {
                    es.IsExpanded = false;
                }
            }
        }

        /// <summary>
        /// The queue is copied and cleared under the lock, and the delegates run after the lock is
        /// released. Each queued delegate therefore runs only once.
        /// </summary>
        private void OnScriptletsLoaded() {
            scriptletsLoaded = true;

            List<ExecuteOperationDelegate> copy = new List<ExecuteOperationDelegate>();

            lock (onScriptletsLoadedDelegates) {
                onScriptletsLoadedDelegates.ForEach(delegate(ExecuteOperationDelegate d) {
                    copy.Add(d);
                });

                onScriptletsLoadedDelegates.Clear();
            }

            copy.ForEach(delegate(ExecuteOperationDelegate d) {
                d();
            });
        }

        /// <summary>
        /// Once loaded, this expands the first matching expander immediately. Before then, it
        /// queues work that finds the expander after loading and asks it to expand only when its
        /// status is set.
        /// </summary>
        public void NavigateToScriptlet(string name) {
            if (scriptletsLoaded) {
                foreach (ScriptletExpander es in actionableElementHelper.GetActionableElementsInGroup(typeof(ScriptletExpander))) {
                    if (es.GetScriptlet(name).Scriptlet.Name == name) {
                        es.IsExpanded = true;
                        break;
                    }
                }
            }
            else {
                lock (onScriptletsLoadedDelegates) {
                    onScriptletsLoadedDelegates.Add(delegate() {
                        foreach (ScriptletExpander es in actionableElementHelper.GetActionableElementsInGroup(typeof(ScriptletExpander))) {
                            if (es.GetScriptlet(name).Scriptlet.Name == name) {
                                es.AddOnStatusSetDelegate(new ExecuteOperationDelegate(delegate() {
                                    es.IsExpanded = true;
                                }));
                                break;
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Disposes the designer container only for an explicit dispose, then the base panel.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private SmartLinkLabel expandLink;
        private SmartLabel seperator1;
        private SmartLinkLabel collapseLink;
        private DoubleBufferedPanel scrollingPanel;
        new private DoubleBufferedTableLayoutPanel bodyLayout;
        private DoubleBufferedTableLayoutPanel scriptletTable;
        
        /// <summary>
        /// Row 0 holds "expand / collapse" aligned right. Row 1 holds the scrolling panel, which
        /// spans all three columns. The auto-sized scriptletTable is docked to the top of that
        /// panel, so it grows with its rows and the panel scrolls.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.bodyLayout = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.expandLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.seperator1 = new meldanix.views.custom.controls.SmartLabel();
            this.collapseLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.scrollingPanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.scriptletTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.bodyLayout.SuspendLayout();
            this.scrollingPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bodyLayout
            // 
            this.bodyLayout.ColumnCount = 3;
            this.bodyLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.bodyLayout.Controls.Add(this.expandLink, 0, 0);
            this.bodyLayout.Controls.Add(this.seperator1, 1, 0);
            this.bodyLayout.Controls.Add(this.collapseLink, 2, 0);
            this.bodyLayout.Controls.Add(this.scrollingPanel, 0, 1);
            this.bodyLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyLayout.Location = new System.Drawing.Point(0, 0);
            this.bodyLayout.Name = "bodyLayout";
            this.bodyLayout.RowCount = 2;
            this.bodyLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.bodyLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bodyLayout.Size = new System.Drawing.Size(498, 402);
            this.bodyLayout.TabIndex = 0;
            // 
            // expandLink
            // 
            this.expandLink.Action = null;
            this.expandLink.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.expandLink.ApplyDialogStyle = true;
            this.expandLink.AutoSize = true;
            this.expandLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.expandLink.Location = new System.Drawing.Point(343, 0);
            this.expandLink.Name = "expandLink";
            this.expandLink.Size = new System.Drawing.Size(62, 13);
            this.expandLink.TabIndex = 0;
            this.expandLink.TabStop = true;
            this.expandLink.Text = "expandLink";
            this.expandLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.expandLink_LinkClicked);
            // 
            // seperator1
            // 
            this.seperator1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.seperator1.ApplyDialogStyle = true;
            this.seperator1.AutoSize = true;
            this.seperator1.Location = new System.Drawing.Point(411, 0);
            this.seperator1.Name = "seperator1";
            this.seperator1.Size = new System.Drawing.Size(12, 13);
            this.seperator1.TabIndex = 1;
            this.seperator1.Text = "/";
            this.seperator1.UseMnemonic = false;
            // 
            // collapseLink
            // 
            this.collapseLink.Action = null;
            this.collapseLink.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.collapseLink.ApplyDialogStyle = true;
            this.collapseLink.AutoSize = true;
            this.collapseLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.collapseLink.Location = new System.Drawing.Point(429, 0);
            this.collapseLink.Name = "collapseLink";
            this.collapseLink.Size = new System.Drawing.Size(66, 13);
            this.collapseLink.TabIndex = 2;
            this.collapseLink.TabStop = true;
            this.collapseLink.Text = "collapseLink";
            this.collapseLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.collapseLink_LinkClicked);
            // 
            // scrollingPanel
            // 
            this.scrollingPanel.AutoScroll = true;
            this.bodyLayout.SetColumnSpan(this.scrollingPanel, 3);
            this.scrollingPanel.Controls.Add(this.scriptletTable);
            this.scrollingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollingPanel.Location = new System.Drawing.Point(3, 16);
            this.scrollingPanel.Name = "scrollingPanel";
            this.scrollingPanel.Size = new System.Drawing.Size(492, 383);
            this.scrollingPanel.TabIndex = 3;
            this.scrollingPanel.ThisThumbScroll = true;
            // 
            // scriptletTable
            // 
            this.scriptletTable.AutoSize = true;
            this.scriptletTable.ColumnCount = 1;
            this.scriptletTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scriptletTable.Dock = System.Windows.Forms.DockStyle.Top;
            this.scriptletTable.Location = new System.Drawing.Point(0, 0);
            this.scriptletTable.Name = "scriptletTable";
            this.scriptletTable.RowCount = 1;
            this.scriptletTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.scriptletTable.Size = new System.Drawing.Size(492, 0);
            this.scriptletTable.TabIndex = 0;
            // 
            // ActionItemView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.bodyLayout);
            this.Name = "ActionItemView";
            this.Size = new System.Drawing.Size(498, 402);
            this.bodyLayout.ResumeLayout(false);
            this.bodyLayout.PerformLayout();
            this.scrollingPanel.ResumeLayout(false);
            this.scrollingPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }

    /// <summary>
    /// Creates ActionItemView pages for a single category.
    /// </summary>
    class ActionItemViewFactory : IPageFactory {
        Category cat;

        public ActionItemViewFactory(Category cat) {
            this.cat = cat;
        }

        /// <summary>
        /// Starts from object's ToString, which gives the type's full name, and appends a category
        /// suffix. For Diagnostics the result ends in "_Diagnostics". Categories not listed get no
        /// suffix and therefore share one hash.
        /// </summary>
        public string getHash() {
            string hash = base.ToString();
            if (cat == Category.NewsAndInformation)
                hash += "_NewsAndInformation";
            else if (cat == Category.HealthActionItem)
                hash += "_SystemHealth";
            else if (cat == Category.SecurityActionItem)
                hash += "_Security";
            else if (cat == Category.Diagnostics)
                hash += "_Diagnostics";

            return hash;
        }

        /// <summary>
        /// Builds a new page on every call, so the page starts loading its category again.
        /// </summary>
        public object getNewPage() {
            return new ActionItemView(cat);
        }
    }


}
