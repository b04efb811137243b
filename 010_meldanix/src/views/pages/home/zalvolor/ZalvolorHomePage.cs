/*
 * Builds a home page from two curved containers created by the designer code: a summary box
 * holding a system summary table, and a content box holding a two-column table. That table stacks
 * a header, a scrollable list of top-level categories with link rows, a second header, and a
 * script-running page, with a clickable system-information icon beside the first two rows. Every
 * clickable element sends a navigation action through the main controller's action manager. A
 * paint handler draws a logo directly on the content wrapper control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using asapi;

using meldanix.controllers;
using meldanix.controllers.actions.pagenav;

using meldanix.models.categorizer;
using meldanix.models.device;
using meldanix.models.properties;

using meldanix.views.custom.controls;
using meldanix.views.custom.controls.carecenter;

using meldanix.views.custom.utilities;

using meldanix.views.pages;
using meldanix.views.pages.diagnosticsandtools;

namespace meldanix.views.pages.home.zalvolor
{
	public class ZalvolorHomePage : UserControl
	{
		#region Constructors

		public ZalvolorHomePage()
		{
			// Must run first: both Init methods use systemSummaryBox and ContentCurvedContainer,
			// which are null until this creates them.
			InitializeComponent();

			InitSummaryBox();
			InitContentBox();
		}

		#endregion

		#region Initialization

		private void InitSummaryBox()
		{
			systemSummaryBox.NonGradientColor = Color.FromArgb(219, 219, 219);
			systemSummaryBox.BorderColor = Color.FromArgb(219, 219, 219);

			// Create a user control and add it to the curved container
			Control newSummaryTable = new SystemSummaryTable();
			newSummaryTable.Dock = DockStyle.Fill;
			// Docking Fill makes the summary table take the whole inner panel of the curved
			// container.
			systemSummaryBox.CurvedPanel.Controls.Add(newSummaryTable);
			
		}

		private void InitContentBox()
		{
			ContentCurvedContainer.NonGradientColor = Color.FromArgb(255, 255, 255);
			systemSummaryBox.BorderColor = Color.FromArgb(255, 255, 255);

			// Create a user control and add it to the curved container
			Control newContentControl = GetContentControl();
			ContentCurvedContainer.CurvedPanel.Controls.Add(newContentControl);
		}

		/// <summary>
		/// Column 0 takes all spare width and column 1 auto-sizes to the icon. Rows are 0 header, 1
		/// category table, 2 scenarios header, 3 script page.
		/// </summary>
		private UserControl GetContentControl()
		{
			UserControl uc = new UserControl();
			// The logo is painted on this wrapper, so its (300, 80) position is in the wrapper's
			// client coordinates.
			uc.Paint += new PaintEventHandler(ContentUserControl_Paint);
			uc.Dock = DockStyle.Fill;

			DoubleBufferedTableLayoutPanel dblTLP = new DoubleBufferedTableLayoutPanel();
			dblTLP.Dock = DockStyle.Fill;
			dblTLP.ColumnCount = 2;
			dblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
			dblTLP.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			uc.Controls.Add(dblTLP);

			SmartLabel sl = new SmartLabel();
			sl.Text = MeldanixLocalization.GetString("DevicePage.testdevice");
			sl.AutoSize = true;
			sl.SmartFont = new SmartFont(SmartFontSize.Header_2);
			dblTLP.Controls.Add(sl, 0, 0);

			Control content = CategoryTable();
			// The category table has AutoScroll on, so categories that don't fit this height
			// scroll inside it.
			content.Height = 320;
			dblTLP.Controls.Add(content, 0, 1);

			sl = new SmartLabel();
			sl.Text = MeldanixLocalization.GetString("Diagntools.category.hardware.scenarios");
			sl.AutoSize = true;
			sl.SmartFont = new SmartFont(SmartFontSize.Header_2);
			dblTLP.Controls.Add(sl, 0, 2);
			content = new CareCenterRunScriptPage(false);
			content.Height = 200;
			content.Dock = DockStyle.Fill;
			dblTLP.Controls.Add(content, 0, 3);

			DynamicPictureBox dpb = new DynamicPictureBox();
			dpb.Image = ImageManagerFactory.GetImage48("system_information_3");
			dpb.Margin = new Padding(0, 10, 10, 0);
			dpb.PercentageInitial = 100;
			dpb.PercentageFinal = 100;
			dpb.Cursor = Cursors.Hand;
			dpb.Click += (object o, EventArgs e) => { MainController.Instance.ActionManager.Execute(new ShowSystemInformationPage()); };
			dblTLP.Controls.Add(dpb, 1, 0);
			// Spanning rows 0 and 1 puts the icon beside both the header and the category table.
			dblTLP.SetRowSpan(dpb, 2);			

			return uc;
		}

		#endregion

		#region Event Handling

		private void ContentUserControl_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			// Draw the build logo
			Image i = ImageManagerFactory.GetImage("zalvolor_build_logo");
			// The image is looked up on every paint, and the position is fixed regardless of the
			// control's size.
			g.DrawImage(i, new Point(300, 80));
		}

		private Control TestScenarios()
		{
			return new Control();
		}

		#endregion

		/// <summary>
		/// RowCount starts at 0 because AddCategoryToTable treats RowCount as the next free row and
		/// advances it. SuspendLayout/ResumeLayout batches the relayout caused by the many
		/// additions.
		/// </summary>
		private DoubleBufferedTableLayoutPanel CategoryTable()
		{
			DoubleBufferedTableLayoutPanel tlpCategory = new DoubleBufferedTableLayoutPanel();
			tlpCategory.AutoScroll = true;
			tlpCategory.ColumnCount = 2;
			tlpCategory.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tlpCategory.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
			tlpCategory.Dock = DockStyle.Fill;
			tlpCategory.RowCount = 0;

			tlpCategory.SuspendLayout();

			CategoryNode cn;
			foreach (ICategoryNode icn in CategorizerUtility.GetListOfTopLevelNodes())
			{
				// Top-level nodes of any other type are skipped and get no entry.
				if (icn is asapi.CategoryNode)
				{
					cn = icn as asapi.CategoryNode;

					AddCategoryToTable(tlpCategory, cn);
				}
			}

			tlpCategory.ResumeLayout();

			return tlpCategory;
		}

		/// <summary>
		/// Each category takes two rows: the icon in column 0 spans both, the title link goes in
		/// the first row and the sub-link label in the second. For example, with RowCount 4 the
		/// entry uses rows 4 and 5, and RowCount becomes 6.
		/// </summary>
		private void AddCategoryToTable(DoubleBufferedTableLayoutPanel tlp, CategoryNode cn)
		{
			DynamicPictureBox dpb = new DynamicPictureBox();
			dpb.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			dpb.Cursor = Cursors.Hand;
			dpb.Image = ImageManagerFactory.GetImage64(cn.icon());
			dpb.Margin = new Padding(10, 3, 10, 3);
			dpb.PictureAlignment = PictureAlignments.MIDDLE_RIGHT;
			dpb.TabStop = false;
			dpb.PercentageInitial = 65;
			dpb.PercentageFinal = 65;
			dpb.Size = new Size(64, 64);

			SmartLinkLabel slLink = new SmartLinkLabel();
			slLink.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
			slLink.Antialiased = true;			
			slLink.SmartFont = new SmartFont(SmartFontSize.Header_3, SmartFontFamily.Title);
			slLink.Text = cn.name();
			slLink.TitleStyle = true;

			SmartLinkLabel slLinks = new SmartLinkLabel();
			slLinks.AutoSizeVertical = true;
			slLinks.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
			slLinks.SmartFont = new SmartFont(SmartFontSize.Small_1);
			
			// All three controls animate the same icon, so hovering anywhere in the entry grows
			// it. Moving between them fires a leave followed by an enter.
			dpb.MouseEnter += (object o, EventArgs e) => { dpb.StartGrow(); };
			slLink.MouseEnter += (object o, EventArgs e) => { dpb.StartGrow(); };
			slLinks.MouseEnter += (object o, EventArgs e) => { dpb.StartGrow(); };

			dpb.MouseLeave += (object o, EventArgs e) => { dpb.StartShrink(); };
			slLink.MouseLeave += (object o, EventArgs e) => { dpb.StartShrink(); };
			slLinks.MouseLeave += (object o, EventArgs e) => { dpb.StartShrink(); };

			// Each lambda captures this call's cn, so every entry navigates to its own category.
			dpb.Click += (object o, EventArgs e) => { ShowDevicePage(cn); };
			slLink.LinkClicked += (object o, LinkLabelLinkClickedEventArgs e) => { ShowDevicePage(cn); };
			slLinks.LinkClicked += (object o, LinkLabelLinkClickedEventArgs e) =>
			{
				// LinkData holds whatever AddCatagoriesToLink attached. A link whose data is
				// neither type does nothing.
				if (e.Link.LinkData is DeviceCapability) ShowDevicePage(e.Link.LinkData as DeviceCapability);
				else if (e.Link.LinkData is CategoryNode) ShowDevicePage(e.Link.LinkData as CategoryNode);
			};
			
			AddCatagoriesToLink(slLinks, cn);			

			tlp.Controls.Add(dpb, 0, tlp.RowCount);
			tlp.SetRowSpan(dpb, 2);
			tlp.Controls.Add(slLink, 1, tlp.RowCount);
			tlp.Controls.Add(slLinks, 1, tlp.RowCount + 1);

			tlp.RowCount += 2;
			// All rows get an equal Percent share, so leftover height is divided evenly among
			// them.
			tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			tlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
		}

		/// <summary>
		/// Collects (label, target) pairs from the parent's children, sorts them by label and joins
		/// them into one link label. Device children contribute their device type, while child
		/// categories contribute themselves.
		/// </summary>
		private void AddCatagoriesToLink(SmartLinkLabel slLinks, CategoryNode parent)
		{
			List<KeyValuePair<string, object>> nodes = new List<KeyValuePair<string, object>>();
			bool exists;

			foreach (ICategoryNode n in CategorizerUtility.GetListOfTopLevelNodes(parent))
			{
				if (n is DeviceNode)
				{
					// Get device info
					DeviceNode dn = n as DeviceNode;
					Device d = dn.device();
					DeviceCapability dc = d.deviceType();

					// If we should display the device
					if (DeviceUtility.DisplayDevice(d))
					{
						// If not in the node list, add to node list
						exists = nodes.FindIndex(kvp => { return kvp.Value is DeviceCapability && (kvp.Value as DeviceCapability).operatorEquals(dc); }) != -1;
						// Devices of a type already listed (by operatorEquals) are merged, so
						// several devices of one type yield a single link. Child categories are
						// not de-duplicated.
						if (!exists)
						{
							nodes.Add(new KeyValuePair<string, object>(dc.localizedDescription(), dc));
						}
					}
				}
				else if (n is CategoryNode)
				{
					// Add category node to display list
					CategoryNode cn = n as CategoryNode;
					nodes.Add(new KeyValuePair<string, object>(cn.name(), cn));
				}
			}

			// Sort the nodes
			nodes.Sort(delegate(KeyValuePair<string, object> x, KeyValuePair<string, object> y) { return x.Key.CompareTo(y.Key); });

			// Add the sorted nodes to the link label
			int start;
			int length;
			foreach (KeyValuePair<string, object> kvp in nodes)
			{
				// The label is new and starts with empty text, so the separator goes only before
				// the second and later entries.
				if (slLinks.Text != "")
				{
					slLinks.Text += " | ";
				}

				start = slLinks.Text.Length;
				length = kvp.Key.Length;
				slLinks.Text += kvp.Key;
				// Each link covers exactly the label's characters. For example, "Audio" then
				// "Network" gives text "Audio | Network" with links (0, 5) and (8, 7), where 8 is
				// the length of "Audio | ".
				slLinks.Links.Add(start, length, kvp.Value);
			}
		}

		/// <summary>
		/// The two overloads let the link handler pass either target type to the matching
		/// ShowDevicePage constructor.
		/// </summary>
		private void ShowDevicePage(CategoryNode cn)
		{
			MainController.Instance.ActionManager.Execute(new ShowDevicePage(cn));
		}

		private void ShowDevicePage(DeviceCapability dc)
		{
			MainController.Instance.ActionManager.Execute(new ShowDevicePage(dc));
		}

		/// <summary>
		/// Disposes the designer's component container, then the base class disposes the child
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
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
			this.ContentCurvedContainer = new CurvedContainer();
			this.doubleBufferedPanel1 = new DoubleBufferedPanel(this.components);
			this.systemSummaryBox = new CurvedContainer();
			this.RContainer = new DoubleBufferedPanel(this.components);
			ContentCurvedContainer.SuspendLayout();
			systemSummaryBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ContentCurvedContainer
			// 
			this.ContentCurvedContainer.AddColorGradient = false;
			this.ContentCurvedContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ContentCurvedContainer.AutoSize = true;
			this.ContentCurvedContainer.BackColor = System.Drawing.Color.Transparent;
			this.ContentCurvedContainer.ContainerType = CurvedContainer.CurvedContainerType.FULL;
			this.ContentCurvedContainer.Controls.Add(this.doubleBufferedPanel1);
			this.ContentCurvedContainer.Location = new System.Drawing.Point(12, 37);
			this.ContentCurvedContainer.Margin = new System.Windows.Forms.Padding(0);
			this.ContentCurvedContainer.Name = "ContentCurvedContainer";
			this.ContentCurvedContainer.NonGradientColor = System.Drawing.Color.Transparent;
			this.ContentCurvedContainer.Size = new System.Drawing.Size(761, 462);
			this.ContentCurvedContainer.TabIndex = 2;
			this.ContentCurvedContainer.TabStop = false;
			// 
			// doubleBufferedPanel1
			// 
			this.doubleBufferedPanel1.AutoSize = true;
			this.doubleBufferedPanel1.BackColor = System.Drawing.Color.Transparent;
			this.doubleBufferedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doubleBufferedPanel1.Location = new System.Drawing.Point(0, 0);
			this.doubleBufferedPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
			this.doubleBufferedPanel1.Size = new System.Drawing.Size(761, 462);
			this.doubleBufferedPanel1.TabIndex = 0;
			this.doubleBufferedPanel1.ThisThumbScroll = true;
			// 
			// systemSummaryBox
			// 
			this.systemSummaryBox.AddColorGradient = false;
			this.systemSummaryBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.systemSummaryBox.AutoSize = true;
			this.systemSummaryBox.BackColor = System.Drawing.Color.Transparent;
			this.systemSummaryBox.ContainerType = CurvedContainer.CurvedContainerType.FULL;
			this.systemSummaryBox.Controls.Add(this.RContainer);
			this.systemSummaryBox.Location = new System.Drawing.Point(12, 1);
			this.systemSummaryBox.Margin = new System.Windows.Forms.Padding(0);
			this.systemSummaryBox.Name = "systemSummaryBox";
			this.systemSummaryBox.NonGradientColor = System.Drawing.Color.Transparent;
			this.systemSummaryBox.Size = new System.Drawing.Size(761, 25);
			this.systemSummaryBox.TabIndex = 1;
			this.systemSummaryBox.TabStop = false;
			// 
			// RContainer
			// 
			this.RContainer.AutoSize = true;
			this.RContainer.BackColor = System.Drawing.Color.Transparent;
			this.RContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RContainer.Location = new System.Drawing.Point(0, 0);
			this.RContainer.Margin = new System.Windows.Forms.Padding(0);
			this.RContainer.Name = "RContainer";
			this.RContainer.Size = new System.Drawing.Size(761, 25);
			this.RContainer.TabIndex = 0;
			this.RContainer.ThisThumbScroll = true;
			// 
			// ZalvolorHomePage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.ContentCurvedContainer);
			this.Controls.Add(this.systemSummaryBox);
			this.Name = "ZalvolorHomePage";
			this.Size = new System.Drawing.Size(784, 499);
			ContentCurvedContainer.ResumeLayout(false);
			ContentCurvedContainer.PerformLayout();
			systemSummaryBox.ResumeLayout(false);
			systemSummaryBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// The designer panels are constructed with this container, so Dispose releases them
		/// through it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private CurvedContainer systemSummaryBox;
		private DoubleBufferedPanel RContainer;
		private CurvedContainer ContentCurvedContainer;
		private DoubleBufferedPanel doubleBufferedPanel1;

		#endregion
	}
}
