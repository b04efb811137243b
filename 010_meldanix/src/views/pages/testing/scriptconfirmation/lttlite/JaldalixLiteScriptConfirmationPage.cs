/*
 * Builds a page of collapsible sections, one per top-level CategoryNode, each listing displayable
 * devices and scripted sub-categories as rows, plus a pass-count section when the multipass
 * setting is on. The expand-all and collapse-all links act on every Expander registered in the
 * Expander type group, which includes the pass-count section. One PassCountHolder is handed to
 * every row, and the pass-count dropdown writes to it, so the rows share the chosen pass count.
 * When GAPIProvider is enabled, a registration transaction begins in the constructor and ends on
 * the first Load. Element infos are then revoked or re-registered as the page is hidden, shown,
 * expanded or collapsed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using asapi;
using log4net;
using meldanix.controllers;
using meldanix.controllers.actions;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.testing;
using meldanix.controllers.actions.utility;
using meldanix.helpers.externalinterfaces;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.categorizer;
using meldanix.models.device;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using meldanix.views.helpers;
using meldanix.views.pages.actionitemview;
using meldanix.views.panels;
using meldanix.views.pages;

namespace meldanix.views.pages.testing.scriptconfirmation.lttlite
{
	public partial class JaldalixLiteScriptConfirmationPage : ElementPanel, ICachedPage
	{
		private static readonly ILog LOG = LogManager.GetLogger(typeof (JaldalixLiteScriptConfirmationPage));

		/// <summary>
		/// Shared by reference with every JaldalixLiteDeviceRow built in AddCategoryNode; only
		/// valueDropDown_SelectedValueChanged writes Passes here.
		/// </summary>
		private PassCountHolder passes = new PassCountHolder();

		public JaldalixLiteScriptConfirmationPage(): base(true)
		{
			this.InitializeComponent();

			// Chained assignment gives all three labels the same SmartFont instance and the same
			// white color.
			expandLink.SmartFont = seperator1.SmartFont = collapseLink.SmartFont = new SmartFont(SmartFontSize.Small_1);
			expandLink.LinkColor = seperator1.ForeColor = collapseLink.LinkColor = System.Drawing.Color.White;
			expandLink.Text = MeldanixLocalization.GetString("SystemInformation.expandAllDetails");
			// Text is set first because the SubpageSimple captures expandLink.Text; building the
			// Action earlier would capture the designer placeholder text.
			expandLink.Action = new SubpageSimple(expandLink.Name, SubpageUpdates.AddAll, expandLink.Text);

			collapseLink.Text = MeldanixLocalization.GetString("SystemInformation.collapseAllDetails");
			collapseLink.Action = new SubpageSimple(collapseLink.Name, SubpageUpdates.RemoveAll, collapseLink.Text);

			backButton.Text = MeldanixLocalization.GetString("back");

			// Drops the designer's one percent-sized row and column, so the panel starts empty
			// with a single default column before the sections are added.
			bodyTableLayoutPanel.RowCount = 0;
			bodyTableLayoutPanel.RowStyles.Clear();
			bodyTableLayoutPanel.ColumnCount = 1;
			bodyTableLayoutPanel.ColumnStyles.Clear();
			bodyTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());

			// Runs before the sections are built, and those sections register their expanders
			// through actionableElementHelper.
			Initialize(scrollingPanel, new ActionableElementHelper(new Control[] {expandLink, collapseLink},
			                                                       new List<List<IAction>>()
			                                                       	{new List<IAction>() {collapseLink.Action}}));

			// Only nodes that are CategoryNode get a section; any other kind of top-level node is
			// skipped.
			foreach(ICategoryNode categoryNode in CategorizerUtility.GetListOfTopLevelNodes())
			{
				if (categoryNode is CategoryNode)
				{
					AddCategoryNode(bodyTableLayoutPanel, (CategoryNode)categoryNode);
				}
			}

			// Added after the loop, so the pass-count section always comes below every category
			// section.
			if (AppSetting.SHOW_MULTIPASS_SELECTION.BoolValue)
			{
				CreateGlobalTestSettingsExpander();
			}

			if (GAPIProvider.IsEnabled)
			{
				// Declared as null first so the lambda can refer to itself and unsubscribe, which
				// makes it run only on the first Load; the transaction is begun before subscribing
				// and ended inside the handler.
				EventHandler load = null;
				load = (a, b) =>
				       	{
				       		this.Load -= load;
				       		this.StandardElementInfoProviderInitialization();
				       		GAPIProvider.EndRegistrationTransaction(this, "Constructor and Load");
				       	};
				GAPIProvider.BeginRegistrationTransaction(this, "Constructor and Load");
				this.Load += load;
			}
		}

		/// <summary>
		/// Builds a three-row table with two full-width informational labels, then a label beside a
		/// pass-count dropdown, and places it in a collapsed Expander registered with the type
		/// group so that expand-all and collapse-all reach it.
		/// </summary>
		private void CreateGlobalTestSettingsExpander()
		{
			DoubleBufferedTableLayoutPanel tableLayoutPanel = new DoubleBufferedTableLayoutPanel();
			SmartLabel requestSentInformation = new SmartLabel();
			SmartLabel passesWarningLabel = new SmartLabel();
			SmartLabel passLabel = new SmartLabel();
			ComboBox valueDropDown = new ComboBox();

			// 
			// tableLayoutPanel
			// 
			tableLayoutPanel.AutoSize = true;
			tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			tableLayoutPanel.ColumnCount = 2;
			tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel.Controls.Add(requestSentInformation, 0, 0);
			tableLayoutPanel.Controls.Add(passesWarningLabel, 0, 1);
			tableLayoutPanel.Controls.Add(passLabel, 0, 2);
			tableLayoutPanel.Controls.Add(valueDropDown, 1, 2);
			tableLayoutPanel.Location = new System.Drawing.Point(3, 3);
			tableLayoutPanel.RowCount = 3;
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
			tableLayoutPanel.Margin = new Padding(3, 5, 3, 5);
			// 
			// requestSentInformation
			// 
			requestSentInformation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			                                                                      | System.Windows.Forms.AnchorStyles.Right)));
			requestSentInformation.ApplyDialogStyle = true;
			requestSentInformation.AutoSizeVertical = true;
			tableLayoutPanel.SetColumnSpan(requestSentInformation, 2);
			requestSentInformation.Location = new System.Drawing.Point(3, 10);
			requestSentInformation.Margin = new Padding(3, 10, 3, 10);
			requestSentInformation.Size = new System.Drawing.Size(115, 13);
			requestSentInformation.Text = MeldanixLocalization.GetString("TestConfirmationPage.passcount.description");
			requestSentInformation.UseMnemonic = false;
			// 
			// passesWarningLabel
			// 
			passesWarningLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			                                                                   | System.Windows.Forms.AnchorStyles.Right)));
			passesWarningLabel.ApplyDialogStyle = true;
			passesWarningLabel.AutoSizeVertical = true;
			tableLayoutPanel.SetColumnSpan(passesWarningLabel, 2);
			passesWarningLabel.Location = new System.Drawing.Point(3, 43);
			passesWarningLabel.Margin = new Padding(3, 10, 3, 10);
			passesWarningLabel.Size = new System.Drawing.Size(115, 13);
			passesWarningLabel.Text = MeldanixLocalization.GetString("AbstractTestConfirmationPage.passCountWarning");
			passesWarningLabel.UseMnemonic = false;
			// 
			// passLabel
			// 
			passLabel.ApplyDialogStyle = true;
			passLabel.AutoSize = true;
			passLabel.Location = new System.Drawing.Point(3, 76);
			passLabel.Margin = new Padding(3, 10, 3, 0);
			passLabel.Size = new System.Drawing.Size(69, 13);
			passLabel.TabIndex = 2;
			passLabel.Text = MeldanixLocalization.GetString("TestConfirmationPage.passcount.label");
			passLabel.UseMnemonic = false;
			// 
			// valueDropDown
			// 
			valueDropDown.DropDownWidth = 40;
			valueDropDown.FormattingEnabled = true;
			// The items are boxed ints, so SelectedItem = 1 matches the first item by value; the
			// change handler is attached afterwards, so this initial selection does not update
			// passes.
			valueDropDown.Items.AddRange(new object[] {1, 2, 5, 10, 25, 50, 100});
			valueDropDown.SelectedItem = 1;
			valueDropDown.Location = new System.Drawing.Point(78, 74);
			valueDropDown.Margin = new Padding(3, 8, 3, 10);
			valueDropDown.Size = new System.Drawing.Size(40, 21);
			valueDropDown.TabIndex = 3;
			valueDropDown.SelectedValueChanged += valueDropDown_SelectedValueChanged;

			Expander expander = Expander.AddToTable(bodyTableLayoutPanel, MeldanixLocalization.GetString("TestConfirmationPage.passcount.scriptlet.header"), this, null);
			expander.IsExpanded = false;
			expander.Text = MeldanixLocalization.GetString("TestConfirmationPage.passcount.scriptlet.header");
			// Unlike the category sections, collapsing here removes no element info group; it only
			// re-registers. Expanding re-registers only while the page is visible.
			if (GAPIProvider.IsEnabled)
			{
				expander.Collapsed += (a, b) => this.ReregisterElementInfos();
				expander.Expanded += (a, b) =>
				                     	{
				                     		if (this.Visible)
				                     		{
				                     			this.ReregisterElementInfos();
				                     		}
				                     	};
			}
			actionableElementHelper.AddActionableElementToTypeGroup(expander);
			expander.Content.Add(tableLayoutPanel);
		}

		/// <summary>
		/// Reads the selected item as a uint, falling back to 1 when nothing is selected, and
		/// resizes the box to fit the digits. For example 100 has 3 digits, so the width is 30 + 30
		/// = 60; for 5 it is 40.
		/// </summary>
		private void valueDropDown_SelectedValueChanged(object sender, System.EventArgs e)
		{
			ComboBox senderCombox = sender as ComboBox;

			if (senderCombox != null)
			{
				uint value = 1;

				if (senderCombox.SelectedItem != null)
				{
					value = Convert.ToUInt32(senderCombox.SelectedItem);
				}

				senderCombox.Width = 30 + (10 * value.ToString().Length);

				passes.Passes = value;
			}
		}

		/// <summary>
		/// Registers element in a group named after the category's name, using Expander's full type
		/// name as the type.
		/// </summary>
		public void AddActionableElementByCategory(Control element, CategoryNode categoryNode)
		{
			actionableElementHelper.AddActionableElementToGroup(((ICategoryNode) categoryNode).name(),
			                                                    element, typeof (Expander).FullName);
		}

		/// <summary>
		/// Builds one collapsed section for a category. Row 0 holds the directions label and a help
		/// icon, and each later row holds a device or scripted sub-category row sharing the passes
		/// holder.
		/// </summary>
		private void AddCategoryNode(DoubleBufferedTableLayoutPanel bodyTableLayoutPanel, CategoryNode categoryNode)
		{
			Expander categoryExpander = Expander.AddToTable(bodyTableLayoutPanel, ((ICategoryNode) categoryNode).name(), this, null);
			categoryExpander.IsExpanded = false;
			// Must run before the Collapsed handler fires, because it sets categoryExpander.Name
			// to the node key that the handler uses to remove the element info group.
			SetHeaderText(categoryExpander, categoryNode);

			if (GAPIProvider.IsEnabled)
			{
				categoryExpander.Collapsed += (a, b) =>
				                              	{
				                              		elementContainer.RemoveElementInfoGroup(categoryExpander.Name);
				                              		this.ReregisterElementInfos();
				                              	};
				categoryExpander.Expanded += (a, b) =>
				                             	{
				                             		if (this.Visible)
				                             		{
				                             			this.ReregisterElementInfos();
				                             		}
				                             	};
			}
			actionableElementHelper.AddActionableElementToTypeGroup(categoryExpander);

			DoubleBufferedTableLayoutPanel testPanel = new DoubleBufferedTableLayoutPanel();
			testPanel.AutoSize = true;
			testPanel.BackColor = System.Drawing.Color.Transparent;
			testPanel.ColumnCount = 2;
			testPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			testPanel.ColumnStyles.Add(new ColumnStyle());
			testPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			testPanel.Height = 22;
			testPanel.Margin = new System.Windows.Forms.Padding(0, 0, 4, 4);
			testPanel.Name = "testPanel";
			testPanel.Padding = new System.Windows.Forms.Padding(12);
			testPanel.RowCount = 0;
			categoryExpander.Content.Add(testPanel);

			SmartLabel directions = new SmartLabel();
			directions.AutoSize = true;
			directions.Name = "directionLabel";
			directions.SmartFont = new SmartFont(SmartFontSize.Small_1, SmartFontStyle.Bold);
			directions.Text = MeldanixLocalization.GetString("AbstractDevicePage.chooseADevice");
			testPanel.Controls.Add(directions, 0, testPanel.RowCount);

			DynamicPictureBox helpButton = new DynamicPictureBox();
			helpButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			helpButton.Cursor = System.Windows.Forms.Cursors.Hand;
			helpButton.Image = ImageManager.GetImage16("help_sq");
			helpButton.Size = new System.Drawing.Size(16, 16);
			helpButton.PercentageFinal = 100d;
			helpButton.PercentageInitial = 100d;
			// The lambda captures this section's categoryNode, so each help icon opens help for
			// its own category.
			helpButton.Click += (a, b) => MainController.Instance.ActionManager.Execute(new ShowHelpWindow(categoryNode));
			helpButton.ToolTipText = MeldanixLocalization.GetString("test.help.tooltip");
			// The post-increment places the icon in row 0 and leaves RowCount at 1, so the rows
			// added below start on the next row.
			testPanel.Controls.Add(helpButton, 1, testPanel.RowCount++);

			testPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());

			// Devices appear only when DeviceUtility.DisplayDevice accepts them. Sub-categories
			// appear only with an explicit script holding at least one test run spec, and other
			// nodes are skipped.
			foreach(ICategoryNode node in CategorizerUtility.GetListOfTopLevelNodes(categoryNode)) {
				if(node is DeviceNode && DeviceUtility.DisplayDevice(((DeviceNode)node).device())) {
					JaldalixLiteDeviceRow.AddToControlsOfElement(testPanel, node as DeviceNode, categoryNode, passes);
				}
				else if(node is CategoryNode && node.hasExplicitScript() && node.script().testRunSpecCount() > 0)
				{
					JaldalixLiteDeviceRow.AddToControlsOfElement(testPanel, node as CategoryNode, categoryNode, passes);
				}
			}
		}

		/// <summary>
		/// The header is the category name, followed by " - " and a sorted, de-duplicated list of
		/// displayed device type descriptions and child category titles. Children named "Disk",
		/// "Disk" and "Arrays" give "Name - Arrays, Disk". Child categories are listed here even
		/// when they get no row.
		/// </summary>
		private void SetHeaderText(Expander expander, CategoryNode categoryNode)
		{
			expander.Text = ((ICategoryNode) categoryNode).name();
			expander.Name = categoryNode.key();

			//Add the human readable device name
			List<string> deviceNames = new List<string>();
			foreach(ICategoryNode eachCategoryOrDevice in CategorizerUtility.GetListOfTopLevelNodes(categoryNode))
			{
				DeviceNode deviceNode = eachCategoryOrDevice as DeviceNode;
				if (deviceNode != null && DeviceUtility.DisplayDevice(deviceNode.device()))
				{
					string deviceTypeDescription = deviceNode.device().deviceType().localizedDescription();
					if (!deviceNames.Contains(deviceTypeDescription))
					{
						deviceNames.Add(deviceTypeDescription);
					}
				}
				CategoryNode eachCategoryNode = eachCategoryOrDevice as CategoryNode;
				if (eachCategoryNode != null)
				{
					string eachCategoryTitle = ((ICategoryNode) eachCategoryNode).title();
					if (!deviceNames.Contains(eachCategoryTitle))
					{
						deviceNames.Add(eachCategoryTitle);
					}
				}
			}

			// With no displayable devices and no child categories, the header stays the plain
			// category name.
			if (deviceNames.Count > 0)
			{
				deviceNames.Sort();
				expander.Text = expander.Text + " - " + string.Join(", ", deviceNames.ToArray());
			}
		}

		/// <summary>
		/// Expands every Expander in the type group, covering the category sections and the
		/// pass-count section, within one UpdateTransaction.
		/// </summary>
		private void expandLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (new UpdateTransaction(this, "expandAll"))
			{
				foreach(Expander expander in actionableElementHelper.GetActionableElementsInGroup(typeof (Expander)))
				{
					expander.IsExpanded = true;
				}
			}
		}

		private void collapseLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (new UpdateTransaction(this, "collapseAll"))
			{
				foreach(Expander expander in actionableElementHelper.GetActionableElementsInGroup(typeof (Expander)))
				{
					expander.IsExpanded = false;
				}
			}
		}

		/// <summary>
		/// Returns to the previous page in the controller's page history.
		/// </summary>
		private void backButton_LinkClicked(object sender, System.EventArgs e)
		{
			MainController.Instance.ActionManager.PageHistory.GotoPreviousPage();
		}

		#region IPage Members

		/// <summary>
		/// Each call returns a new factory instance.
		/// </summary>
		public static IPageFactory getPageFactory()
		{
			return new JaldalixLiteScriptConfirmationPageFactory();
		}

		#endregion

		#region ICachedPage Members

		/// <summary>
		/// The cached page is hidden rather than disposed, and while GAPIProvider is enabled its
		/// element infos are revoked; ShowPage re-registers them.
		/// </summary>
		public void HidePage()
		{
			this.Visible = false;

			if (GAPIProvider.IsEnabled)
			{
				this.RevokeElementInfos();
			}
		}

		public void ShowPage()
		{
			this.Visible = true;

			if (GAPIProvider.IsEnabled)
			{
				this.ReregisterElementInfos();
			}
		}

		#endregion
	}
}
