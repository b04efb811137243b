/*
 * Builds a page of three sections, each a header strip and a list of clickable link labels, and
 * routes clicks on those links to page actions, scriptlet solution views, external tools or
 * Process.Start. The constructor asks the scriptlet loader for the solution category and passes
 * ReadyToLoad as the completion callback. Only when that callback runs is the solution list cached
 * and the section contents built, so no link exists before the list is set. Each link carries its
 * target in its Tag, and the handler it is wired to decides how that string is read: as a page
 * key, a scriptlet name, a property name or an address.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.models.properties;
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.views;

using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.models.externaltools;
using meldanix.controllers.actions.pagenav;


namespace meldanix.views.pages.answercenter
{
	public class AnswerCenterPage : UserControl
	{
		#region private_members
		/// <summary>
		/// Text colour shared by every link label in the three section bodies.
		/// </summary>
		private Color m_myColor = Color.FromArgb(16, 109, 174);
		/// <summary>
		/// Margin for body links: the 25 px left inset indents them past the 10 px left margin of
		/// the section titles. Padding is a struct, so each label gets its own copy.
		/// </summary>
		private Padding m_mypad = new Padding(25, 2, 0, 2);
		/// <summary>
		/// Solutions handed over by the loader callback; OnClickScriptletSolution searches this
		/// list by name. It stays null until ReadyToLoad runs.
		/// </summary>
		private List<ViewableScriptlet> m_cacheScriptletSolutions = null;

		/// <summary>
		/// Designer container that owns the panel and main table created in InitializeComponent;
		/// Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private DoubleBufferedPanel panelAnswerCenter;
		private DoubleBufferedTableLayoutPanel mainTable;
		/// <summary>
		/// The three section panels, stacked top to bottom in mainTable by InitializeComponent;
		/// their Header and Body areas are emptied and refilled by the Init methods.
		/// </summary>
		private MultiColorCompositePanel mcpGettingHelp;
		private MultiColorCompositePanel mcpComputingTasks;
		private MultiColorCompositePanel mcpTroubleShooting;

		#endregion

		#region Constructor
		public AnswerCenterPage()
		{
			// InitializeComponent must run first because the section panels it creates are what
			// ReadyToLoad later fills. The wait cursor set below stays until the loader invokes
			// ReadyToLoad, which resets it.
			InitializeComponent();
			//Change font type to Impact
			this.Font = new SmartFont(SmartFontSize.Small_2, SmartFontFamily.Impact).Font;
			//The cursor should be set to WaitCursor when loading data
			this.Cursor = Cursors.WaitCursor;
			//In this part sets a ready-to-load delegate to "ReadyToLoad" function
			MainController.Instance.ScriptletLoader.LoadCategory(Category.Solution, new meldanix.models.scriptlet.loader.OnCompleteDelegate(ReadyToLoad));
		}
		#endregion
		
		#region public_methods

		/// <summary>
		/// Completion callback for the solution load: stores the list, then rebuilds all three
		/// sections in their table order. It returns null, so whoever invokes the delegate gets no
		/// displayer back.
		/// </summary>
		private ScriptletDisplayer ReadyToLoad(List<ViewableScriptlet> solutions)
		{
			//When load data complete, Reset cursor to Default
			this.Cursor = Cursors.Default;
			// On a repeat load, the previously cached list is cleared before the new one replaces
			// the reference.
			if (m_cacheScriptletSolutions != null)
			{
				m_cacheScriptletSolutions.Clear();
			}
			m_cacheScriptletSolutions = solutions;
			// Each Init call clears and refills its own panel's header and body, so calling them
			// again rebuilds the content rather than appending to it.
			InitGettingHelp();
			InitComputingTasks();
			InitTroubleShooting();


			return null;
		}

		#endregion

		#region private_methods
		/*************************************************************************************************
		* - Name        : InitTroubleShooting()
		* - Description : To initialize the content of Troubleshooting area.
		* - Return      : This routine has no return value.
		* - Exception   :
				If there is an exception error occur, it will handled by the routine that called this routine
		*************************************************************************************************/
		private void InitTroubleShooting()
		{
			TroubleShootingHeaderMore();
			TroubleShootingDetails();
		}

		/*************************************************************************************************
		* - Name        : InitComputingTasks()
		* - Description : To initialize the content of ComputingTasks area.
		* - Return      : This routine has no return value.
		* - Exception   :
				If there is an exception error occur, it will handled by the routine that called this routine
		*************************************************************************************************/
		private void InitComputingTasks()
		{
			ComputingTasksHeaderMore();
			ComputingTasksDetails();

		}

		/*************************************************************************************************
		* - Name        : InitGettingHelp()
		* - Description : To initialize the content of GettingHelp area.
		* - Return      : This routine has no return value.
		* - Exception   :
				If there is an exception error occur, it will handled by the routine that called this routine
		*************************************************************************************************/
		private void InitGettingHelp()
		{
			GettingHelpHeaderMore();
			GettingHelpDetails();
		}

		/// <summary>
		/// Builds the section's header strip: a three-column table holding the bold title, a gray
		/// text label and a 32 px arrow image, all in row 0. The header is cleared first, so a
		/// rebuild leaves exactly one strip.
		/// </summary>
		private void TroubleShootingHeaderMore() 
		{
			mcpTroubleShooting.Header.Controls.Clear();

			DoubleBufferedTableLayoutPanel tBodyMore = new DoubleBufferedTableLayoutPanel();
			tBodyMore.BackColor = System.Drawing.Color.Transparent;
			tBodyMore.Dock = DockStyle.Fill;
			// The only percent column absorbs all spare width, so the two default auto-size
			// columns, and the text and arrow in them, sit at the right edge.
			tBodyMore.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1.00F));
			tBodyMore.ColumnStyles.Add(new ColumnStyle());
			tBodyMore.ColumnStyles.Add(new ColumnStyle());

			int row_index = 0;
			int col_index = 0;

			SmartLabel label = new SmartLabel();
			label.Margin = new Padding(10, 0, 0, 0);
			label.Text = "Troubleshooting";
			label.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold, SmartFontFamily.Impact);
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Left;
			// col_index++ places the title in column 0 and advances to 1 for the next control.
			tBodyMore.Controls.Add(label, col_index++, row_index);

			label = new SmartLabel();
			label.Margin = new Padding(0);
			label.Text = "Less Detail";
			label.ForeColor = Color.Gray;
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Right;
			// This label sets no Tag, so a click on it reaches the empty-tag branch of
			// OnClickScriptletSolution and shows the message box.
			label.Click += new EventHandler(OnClickScriptletSolution);
			tBodyMore.Controls.Add(label, col_index++, row_index);

			PictureBox box = new PictureBox();
			box.Margin = new Padding(0);
			box.Size = new Size(32, 32);
			box.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("arrow_up");
			box.Anchor = AnchorStyles.Right;
			tBodyMore.Controls.Add(box, col_index++, row_index++);
			// Docking to Fill after the add makes the image occupy its whole table cell instead of
			// keeping only its 32 by 32 size.
			box.Dock = DockStyle.Fill;

			mcpTroubleShooting.Header.Controls.Add(tBodyMore);
		}

		/// <summary>
		/// Same header layout as TroubleShootingHeaderMore with the Computing Tasks title; unlike
		/// that one, the gray label keeps its default margin.
		/// </summary>
		private void ComputingTasksHeaderMore()
		{
			mcpComputingTasks.Header.Controls.Clear();

			DoubleBufferedTableLayoutPanel tBodyMore = new DoubleBufferedTableLayoutPanel();
			tBodyMore.BackColor = System.Drawing.Color.Transparent;
			tBodyMore.Dock = DockStyle.Fill;
			tBodyMore.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1.00F));
			tBodyMore.ColumnStyles.Add(new ColumnStyle());
			tBodyMore.ColumnStyles.Add(new ColumnStyle());

			int row_index = 0;
			int col_index = 0;

			SmartLabel label = new SmartLabel();
			label.Margin = new Padding(10, 0, 0, 0);
			label.Text = "Computing Tasks";
			label.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold, SmartFontFamily.Impact);
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Left;
			tBodyMore.Controls.Add(label, col_index++, row_index);

			label = new SmartLabel();
			label.Text = "Less Detail";
			label.ForeColor = Color.Gray;
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Right;
			label.Click += new EventHandler(OnClickScriptletSolution);
			tBodyMore.Controls.Add(label, col_index++, row_index);

			PictureBox box = new PictureBox();
			box.Margin = new Padding(0);
			box.Size = new Size(32, 32);
			box.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("arrow_up");
			box.Anchor = AnchorStyles.Right;
			tBodyMore.Controls.Add(box, col_index++, row_index++);
			box.Dock = DockStyle.Fill;

			mcpComputingTasks.Header.Controls.Add(tBodyMore);
		}

		/// <summary>
		/// Same header layout again for Getting Help; here the indices are declared before the
		/// table is built, which does not change the result.
		/// </summary>
		private void GettingHelpHeaderMore()
		{
			mcpGettingHelp.Header.Controls.Clear();

			int row_index = 0;
			int col_index = 0;
			DoubleBufferedTableLayoutPanel tBodyMore = new DoubleBufferedTableLayoutPanel();
			tBodyMore.BackColor = System.Drawing.Color.Transparent;
			tBodyMore.Dock = DockStyle.Fill;
			tBodyMore.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1.00F));
			tBodyMore.ColumnStyles.Add(new ColumnStyle());
			tBodyMore.ColumnStyles.Add(new ColumnStyle());

			SmartLabel label = new SmartLabel();
			label.Margin = new Padding(10, 0, 0, 0);
			label.Text = "Getting Help"; 
			//Changed to Impact bold
			label.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold, SmartFontFamily.Impact);
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Left;
			tBodyMore.Controls.Add(label, col_index++, row_index);

			label = new SmartLabel();
			label.Text = "Less Detail"; 
			label.ForeColor = Color.Gray;
			label.AutoSize = true;
			label.Anchor = AnchorStyles.Right;
			label.Click += new EventHandler(OnClickScriptletSolution);
			tBodyMore.Controls.Add(label, col_index++, row_index);

			PictureBox box = new PictureBox();
			box.Margin = new Padding(0);
			box.Size = new Size(32, 32);
			box.Image = ImageManagerBase<Image, ImageManagerFactory>.GetImage32("arrow_up");
			box.Anchor = AnchorStyles.Right;
			tBodyMore.Controls.Add(box, col_index++, row_index++);
			box.Dock = DockStyle.Fill;
			mcpGettingHelp.Header.Controls.Add(tBodyMore);
		}

		/// <summary>
		/// Fills the Troubleshooting body with a one-column, auto-sized table of link labels, each
		/// placed in the next row by row_index++ (rows 0 to 4). All five route to
		/// OnClickScriptletSolution, which reads the Tag as a scriptlet name.
		/// </summary>
		private void TroubleShootingDetails()
		{
			mcpTroubleShooting.Body.Controls.Clear();

			DoubleBufferedTableLayoutPanel tableBody = new DoubleBufferedTableLayoutPanel();
			tableBody.AutoSize = true;
			tableBody.Dock = DockStyle.Fill;
			tableBody.BackColor = System.Drawing.Color.Transparent;

			int row_index = 0;
			int col_index = 0;

			SmartLinkLabel questionLabel = new SmartLinkLabel();

			questionLabel.Margin = m_mypad;
			questionLabel.ForeColor = m_myColor;
			questionLabel.AutoSize = true;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- I'm having problems with my wireless network";
			//Tag for Wireless's link
			questionLabel.Tag = "WirelessEntryPoint";
			questionLabel.Click += new EventHandler(OnClickScriptletSolution);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.ForeColor = m_myColor;
			questionLabel.AutoSize = true;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- I'm having problems connecting to the Internet **under construction**";
			// An empty Tag makes OnClickScriptletSolution show its message box and return without
			// searching the cache.
			questionLabel.Tag = "";
			questionLabel.Click += new EventHandler(OnClickScriptletSolution);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.ForeColor = m_myColor;
			questionLabel.AutoSize = true;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- I'm having problems with my battery **under construction**";
			questionLabel.Tag = "";
			questionLabel.Click += new EventHandler(OnClickScriptletSolution);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.ForeColor = m_myColor;
			questionLabel.AutoSize = true;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- I'm having problems playing DVD movies **under construction**";
			questionLabel.Tag = "";
			questionLabel.Click += new EventHandler(OnClickScriptletSolution);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.ForeColor = m_myColor;
			questionLabel.AutoSize = true;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- I'm having audio/sound problems **under construction**";
			questionLabel.Tag = "";
			questionLabel.Click += new EventHandler(OnClickScriptletSolution);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			mcpTroubleShooting.Body.Controls.Add(tableBody);
		}

		/// <summary>
		/// Fills the Computing Tasks body with four rows of links. The first three tags are
		/// scriptlet names for OnClickScriptletSolution; the fourth is a page key wired to
		/// OnClickPage instead, so its Tag must match a case in that switch.
		/// </summary>
		private void ComputingTasksDetails()
		{
			mcpComputingTasks.Body.Controls.Clear();

			DoubleBufferedTableLayoutPanel tableBody = new DoubleBufferedTableLayoutPanel();
			tableBody.AutoSize = true;
			tableBody.Dock = DockStyle.Fill;
			tableBody.BackColor = System.Drawing.Color.Transparent;

			int row_index = 0;
			int col_index = 0;

			SmartLinkLabel questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.ForeColor = m_myColor;
			questionLabel.AutoSize = true;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- Improve your system performance";
			questionLabel.Tag = "ImprovePerformance";
			questionLabel.Click += new EventHandler(OnClickScriptletSolution);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.ForeColor = m_myColor;
			questionLabel.AutoSize = true;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- Protect your data";
			questionLabel.Tag = "ProtectYourData";
			questionLabel.Click += new EventHandler(OnClickScriptletSolution);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.ForeColor = m_myColor;
			questionLabel.AutoSize = true;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- Work with CDs and DVDs";
			questionLabel.Tag = "WorkWithCDs";
			questionLabel.Click += new EventHandler(OnClickScriptletSolution);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.ForeColor = m_myColor;
			questionLabel.AutoSize = true;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- Manage your hard drive space";
			questionLabel.Tag = "DiskUtility";
			questionLabel.Click += new EventHandler(OnClickPage);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			mcpComputingTasks.Body.Controls.Add(tableBody);
		}

		/// <summary>
		/// Handles links whose Tag names an application page. A null or empty tag shows a message
		/// and returns before the cursor changes; otherwise the tag is matched against the known
		/// page keys and the matching action is executed through the action manager.
		/// </summary>
		private void OnClickPage(object sender, EventArgs e)
		{
			//Get the tag.
			string tag = "";
			// Tag is read only when sender is not null; a null Tag leaves the empty default, which
			// the next test catches.
			if (null != sender && null != (sender as Control).Tag)
			{
				tag = (sender as Control).Tag.ToString();
			}
			if (string.IsNullOrEmpty(tag))
			{
				//In case we may miss some setting or so.
				MeldanixMessageBox.Show("I'm sorry this link is under construction");
				return;
			}

			//Loading.
			this.Cursor = Cursors.WaitCursor;

			// Example: the hard-drive link carries DiskUtility and runs ShowDiskUtilityAppPage,
			// while any other non-empty string falls to default and shows a message. The wait
			// cursor is set before the switch and reset after it, so it spans the action's
			// execution.
			switch (tag)
			{
				case "DiskUtility":
					//Action it;
					MainController.Instance.ActionManager.Execute(new ShowDiskUtilityAppPage());
					break;

				case "MELDANIXHelp":
					//Action it;
					MainController.Instance.ActionManager.Execute(new ShowHelpWindow());
					break;
				default:
					MeldanixMessageBox.Show("Sorry, this link is under constructions");
					break;
			}

			//Loading done.
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Handles links whose Tag names an external tool. HELP_PANE is handled directly with an
		/// empty argument; any other tag is used as the name of a static property on
		/// ExternalToolsUtility, whose value is executed as an IAction.
		/// </summary>
		private void OnClickExternalTools(object sender, EventArgs e)
		{
			//Get the tag.
			string tag = "";
			if (null != sender && null != (sender as Control).Tag)
			{
				tag = (sender as Control).Tag.ToString();
			}
			if (string.IsNullOrEmpty(tag))
			{
				//In case we may miss some setting or so.
				MeldanixMessageBox.Show("I'm sorry this link is under construction");
				return;
			}

			//Execute Help.
			if (tag.Equals("HELP_PANE"))
			{
				MainController.Instance.ActionManager.Execute(new ShowWindowsOSHelp(""));
				return;
			}

			//For External Tools.
			System.Reflection.PropertyInfo pptn = typeof(ExternalToolsUtility).GetProperty(tag);
			MainController.Instance.ActionManager.Execute((IAction)pptn.GetValue(null, null));
		}

		/// <summary>
		/// Opens the solution view for the cached scriptlet whose Name equals the link's Tag. The
		/// cache is assigned in ReadyToLoad before any of these links are created, so it is set by
		/// the time a click arrives.
		/// </summary>
		private void OnClickScriptletSolution(object sender, EventArgs e)
		{
			//Get the tag.
			string tag = "";
			if (null != sender && null != (sender as Control).Tag)
			{
				tag = (sender as Control).Tag.ToString();
			}
			if (string.IsNullOrEmpty(tag))
			{
				//In case we may miss some setting or so.
				MeldanixMessageBox.Show("I'm sorry this link is under construction");
				return;
			}

			// The loop does not stop at the first match: each scriptlet with that name builds its
			// own HtmlView and executes its own page action, and a tag with no match does nothing
			// at all.
			foreach (ViewableScriptlet vs in m_cacheScriptletSolutions)
			{
				if (vs.Name == tag)
				{
					// The view is built with the Solution display style and the named template,
					// then given the scriptlet before the page action receives it.
					HtmlView htmlView = new HtmlView(DisplayStyle.Solution, "Solutions", "MainTemplate");
					htmlView.DisplayScriptlet(vs);
					MainController.Instance.ActionManager.Execute(new ShowViewableScriptletSolutionPage(htmlView));
				}
			}
		}

		/// <summary>
		/// Fills the Getting Help body with four links, each on a different handler: HELP_PANE goes
		/// to OnClickExternalTools, the two address tags to OnClickLaunchURL and MELDANIXHelp to
		/// OnClickPage. A Tag here only has meaning for the handler it is paired with.
		/// </summary>
		private void GettingHelpDetails()
		{
			mcpGettingHelp.Body.Controls.Clear();

			DoubleBufferedTableLayoutPanel tableBody = new DoubleBufferedTableLayoutPanel();
			tableBody.AutoSize = true;
			tableBody.Dock = DockStyle.Fill;
			tableBody.BackColor = System.Drawing.Color.Transparent;

			int row_index = 0;
			int col_index = 0;

			SmartLinkLabel questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.AutoSize = true;
			questionLabel.ForeColor = m_myColor;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- " + "Microsoft Help";
			questionLabel.Tag = "HELP_PANE";
			questionLabel.Click += new EventHandler(OnClickExternalTools);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.AutoSize = true;
			questionLabel.ForeColor = m_myColor;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- Evritra Support and Downloads Website";
			questionLabel.Tag = "http://www.evritra.example/support";
			questionLabel.Click += new EventHandler(OnClickLaunchURL);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.AutoSize = true;
			questionLabel.ForeColor = m_myColor;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- Evritra User forums";
			questionLabel.Tag = "http://forums.evritra.example/";
			questionLabel.Click += new EventHandler(OnClickLaunchURL);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			questionLabel = new SmartLinkLabel();
			questionLabel.Margin = m_mypad;
			questionLabel.AutoSize = true;
			questionLabel.ForeColor = m_myColor;
			questionLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			questionLabel.Text = "- Using the Evritra System Toolbox";
			questionLabel.Tag = "MELDANIXHelp";
			questionLabel.Click += new EventHandler(OnClickPage);
			tableBody.Controls.Add(questionLabel, col_index, row_index++);

			mcpGettingHelp.Body.Controls.Add(tableBody);
		}

		/// <summary>
		/// Hands the Tag string to Process.Start as the file or address to open; for the two
		/// address tags set in GettingHelpDetails, that is the link's web target. A null or empty
		/// tag shows the message instead.
		/// </summary>
		private void OnClickLaunchURL(object sender, EventArgs e)
		{
			//Get the tag.
			string tag = "";
			if (null != sender && null != (sender as Control).Tag)
			{
				tag = (sender as Control).Tag.ToString();
			}
			if (string.IsNullOrEmpty(tag))
			{
				//In case we may miss some setting or so.
				MeldanixMessageBox.Show("I'm sorry this link is under construction");
				return;
			}

			System.Diagnostics.Process.Start(tag);
		}

		/// <summary>
		/// Disposes the designer container, then lets the base class dispose the control tree,
		/// which holds the three section panels and everything the Init methods added to them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: a docked panel holds a one-column, three-row table, with Getting Help
		/// in row 0, Computing Tasks in row 1 and Troubleshooting in row 2. Layout is suspended on
		/// the panel, the table and the page while controls are added, and ResumeLayout(false) at
		/// the end resumes it without forcing an immediate layout pass.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panelAnswerCenter = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.mainTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.mcpGettingHelp = new meldanix.views.custom.controls.MultiColorCompositePanel();
            this.mcpComputingTasks = new meldanix.views.custom.controls.MultiColorCompositePanel();
            this.mcpTroubleShooting = new meldanix.views.custom.controls.MultiColorCompositePanel();
            this.panelAnswerCenter.SuspendLayout();
            this.mainTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAnswerCenter
            // 
            this.panelAnswerCenter.Controls.Add(this.mainTable);
            this.panelAnswerCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAnswerCenter.Location = new System.Drawing.Point(0, 0);
            this.panelAnswerCenter.Name = "panelAnswerCenter";
            this.panelAnswerCenter.Size = new System.Drawing.Size(900, 450);
            this.panelAnswerCenter.TabIndex = 0;
            // 
            // mainTable
            // 
            this.mainTable.ColumnCount = 1;
            this.mainTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTable.Controls.Add(this.mcpGettingHelp, 0, 0);
            this.mainTable.Controls.Add(this.mcpComputingTasks, 0, 1);
            this.mainTable.Controls.Add(this.mcpTroubleShooting, 0, 2);
            this.mainTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTable.Location = new System.Drawing.Point(0, 0);
            this.mainTable.Name = "mainTable";
            this.mainTable.RowCount = 3;
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTable.Size = new System.Drawing.Size(900, 450);
            this.mainTable.TabIndex = 0;
            // 
            // mcpGettingHelp
            // 
            this.mcpGettingHelp.CollapeBody = false;
            this.mcpGettingHelp.Location = new System.Drawing.Point(0, 0);
            this.mcpGettingHelp.Margin = new System.Windows.Forms.Padding(0);
            this.mcpGettingHelp.Name = "mcpGettingHelp";
            this.mcpGettingHelp.Size = new System.Drawing.Size(900, 140);
            this.mcpGettingHelp.TabIndex = 1;
            // 
            // mcpComputingTasks
            // 
            this.mcpComputingTasks.CollapeBody = false;
            this.mcpComputingTasks.Location = new System.Drawing.Point(0, 140);
            this.mcpComputingTasks.Margin = new System.Windows.Forms.Padding(0);
            this.mcpComputingTasks.Name = "mcpComputingTasks";
            this.mcpComputingTasks.Size = new System.Drawing.Size(900, 130);
            this.mcpComputingTasks.TabIndex = 2;
            // 
            // mcpTroubleShooting
            // 
            this.mcpTroubleShooting.CollapeBody = false;
            this.mcpTroubleShooting.Location = new System.Drawing.Point(0, 270);
            this.mcpTroubleShooting.Margin = new System.Windows.Forms.Padding(0);
            this.mcpTroubleShooting.Name = "mcpTroubleShooting";
            this.mcpTroubleShooting.Size = new System.Drawing.Size(900, 243);
            this.mcpTroubleShooting.TabIndex = 3;
            // 
            // AnswerCenterPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelAnswerCenter);
            this.Name = "AnswerCenterPage";
            this.Size = new System.Drawing.Size(900, 450);
            this.panelAnswerCenter.ResumeLayout(false);
            this.mainTable.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
