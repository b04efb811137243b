/*
 * Builds a breadcrumb trail the first time a page action runs after the control is created. The
 * constructor subscribes to the action manager's page-executed event. The handler scans page
 * history for the latest entry of each watched action type and adds a link and a ">" separator for
 * each qualifying entry. It then adds a plain label for the executed page and unsubscribes, so
 * each instance builds its trail once. Clicking a link re-executes the stored action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using meldanix.controllers;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.advancedtools
{
    public class ATBreadCrumbControl : UserControl
    {
        private System.ComponentModel.IContainer components;

        private meldanix.views.custom.controls.DoubleBufferedFlowLayoutPanel flowLayoutPanel;

        // We need to watch a certain set of page action types
        // These are the types that triggers a UI change in the breadcrumb control
        private List<Type> ActionTypes = new List<Type>();

        public ATBreadCrumbControl()
        {
            InitializeComponent();

            // The order of this list sets the order of the links, because a type is linked only if
            // its last history index exceeds that of the previously linked type.
            ActionTypes.Add(typeof(meldanix.controllers.actions.pagenav.ShowHomePage));
            ActionTypes.Add(typeof(meldanix.controllers.actions.pagenav.ShowSystemHealthPage));
            ActionTypes.Add(typeof(meldanix.controllers.actions.pagenav.ShowDiagnosticsAndToolsPage));
            ActionTypes.Add(typeof(meldanix.controllers.actions.pagenav.ShowCareCenterRunScriptPage));
            ActionTypes.Add(typeof(meldanix.controllers.actions.pagenav.ShowDiagnosticPage));
            ActionTypes.Add(typeof(meldanix.controllers.actions.pagenav.ShowDeviceLandingPage));
            ActionTypes.Add(typeof(meldanix.controllers.actions.pagenav.ShowDevicePage));
            ActionTypes.Add(typeof(meldanix.controllers.actions.pagenav.ShowScriptConfirmationPage));

            Customize();

            MainController.Instance.ActionManager.OnPageActionExecuted += new EventHandler<PageActionExecutedEvtArgs>(ActionManager_OnPageActionExecuted);
        }

        private void Customize()
        {
            // When the breadcrumb style setting is off, the control keeps its default look, and
            // the colour helpers below leave labels unchanged too.
            if (AppSetting.CONTROL_BREADCRUMB_STYLE.BoolValue)
            {
                this.BackgroundImage = (AppSetting.PAGE_THEME.EnumValue<Theme>() == Theme.Default) ? ImageManager.GetImage("systemtools\\breadcrumb") : ImageManager.GetImage("systemtools\\breadcrumb_ice");
                this.BackgroundImageLayout = ImageLayout.Stretch;
                this.BackColor = System.Drawing.Color.Transparent;
                // A height of 0 in MaximumSize means no height limit, so only the width is capped.
                this.flowLayoutPanel.MaximumSize = new System.Drawing.Size(864, 0);
            }
        }

        private void ActionManager_OnPageActionExecuted(object source, PageActionExecutedEvtArgs args)
        {
            // First locate the last occurrances of each of our action types
            int lastIndex = -1;
            int idx;
            SmartLinkLabel sll;
            SmartLabel sl;

            // These are the pages we want "history" links for
            foreach (Type t in ActionTypes)
            {
                Type capturedType = t;
                // FindLastIndex returns -1 when the type never occurs, and -1 never exceeds
                // lastIndex, so absent types get no link. Example: with history [Home,
                // DiagnosticsAndTools, Home, DevicePage], Home gives index 2 and is linked,
                // DiagnosticsAndTools gives 1 and is skipped as 1 ≤ 2, and DevicePage gives 3 but
                // is the newest entry.
                idx = MainController.Instance.ActionManager.PageHistory.List.FindLastIndex(delegate(IAction ia) { return ia.GetType() == capturedType; });

                if (idx > lastIndex)
                {
                    // The newest history entry (index Count-1) never becomes a link.
                    if ((MainController.Instance.ActionManager.PageHistory.Count - 1 != idx))
                    {
                        // This only works if the software history is thought of as a stack
                        IAction action = MainController.Instance.ActionManager.PageHistory.List[idx];

                        sll = new SmartLinkLabel();
                        sll.AutoSize = true;
                        sll.Margin = new Padding(3, 0, 0, 0);
                        sll.SmartFont = new SmartFont(SmartFontSize.Small_2);
                        // The tag keeps the action so HistoryAction_Click can re-execute it.
                        sll.Tag = action;
                        sll.Text = action.HeaderString;
                        CustomizeLinkColor(sll);
                        sll.LinkClicked += new LinkLabelLinkClickedEventHandler(HistoryAction_Click);
                        flowLayoutPanel.Controls.Add(sll);

                        sl = new SmartLabel();
                        sl.AutoSize = true;
                        sl.Margin = new Padding(3, 0, 0, 0);
                        sl.SmartFont = new SmartFont(SmartFontSize.Small_2);
                        sl.Text = ">";
                        CustomLabelColor(sl);
                        flowLayoutPanel.Controls.Add(sl);

                        lastIndex = idx;
                    }
                }
            }

            // This unlinked label for the executed page is added even when no history links were
            // created.
            sl = new SmartLabel();
            sl.AutoSize = true;
            sl.Margin = new Padding(3, 0, 0, 0);
            sl.SmartFont = new SmartFont(SmartFontSize.Small_2);
            sl.Text = args.PageAction.HeaderString;
            CustomLabelColor(sl);
            flowLayoutPanel.Controls.Add(sl);

            // For actions that require disabling to run tests, the whole control is disabled,
            // which blocks the history links as well.
            if (args.PageAction.RequiresDisablingToRunTests())
            {
                this.Enabled = false;
            }
            else
            {
                this.Enabled = true;
            }

            // After the first event the handler detaches, so later page actions do not add to this
            // trail. A new delegate for the same method and target compares equal, so this removes
            // the subscription made in the constructor.
            MainController.Instance.ActionManager.OnPageActionExecuted -= new EventHandler<PageActionExecutedEvtArgs>(this.ActionManager_OnPageActionExecuted);
        }

        private void CustomLabelColor(SmartLabel sl)
        {
            if (AppSetting.CONTROL_BREADCRUMB_STYLE.BoolValue)
                sl.ForeColor = System.Drawing.Color.White;
        }

        private void CustomizeLinkColor(SmartLinkLabel sll)
        {
            if (AppSetting.CONTROL_BREADCRUMB_STYLE.BoolValue)
            {
                sll.ForeColor = System.Drawing.Color.White;
                sll.LinkColor = System.Drawing.Color.White;
            }
        }

        private void HistoryAction_Click(Object source, LinkLabelLinkClickedEventArgs args)
        {
            // This cast relies on the handler being attached only to the link labels built above,
            // each tagged with an IAction.
            SmartLinkLabel sll = (SmartLinkLabel)source;
            IAction action = (IAction)sll.Tag;

            MainController.Instance.ActionManager.Execute(action);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // This also detaches the handler when no page action has fired yet. Removing a
                // handler that is not attached does nothing, and InitializeComponent always sets
                // components, so this branch runs on any disposing call.
                MainController.Instance.ActionManager.OnPageActionExecuted -= new EventHandler<PageActionExecutedEvtArgs>(ActionManager_OnPageActionExecuted);
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedFlowLayoutPanel(this.components);
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoSize = true;
            this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Padding = new System.Windows.Forms.Padding(3, 3, 3, 8);
            this.flowLayoutPanel.Size = new System.Drawing.Size(793, 26);
            this.flowLayoutPanel.TabIndex = 0;
            // 
            // ATBreadCrumbControl
            // 
            this.AutoSize = true;
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "ATBreadCrumbControl";
            this.Size = new System.Drawing.Size(793, 26);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
