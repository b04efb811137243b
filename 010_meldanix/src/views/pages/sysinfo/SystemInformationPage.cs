/*
 * Builds a page that shows system information in an embedded browser control and lets the user
 * save it as HTML, print it, switch between basic and extended views, and launch a feedback
 * script. The constructor reads the page-style setting to pick which header controls show, which
 * view is checked and, for the lttlite style, swaps the designer buttons for BlackGlowingButton
 * instances before any text is assigned. It then fills the browser control through a
 * SysinfoPageIterator chosen by GetPageIterator, optionally wrapping it in a tab control beside a
 * detailed tree. Save, print, expand and feedback handlers all work on the shared browser control
 * or on the Tag values set here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using log4net;
using meldanix.models;
using meldanix.interfaces;
using meldanix.models.version;
using meldanix.models.properties;
using meldanix.views.pages.sysinfo.webbrowsercontent;
using meldanix.models.sysinfo.page;
using meldanix.views.pages.sysinfo.treeview;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.controllers;
using meldanix.views.custom.formatters;
using meldanix.helpers.Utilities;
using System.IO;
using System.Text.RegularExpressions;

namespace meldanix.views.pages.sysinfo
{
    public partial class SystemInformationPage : UserControl, ICachedPage
    {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(SystemInformationPage));
        
        /// <summary>
        /// Browser control holding the summary HTML; it stays null until the constructor creates
        /// it, and the radio-button handler depends on that.
        /// </summary>
        private WebBrowserSysinfoControl wsc;
        
        /// <summary>
        /// Returns a new factory on each call.
        /// </summary>
        public static IPageFactory getPageFactory()
        {
            return new SystemInformationPageFactory();
        }

        public SystemInformationPage()
        {
            InitializeComponent();

			titleLabel.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontStyle.Bold);

			if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch)
			{
				saveButton.Height += 10;
				printButton.Height += 10;
			}

			if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools 
				|| AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd
				|| AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots
				|| AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia
				|| AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
			{
				radioViewButtonsPanel.Visible = true;
				// Checking a radio button here raises basicViewRadioButton_CheckedChanged, but wsc
				// is still null at this point, so the page is not yet built twice.
				basicViewRadioButton.Checked = true;
			}
			else
			{
				radioViewButtonsPanel.Visible = false;
				advancedViewRadioButton.Checked = true;
			}

			if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
			{
				sysInfoPicture.Visible = false;
				titleLegendLabel.Visible = false;

				titleLabel.SmartFont = new SmartFont(SmartFontSize.Normal);
				titleLabel.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
				titleLabel.Text = MeldanixLocalization.GetString("SystemInformation.AdvancedSystemDetails.title");

				// Parses the hex text as ARGB bits: alpha FF, with red, green and blue each 0xDD,
				// giving an opaque light gray.
				this.BackColor = Color.FromArgb(Convert.ToInt32("FFDDDDDD", 16));

				// Each designer button is removed and replaced by a new instance in the same cell.
				// Click handlers wired in the designer stay on the old instances, so every new
				// button is subscribed again here. The field is reassigned before the text lines
				// further down, so that text reaches the new buttons.
				tableLayoutPanel2.Controls.Remove(backButton);
				backButton = new BlackGlowingButton();
				backButton.AutoSize = true;
				backButton.TabIndex = 6;
				tableLayoutPanel2.Controls.Add(backButton, 0, 0);
				backButton.Visible = true;
				backButton.Text = MeldanixLocalization.GetString("back");
				backButton.Click += new System.EventHandler(backButton_Click);

				tableLayoutPanel2.Controls.Remove(saveButton);
				saveButton = new BlackGlowingButton();
				saveButton.AutoSize = true;
				saveButton.TabIndex = 0;
				tableLayoutPanel2.Controls.Add(saveButton, 7, 0);
				saveButton.Click += new System.EventHandler(saveButton_Click);

				tableLayoutPanel2.Controls.Remove(printButton);
				printButton = new BlackGlowingButton();
				printButton.AutoSize = true;
				printButton.TabIndex = 3;
				tableLayoutPanel2.Controls.Add(printButton, 6, 0);
				printButton.Click += new System.EventHandler(printButton_Click);

				tableLayoutPanel2.Controls.Remove(expandButton);
				expandButton = new BlackGlowingButton();
				expandButton.TabIndex = 7;
				tableLayoutPanel2.Controls.Add(expandButton, 5, 0);
				expandButton.AutoSize = true;
				expandButton.Visible = true;
				expandButton.Text = MeldanixLocalization.GetString("SystemInformation.expandAllDetails");
				expandButton.Click += new EventHandler(expandButton_Click);
				// The Tag holds the expand state read by expandButton_Click. It starts as false,
				// meaning the next click expands everything.
				expandButton.Tag = false;
			}

            sysInfoPicture.Image = ImageManagerFactory.GetImage48("system_information_2");
            titleLabel.Text = MeldanixLocalization.GetString("SystemInformation.systemInformationTitle");
            titleLegendLabel.Text = MeldanixLocalization.GetString("systemInformationDescription");
            saveButton.Text = MeldanixLocalization.GetString("TestResultsPage.save");
            printButton.Text = MeldanixLocalization.GetString("TestResultsPage.print");

            basicViewRadioButton.Text = MeldanixLocalization.GetString("SystemInformation.basicView");
            advancedViewRadioButton.Text = MeldanixLocalization.GetString("SystemInformation.advancedView");        

            wsc = new WebBrowserSysinfoControl();
            wsc.Dock = System.Windows.Forms.DockStyle.Fill;
            ISysinfoPageHandler handler = wsc.SysinfoPageHandler;
            SysinfoPageIterator iterator = null;
            // GetPageIterator reads the radio buttons, so the view chosen above decides which
            // content Iterate writes into wsc.
            iterator = this.GetPageIterator(handler);
            iterator.Iterate();
            
            if (AppSetting.SHOW_SYSINFO_DETAILED_TREE.BoolValue) {
            	SmartTabControl tc = new SmartTabControl();
            	tc.Dock = DockStyle.Fill;
            	
            	TabPage page = new TabPage(MeldanixLocalization.GetString("SystemInformation.SummarySystemInformation"));
            	page.Controls.Add(wsc);
            	tc.Controls.Add(page);
            	
            	page = new TabPage(MeldanixLocalization.GetString("SystemInformation.DetailedSystemInformation"));
            	UserControl uc = new DetailedSysinfoTreeControl();
            	uc.Dock = DockStyle.Fill;
            	page.Controls.Add(uc);
            	tc.Controls.Add(page);
            	
            	this.tableLayoutPanel1.Controls.Add(tc, 0, 3);
            	
            	// With the tabbed layout, the designer handler is replaced. The first tab saves
            	// the summary HTML, and any other tab saves the full sysinfo HTML from
            	// CompleteSysinfoHTML.
            	saveButton.Click -= saveButton_Click;
            	saveButton.Click += (a, b) => {
            		if (tc.SelectedIndex == 0) {
            			saveButton_Click(saveButton, EventArgs.Empty);
            		}
            		else {
            			saveContent(new CompleteSysinfoHTML().ToString());
            		}
            	};
            }
            else {
            	this.tableLayoutPanel1.Controls.Add(wsc, 0, 3);
            }

            // The setting value becomes the Tag of the feedback controls, and
            // feedbackLinkImage_Click runs it as a script path.
            string feedbackIDString = AppSetting.SHOW_SCRIPTRESULT_SENDFEEDBACK.StringValue;

			// The feedback controls stay hidden when no script is configured, and on Windows XP
			// when the IXVEVO customization is active.
			if (string.IsNullOrEmpty(feedbackIDString) ||
				(OperatingSystem.getCurrentOperatingSystemMajor().operatorEquals(OperatingSystemMajorVersion.WIN_XP()) && MainController.Instance.CustomizationManager.IsHP))
			{
				feedbackLink.Visible = false;
				feedbackLinkImage.Visible = false;
				headerFeedabackLink.Visible = false;
				headerFeedbackLinkImage.Visible = false;
			}
			else
			{
				// Only one pair of feedback controls is shown: the footer pair by default, or the
				// header pair when the header setting is on. Only the header pair gets its
				// handlers wired here, since the designer already wires the footer ones.
				if (!AppSetting.SYSINFO_SHOW_FEEDBACK_ON_HEADER.BoolValue)
				{
					feedbackLink.Text = MeldanixLocalization.GetString("TestResultsPage.sendFeedbackToHP");
					feedbackLink.Tag = feedbackIDString;

					feedbackLinkImage.Tag = feedbackIDString;
					feedbackLinkImage.Image = ImageManagerFactory.GetImage("hpInventSmallInvert");

					this.headerFeedabackLink.Visible = false;
					this.headerFeedbackLinkImage.Visible = false;
				}
				else
				{
					this.headerFeedabackLink.Text = MeldanixLocalization.GetString("TestResultsPage.sendFeedbackToHP");
					this.headerFeedabackLink.Tag = feedbackIDString;
					this.headerFeedabackLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.feedbackLink_LinkClicked);

					this.headerFeedbackLinkImage.Image = ImageManagerFactory.GetImage("hpInventSmallInvert");
					this.headerFeedbackLinkImage.Tag = feedbackIDString;
					this.headerFeedbackLinkImage.Click += new System.EventHandler(this.feedbackLinkImage_Click);

					this.feedbackLinkImage.Visible = false;
					this.feedbackLink.Visible = false;
				}
			}
        }
		
		void expandButton_Click(object sender, EventArgs e)
		{
			// A Tag that is not a bool, such as the null left on the designer button, makes the
			// click do nothing. Otherwise the state flips, the label changes to the opposite
			// action, and all expanders in wsc are opened or closed to match.
			bool? expand = expandButton.Tag as bool?;
			
			if (expand != null) {
				if (expand == false) {
					expand = true;
					expandButton.Tag = true;
					expandButton.Text = MeldanixLocalization.GetString("SystemInformation.collapseAllDetails");
					wsc.toggleExpanders(true);
				}
				else if (expand == true) {
					expand = false;
					expandButton.Tag = false;
					expandButton.Text = MeldanixLocalization.GetString("SystemInformation.expandAllDetails");
					wsc.toggleExpanders(false);
				}
			}
		}
		
		void backButton_Click(object sender, EventArgs e)
		{
			MainController.Instance.ActionManager.PageHistory.GotoPreviousPage();
		}

        /// <summary>
        /// For the system_tools page styles, the basic radio button picks the "sysinfo" source and
        /// the advanced one picks "sysinfo-extended". Every other style uses the iterator's default
        /// source, whatever the radio state.
        /// </summary>
        private SysinfoPageIterator GetPageIterator(ISysinfoPageHandler pageHandler)
        {
			if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools
				|| AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_hdd
				|| AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots
				|| AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia
				|| AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
			{
				if (basicViewRadioButton.Checked)
				{
					return new SysinfoPageIterator(pageHandler, "sysinfo");
				}
				else
				{
					return new SysinfoPageIterator(pageHandler, "sysinfo-extended");
				}
			}

            return new SysinfoPageIterator(pageHandler);
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
			saveContent(wsc.GetHTML(false));
        }
		
		/// <summary>
		/// Chooses a file title from the view, then writes content either to a timestamped file on
		/// the Desktop or to a path picked in a save dialog. The file is named like
		/// title_yyyyMMdd_HHmmss.html. Both {2:...} parts format the same DateTime.Now value, so
		/// date and time come from one moment.
		/// </summary>
		private void saveContent(string content)
		{
			string path = "";
			string invalid = new string(Path.GetInvalidFileNameChars());
			string title = MeldanixLocalization.GetString("systemInformation");

			// The basic and advanced file titles apply only when the view switch is visible.
			// Hidden, it falls back to the generic title.
			if (radioViewButtonsPanel.Visible)
			{
				if (advancedViewRadioButton.Checked)
				{
					title = MeldanixLocalization.GetString("SystemInformation.advanced.filename");
				}
				else
				{
					title = MeldanixLocalization.GetString("SystemInformation.basic.filename");
				}
			}
			else
			{
				title = MeldanixLocalization.GetString("systemInformation");
			}

			bool saveSuccessful = false;

			// Only an access-denied error on a path chosen in the dialog repeats the attempt;
			// cancelling the dialog leaves the loop through break.
			while (!saveSuccessful)
			{
				try
				{
					if (AppSetting.AUTOSAVE_FILE_LOCATION.StringValue == "Desktop")
					{
						path = String.Format(@"{0}\{1}_{2:yyyyMMdd}_{2:HHmmss}.html", Environment.GetFolderPath(Environment.SpecialFolder.Desktop), title, DateTime.Now);
						MeldanixMessageBox.Show(MeldanixLocalization.GetString("autoSaveConfirmation"), MeldanixLocalization.GetString("TestResultsPage.save"));
					}
					else
					{
						SaveFileDialog sfd = new SaveFileDialog();

						sfd.RestoreDirectory = true;
						sfd.SupportMultiDottedExtensions = true;
						sfd.ValidateNames = true;
						sfd.AddExtension = true;
						sfd.DefaultExt = "html";
						sfd.Filter = "HTML Files(*.html)|*.html";
						sfd.FileName = title;
						// Characters that are not allowed in file names are replaced with spaces,
						// so a localized title can still serve as the default file name.
						sfd.FileName = Regex.Replace(sfd.FileName, "[" + invalid + "]", " ");

						if (sfd.ShowDialog() != DialogResult.OK)
							break;

						path = sfd.FileName;
					}

					StreamWriter sw = new StreamWriter(path);
					saveSuccessful = true;

					sw.Write(content);
					sw.Close();
				}
				catch (UnauthorizedAccessException)
				{
					// Shows just the bare file name in the error: a path such as
					// C:\dir\Report.html gives "Report". In dialog mode the loop then reopens the
					// dialog. In Desktop mode it stops, because the same automatic path would fail
					// again.
					string errorMessage = path.Substring(path.LastIndexOf('\\') + 1);
					errorMessage = errorMessage.Substring(0, errorMessage.LastIndexOf('.'));
					MessageBox.Show(errorMessage + Environment.NewLine
						+ MeldanixLocalization.GetString("TestLog.save.file.readonly.error"),
						MeldanixLocalization.GetString("TestResultsPage.save"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					if (AppSetting.AUTOSAVE_FILE_LOCATION.StringValue == "Desktop")
						break;
				}
			}
		}

        private void printButton_Click(object sender, EventArgs e)
        {
			// For lttlite, the HTML is loaded into a separate WebBrowser. The print dialog opens
			// only after DocumentCompleted fires, because the browser cannot print a document that
			// has not finished loading. Other styles print through wsc.
			if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
			{
				WebBrowser printBrowser = new WebBrowser();
				printBrowser.ScriptErrorsSuppressed = true;

				if (printBrowser.Document != null)
				{
					printBrowser.Document.Write(wsc.GetHTML(false));
				}
				else
				{
					printBrowser.DocumentText = wsc.GetHTML(false);
				}

				printBrowser.DocumentCompleted += delegate(object a, WebBrowserDocumentCompletedEventArgs b)
				{
					using (new WebPagePrintingUtility())
					{
						printBrowser.ShowPrintDialog();
					}
				};
			}
			else
			{
				wsc.Print();
			}
        }


		#region Header buttons
		/// <summary>
		/// These start and stop the image's grow and shrink animation, whose range and timing the
		/// designer sets.
		/// </summary>
		private void feedbackImage_MouseEnter(object sender, EventArgs e)
		{
			feedbackLinkImage.StartGrow();
		}

		private void feedbackLinkImage_MouseLeave(object sender, EventArgs e)
		{
			feedbackLinkImage.StartShrink();
		}

		private void feedbackLinkImage_Click(object sender, EventArgs e)
		{
			// The sender is either feedback image or, by way of feedbackLink_LinkClicked, a
			// feedback link. The constructor stores the script path in the Tag of each, and any
			// environment variables in it are expanded before launch.
			Control feedbackLinkImageReference = (Control)sender;

			String tScriptPath = System.Environment.ExpandEnvironmentVariables(feedbackLinkImageReference.Tag as String);
			
			String productName = "PelviMex";
			String iniVersion = "1.0";
			String testNameValue = "System Information page";
			
			// The arguments are the quoted test name, the ini version, the product name, the build
			// version and the "dark" keyword, in the order the script reads them.
			String arguments = "\"" + testNameValue + "\" " + iniVersion + " " + productName + " "
				+ VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly() + " dark";

			LOG.Debug("Feedback Arguments: " + arguments);

			try
			{
				// A failed launch is only logged, so the user sees nothing and the page keeps
				// running.
				System.Diagnostics.Process.Start(tScriptPath, arguments);
			}
			catch (Exception ex)
			{
				LOG.Error("Send Feedback failed in ScriptResultPage.cs, exception = " + ex.Message
					+ ", script = " + tScriptPath
					+ ", arguments = " + arguments);
			}
		}

		private void feedbackLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Passes the link label itself as the sender, so its own Tag supplies the script path.
			this.feedbackLinkImage_Click(sender, new EventArgs());
		}
		#endregion
		
		/// <summary>
		/// This is the only view handler. The two radio buttons share a panel, so choosing either
		/// one unchecks the basic button and raises this event. The page is rebuilt for the new
		/// view, with a wait cursor shown while it loads.
		/// </summary>
		void basicViewRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (wsc != null) {
				Cursor = Cursors.WaitCursor;
				this.GetPageIterator(wsc.SysinfoPageHandler).Iterate();
				Cursor = Cursors.Default;
			}
		}

        #region ICachePage overrides

        /// <summary>
        /// The page keeps no state that must be released or refreshed when it is hidden or shown
        /// again.
        /// </summary>
        public void HidePage()
        {
        }

		
        public void ShowPage()
        {
        }

        #endregion
    }
}
