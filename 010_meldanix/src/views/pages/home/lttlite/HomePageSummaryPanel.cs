/*
 * Shows a home-page panel that lists summarizable messages in a table grid, ordered by priority,
 * with the header labels in row 0. After device enumeration finishes, it subscribes to scriptlet
 * changes in four categories; each failed, unknown or script-error scriptlet becomes a row unless
 * its group is dismissed, and its row is removed once the status changes. The `items` list and
 * `scriptletItems` dictionary must stay in step with the grid's rows and row styles. Dismissing a
 * row removes it and re-raises `DismissMessage`; the show-dismissed link resets all flags and
 * raises `ShowDismissedMessages`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.tonopah;
using meldanix.helpers.externalinterfaces;
using meldanix.models.alerts;
using meldanix.models.messages;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.controller;
using meldanix.models.scriptlet.loader;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.interfaces;

namespace meldanix.views.pages.home.lttlite
{
    public class HomePageSummaryPanel : UserControl
    {
        #region Events

        /// <summary>
        /// Raised after a row has already been removed from the grid, with that row as the sender.
        /// </summary>
        public event SummarizableMessageEventHandler DismissMessage;
        public event EventHandler ShowDismissedMessages;

        #endregion

        #region Fields

        /// <summary>
        /// Kept in display order, highest priority first; `items[i]` sits in grid row i+1 because
        /// row 0 holds the header labels.
        /// </summary>
        List<HomePageSummaryItem> items = new List<HomePageSummaryItem>();
        /// <summary>
        /// Maps a scriptlet name to its row, so repeated updates don't add duplicates and a
        /// recovered scriptlet's row can be found and removed.
        /// </summary>
        Dictionary<String, HomePageSummaryItem> scriptletItems = new Dictionary<String, HomePageSummaryItem>();
        
        #endregion

        #region Constructor

        public HomePageSummaryPanel()
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            BackColor = Color.Transparent;

            AddLocalizations();

            countryLabel.Click += delegate { MainController.Instance.ActionManager.Execute(new ShowApplicationSettingsPage()); };

            // The country label follows country changes only when global content display is on;
            // otherwise it is hidden and not updated.
            if (TonopahSettings.Get.GlobalDisplayContent)
            {
                TonopahSettings.Get.RegisterCountryChangedObserver(OnUpdateMessageSource);
            }
            else
            {
                countryLabel.Visible = false;
            }

            SetShowDismissedVisibility();
            MainController.Instance.EnumerationManager.OnEnumerationFinished += EnumerationManager_OnEnumerationFinished;

            // Right padding the width of a vertical scrollbar keeps the scrollbar, when shown,
            // from covering the last column.
            grid.Padding = new Padding(0, 0, SystemInformation.VerticalScrollBarWidth, 0);
            grid.Scroll += delegate(object a, ScrollEventArgs b) { InvalidateGrid(); };
            grid.MouseWheel += delegate(object a, MouseEventArgs b) { InvalidateGrid(); };
            showDismissedLink.Click += new EventHandler(OnDismissedLinkClick);

            noMessagesLabel.SmartFont = new SmartFont(SmartFontSize.Header_1);
        }

        #endregion

        #region Methods

        private void InvalidateGrid()
        {
            // When scrolling or resizing the grid, sometimes it doesn't invalidate itself.
            // This is a total hack to be sure it always updates the screen smoothly
            grid.Invalidate();
        }

        /// <summary>
        /// Registers one change callback per category, each re-running `UpdateScriptlets` for that
        /// category. `Invoke` then runs the icon refresh synchronously on the control's thread.
        /// </summary>
        private void EnumerationManager_OnEnumerationFinished(object source, EnumerationFinishedEventArgs args)
        {
            AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.HealthActionItem,
                delegate
                {
                    UpdateScriptlets(Category.HealthActionItem);
                });

            AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.SecurityActionItem,
                delegate
                {
                    UpdateScriptlets(Category.SecurityActionItem);
                });

            AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.NewsAndInformation,
                delegate
                {
                    UpdateScriptlets(Category.NewsAndInformation);
                });

            AlertsCache.Instance.mgrScriptCategoryResults.RegisterScriptletChangeForCategory(Category.Diagnostics,
                delegate
                {
                    UpdateScriptlets(Category.Diagnostics);
                });

            Invoke(new meldanix.controllers.Action(
                delegate
                {
                    HomePageSummaryItemIcon.SetSystemHealthImage();
                    foreach (HomePageSummaryItem item in items)
                    {
                        item.Icon.Invalidate();
                    }
                }));
        }
        
        /// <summary>
        /// Example: a scriptlet named X fails, so a row is added under key X. A second failed
        /// update finds X and adds nothing. When X later has any other status, its row and key are
        /// removed and its stored received date is cleared.
        /// </summary>
        private void UpdateScriptlets(Category category)
        {
            foreach (ViewableScriptlet scriptlet in ScriptletLoader.Instance.GetLoadedCategory(category))
            {
                if (scriptlet.Scriptlet.Status == ActionItemStatusCode.Failed ||
                    scriptlet.Scriptlet.Status == ActionItemStatusCode.Unknown ||
                    scriptlet.Scriptlet.Status == ActionItemStatusCode.ScriptError)
                {
                    if (!scriptletItems.ContainsKey(scriptlet.Name))
                    {
                        ScriptletMessage message = new ScriptletMessage();
                        message.InitializeFromScriptlet(scriptlet.Scriptlet);

                        String group = message.Group;

                        // The callback re-runs this update for the same category and is handed to
                        // `DismissFlag.Get` along with the group.
                        ExecuteOperationDelegate updater = delegate { UpdateScriptlets(category); };
                        if (!DismissFlag.Get(group, updater))
                        {
                            HomePageSummaryItem item = AddNewMessage(message);
                            scriptletItems.Add(scriptlet.Name, item);
                        }
                    }
                }
                else if (scriptletItems.ContainsKey(scriptlet.Name))
                {
                    RemoveItem(scriptletItems[scriptlet.Name]);
                    Storage.RemoveMessageReceivedDate(scriptlet.Name);
                }
            }
            
        }

        /// <summary>
        /// Fills a rectangle inset by 1 pixel with 5-pixel rounded corners, using a 90-degree
        /// gradient from light gray to darker gray, then outlines it in white.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle rect = new Rectangle(new Point(0, 0), Size);
            rect.Inflate(-1, -1);
            GraphicsPath path = GraphicsUtility.RoundACorner(rect, 5, GraphicsUtility.CurveType.All);

            LinearGradientBrush brush = new LinearGradientBrush(rect,
                Color.FromArgb(242, 242, 242), Color.FromArgb(179, 179, 179), 90);
            e.Graphics.FillPath(brush, path);

            e.Graphics.DrawPath(Pens.White, path);
        }

        private void AddLocalizations()
        {
            showDismissedLink.Text = MeldanixLocalization.GetString("homepage.messages.show.dismissed");
            messageLabel.Text = MeldanixLocalization.GetString("homepage.messages.message");
            dateLabel.Text = MeldanixLocalization.GetString("homepage.messages.date");
            noMessagesLabel.Text = MeldanixLocalization.GetString("homepage.messages.no.important");
            // Fills in the country label's text once at construction.
            OnUpdateMessageSource();
        }

        void OnUpdateMessageSource()
		{
            // Substitutes the current localized country name for the {country} placeholder.
            countryLabel.Text = MeldanixLocalization.GetString("homepage.messages.country").Replace("{country}",
                TonopahSettings.Get.LocalizedCountryString);
		}

        public HomePageSummaryItem AddNewMessage(ISummarizableMessage message)
        {
            // Adds one absolute 30-pixel row style per item, so the style count stays at items
            // plus the header row.
            grid.RowStyles.Add(new RowStyle(SizeType.Absolute, 30.0f));

            HomePageSummaryItem item = new HomePageSummaryItem(message);

            // Finds the first position holding a lower priority, or an equal priority when the
            // message is new. Example: with priorities [3,2,2,1], a non-new priority-2 item lands
            // at index 3, after both 2s; a new one lands at index 1.
            int index = 0;
            for (; index < items.Count; ++index)
            {
                if ((items[index].Priority < item.Priority) || (items[index].Priority == item.Priority && message.IsNew))
                    break;
            }

            item.AddToGrid(grid, index + 1);
            items.Insert(index, item);

            item.DismissMessage += OnDismissMessage;

            // Every item after the insertion point shifts down one grid row to stay at its list
            // index plus one.
            for (int i = index + 1; i < items.Count; i++)
                items[i].MoveToRow(grid, i + 1);

            noMessagesLabel.Visible = false;
            
            return item;
        }

        void OnDismissedLinkClick(object sender, EventArgs e)
        {
            // Flags are reset before the event, so a listener that re-adds messages no longer sees
            // them as dismissed.
            DismissFlag.ResetAllDismissedFlags();

            if (ShowDismissedMessages != null)
                ShowDismissedMessages(this, new EventArgs());
        }

        /// <summary>
        /// If the item is not in the list, only its dictionary entry is dropped; the empty check
        /// still runs.
        /// </summary>
        void RemoveItem(HomePageSummaryItem item)
        {
            if (scriptletItems.ContainsKey(item.Name))
            {
                scriptletItems.Remove(item.Name);
            }

            int index = items.IndexOf(item);

            if (index >= 0)
            {
                items.RemoveAt(index);
                item.RemoveFromGrid(grid);

                // Later items move up one row, and the row style at index+1 is dropped, keeping
                // styles matched to the rows in use.
                for (int i = index; i < items.Count; i++)
                    items[i].MoveToRow(grid, i + 1);

                grid.RowStyles.RemoveAt(index + 1);
            }

            if (items.Count == 0)
                noMessagesLabel.Visible = true;
        }

        /// <summary>
        /// The sender is cast with `as`, and the original sender and arguments are forwarded to
        /// `DismissMessage` listeners.
        /// </summary>
        void OnDismissMessage(object sender, SummarizableMessageEventArgs e)
        {
            RemoveItem(sender as HomePageSummaryItem);

            // Let our caller know the guy got dismissed
            if (this.DismissMessage != null)
                DismissMessage(sender, e);
        }

        private void SetShowDismissedVisibility()
        {
            // Called off the UI thread, this method re-posts itself asynchronously and returns, so
            // the link is only touched on the control's thread.
            if (InvokeRequired)
            {
                BeginInvoke(new ExecuteOperationDelegate(SetShowDismissedVisibility));
                return;
            }

            // Passes itself to `AreAnyDismissed` as a callback.
            bool anyDismissed = DismissFlag.AreAnyDismissed(SetShowDismissedVisibility);
            showDismissedLink.Visible = anyDismissed;
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer container's components, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up a grid of four columns: a fixed 22-pixel column, message and date columns
        /// splitting the remaining width about 72/28, and a column with default style. It starts
        /// with the single header row.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.noMessagesLabel = new meldanix.views.custom.controls.SmartLabel();
            this.showDismissedLink = new meldanix.views.custom.controls.SmartLinkLabel();
            this.countryLabel = new meldanix.views.custom.controls.SmartLinkLabel();
            this.grid = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.messageLabel = new meldanix.views.custom.controls.SmartLabel();
            this.dateLabel = new meldanix.views.custom.controls.SmartLabel();
            this.grid.SuspendLayout();
            this.SuspendLayout();
            // 
            // noMessagesLabel
            // 
            this.noMessagesLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.noMessagesLabel.ApplyDialogStyle = true;
            this.noMessagesLabel.BackColor = System.Drawing.Color.Transparent;
            this.noMessagesLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(167)))), ((int)(((byte)(167)))), ((int)(((byte)(167)))));
            this.noMessagesLabel.Location = new System.Drawing.Point(24, 162);
            this.noMessagesLabel.Name = "noMessagesLabel";
            this.noMessagesLabel.Size = new System.Drawing.Size(495, 76);
            this.noMessagesLabel.TabIndex = 4;
            this.noMessagesLabel.Text = "noMessagesLabel";
            this.noMessagesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.noMessagesLabel.UseMnemonic = false;
            // 
            // showDismissedLink
            // 
            this.showDismissedLink.Action = null;
            this.showDismissedLink.ActiveLinkColor = System.Drawing.Color.Blue;
            this.showDismissedLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.showDismissedLink.ApplyDialogStyle = true;
            this.showDismissedLink.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.showDismissedLink.LinkColor = System.Drawing.Color.Blue;
            this.showDismissedLink.Location = new System.Drawing.Point(286, 345);
            this.showDismissedLink.Name = "showDismissedLink";
            this.showDismissedLink.Size = new System.Drawing.Size(250, 21);
            this.showDismissedLink.TabIndex = 3;
            this.showDismissedLink.TabStop = true;
            this.showDismissedLink.Text = "showDismissedLink";
            this.showDismissedLink.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // countryLabel
            // 
            this.countryLabel.Action = null;
            this.countryLabel.ActiveLinkColor = System.Drawing.Color.Blue;
            this.countryLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.countryLabel.ApplyDialogStyle = true;
            this.countryLabel.AutoSize = true;
            this.countryLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.countryLabel.LinkColor = System.Drawing.Color.Blue;
            this.countryLabel.Location = new System.Drawing.Point(7, 345);
            this.countryLabel.Name = "countryLabel";
            this.countryLabel.Size = new System.Drawing.Size(68, 13);
            this.countryLabel.TabIndex = 2;
            this.countryLabel.TabStop = true;
            this.countryLabel.Text = "countryLabel";
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.AutoScroll = true;
            this.grid.ColumnCount = 4;
            this.grid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.grid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 72.22222F));
            this.grid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 27.77778F));
            this.grid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.grid.Controls.Add(this.messageLabel, 1, 0);
            this.grid.Controls.Add(this.dateLabel, 2, 0);
            this.grid.Location = new System.Drawing.Point(9, 5);
            this.grid.Name = "grid";
            this.grid.RowCount = 1;
            this.grid.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.grid.Size = new System.Drawing.Size(531, 337);
            this.grid.TabIndex = 0;
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.messageLabel.ApplyDialogStyle = true;
            this.messageLabel.Location = new System.Drawing.Point(27, 13);
            this.messageLabel.Margin = new System.Windows.Forms.Padding(5, 13, 5, 10);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(357, 21);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.Text = "Message";
            this.messageLabel.UseMnemonic = false;
            // 
            // dateLabel
            // 
            this.dateLabel.ApplyDialogStyle = true;
            this.dateLabel.AutoSize = true;
            this.dateLabel.Location = new System.Drawing.Point(394, 13);
            this.dateLabel.Margin = new System.Windows.Forms.Padding(5, 13, 5, 10);
            this.dateLabel.Name = "dateLabel";
            this.dateLabel.Size = new System.Drawing.Size(30, 13);
            this.dateLabel.TabIndex = 1;
            this.dateLabel.Text = "Date";
            this.dateLabel.UseMnemonic = false;
            // 
            // HomePageSummaryPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.noMessagesLabel);
            this.Controls.Add(this.showDismissedLink);
            this.Controls.Add(this.countryLabel);
            this.Controls.Add(this.grid);
            this.Name = "HomePageSummaryPanel";
            this.Size = new System.Drawing.Size(543, 368);
            this.grid.ResumeLayout(false);
            this.grid.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private DoubleBufferedTableLayoutPanel grid;
        private SmartLabel messageLabel;
        private SmartLabel dateLabel;
        private SmartLinkLabel countryLabel;
        private SmartLinkLabel showDismissedLink;
        private SmartLabel noMessagesLabel;

        #endregion
    }
}
