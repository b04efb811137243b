/*
 * Builds one summary row for a message as four controls: an icon, a title link, a date label and a
 * dismiss link, placed in columns 0 to 3 of a TableLayoutPanel. Clicking the title runs the
 * message's click action. Clicking dismiss sets the message group's DismissFlag, and the flag's
 * change callback raises DismissMessage. When the message is viewed, the bold fonts for new
 * messages are replaced.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Imaging;
using asapi;
using meldanix.controllers;
using meldanix.helpers.externalinterfaces;
using meldanix.models.messages;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.helpers;
using meldanix.models.properties;
using meldanix.models.scriptlet.actions;
using meldanix.models.scriptlet.controller;
using System.Text.RegularExpressions;

namespace meldanix.views.pages.home.lttlite
{
    public class HomePageSummaryItem
    {
        #region Controls
        public SmartLinkLabel Title { get; private set; }
        public SmartLabel Date { get; private set; }
        public HomePageSummaryItemIcon Icon { get; private set; }
        public SmartLinkLabel DismissLink { get; private set; }
        #endregion

        #region Data Members
        private ISummarizableMessage message_;
        public event SummarizableMessageEventHandler DismissMessage;
        public double Priority { get; private set; }
        public ActionItemStatusCode Status { get; private set; }
        public string Location { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Title and Date must exist before NewMessageViewed is subscribed, since its handler
        /// replaces their fonts. The DismissFlag.Get call registers OnDismissFlagChanged under
        /// DismissId. Its return value is not used here, so the item reacts only through that
        /// callback.
        /// </summary>
        public HomePageSummaryItem(ISummarizableMessage message)
        {
            message_ = message;
            Priority = message_.Priority;
            CreateIcon();
            CreateLine();
            CreateTitle();
            CreateDate();
            CreateDismissLink();
            message_.NewMessageViewed += (a,b) => { OnNewMessageViewed(); };
            DismissFlag.Get(message_.Group, DismissId, OnDismissFlagChanged);
        }
        #endregion

        #region Properties
        public string Name
        {
            get
            {
                if (message_ != null) return message_.Name;
                return "";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each row holds the controls in a fixed order: icon in column 0, title in 1, date in 2
        /// and dismiss link in 3. MoveToRow and RemoveFromGrid act on the same four controls.
        /// </summary>
        public void AddToGrid(TableLayoutPanel grid, int row)
        {
            grid.Controls.Add(Icon, 0, row);
            grid.Controls.Add(Title, 1, row);
            grid.Controls.Add(Date, 2, row);
            grid.Controls.Add(DismissLink, 3, row);
        }

        public void RemoveFromGrid(TableLayoutPanel grid)
        {
            grid.Controls.Remove(Icon);
            grid.Controls.Remove(Title);
            grid.Controls.Remove(Date);
            grid.Controls.Remove(DismissLink);
        }

        public void MoveToRow(TableLayoutPanel grid, int row)
        {
            grid.SetRow(Icon, row);
            grid.SetRow(Title, row);
            grid.SetRow(Date, row);
            grid.SetRow(DismissLink, row);
        }

        private void CreateDismissLink()
        {
            DismissLink = new SmartLinkLabel
                          {
                              Text = MeldanixLocalization.GetString("homepage.messages.dismiss"),
                              TextAlign = ContentAlignment.MiddleRight,
                              Margin = new Padding(5, 3, 3, 0),
                              LinkBehavior = LinkBehavior.AlwaysUnderline,
                              LinkColor = Color.Blue,
                              ActiveLinkColor = Color.Blue,
                              AutoSize = true,
                              SmartFont = new SmartFont(SmartFontSize.Small_1)
                          };
            // Only sets the group's flag; the row is removed later, when the flag's change
            // callback reports it as set.
            DismissLink.Click += (a, b) => { ClickTracker.SendDismissInfo(message_.Group);DismissFlag.Set(message_.Group, true); };
        }

        private void CreateDate()
        {
            Date = new SmartLabel
                   {
                       Text = message_.ReceivedDate.ToString("MMM dd, yyyy"),
                       ForeColor = Color.FromArgb(123, 123, 123),
                       TextAlign = ContentAlignment.MiddleLeft,
                       SmartFont = new SmartFont(SmartFontSize.Small_2, message_.IsNew ? SmartFontStyle.Bold : SmartFontStyle.Regular),
                       Margin = new Padding(5, 3, 0, 0),
                       AutoSize = true
                   };
        }

        private void CreateTitle()
        {
            Title = new SmartLinkLabel
                    {
                        Dock = DockStyle.Top,
                        Text = StripHtml(message_.Title),
                        LinkBehavior = LinkBehavior.NeverUnderline,
                        LinkColor = Color.Black,
                        ActiveLinkColor = Color.Black,
                        Margin = new Padding(5,0,0,0),
                        SmartFont = new SmartFont(SmartFontSize.Small_1, message_.IsNew ? SmartFontStyle.Bold : SmartFontStyle.Regular),
                        AutoSizeVertical = false,
                        AutoSize = false,
                        AutoEllipsis = true,
                        TextAlign = ContentAlignment.MiddleLeft
                    };
            Title.Click += (a, b) => MainController.Instance.ActionManager.Execute(message_.ClickAction);
        }

        /// <summary>
        /// Removes each non-greedy &lt;...&gt; match, so "&lt;b&gt;New&lt;/b&gt; update" becomes
        /// "New update".
        /// </summary>
        private string StripHtml(string title)
        {
           Regex regex=new Regex(@"\<.*?\>");
           foreach (Match match in regex.Matches(title))
                title=title.Replace(match.Value, "");
           return title;

        }

        private void CreateIcon()
        {
            Icon = new HomePageSummaryItemIcon(message_);
        }
        #endregion

        #region Non-visual elements
        private void CreateLine()
        {
        }
        #endregion

        /// <summary>
        /// The flag is read again, re-registering the same callback under the same id. Once it is
        /// set, the registration is removed before DismissMessage is raised, so the event fires
        /// only once per item.
        /// </summary>
        private void OnDismissFlagChanged()
        {
            if (DismissFlag.Get(message_.Group, DismissId, OnDismissFlagChanged))
            {
                DismissFlag.RemoveOnChangeRegistration(message_.Group, DismissId);
                OnDismissMessage();
            }
        }

        private string DismissId { get { return "HomePageSummaryItem-" + message_.Name; } }

        private void OnDismissMessage()
        {
            if (DismissMessage != null) DismissMessage(this, new SummarizableMessageEventArgs(message_));
        }

        /// <summary>
        /// Replaces the fonts that CreateTitle and CreateDate chose from IsNew, so the bold style
        /// for new messages no longer applies. The Date keeps its Small_2 size.
        /// </summary>
        private void OnNewMessageViewed()
        {
            Title.SmartFont = new SmartFont();
            Date.SmartFont = new SmartFont(SmartFontSize.Small_2);
        }
    }

    public class HomePageSummaryItemIcon : Control
    {
        #region Constructor
        public HomePageSummaryItemIcon(ISummarizableMessage message)
        {
            message_ = message;
            Size = new Size(22, 22);
            Margin = new Padding(0);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }
        #endregion

        #region Data Members
        private ISummarizableMessage message_;
        public int ImageSize = 22;
        #endregion

        #region Overrides
        /// <summary>
        /// The background is drawn in an ImageSize square, centred vertically; a 30-pixel-high
        /// control puts it at y 4. The overlay is drawn over the same square, but only when
        /// ImageManager returns one.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Image image = ImageManager.GetImage(message_.SummaryBackgroundImage);
            Rectangle rectangle = new Rectangle(0, (Height - ImageSize)/2, ImageSize, ImageSize);
            e.Graphics.DrawImage(image, rectangle);
            Image overlayImage = ImageManager.GetImage(message_.SummaryOverlayImage);
            if (overlayImage != null)
                e.Graphics.DrawImage(overlayImage, rectangle);
        }
        #endregion

        /// <summary>
        /// Chooses the system health image once. It is the notebook image only when the chassis
        /// property reads "Laptop"; a missing property or any other value gives the desktop image.
        /// </summary>
        public static void SetSystemHealthImage()
        {
            if (!ScriptletMessage.IsSystemHealthImageSet)
            {
                DeviceProperty diChassis = asapicsharp.findDeviceProperty(DeviceCapability.Chassis(), "ChassisType");
                if (diChassis != null && diChassis.value().toString() == "Laptop")
                {
                    ScriptletMessage.SystemHealthImage = @"jaldalix\system_health_notebook_small_msgs";
                }
                else
                {
                    ScriptletMessage.SystemHealthImage = @"jaldalix\system_health_desktop_small_msgs";
                }
            }
        }
    }
}
