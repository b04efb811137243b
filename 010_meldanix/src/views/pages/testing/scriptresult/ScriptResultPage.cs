/*
 * Builds the result page for one finished script run, in three areas. The summary group shows the
 * overall result and, if enabled, a link to run the system test. The detail group lists every
 * multi-pass test run under a header for its device, with a tips row when there are tips. An
 * action bar offers retest, the detailed log, return navigation and an optional feedback link. The
 * constructor copies the script, device and category from the container and builds these areas in
 * order, and it picks returnCategoryNode, which returnToDevicePage reads later; each image and its
 * link share click and hover handlers, so both behave the same.
 */
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.models.categorizer;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.conditionalscripts;
using meldanix.models.script.scriptresult;
using meldanix.models.test;
using meldanix.models.version;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.views.pages.testing.scriptrunning;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace meldanix.views.pages.testing.scriptresult
{
	/// <summary>
	/// This is the result page for a script.  This will display the testrunsummaryitems for all
	/// tests that were run as part of the running of this script.
	/// </summary>
	public class ScriptResultPage : UserControl
	{
		#region Member Variables

		/// <summary>
		/// Backing field for LOG; it stays null until the logger is first read.
		/// </summary>
		private static log4net.ILog __log = null;

		// The script represented by this page
		private UIScriptContainer uiScriptContainer;
		/// <summary>
		/// Script, device and category are copied from the container once in the constructor;
		/// device and category may be null and are checked before use.
		/// </summary>
		private Script script;
		private Device device;
		private CategoryNode categoryNode;
		/// <summary>
		/// One dialog is created per page and given to every result row in the detail list; Dispose
		/// releases it with the page.
		/// </summary>
		private TestRunSummaryDialog testRunSummaryDialog;

		/// <summary>
		/// Target of the return link. It stays null when no top-level category is found, and
		/// returnToDevicePage then falls back to the device type, or does nothing if there is no
		/// device either.
		/// </summary>
		private CategoryNode returnCategoryNode = null;

		/// <summary>
		/// The logger
		/// </summary>
		private static log4net.ILog LOG
		{
			// Creates the logger on first access and reuses it on later reads.
			get
			{
				if (__log == null)
				{
					__log = log4net.LogManager.GetLogger(typeof(ScriptResultPage));
				}
				return __log;
			}
		}


		#endregion Member Variables

		#region Constructor/Destructor

		/// <summary>
		/// Create the result page
		/// </summary>
		/// <param name="uiScriptContainer">The script being displayed on this page</param>
		public ScriptResultPage(UIScriptContainer uiScriptContainer)
		{
			// Must run first, because every line after it sets fonts, text or images on controls
			// that InitializeComponent creates.
			InitializeComponent();

			this.uiScriptContainer = uiScriptContainer;

			this.script = uiScriptContainer.Script;
			this.device = uiScriptContainer.Device;
			this.categoryNode = uiScriptContainer.CategoryNode;

			SummaryInfoGroup.Font = new SmartFont(SmartFontSize.Header_3, SmartFontStyle.Bold).Font;
			DetailedInfoGroup.Font = new SmartFont(SmartFontSize.Header_3, SmartFontStyle.Bold).Font;
			summaryContentPanel.Font = SmartFont.DefaultFont;
			detailContentPanel.Font = SmartFont.DefaultFont;

			SummaryInfoGroup.Text = MeldanixLocalization.GetString("TestResultsPage.summaryInformation");
			DetailedInfoGroup.Text = MeldanixLocalization.GetString("detailedInformation");

			retestLink.Text = MeldanixLocalization.GetString("retest");
			retestImage.Image = ImageManager.GetImage32("completeTest");

			detailLink.Text = MeldanixLocalization.GetString("TestResultsPage.helpCtrLogLink");
			detailImage.Image = ImageManager.GetImage32("log");

			// Created before CreateDetailControl, because each result row built there is handed
			// this dialog.
			this.testRunSummaryDialog = new TestRunSummaryDialog(this.script);

			CreateHPSendFeedBack();
			CreateSummaryControl();
			CreateDetailControl();

			// With a device, the return link is always shown; its text uses the device's top-level
			// category name, or the device type description when the device is not categorized.
			// Without a device, the link appears only if the category resolves to a top-level
			// category.
			if (this.device != null)
			{
				devicePageImage.Visible = devicePageLink.Visible = true;
				// In right-to-left languages the arrow is flipped so it still points back toward
				// where reading starts.
				if (!MeldanixLocalization.IsRTLLanguage)
				{
					devicePageImage.Image = ImageManager.GetImage32("arrow_left");
				}
				else
				{
					devicePageImage.Image = ImageManager.GetImage32("arrow_right");
				}

				// Stored for returnToDevicePage, so clicking goes to this category rather than to
				// the device type.
				returnCategoryNode = CategorizerUtility.GetTopLevelCategoryForDevice(this.device);

				// For Windows/DT.....device might not be categorized.
				if (returnCategoryNode != null)
				{
					devicePageLink.Text = MeldanixLocalization.GetString("SolutionsPage.nagivation") + ": " + returnCategoryNode.name();
				}
				else
				{
					devicePageLink.Text = MeldanixLocalization.GetString("SolutionsPage.nagivation") + ": " + device.deviceType().localizedDescription();
				}
			}
			else
			{
				// With neither device nor category, the link and image keep the hidden state set
				// by the designer, and returnToDevicePage does nothing.
				if (categoryNode != null)
				{
					returnCategoryNode = CategorizerUtility.GetTopLevelCategoryForCategory(categoryNode);
					if (returnCategoryNode != null)
					{
						devicePageImage.Visible = devicePageLink.Visible = true;
						if (!MeldanixLocalization.IsRTLLanguage)
						{
							devicePageImage.Image = ImageManager.GetImage32("arrow_left");
						}
						else
						{
							devicePageImage.Image = ImageManager.GetImage32("arrow_right");
						}

						devicePageLink.Text = MeldanixLocalization.GetString("SolutionsPage.nagivation") + ": " + returnCategoryNode.name();
					}
				}
			}
		}

		/// <summary>
		/// Shows the send feedback link when a feedback tool is configured.
		/// </summary>
		void CreateHPSendFeedBack()
		{
			// The image starts disabled so it cannot be clicked while hidden; only the branch
			// below enables it.
			hpFeedbackImage.Enabled = false;
			string feedbackApp = AppSetting.SHOW_SCRIPTRESULT_SENDFEEDBACK.StringValue;
			// The feedback link is shown only when the setting holds a non-empty command and the
			// OS major version is not XP.
			if (!string.IsNullOrEmpty(feedbackApp) && !(OperatingSystem.getCurrentOperatingSystemMajor().operatorEquals(OperatingSystemMajorVersion.WIN_XP())))
			{
				hpFeedbackLink.Text = MeldanixLocalization.GetString("TestResultsPage.sendFeedbackToHP");
				// Both controls carry the command in Tag, because sendFeedback reads it from
				// whichever control raised the click.
				hpFeedbackLink.Tag = feedbackApp;
				hpFeedbackImage.Tag = feedbackApp;
				hpFeedbackImage.Image = ImageManager.GetImage("hpInventSmallInvert");
				hpFeedbackLink.Visible = true;
				hpFeedbackImage.Visible = true;
				hpFeedbackImage.Enabled = true;
			}
		}


		/// <summary>
		/// Create new row control and add to summary control.
		/// </summary>
		void CreateSummaryControl()
		{
			// Resets the row count and drops the designer's row styles, so the rows below are
			// placed from index zero with one style each.
			summaryContentPanel.RowCount = 0;
			summaryContentPanel.RowStyles.Clear();

			// A one-row, three-column strip holding the bold label, a 16x16 result icon and the
			// result name shown in the result's colour.
			TableLayoutPanel p = new TableLayoutPanel();
			p.RowCount = 1;
			p.RowStyles.Add(new RowStyle());
			p.ColumnCount = 3;
			p.ColumnStyles.Add(new ColumnStyle());
			p.ColumnStyles.Add(new ColumnStyle());
			p.ColumnStyles.Add(new ColumnStyle());
			p.Dock = DockStyle.Top;
			p.AutoSize = true;

			SmartLabel l1 = new SmartLabel();
			PictureBox i = new PictureBox();
			SmartLabel l2 = new SmartLabel();

			// The result is read once here for the icon and the colour.
			TestResult overallResult = script.result();

			l1.Text = MeldanixLocalization.GetString("overallResult") + ": ";
			l1.Margin = new Padding(3);
			l1.SmartFont = new SmartFont(SmartFontStyle.Bold);
			l1.AutoSize = true;

			i.Image = TestResultUtility.GetImage16FromTestResult(overallResult);
			i.Size = new Size(16, 16);

			l2.Text = script.result().localizedName();
			l2.Margin = new Padding(3);
			l2.SmartFont = new SmartFont(SmartFontStyle.Bold);
			l2.AutoSize = true;
			l2.ForeColor = TestResultUtility.GetColorFromTestResult(overallResult);

			p.Controls.Add(l1, 0, 0);
			p.Controls.Add(i, 1, 0);
			p.Controls.Add(l2, 2, 0);

			// Add the row control to the summary control.
			summaryContentPanel.Controls.Add(p, 0, summaryContentPanel.RowCount++);
			// One RowStyle is added per row, which keeps RowStyles in step with the RowCount
			// incremented just above.
			summaryContentPanel.RowStyles.Add(new RowStyle());

			// When enabled, add a link to run the system test.
			if (AppSetting.SHOW_SYSTEM_TEST_LINK.BoolValue)
			{
				// A two-column row with an icon and a link that starts the system test.
				TableLayoutPanel l = new TableLayoutPanel();
				l.RowCount = 1;
				l.RowStyles.Add(new RowStyle());
				l.ColumnCount = 2;
				l.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
				l.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
				l.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				l.Dock = DockStyle.Fill;
				l.AutoSize = true;

				PictureBox t = new PictureBox();
				SmartLinkLabel q = new SmartLinkLabel();

				t.Image = ImageManager.GetImage16("na");
				t.Size = new Size(16, 16);

				q.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

				q.AutoSizeVertical = true;
				q.AutoSize = false;
				// The Tag holds the specification key that l_Click looks up.
				q.Tag = "systemTestKey";
				q.Text = MeldanixLocalization.GetString("runSystemTestLink");
				q.Click += new EventHandler(l_Click);
				q.SmartLinkLabelBehavior = SmartLinkLabelBehavior.HoverUnderline;
				l.Controls.Add(t, 0, 0);
				l.Controls.Add(q, 1, 0);

				// Add the row control to the summary control.
				summaryContentPanel.Controls.Add(l, 0, summaryContentPanel.RowCount++);
				summaryContentPanel.RowStyles.Add(new RowStyle());
			}

			// Runs after all rows are added, so the group grows by the content panel's final
			// height (one or two rows).
			SummaryInfoGroup.Height = SummaryInfoGroup.Height + summaryContentPanel.Height;
		}

		void l_Click(object sender, System.EventArgs e)
		{
			// Reads the key from the clicked link's Tag. A found specification opens its
			// confirmation page with no device or category; a missing one is only logged.
			string key = ((SmartLinkLabel)sender).Tag.ToString();
			ScriptSpecification specification = ScriptSpecificationCache.Instance.GetSpecificationByKey(key);

			if (specification != null)
			{
				MainController.Instance.ActionManager.Execute(new ShowScriptConfirmationPage(specification, (Device)null, (CategoryNode)null));
			}
			else
			{
				LOG.Error("Conditional Script with key (" + key + ") could not be found.");
			}
		}

		/// <summary>
		/// Create new row control and add to detail control.
		/// </summary>
		void CreateDetailControl()
		{
			// Clears the rows in the same way as the summary panel, so the detail rows start at
			// index zero.
			detailContentPanel.RowCount = 0;
			detailContentPanel.RowStyles.Clear();

			// Holds the device of the previous run. A header is added whenever the device guid
			// changes, so consecutive runs of one device share a header, while runs of that device
			// that are not next to each other get a second header.
			Device curDevice = null;
			bool useAlternateColor = false;
			// Collects the result rows under the current device header; duplicate test names are
			// fixed within each device group only.
			List<ITestNameHolder> testNameHolderList = new List<ITestNameHolder>();

			// Loop through the each test run summary item and add a testrunsummaryitemcompletedtrs control 
			// to the test results control.
			for (uint i = 0; i < script.multiPassTestRunCount(); i++)
			{
				MultiPassTestRun item = script.multiPassTestRunAtIndex(i);
				Test test = item.testRunSpec().test();

				for (uint j = 0; j < item.passes(); j++)
				{
					// For interactive tests, every pass that did not PASS asks the main window to
					// take focus back, so this may happen more than once per run.
					if (test.isInteractive() && item.resultForPass(j).operatorNotEquals(TestResult.PASS()))
					{
						MainController.Instance.ViewController.RestoreFocusToMainWindow();
					}
				}

				// If 1st test or next device is found show deviceheader
				if (curDevice == null || curDevice.guid() != item.testRunSpec().device().guid())
				{
					curDevice = item.testRunSpec().device();

					DeviceHeaderControl ucDeviceHeader = new DeviceHeaderControl(curDevice);
					ucDeviceHeader.Dock = DockStyle.Fill;

					detailContentPanel.Controls.Add(ucDeviceHeader, 0, detailContentPanel.RowCount++);
					detailContentPanel.RowStyles.Add(new RowStyle());

					// The row colour restarts at each header. The name fix is applied to the
					// previous device's rows before the list is cleared; for the first header the
					// list is still empty.
					useAlternateColor = false;
					TestUtility.FixTestNamesWhenDuplicates(testNameHolderList);
					testNameHolderList.Clear();
				}

				// TestResult Row
				TestResultRowControl ucResultRow = new TestResultRowControl(item, useAlternateColor);
				// Start is called on the iterator before the row is added to the panel, and the
				// same run and script also feed the tips row below.
				TestResultIterator ucResultRowIterator = new TestResultIterator(item, script, ucResultRow);
				ucResultRowIterator.Start();

				ucResultRow.TestRunSummaryDialog = testRunSummaryDialog;
				ucResultRow.Dock = DockStyle.Fill;

				detailContentPanel.Controls.Add(ucResultRow, 0, detailContentPanel.RowCount++);
				detailContentPanel.RowStyles.Add(new RowStyle());
				testNameHolderList.Add(ucResultRow);

				// TestTip Row
				TestResultTipsRowControl ucTestTipRow = new TestResultTipsRowControl(item.testRunSpec().device());
				// A second iterator fills the tips row from the same run; HasTips is checked only
				// after Start has run.
				ucResultRowIterator = new TestResultIterator(item, script, ucTestTipRow);
				ucResultRowIterator.Start();

				// For example, device A with two runs and device B with one give: header A, row,
				// optional tips, row, optional tips, header B, row, optional tips.
				if (ucTestTipRow.HasTips)
				{
					ucTestTipRow.Dock = DockStyle.Fill;

					detailContentPanel.Controls.Add(ucTestTipRow, 0, detailContentPanel.RowCount++);
					detailContentPanel.RowStyles.Add(new RowStyle());
				}

				// swap row colors
				useAlternateColor = !useAlternateColor;
			}

			// The last device group gets no closing header, so its names are fixed here after the
			// loop.
			TestUtility.FixTestNamesWhenDuplicates(testNameHolderList);
		}

		#endregion Constructor/Destructor

		#region Button/Link onclick methods
		/// <summary>
		/// Callback method for when the detailed test log button is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void detailedTestLogButton_Click(object sender, EventArgs e)
		{
			showDetailedTestLog();
		}

		/// <summary>
		/// Callback method for when the user clicks on the link to see the DetailedTestLog
		/// This should do the same thing as the detailed log button
		/// </summary>
		/// <param name="sender">The link that was clicked</param>
		/// <param name="e">The arguments</param>
		private void detailedTestLogButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			showDetailedTestLog();
		}

		/// <summary>
		/// Shows the detaied test log
		/// </summary>
		private void showDetailedTestLog()
		{
			// Opens the log modally; the page waits until the form is closed.
			DetailedHTMLTestLogForm form = new DetailedHTMLTestLogForm(script, device);
			form.ShowDialog();
		}

		/// <summary>
		/// Callback method for when the retest button is clicked
		/// </summary>
		/// <param name="sender">Button</param>
		/// <param name="e">Arguments</param>
		private void retestButton_Click(object sender, EventArgs e)
		{
			rerunScript();
		}

		/// <summary>
		/// Callback method when the user clicks on the retest link
		/// !!Should do the same thing as the retest button
		/// </summary>
		/// <param name="sender">The link label that was clicked</param>
		/// <param name="e">The arguments</param>
		private void retestButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			rerunScript();
		}

		/// <summary>
		/// Clones the out going script to be reran and moves to the running page
		/// </summary>
		private void rerunScript()
		{
			// A clone made by the utility is run, not the displayed script, and it is passed with
			// the original container's device, category and Windowed flag to the running page.
			Script script2Run = ScriptUtility.CloneToNotRunnedScript(script);
			MainController.Instance.ActionManager.Execute(new ShowScriptRunningPage(new UIScriptContainer(script2Run, uiScriptContainer.Device, uiScriptContainer.CategoryNode, uiScriptContainer.Windowed)));
		}

		/// <summary>
		/// Callback method for when the user clicks on the return to device button
		/// </summary>
		/// <param name="sender">The button that was clicked</param>
		/// <param name="e">The arguments</param>
		private void returntoDeviceButton_Click(object sender, EventArgs e)
		{
			returnToDevicePage();
		}

		/// <summary>
		/// Callback method for when the user clicks on the link to return back (The label)
		/// Should be the same as the button based function
		/// </summary>
		/// <param name="sender">The link label that was clicked</param>
		/// <param name="e">The arguments</param>
		private void returntoDeviceButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			returnToDevicePage();
		}

		/// <summary>
		/// Callback method when the user wants to return to the device page
		/// </summary>
		private void returnToDevicePage()
		{
			// The category target is preferred; otherwise the device type page is used; with
			// neither, the click has no effect.
			if (returnCategoryNode != null)
			{
				MainController.Instance.ActionManager.Execute(new ShowDevicePage(returnCategoryNode));
			}
			else
			{
				if (device != null)
				{
					MainController.Instance.ActionManager.Execute(new ShowDevicePage(device.deviceType()));
				}
			}	
		}

		/// <summary>
		/// Callback method when the user hovers over the retest picture
		/// </summary>
		/// <param name="sender">The picture box that was entered</param>
		/// <param name="e">The arguments</param>
		private void retest_MouseEnter(object sender, EventArgs e)
		{
			// The image grows on hover over either the image or the retest link, and shrinks again
			// when the pointer leaves it.
			retestImage.StartGrow();
		}

		/// <summary>
		/// Clalback method for when the user leaves the picture for retest
		/// </summary>
		/// <param name="sender">The image that was left</param>
		/// <param name="e">The arguments</param>
		private void retest_MouseLeave(object sender, EventArgs e)
		{
			retestImage.StartShrink();
		}

		/// <summary>
		/// Callback method when a user hovers over the detail picture
		/// </summary>
		/// <param name="sender">The picure box that the user hovered over</param>
		/// <param name="e">The arguments</param>
		private void detail_MouseEnter(object sender, EventArgs e)
		{
			detailImage.StartGrow();
		}

		/// <summary>
		/// Callback method for when the user leaves the detail picutre
		/// </summary>
		/// <param name="sender">The image that was left</param>
		/// <param name="e">The arguments</param>
		private void detail_MouseLeave(object sender, EventArgs e)
		{
			detailImage.StartShrink();
		}

		/// <summary>
		/// Callback method for when the user hovers over the return to device picture
		/// </summary>
		/// <param name="sender">The picture that was entered</param>
		/// <param name="e">The arguments</param>
		private void devicePage_MouseEnter(object sender, EventArgs e)
		{
			devicePageImage.StartGrow();
		}

		/// <summary>
		/// Callback method for when the user leaves the return to device picture
		/// </summary>
		/// <param name="sender">The image that was left</param>
		/// <param name="e">The rguments</param>
		private void devicePage_MouseLeave(object sender, EventArgs e)
		{
			devicePageImage.StartShrink();
		}

		/// <summary>
		/// Callback method for when the send feedback image is pressed.
		/// </summary>
		private void feedButton_Click(object sender, EventArgs e)
		{
			sendFeedback(sender);
		}

		/// <summary>
		/// Callback method for when the send feedback text is pressed.
		/// </summary>
		private void feedButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			sendFeedback(sender);
		}

		/// <summary>
		/// Opens the feedback tool.
		/// </summary>
		private void sendFeedback(object sender)
		{
			// Sender is the feedback image or link; CreateHPSendFeedBack gave both the same
			// command in Tag, and environment variables in it are expanded here.
			Control control = (Control)sender;
			string feedbackApp = Environment.ExpandEnvironmentVariables(control.Tag as string);

			string source = "PelviMex";
			string productId = "1.0";			
			string productName;
			// The name sent falls back from the script description, to the device name, to this
			// control's Name.
			if (script != null)
			{
				productName = script.description();
			}	
			else if (device != null)
			{
				productName = device.name();
			}
			else
			{
				productName = Name;
			}		

			// Escapes quotes for Windows command-line parsing: backslashes before a quote are
			// doubled and one more is added. For example, a"b becomes a\"b, and a\"b becomes
			// a\\\"b.
			string quotedProductName = Regex.Replace(productName ?? string.Empty, "(\\\\*)\"", "$1$1\\\"");
			// Trailing backslashes are doubled so that they do not escape the closing quote added
			// below; for example, ab\ becomes ab\\, which is passed as "ab\\".
			quotedProductName = Regex.Replace(quotedProductName, "(\\\\+)$", "$1$1");

			// Arguments in order: the quoted name, product id, source, version number and the word
			// dark.
			string feedbackArguments = "\"" + quotedProductName + "\" " + productId + " " + source + " " + VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly() + " dark";

			LOG.Debug("Feedback Arguments: " + feedbackArguments);

			try
			{
				// A failure to start the tool is caught and logged; the user sees no message.
				Process.Start(feedbackApp, feedbackArguments);
			}
			catch (Exception e)
			{
				LOG.Error("Send Feedback failed in ScriptResultPage.cs, exception = " + e.Message + ", script = " + feedbackApp + ", arguments = " + feedbackArguments);
			}
		}

		/// <summary>
		/// Callback method for when the user hovers over the sendfeedback picture
		/// </summary>
		private void feedback_MouseEnter(object sender, EventArgs e)
		{
			hpFeedbackImage.StartGrow();
		}

		/// <summary>
		/// Callback method for when the user leaves the sendfeedback picture
		/// </summary>
		private void feedback_MouseLeave(object sender, EventArgs e)
		{
			hpFeedbackImage.StartShrink();
		}
		#endregion Button/Link onclick methods

		#region Designer Stuff
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer container only when called from Dispose(), not from a
			// finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// Ensure that the dialog box is properly disposed of (which releases its resources).
			testRunSummaryDialog.Dispose();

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
			this.bodyLayoutPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			this.DetailedInfoGroup = new meldanix.views.custom.controls.SmartGroupBox();
			this.scrollingPanel = new meldanix.views.custom.controls.DoubleBufferedPanel();
			this.detailContentPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			this.SummaryInfoGroup = new meldanix.views.custom.controls.SmartGroupBox();
			this.summaryContentPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
			this.devicePageLink = new meldanix.views.custom.controls.SmartLinkLabel();
			this.devicePageImage = new meldanix.views.custom.controls.DynamicPictureBox();
			this.retestImage = new meldanix.views.custom.controls.DynamicPictureBox();
			this.retestLink = new meldanix.views.custom.controls.SmartLinkLabel();
			this.detailLink = new meldanix.views.custom.controls.SmartLinkLabel();
			this.detailImage = new meldanix.views.custom.controls.DynamicPictureBox();
			this.hpFeedbackImage = new meldanix.views.custom.controls.DynamicPictureBox();
			this.hpFeedbackLink = new meldanix.views.custom.controls.SmartLinkLabel();
			this.bodyLayoutPanel.SuspendLayout();
			this.DetailedInfoGroup.SuspendLayout();
			this.scrollingPanel.SuspendLayout();
			this.SummaryInfoGroup.SuspendLayout();
			this.doubleBufferedTableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// bodyLayoutPanel
			// 
			this.bodyLayoutPanel.AutoSize = true;
			this.bodyLayoutPanel.ColumnCount = 1;
			this.bodyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.bodyLayoutPanel.Controls.Add(this.DetailedInfoGroup, 0, 1);
			this.bodyLayoutPanel.Controls.Add(this.SummaryInfoGroup, 0, 0);
			this.bodyLayoutPanel.Controls.Add(this.doubleBufferedTableLayoutPanel1, 0, 2);
			this.bodyLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bodyLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.bodyLayoutPanel.Name = "bodyLayoutPanel";
			this.bodyLayoutPanel.RowCount = 3;
			this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.bodyLayoutPanel.Size = new System.Drawing.Size(500, 400);
			this.bodyLayoutPanel.TabIndex = 8;
			// 
			// DetailedInfoGroup
			// 
			this.DetailedInfoGroup.Controls.Add(this.scrollingPanel);
			this.DetailedInfoGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DetailedInfoGroup.Location = new System.Drawing.Point(3, 41);
			this.DetailedInfoGroup.Name = "DetailedInfoGroup";
			this.DetailedInfoGroup.Size = new System.Drawing.Size(494, 236);
			this.DetailedInfoGroup.TabIndex = 6;
			this.DetailedInfoGroup.TabStop = false;
			this.DetailedInfoGroup.Text = "Detailed Information";
			// 
			// scrollingPanel
			// 
			this.scrollingPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
			this.scrollingPanel.AutoScroll = true;
			this.scrollingPanel.Controls.Add(this.detailContentPanel);
			this.scrollingPanel.Location = new System.Drawing.Point(6, 25);
			this.scrollingPanel.Name = "scrollingPanel";
			this.scrollingPanel.Size = new System.Drawing.Size(482, 205);
			this.scrollingPanel.TabIndex = 0;
			// 
			// detailContentPanel
			// 
			this.detailContentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.detailContentPanel.AutoSize = true;
			this.detailContentPanel.ColumnCount = 1;
			this.detailContentPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.detailContentPanel.Location = new System.Drawing.Point(3, 3);
			this.detailContentPanel.Name = "detailContentPanel";
			this.detailContentPanel.RowCount = 1;
			this.detailContentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.detailContentPanel.Size = new System.Drawing.Size(476, 10);
			this.detailContentPanel.TabIndex = 0;
			// 
			// SummaryInfoGroup
			// 
			this.SummaryInfoGroup.Controls.Add(this.summaryContentPanel);
			this.SummaryInfoGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SummaryInfoGroup.Location = new System.Drawing.Point(3, 3);
			this.SummaryInfoGroup.Name = "SummaryInfoGroup";
			this.SummaryInfoGroup.Size = new System.Drawing.Size(494, 32);
			this.SummaryInfoGroup.TabIndex = 5;
			this.SummaryInfoGroup.TabStop = false;
			this.SummaryInfoGroup.Text = "Summary Information";
			// 
			// summaryContentPanel
			// 
			this.summaryContentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.summaryContentPanel.AutoSize = true;
			this.summaryContentPanel.ColumnCount = 1;
			this.summaryContentPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.summaryContentPanel.Location = new System.Drawing.Point(6, 25);
			this.summaryContentPanel.Name = "summaryContentPanel";
			this.summaryContentPanel.RowCount = 1;
			this.summaryContentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.summaryContentPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
			this.summaryContentPanel.Size = new System.Drawing.Size(482, 0);
			this.summaryContentPanel.TabIndex = 0;
			// 
			// doubleBufferedTableLayoutPanel1
			// 
			this.doubleBufferedTableLayoutPanel1.AutoSize = true;
			this.doubleBufferedTableLayoutPanel1.ColumnCount = 4;
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.devicePageLink, 1, 2);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.devicePageImage, 0, 2);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.retestImage, 0, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.retestLink, 1, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.detailLink, 1, 1);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.detailImage, 0, 1);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.hpFeedbackImage, 2, 1);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.hpFeedbackLink, 3, 1);
			this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(3, 283);
			this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
			this.doubleBufferedTableLayoutPanel1.RowCount = 3;
			this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(494, 114);
			this.doubleBufferedTableLayoutPanel1.TabIndex = 8;
			// 
			// devicePageLink
			// 
			this.devicePageLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.devicePageLink.ApplyDialogStyle = true;
			this.devicePageLink.AutoSize = true;
			this.devicePageLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.devicePageLink.Location = new System.Drawing.Point(41, 86);
			this.devicePageLink.Name = "devicePageLink";
			this.devicePageLink.Size = new System.Drawing.Size(108, 17);
			this.devicePageLink.TabIndex = 6;
			this.devicePageLink.TabStop = true;
			this.devicePageLink.Text = "devicePageLink";
			this.devicePageLink.Visible = false;
			this.devicePageLink.MouseLeave += new System.EventHandler(this.devicePage_MouseLeave);
			this.devicePageLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.returntoDeviceButton_LinkClicked);
			this.devicePageLink.MouseEnter += new System.EventHandler(this.devicePage_MouseEnter);
			// 
			// devicePageImage
			// 
			this.devicePageImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.devicePageImage.AnimationInterval = 25;
			this.devicePageImage.BackColor = System.Drawing.Color.Transparent;
			this.devicePageImage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.devicePageImage.Image = null;
			this.devicePageImage.Location = new System.Drawing.Point(3, 79);
			this.devicePageImage.Name = "devicePageImage";
			this.devicePageImage.PercentageFinal = 100D;
			this.devicePageImage.PercentageInitial = 80D;
			this.devicePageImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_RIGHT;
			this.devicePageImage.Size = new System.Drawing.Size(32, 32);
			this.devicePageImage.TabIndex = 5;
			this.devicePageImage.Text = "dynamicPictureBox1";
			this.devicePageImage.TimeToFinishAnimation = 0.1D;
			this.devicePageImage.ToolTipText = "";
			this.devicePageImage.Visible = false;
			this.devicePageImage.MouseLeave += new System.EventHandler(this.devicePage_MouseLeave);
			this.devicePageImage.Click += new System.EventHandler(this.returntoDeviceButton_Click);
			this.devicePageImage.MouseEnter += new System.EventHandler(this.devicePage_MouseEnter);
			// 
			// retestImage
			// 
			this.retestImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.retestImage.AnimationInterval = 25;
			this.retestImage.BackColor = System.Drawing.Color.Transparent;
			this.retestImage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.retestImage.Image = null;
			this.retestImage.Location = new System.Drawing.Point(3, 3);
			this.retestImage.Name = "retestImage";
			this.retestImage.PercentageFinal = 100D;
			this.retestImage.PercentageInitial = 80D;
			this.retestImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_RIGHT;
			this.retestImage.Size = new System.Drawing.Size(32, 32);
			this.retestImage.TabIndex = 5;
			this.retestImage.Text = "dynamicPictureBox1";
			this.retestImage.TimeToFinishAnimation = 0.1D;
			this.retestImage.ToolTipText = "";
			this.retestImage.MouseLeave += new System.EventHandler(this.retest_MouseLeave);
			this.retestImage.Click += new System.EventHandler(this.retestButton_Click);
			this.retestImage.MouseEnter += new System.EventHandler(this.retest_MouseEnter);
			// 
			// retestLink
			// 
			this.retestLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.retestLink.ApplyDialogStyle = true;
			this.retestLink.AutoSize = true;
			this.retestLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.retestLink.Location = new System.Drawing.Point(41, 10);
			this.retestLink.Name = "retestLink";
			this.retestLink.Size = new System.Drawing.Size(70, 17);
			this.retestLink.TabIndex = 6;
			this.retestLink.TabStop = true;
			this.retestLink.Text = "retestLink";
			this.retestLink.MouseLeave += new System.EventHandler(this.retest_MouseLeave);
			this.retestLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.retestButton_LinkClicked);
			this.retestLink.MouseEnter += new System.EventHandler(this.retest_MouseEnter);
			// 
			// detailLink
			// 
			this.detailLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.detailLink.ApplyDialogStyle = true;
			this.detailLink.AutoSize = true;
			this.detailLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.detailLink.Location = new System.Drawing.Point(41, 48);
			this.detailLink.Name = "detailLink";
			this.detailLink.Size = new System.Drawing.Size(68, 17);
			this.detailLink.TabIndex = 6;
			this.detailLink.TabStop = true;
			this.detailLink.Text = "detailLink";
			this.detailLink.MouseLeave += new System.EventHandler(this.detail_MouseLeave);
			this.detailLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.detailedTestLogButton_LinkClicked);
			this.detailLink.MouseEnter += new System.EventHandler(this.detail_MouseEnter);
			// 
			// detailImage
			// 
			this.detailImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.detailImage.AnimationInterval = 25;
			this.detailImage.BackColor = System.Drawing.Color.Transparent;
			this.detailImage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.detailImage.Image = null;
			this.detailImage.Location = new System.Drawing.Point(3, 41);
			this.detailImage.Name = "detailImage";
			this.detailImage.PercentageFinal = 100D;
			this.detailImage.PercentageInitial = 80D;
			this.detailImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_RIGHT;
			this.detailImage.Size = new System.Drawing.Size(32, 32);
			this.detailImage.TabIndex = 5;
			this.detailImage.Text = "dynamicPictureBox1";
			this.detailImage.TimeToFinishAnimation = 0.1D;
			this.detailImage.ToolTipText = "";
			this.detailImage.MouseLeave += new System.EventHandler(this.detail_MouseLeave);
			this.detailImage.Click += new System.EventHandler(this.detailedTestLogButton_Click);
			this.detailImage.MouseEnter += new System.EventHandler(this.detail_MouseEnter);
			// 
			// hpFeedbackImage
			// 
			this.hpFeedbackImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.hpFeedbackImage.AnimationInterval = 25;
			this.hpFeedbackImage.BackColor = System.Drawing.Color.Transparent;
			this.hpFeedbackImage.Cursor = System.Windows.Forms.Cursors.Hand;
			this.hpFeedbackImage.Image = null;
			this.hpFeedbackImage.Location = new System.Drawing.Point(307, 41);
			this.hpFeedbackImage.Name = "hpFeedbackImage";
			this.hpFeedbackImage.PercentageFinal = 100D;
			this.hpFeedbackImage.PercentageInitial = 80D;
			this.hpFeedbackImage.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_RIGHT;
			this.hpFeedbackImage.Size = new System.Drawing.Size(32, 32);
			this.hpFeedbackImage.TabIndex = 8;
			this.hpFeedbackImage.Text = "dynamicPictureBox1";
			this.hpFeedbackImage.TimeToFinishAnimation = 0.1D;
			this.hpFeedbackImage.ToolTipText = "";
			this.hpFeedbackImage.MouseLeave += new System.EventHandler(this.feedback_MouseLeave);
			this.hpFeedbackImage.Click += new System.EventHandler(this.feedButton_Click);
			this.hpFeedbackImage.MouseEnter += new System.EventHandler(this.feedback_MouseEnter);
			// 
			// hpFeedbackLink
			// 
			this.hpFeedbackLink.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.hpFeedbackLink.ApplyDialogStyle = true;
			this.hpFeedbackLink.AutoSize = true;
			this.hpFeedbackLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.hpFeedbackLink.Location = new System.Drawing.Point(345, 48);
			this.hpFeedbackLink.Name = "hpFeedbackLink";
			this.hpFeedbackLink.Size = new System.Drawing.Size(146, 17);
			this.hpFeedbackLink.TabIndex = 7;
			this.hpFeedbackLink.TabStop = true;
			this.hpFeedbackLink.Text = "Send Feedback to IXVEVO";
			this.hpFeedbackLink.Visible = false;
			this.hpFeedbackLink.MouseLeave += new System.EventHandler(this.feedback_MouseLeave);
			this.hpFeedbackLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.feedButton_LinkClicked);
			this.hpFeedbackLink.MouseEnter += new System.EventHandler(this.feedback_MouseEnter);
			// 
			// ScriptResultPage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.Controls.Add(this.bodyLayoutPanel);
			this.MinimumSize = new System.Drawing.Size(0, 400);
			this.Name = "ScriptResultPage";
			this.Size = new System.Drawing.Size(500, 400);
			this.bodyLayoutPanel.ResumeLayout(false);
			this.bodyLayoutPanel.PerformLayout();
			this.DetailedInfoGroup.ResumeLayout(false);
			this.scrollingPanel.ResumeLayout(false);
			this.scrollingPanel.PerformLayout();
			this.SummaryInfoGroup.ResumeLayout(false);
			this.SummaryInfoGroup.PerformLayout();
			this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
			this.doubleBufferedTableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion Component Designer generated code

		/// <summary>
		/// Designer container that owns the layout panels created with it, so disposing it disposes
		/// them.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private meldanix.views.custom.controls.SmartGroupBox SummaryInfoGroup;
		private meldanix.views.custom.controls.SmartGroupBox DetailedInfoGroup;
		private meldanix.views.custom.controls.SmartLinkLabel devicePageLink;
		private meldanix.views.custom.controls.SmartLinkLabel detailLink;
		private meldanix.views.custom.controls.SmartLinkLabel retestLink;
		private meldanix.views.custom.controls.DynamicPictureBox devicePageImage;
		private meldanix.views.custom.controls.DynamicPictureBox detailImage;
		private meldanix.views.custom.controls.DynamicPictureBox retestImage;
		private meldanix.views.custom.controls.DoubleBufferedPanel scrollingPanel;
		private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel bodyLayoutPanel;
		private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel detailContentPanel;
		private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel summaryContentPanel;
		private meldanix.views.custom.controls.SmartLinkLabel hpFeedbackLink;
		private meldanix.views.custom.controls.DynamicPictureBox hpFeedbackImage;
		/// <summary>
		/// Action bar panel: retest in row 0, the detailed log in row 1 with the feedback pair in
		/// columns 2 and 3, and the return link in row 2.
		/// </summary>
		private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
		#endregion Designer Stuff
	}
}
