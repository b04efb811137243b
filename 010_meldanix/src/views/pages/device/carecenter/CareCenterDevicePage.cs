/*
 * Builds a Windows Forms page that lists devices or category entries as rows. Each row has a 48 px
 * icon, a title, and a line of links such as run test or status, information and troubleshoot.
 * Each constructor builds a header panel through a CCDevicePage overload, which fills its body
 * through a DeviceTable overload. It then hands that panel, with a new breadcrumb, to
 * AddContentsToMainPanel. Every row passes through AddDeviceToTable and AddLinks, which store
 * click handlers on the links. Run-test clicks reach a GoToConfirmationPage overload, which picks
 * or builds a script and navigates by executing actions on MainController's ActionManager.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using asapi;
using log4net;
using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.controllers.actions.utility;
using meldanix.interfaces;
using meldanix.models.categorizer;
using meldanix.models.device;
using meldanix.models.properties;
using meldanix.models.script;
using meldanix.models.script.conditionalscripts;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.carecenter;
using meldanix.views.custom.utilities;
using meldanix.views.pages.advancedtools;
using meldanix.views.pages.sysinfo;
using static asapi.asapicsharp;

namespace meldanix.views.pages.device.carecenter
{
	public class CareCenterDevicePage : CareCenterPage
	{
		#region Component Members
		private IContainer components;
		#endregion

		#region LOG
		/// <summary>
		/// Backing field for LOG; the logger is fetched on first access and reused after that.
		/// </summary>
		private static ILog __log;
		private static ILog LOG {
			get
			{
				if(__log == null)
				{
					__log = LogManager.GetLogger(typeof(CareCenterDevicePage));
				}
				return __log;
			}
		}
		#endregion

		#region Members
		/// <summary>
		/// Gates the troubleshoot lookup. While it is false, no row asks DeviceTroubleshooterHelper
		/// for a tool, so no Troubleshoot link is added.
		/// </summary>
		private bool allowTroubleshoot = false;
		#endregion
		

		#region Constructors

		/// <summary>
		/// Create's the main device page that involves the breadcrumb and the product-specific information panels.
		/// </summary>
		public CareCenterDevicePage(DeviceCapability cap)
		{
			InitializeComponent();
			// The capability-based panel fills the content area below the breadcrumb.
			AddContentsToMainPanel(new ATBreadCrumbControl(), CCDevicePage(cap), ContentPanel);
		}

		public CareCenterDevicePage(CategoryNode category)
		{
			InitializeComponent();
			AddContentsToMainPanel(new ATBreadCrumbControl(), CCDevicePage(category), ContentPanel);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Header shows the capability's localized description, and the body holds the device table
		/// for that capability.
		/// </summary>
		private MultiColorCompositePanel CCDevicePage(DeviceCapability dc)
		{
			MultiColorCompositePanel ccdp = new MultiColorCompositePanel();
			ccdp.Dock = DockStyle.Fill;
			ccdp.Header.BrushType = CurvedContainerPanel.BRUSH_TYPE.DEFAULT;
			ccdp.Header.BackgroundColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
			ccdp.Header.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
			// A zero width collapses the composite panel's left bar, so the body starts at the
			// panel's edge.
			ccdp.LeftBar.Width = 0;
			// Right padding is 13 against 3 on the other sides.
			ccdp.Padding = new System.Windows.Forms.Padding(3, 3, 13, 3);
			
			SmartLabel headerLabel = new SmartLabel();
			headerLabel.Antialiased = true;
			headerLabel.AutoSize = true;
			headerLabel.BackColor = Color.Transparent;
			// A 17 px left padding indents the header text from the curved header edge.
			headerLabel.Padding = new System.Windows.Forms.Padding(17, 1, 0, 0);
			headerLabel.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontFamily.Title);
			headerLabel.Text = dc.localizedDescription();
			ccdp.Header.Controls.Add(headerLabel);
			
			ccdp.Body.Controls.Add(DeviceTable(dc));
			
			return ccdp;
		}
		/// <summary>
		/// Same layout as the capability overload, but the header title comes from the category
		/// node.
		/// </summary>
		private MultiColorCompositePanel CCDevicePage(CategoryNode cn)
		{
			MultiColorCompositePanel ccdp = new MultiColorCompositePanel();
			ccdp.Dock = DockStyle.Fill;
			ccdp.Header.BrushType = CurvedContainerPanel.BRUSH_TYPE.DEFAULT;
			ccdp.Header.BackgroundColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
			ccdp.Header.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
			ccdp.LeftBar.Width = 0;
			ccdp.Padding = new System.Windows.Forms.Padding(3, 3, 13, 3);
			
			SmartLabel headerLabel = new SmartLabel();
			headerLabel.Antialiased = true;
			headerLabel.AutoSize = true;
			headerLabel.BackColor = Color.Transparent;
			headerLabel.Padding = new System.Windows.Forms.Padding(17, 1, 0, 0);
			headerLabel.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontFamily.Title);
			headerLabel.Text = ((ICategoryNode)cn).title();
			ccdp.Header.Controls.Add(headerLabel);
			ccdp.Body.Controls.Add(DeviceTable(cn));

			return ccdp;
		}

		/// <summary>
		/// Checks every device index from 0 to deviceCount() - 1 and keeps only devices that have
		/// the capability and that DeviceUtility allows to be displayed. RowCount starts at 0
		/// because each AddDeviceToTable call appends two rows. Layout is suspended while the rows
		/// are added and resumed once at the end.
		/// </summary>
		private DoubleBufferedTableLayoutPanel DeviceTable(DeviceCapability deviceCapability)
		{
			DoubleBufferedTableLayoutPanel retVal = new DoubleBufferedTableLayoutPanel();
			retVal.AutoScroll = true;
			retVal.ColumnCount = 2;
			retVal.ColumnStyles.Add(new ColumnStyle());
			retVal.ColumnStyles.Add(new ColumnStyle());
			retVal.Dock = System.Windows.Forms.DockStyle.Fill;
			retVal.RowCount = 0;
			retVal.SuspendLayout();
			for (uint i = 0; i < deviceCount(); i++)
			{
				Device deviceEntry = deviceByIndex(i);
				bool isDeviceCapability = deviceEntry.capabilities().isCapable(deviceCapability);
				if (isDeviceCapability && DeviceUtility.DisplayDevice(deviceEntry))
				{
					// A null handler here makes AddLinks leave out the information link for this
					// device.
					LinkLabelLinkClickedEventHandler deviceInformation = null;
					if (new DevicePropFilterHelper(deviceEntry).DisplayDevice())
					{
						// deviceEntry is declared inside the loop body, so each row's lambda
						// captures its own device rather than the last one.
						deviceInformation = (object sender, LinkLabelLinkClickedEventArgs e) => new DeviceInfoDialog(deviceEntry).ShowDialog();
					}

					LinkLabelLinkClickedEventHandler troubleshoot = null;
					string oTroubleShooter = null;
					if (allowTroubleshoot)
					{
						oTroubleShooter = new DeviceTroubleshooterHelper().DisplayTroubleshooter(deviceEntry);
					}
					// Only a non-null troubleshooter result produces a handler, and the handler
					// runs that result as an external tool.
					if (oTroubleShooter != null)
					{
						troubleshoot = (object sender, LinkLabelLinkClickedEventArgs e) => {
							MainController.Instance.ActionManager.Execute(new RunExternalToolAction(oTroubleShooter));
						};
						
					}
					// Testable devices get a clickable run-test link and a clickable icon. Other
					// devices show their status text with a null handler, so that text is plain
					// and the icon stays inert.
					if (DeviceUtility.CanRunTests(deviceEntry))
					{
						AddDeviceToTable(retVal,
						                 DeviceUtility.GetDeviceImage(deviceEntry, deviceEntry.deviceType().iconName()),
						                 deviceEntry.description() + " - " + deviceEntry.name(),
						                 MeldanixLocalization.GetString("DevicePage.runtest"),
						                 (object sender, LinkLabelLinkClickedEventArgs e) => { GoToConfirmationPage(deviceEntry); },
						                 deviceInformation,
						                 troubleshoot);
					}
					else
					{
						AddDeviceToTable(retVal,
						                 DeviceUtility.GetDeviceImage(deviceEntry, deviceEntry.deviceType().iconName()),
						                 deviceEntry.description() + " - " + deviceEntry.name(),
						                 DeviceUtility.DeviceStatus(deviceEntry),
						                 null,
						                 deviceInformation,
						                 troubleshoot);
					}
				}
			}
			retVal.ResumeLayout();
			return retVal;
		}

		/// <summary>
		/// Category version of the table. Without an explicit script, each top-level node becomes a
		/// row. With one, the category itself becomes the only row.
		/// </summary>
		private DoubleBufferedTableLayoutPanel DeviceTable(CategoryNode categoryNode)
		{
			DoubleBufferedTableLayoutPanel retVal = new DoubleBufferedTableLayoutPanel();
			retVal.AutoScroll = true;
			retVal.ColumnCount = 2;
			retVal.ColumnStyles.Add(new ColumnStyle());
			retVal.ColumnStyles.Add(new ColumnStyle());
			retVal.Dock = System.Windows.Forms.DockStyle.Fill;
			retVal.RowCount = 0;
			retVal.SuspendLayout();
			
			if (!((ICategoryNode)categoryNode).hasExplicitScript())
			{
				foreach (ICategoryNode node in CategorizerUtility.GetListOfTopLevelNodes(categoryNode))
				{
					// Nodes that are neither DeviceNode nor CategoryNode produce no row.
					if (node is DeviceNode)
					{
						DeviceNode deviceNode = node as DeviceNode;
						Device device = deviceNode.device();
						if (DeviceUtility.DisplayDevice(device))
						{
							LinkLabelLinkClickedEventHandler deviceInformation = null;
							if (new DevicePropFilterHelper(device).DisplayDevice())
							{
								deviceInformation = (object sender, LinkLabelLinkClickedEventArgs e) => new DeviceInfoDialog(device).ShowDialog();
							}

							LinkLabelLinkClickedEventHandler troubleshoot = null;
							string oTroubleShooter = null;
							if (allowTroubleshoot)
							{
								oTroubleShooter = new DeviceTroubleshooterHelper().DisplayTroubleshooter(device);
							}
							if (oTroubleShooter != null)
							{
								troubleshoot = (object sender, LinkLabelLinkClickedEventArgs e) => {
									MainController.Instance.ActionManager.Execute(new RunExternalToolAction(oTroubleShooter));
								};
								
							}
							if (DeviceUtility.CanRunTests(device))
							{
								AddDeviceToTable(retVal,
								                 DeviceUtility.GetDeviceImage(device, device.deviceType().iconName()),
								                 device.description() + " - " + device.name(),
								                 MeldanixLocalization.GetString("DevicePage.runtest"),
								                 (object sender, LinkLabelLinkClickedEventArgs e) => { GoToConfirmationPage(device); },
								                 deviceInformation,
								                 troubleshoot);
							}
							else
							{
								AddDeviceToTable(retVal,
								                 DeviceUtility.GetDeviceImage(device, device.deviceType().iconName()),
								                 device.description() + " - " + device.name(),
								                 DeviceUtility.DeviceStatus(device),
								                 null,
								                 deviceInformation,
								                 troubleshoot);
							}
						}
					}
					else if (node is CategoryNode)
					{
						// Sub-category rows always offer run test. Clicking one goes to
						// GoToConfirmationPage(CategoryNode), which shows that category's own
						// device page when it has no explicit script.
						CategoryNode newCategoryNode = node as CategoryNode;
						AddDeviceToTable(retVal,
						                 ImageManagerBase<Image, ImageManagerFactory>.GetImage48(((ICategoryNode)newCategoryNode).icon()),
						                 ((ICategoryNode)newCategoryNode).title(),
						                 MeldanixLocalization.GetString("DevicePage.runtest"),
						                 (object sender, LinkLabelLinkClickedEventArgs e) => {
						                 	GoToConfirmationPage(newCategoryNode);
						                 },
						                 null,
						                 null);
					}
				}
			}
			else
			{
				// An explicit script means the category runs as one unit, so no child rows are
				// listed.
				AddDeviceToTable(retVal,
				                 ImageManagerBase<Image, ImageManagerFactory>.GetImage48(((ICategoryNode)categoryNode).icon()),
				                 ((ICategoryNode)categoryNode).title(),
				                 MeldanixLocalization.GetString("DevicePage.runtest"),
				                 (object sender, LinkLabelLinkClickedEventArgs e) => {GoToConfirmationPage(categoryNode);},
				                 null,
								 null);
			}
			retVal.ResumeLayout();
			return retVal;
		}

		/// <summary>
		/// Adds one entry as two table rows starting at the current RowCount. The icon sits in
		/// column 0 spanning both rows, the title goes in column 1 of the first row, and the links
		/// go in column 1 of the second. For example, the first entry uses rows 0 and 1 and leaves
		/// RowCount at 2, so the next entry uses rows 2 and 3. Two RowStyles are added to match
		/// each pair.
		/// </summary>
		private void AddDeviceToTable(DoubleBufferedTableLayoutPanel tlp, Image icon, string title, string runTestText, LinkLabelLinkClickedEventHandler runTest, LinkLabelLinkClickedEventHandler deviceInformation, LinkLabelLinkClickedEventHandler troubleshoot)
		{
			DynamicPictureBox dpb = new DynamicPictureBox();
			dpb.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
			dpb.Image = icon;
			dpb.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
			dpb.PercentageInitial = 100;
			dpb.PictureAlignment = PictureAlignments.MIDDLE_RIGHT;
			dpb.TabStop = false;
			dpb.Size = new System.Drawing.Size(48, 48);

			SmartLabel deviceNameLabel = new SmartLabel();
			deviceNameLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) 
			                                          | AnchorStyles.Right)));
			deviceNameLabel.Antialiased = true;
			deviceNameLabel.SmartFont = new SmartFont(SmartFontSize.Header_3, SmartFontFamily.Title);
			deviceNameLabel.Text = title;
			deviceNameLabel.TitleStyle = true;

			SmartLinkLabel links = new SmartLinkLabel();
			links.AutoSizeVertical = true;
			links.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
			                                | AnchorStyles.Right)));
			links.SmartFont = new SmartFont(SmartFontSize.Small_1);
			
			// Hovering over either the icon or the links grows the icon, and leaving either starts
			// the shrink.
			dpb.MouseEnter += (object sender, EventArgs e) => { dpb.StartGrow(); };
			links.MouseEnter += (object sender, EventArgs e) => { dpb.StartGrow(); };
			dpb.MouseLeave += (object sender, EventArgs e) => { dpb.StartShrink(); };
			links.MouseLeave += (object sender, EventArgs e) => { dpb.StartShrink(); };
			
			if (runTest != null)
			{
				dpb.Cursor = Cursors.Hand;
				// The icon reuses the run-test handler, passing the picture box as sender and null
				// event args. The handlers built in this class ignore both arguments.
				dpb.Click += (object sender, EventArgs e) => runTest(dpb, null);
			}
			
			AddLinks(links, runTestText, runTest, deviceInformation, troubleshoot);

			tlp.Controls.Add(dpb, 0, tlp.RowCount);
			tlp.SetRowSpan(dpb, 2);

			tlp.Controls.Add(deviceNameLabel, 1, tlp.RowCount);
			tlp.Controls.Add(links, 1, tlp.RowCount + 1);
			tlp.RowCount += 2;
			tlp.RowStyles.Add(new RowStyle());
			tlp.RowStyles.Add(new RowStyle());
		}

		private void AddLinks(SmartLinkLabel slLinks, string runTestText, LinkLabelLinkClickedEventHandler runTest, LinkLabelLinkClickedEventHandler deviceInformation, LinkLabelLinkClickedEventHandler troubleshoot)
		{
			// Each link range is computed as the text length before an append, plus the number of
			// characters that append added. For example, if the label starts with no text and
			// runTestText has 8 characters, the run-test link covers (0, 8). Appending " | " then
			// puts the information link's start at 11.
			slLinks.Links.Clear();
			int length = slLinks.Text.Length;
			slLinks.Text = runTestText;
			// The run-test text is always shown, and it becomes a link only when runTest is
			// non-null.
			int linkLength = slLinks.Text.Length - length;
			if (runTest != null)
			{
				slLinks.Links.Add(length, linkLength, runTest);
				
			} 
			
			if (deviceInformation != null)
			{
				slLinks.Text += " | ";
				length = slLinks.Text.Length;
				slLinks.Text += MeldanixLocalization.GetString("DevicePage.Information");
				linkLength = slLinks.Text.Length - length;
				slLinks.Links.Add(length, linkLength, deviceInformation);
			}
			
			if (troubleshoot != null)
			{
				slLinks.Text += " | ";
				length = slLinks.Text.Length;
				slLinks.Text += "Troubleshoot";
				linkLength = slLinks.Text.Length - length;
				slLinks.Links.Add(length, linkLength, troubleshoot);
			}
			
			// One LinkClicked subscription serves every link. Each link stores its own handler in
			// LinkData, and the subscription invokes that handler with this label as sender.
			slLinks.LinkClicked += (object sender, LinkLabelLinkClickedEventArgs e) => {
				if (e.Link.LinkData is LinkLabelLinkClickedEventHandler) {
					    LinkLabelLinkClickedEventHandler handler = e.Link.LinkData as LinkLabelLinkClickedEventHandler;
					    handler(slLinks, e);
				}
			};
		}


		
		/// <summary>
		/// Device nodes resolve to their device and use the device overload.
		/// </summary>
		private void GoToConfirmationPage(DeviceNode dn)
		{
			GoToConfirmationPage(dn.device());
		}

		/// <summary>
		/// For a category with an explicit script, the script is loaded under a wait cursor and the
		/// load time is logged. An empty script description is replaced by the category's
		/// description, and that script is shown directly. Any other description is used as a key
		/// into ScriptSpecificationCache. Without an explicit script, the page navigates to a
		/// ShowDevicePage for the category.
		/// </summary>
		private void GoToConfirmationPage(CategoryNode cn)
		{
			if (((ICategoryNode)cn).hasExplicitScript())
			{
				// The stopwatch times only the script() call, which runs between the two cursor
				// changes.
				Stopwatch stopwatch = Stopwatch.StartNew();
				MainController.Instance.ViewController.SetCursor(CursorTypes.WaitCursor);
				Script script = ((ICategoryNode)cn).script();
				MainController.Instance.ViewController.SetCursor(CursorTypes.Default);
				LOG.Debug("Time: " + stopwatch.Elapsed);
				String description = script.description();
				if(description == "")
				{
					script.setDescription(((ICategoryNode)cn).description());
					MainController.Instance.ActionManager.Execute(new ShowScriptConfirmationPage(script, null, cn));
				}
				else
				{
					// The script's description string serves as the lookup key for a cached
					// specification.
					ScriptSpecification specfication = ScriptSpecificationCache.Instance.GetSpecificationByKey(description);
					MainController.Instance.ActionManager.Execute(new ShowScriptConfirmationPage(specfication, null, cn));
				}
			}
			else
				MainController.Instance.ActionManager.Execute(new ShowDevicePage(cn));
		}
		
		/// <summary>
		/// A cached specification for the device is preferred. Without one, a script is built from
		/// the device's own tests and named after the device.
		/// </summary>
		private void GoToConfirmationPage(Device d)
		{
			ScriptSpecification specfication = ScriptSpecificationCache.Instance.GetSpecificationByDevice(d);

			if (specfication != null)
			{
				MainController.Instance.ActionManager.Execute(new ShowScriptConfirmationPage(specfication, d, null));
			} else {
				
				Script script = new Script();

				// firstTest starts the device's test sequence and nextTest advances it until it
				// returns null. Each test becomes one TestRunSpec appended in that order.
				for (Test test= d.firstTest(); null != test; test = d.nextTest())
				{
					TestRunSpec testRunSpec = new TestRunSpec(d, test);
					script.append(testRunSpec);
				}
				script.setDescription(d.name());
				MainController.Instance.ActionManager.Execute(new ShowScriptConfirmationPage(script, d, null));
			}
		}
		#endregion

		/// <summary>
		/// Disposes the designer component container only on explicit disposal, then lets the base
		/// class release its resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup sets no automatic scaling, a control name, and an initial size of 839 by
		/// 658.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CareCenterDevicePage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "CareCenterDevicePage";
			this.Size = new System.Drawing.Size(839, 658);
			this.ResumeLayout(false);

		}
	}
}
