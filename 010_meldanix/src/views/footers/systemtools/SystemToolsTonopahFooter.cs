/*
 * Builds a single-row footer at runtime by placing a logo image and a feedback link into the
 * designer's six-column table. It ties the table's enabled state to the application-wide
 * navigation switch. A clicked link runs a page action or opens the configured support URL, then
 * calls HandleNavigation, which turns navigation off and queues an asynchronous step that turns it
 * back on. Link styling is shared through MakeSmartLinkLabel and m_LinkTextColor, and the same
 * color is used for vertical separators.
 */
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.views.contextmenu;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.footers.systemtools
{
    public partial class SystemToolsTonopahFooter : UserControl
    {
        /// <summary>
        /// This is the shared text color for the links and separators this class creates. It is
        /// read when each control is built, so changing it affects only controls made afterwards.
        /// </summary>
        private Color m_LinkTextColor = Color.White;

        #region Constructors

        public SystemToolsTonopahFooter()
        {
            InitializeComponent();

            // Navigation is switched off globally as soon as this footer is built, and the event
            // subscription below is attached only after this call.
            MainController.Instance.EnableNavigation(false);

            MainController.Instance.OnEnableNavigation += Instance_OnEnableNavigation;
            AddLinks();
        }

        #endregion Constructors

        #region Private Methods

        private void Instance_OnEnableNavigation(bool enabled)
        {
            // Enabling or disabling the whole table affects every link inside it at once.
            tlpTonopahFootTable.Enabled = enabled;
        }

        /// <summary>
        /// insert commonly used links at the bottom.
        /// </summary>
        private void AddLinks()
        {
            int row = 0;   //only one row
            int col = 0;

            // Post-increment gives column 0 to the logo and column 1 to the feedback link. Column
            // 0 is the table's only percentage column, so it takes up the spare width and pushes
            // the link to the right.
            AddLogo(row, col++);
            AddFeedback(row, col++);
        }

        private void AddLogo(int row, int col)
        {
            PictureBox logo = new PictureBox();
            logo.Image = ImageManager.GetImage(@"systemtools\meldanix6_logo_tonopah");
            logo.Margin = new Padding(15, 0, 0, 0);
            logo.BackgroundImageLayout = ImageLayout.Zoom;
            // Top, Bottom and Left anchors stretch the logo to the row's height while keeping it
            // at the left of its cell. The 15-pixel left margin sets it in from the edge.
            logo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            tlpTonopahFootTable.Controls.Add(logo, col, row);
        }

        private void AddVerticalBars(int row, int col)
        {
            SmartLabel verticalBar = new SmartLabel();
            verticalBar.ForeColor = m_LinkTextColor;
            verticalBar.AutoSize = true;
            verticalBar.Dock = DockStyle.Right;
            verticalBar.Text = "|";
            // The 7-pixel top margin matches the one in MakeSmartLinkLabel, so a bar lines up with
            // the link text beside it.
            verticalBar.Margin = new Padding(0, 7, 0, 0);
            verticalBar.Padding = new Padding(0);
            tlpTonopahFootTable.Controls.Add(verticalBar, col, row);
        }

        private void AddDiagnostics(int row, int col)
        {
            SmartLinkLabel smartLinkLabel = MakeSmartLinkLabel();
            smartLinkLabel.Text = MeldanixLocalization.GetString(@"Homebutton.diagntools.title");
            smartLinkLabel.LinkClicked += s_LinkClickedDiagnosticis;
            tlpTonopahFootTable.Controls.Add(smartLinkLabel, col, row);
        }

        private SmartLinkLabel MakeSmartLinkLabel()
        {
            SmartLinkLabel smartLinkLabel = new SmartLinkLabel();
            smartLinkLabel.LinkColor = m_LinkTextColor;
            smartLinkLabel.SmartLinkLabelBehavior = SmartLinkLabelBehavior.AlwaysUnderline;
            smartLinkLabel.SmartFont.SetSmartFontSize(SmartFontSize.Normal);

            smartLinkLabel.AutoSize = true;
            // Right docking together with AutoSize keeps each link at its natural width on the
            // right side of its column.
            smartLinkLabel.Dock = DockStyle.Right;
            smartLinkLabel.Margin = new Padding(3, 7, 3, 0);
            return smartLinkLabel;
        }

        private void AddTools(int row, int col)
        {
            SmartLinkLabel smartLinkLabel = MakeSmartLinkLabel();
            smartLinkLabel.Text = MeldanixLocalization.GetString(@"homepage.tools");
            smartLinkLabel.LinkClicked += s_LinkClickedTools;
            tlpTonopahFootTable.Controls.Add(smartLinkLabel, col, row);
        }

        private void AddSupport(int row, int col)
        {
            SmartLinkLabel smartLinkLabel = MakeSmartLinkLabel();
            smartLinkLabel.Text = MeldanixLocalization.GetString(@"support");
            smartLinkLabel.LinkClicked += s_LinkClickedSupport;
            tlpTonopahFootTable.Controls.Add(smartLinkLabel, col, row);
        }

        private void AddFeedback(int row, int col)
        {
            SmartLinkLabel smartLinkLabel = MakeSmartLinkLabel();
            smartLinkLabel.Text = MeldanixLocalization.GetString(@"footer.feedback");
            // Feedback reuses the support handler, so it opens the same URL_WEB_SUPPORT page and
            // then runs HandleNavigation.
            smartLinkLabel.LinkClicked += s_LinkClickedSupport;
            tlpTonopahFootTable.Controls.Add(smartLinkLabel, col, row);
        }

        /// <summary>
        /// Navigation stays off until MainController runs the queued delegate, which switches it
        /// back on.
        /// </summary>
        private static void HandleNavigation()
        {
            MainController.Instance.EnableNavigation(false);
            MainController.Instance.QueueAsynchronousProcess(delegate
            {
                MainController.Instance.EnableNavigation(true);
            });
        }

        #endregion Private Methods

        #region delegates

        private void s_LinkClickedTools(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowUtilitiesPage());
            // This runs after the page action has been handed to the ActionManager, so navigation
            // is locked only once the request has been made.
            HandleNavigation();
        }

        private void s_LinkClickedDiagnosticis(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MainController.Instance.ActionManager.Execute(new ShowDiagnosticPage());
            HandleNavigation();
        }

        private void s_LinkClickedSupport(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The address is read from application settings at click time, not when the link is
            // built.
            var url = AppSetting.URL_WEB_SUPPORT.StringValue;
            MainController.Instance.ActionManager.Execute(new LaunchWebPage(url));
            HandleNavigation();
        }

        #endregion delegates
    }
}
