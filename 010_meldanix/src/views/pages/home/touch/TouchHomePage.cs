/*
 * Builds the touch-mode home page, which has two parts: a strip of sliding icons that open device
 * categories, test scripts and the performance history page, and a table of system facts read
 * through asapi device queries. The constructor styles and localizes the designer-built labels,
 * fills the icon slider and populates the system table. The system table exists twice, as a docked
 * group box and a floating panel, with the same grid layout. Resize handling switches between the
 * two by comparing the main window with DPI-scaled minimums. Icon and link clicks hand navigation
 * actions to MainController's ActionManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using asapi;

using meldanix.controllers;
using meldanix.controllers.actions.pagenav;
using meldanix.helpers.Utilities;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.controls.iconslider;
using meldanix.views.custom.utilities;
using meldanix.models.categorizer;

using log4net;

namespace meldanix.views.pages.home.touch {
	public class TouchHomePage : UserControl {
		#region Logging
		private static ILog __log;

		/// <summary>
		/// Creates the logger on first read and caches it in __log for every later read.
		/// </summary>
		private static ILog LOG {
			get {
				if(__log == null)
					__log = LogManager.GetLogger(typeof(TouchHomePage));
				return __log;
			}
		}
		#endregion LOGGING

		private IContainer components;

		private StaticIconSliderControl iconSliderControl1;

		/// <summary>
		/// Set by the first ClientSizeChanged so that the icon slider's Load is signalled once
		/// only.
		/// </summary>
		bool loaded = false;

		/// <summary>
		/// The main window size below which the system table switches to the floating layout. The
		/// constructor multiplies both values by the DPI factor, so at a factor of 1.25 they become
		/// 1100 by 900.
		/// </summary>
		int minimumWidth			= 880;
		int minimumHeight			= 720;

		DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
		SmartLabel modelTitleLabel;
		SmartLabel productTitleLabel;
		SmartLabel serialTitleLabel;
		SmartLabel osTitleLabel;
		SmartLabel processorTitleLabel;
		SmartLabel harddriveTitleLabel;
		SmartLabel memoryTitleLabel;
		SmartLabel modelValueLabel;
		SmartLabel productValueLabel;
		SmartLabel serialValueLabel;
		SmartLabel osValueLabel;
		SmartLabel processorValueLabel;
		SmartLabel harddriveValueLabel;
		SmartLabel memoryValueLabel;
		SmartGroupBox SmartGroupBox1;
		SmartLabel sysInfo;
		SmartLabel dragTipLabel;
		SmartLinkLabel profilerLinkLabel;
		DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel2;
		DoubleBufferedPanel doubleBufferedPanel1;
		DoubleBufferedPanel sysinfoFloatingPanel;
		SmartGroupBox smartGroupBox2;
		DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel3;
		SmartLabel floatingModelTitleLabel;
		SmartLabel floatingProductTitleLabel;
		SmartLabel floatingSerialTitleLabel;
		SmartLabel floatingOsTitleLabel;
		SmartLabel floatingProcessorTitleLabel;
		SmartLabel floatingHarddriveTitleLabel;
		SmartLabel floatingMemoryTitleLabel;
		SmartLabel fModelValueLabel;
		SmartLabel fProductValueLabel;
		SmartLabel fSerialValueLabel;
		SmartLabel fOsValueLabel;
		SmartLabel fProcessorValueLabel;
		SmartLabel fHarddriveValueLabel;
		SmartLabel fMemoryValueLabel;
		SmartLinkLabel floatingProfilerLinkLabel;
		SmartLinkLabel sysInfoLinkLabel;
		/// <summary>
		/// True while the docked group box is hidden and the link label that opens the floating
		/// panel is shown instead.
		/// </summary>
		bool		sysinfoFloating = false;

		/// <summary>
		/// InitializeComponent must run first because every later step writes to controls it
		/// creates.
		/// </summary>
		public TouchHomePage() {

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// add standard DPI Scaling
			this.minimumWidth = (int)(this.minimumWidth * UtilDPIFactor.getDPIFactor());
			this.minimumHeight = (int)(this.minimumHeight * UtilDPIFactor.getDPIFactor());

			// Chained assignment gives each docked and floating label pair one shared SmartFont
			// object rather than two.
			sysInfo.SmartFont					= sysInfoLinkLabel.SmartFont = new SmartFont(SmartFontSize.Header_3, SmartFontStyle.Bold);

			memoryTitleLabel.SmartFont			= floatingMemoryTitleLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
			harddriveTitleLabel.SmartFont		= floatingHarddriveTitleLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
			processorTitleLabel.SmartFont		= floatingProcessorTitleLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
			osTitleLabel.SmartFont				= floatingOsTitleLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
			serialTitleLabel.SmartFont			= floatingSerialTitleLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
			productTitleLabel.SmartFont			= floatingProductTitleLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
			modelTitleLabel.SmartFont			= floatingModelTitleLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);

			// Only the floating panel's value labels get the smaller font; the docked value labels
			// keep whatever font the designer gave them.
			fHarddriveValueLabel.SmartFont = fMemoryValueLabel.SmartFont = fModelValueLabel.SmartFont = fOsValueLabel.SmartFont = fProcessorValueLabel.SmartFont = fProductValueLabel.SmartFont = fSerialValueLabel.SmartFont = new SmartFont(SmartFontSize.Small_1);

			// Both profiler links get the same bracketed text, and InitializeComponent wires both
			// to profilerLinkLabel_LinkClicked.
			profilerLinkLabel.Text = floatingProfilerLinkLabel.Text = "[ " + MeldanixLocalization.GetString("SysInfoProfiler.linkName") + " ]";
			iconSliderControl1.LeftArrowImage	= ImageManager.GetImage("jan\\nav_arrow_left_small");
			iconSliderControl1.RightArrowImage	= ImageManager.GetImage("jan\\nav_arrow_right_small");
			iconSliderControl1.BackDropImage	= ImageManager.GetImage("icon_channel_backdrop");

			modelTitleLabel.Text		= floatingModelTitleLabel.Text = MeldanixLocalization.GetString("SysinfoBand.ModelName") + ":";
			productTitleLabel.Text		= floatingProductTitleLabel.Text = MeldanixLocalization.GetString("SysinfoBand.ProductNumber") + ":";
			serialTitleLabel.Text		= floatingSerialTitleLabel.Text = MeldanixLocalization.GetString("SysinfoBand.SerialNumber") + ":";
			osTitleLabel.Text			= floatingOsTitleLabel.Text = MeldanixLocalization.GetString("SystemInformation.operatingSystemTitle") + ":";
			processorTitleLabel.Text	= floatingProcessorTitleLabel.Text = MeldanixLocalization.GetString("processorDevice") + ":";
			harddriveTitleLabel.Text	= floatingHarddriveTitleLabel.Text = MeldanixLocalization.GetString("harddriveDevice") + ":";
			memoryTitleLabel.Text		= floatingMemoryTitleLabel.Text = MeldanixLocalization.GetString("memoryDevice") + ":";
			sysInfo.Text				= sysInfoLinkLabel.Text = MeldanixLocalization.GetString("systemInformation");
			this.Name					= MeldanixLocalization.GetString("TouchScreenToolName");
			dragTipLabel.Text			= MeldanixLocalization.GetString("MainPage.DragTip");
			// Painting the tip in the background color hides it until the fade started in
			// TouchHomePage_Load brings it up to the foreground color.
			dragTipLabel.ForeColor		= this.BackColor;

			// create static sliding icons based on node categories
			List<ICategoryNode> nodes	= CategorizerUtility.GetListOfTopLevelNodes();
			foreach (ICategoryNode node in nodes)
			{
				// Top-level nodes that are not CategoryNode instances are skipped and get no icon.
				if (node is CategoryNode)
				{
					CategoryNode cn = node as CategoryNode;
					StaticSlidingIcon icon = new StaticSlidingIcon();
					icon.Image = ImageManager.GetImage("jan\\" + node.icon());
					// The node is kept in Tag so OnCategoryIconClicked can read it back from
					// whichever icon raised the click.
					icon.Tag = cn;
					icon.Title = node.name();
					icon.OnIconClicked += new StaticSlidingIcon.IconClicked(this.OnCategoryIconClicked);
					this.iconSliderControl1.AddStaticSlidingIcon(icon);
				}
			}

			// The scripts and performance icons follow the category icons in the slider. They
			// carry no Tag and are wired to their own handlers, since OnCategoryIconClicked casts
			// Tag to CategoryNode.
			StaticSlidingIcon iconScripts = new StaticSlidingIcon();
			iconScripts.Image = ImageManager.GetImage("jan\\system_script");
			iconScripts.Title = MeldanixLocalization.GetString("CUIWindow.testScripts");
			iconScripts.OnIconClicked += new StaticSlidingIcon.IconClicked(this.OnScriptsIconClicked);
			this.iconSliderControl1.AddStaticSlidingIcon(iconScripts);

			var performanceAndConfigurationHistoryIcon = new StaticSlidingIcon();
			performanceAndConfigurationHistoryIcon.Image = ImageManager.GetImage("jan\\performance_configuration_history");
			performanceAndConfigurationHistoryIcon.Title = MeldanixLocalization.GetString("PerformancePage.title");
			performanceAndConfigurationHistoryIcon.OnIconClicked += new StaticSlidingIcon.IconClicked(this.OnPerfAndConfClicked);
			this.iconSliderControl1.AddStaticSlidingIcon(performanceAndConfigurationHistoryIcon);

			PopulateSysinfoTable();
		}

		private void OnPerfAndConfClicked(object source, StaticSlidingIconEventArgs args)
		{
			MainController.Instance.ActionManager.Execute(new ShowPerformanceAndConfigurationHistoryPage());
		}

		/// <summary>
		/// Each value found is written to both the docked and the floating label, followed by a
		/// space. If a device query or property lookup returns null, that pair keeps the empty text
		/// set by the designer, so its title shows with no value beside it.
		/// </summary>
		private void PopulateSysinfoTable() 
		{	
			// firstDevice returns the first device with the given capability. The OEM-info device
			// supplies the model, product and serial properties read below.
			Device device = asapicsharp.firstDevice(DeviceCapability.OEMInfo());
			if(device != null) {
				DeviceProperty property	= device.property("HPModel");
				if(property != null) {
								modelValueLabel.Text		= fModelValueLabel.Text = property.value().toString()+" ";
				}

				property	= device.property("HPProduct");
				if(property	!= null) {
								productValueLabel.Text		= fProductValueLabel.Text = property.value().toString() + " ";
				}

				property	= device.property("HPSerial");
				if(property != null) {
								serialValueLabel.Text		= fSerialValueLabel.Text = property.value().toString() + " ";
				}
			}

			device	= asapicsharp.firstDevice(DeviceCapability.OperatingSystem());
			if(device != null) {
				DeviceProperty property	= device.property("OSName");	if(property != null) 
								osValueLabel.Text			= fOsValueLabel.Text = property.value().toString() + " ";
			}

			device	= asapicsharp.firstDevice(DeviceCapability.CPU());
			if(device != null) {
				DeviceProperty property	= device.property("Name");		if(property != null)
								processorValueLabel.Text		= fProcessorValueLabel.Text = property.value().toString() + " ";
			}

			device	= asapicsharp.firstDevice(DeviceCapability.HardDrive());
			if(device != null) {
				DeviceProperty property	= device.property("TotalCapacity");	if(property != null)
								harddriveValueLabel.Text	= fHarddriveValueLabel.Text = property.value().toString() + " ";

				// Both size properties are read. When a drive reports both, ATADiskSize is written
				// second and is the value left showing.
				property								= device.property("ATADiskSize");	if(property != null)
								harddriveValueLabel.Text	= fHarddriveValueLabel.Text = property.value().toString() + " ";
			}

			device	= asapicsharp.firstDevice(DeviceCapability.System());
			if(device != null) {
				DeviceProperty property	= device.property("TotalMemory");		if(property != null)
								memoryValueLabel.Text		= fMemoryValueLabel.Text = property.value().toString() + " ";
			}
		}

		public void OnScriptsIconClicked(object source, StaticSlidingIconEventArgs args)
		{
			MainController.Instance.ActionManager.Execute(new ShowSystemScriptsPage());
		}

		public void OnCategoryIconClicked(object source, StaticSlidingIconEventArgs args)
		{
			// Only icons built in the constructor's category loop are wired to this handler, and
			// the cast relies on that.
			CategoryNode node = (CategoryNode)((StaticSlidingIcon)source).Tag;
			MainController.Instance.ActionManager.Execute(new ShowDevicePage(node));
		}

		private void TouchHomePage_ClientSizeChanged(object sender, EventArgs e)
		{
			if (!loaded)
			{
				// iconSlider is not ready for consumption until after host form has been loaded (because we want a constant 
				// animation interval when sliding icons). Therefore, slide icons must be added after the page itself has been 
				// loaded and sized; otherwise icon sizes will become muddled.
				// Ideally, TouchHomePage.ClientSizeChanged event would be handled (in the view factory) after sliding icons are added.
				this.iconSliderControl1.Load();	// signal icon slider that it can initialize itself
				this.loaded = true;
			}

			// Sizes come from the main window rather than this control and are re-read on every
			// resize. Either dimension below its minimum is enough to float: at factor 1.0, an 800
			// by 900 window floats because 800 is under 880.
			if (MainController.Instance.ViewController.MainWindowSize().Height < minimumHeight || MainController.Instance.ViewController.MainWindowSize().Width < minimumWidth) 
			{			// floating
				// The flag confines the visibility changes to the moment the state flips, so
				// repeated resizes within one state change nothing.
				if (sysinfoFloating == false) 
				{
					sysinfoFloating						= true;
					SmartGroupBox1.Visible				= false;
					sysInfoLinkLabel.Visible			= true;
				}
			}
			else if (MainController.Instance.ViewController.MainWindowSize().Height >= minimumHeight && MainController.Instance.ViewController.MainWindowSize().Width >= minimumWidth) 
			{							// not floating
				if (sysinfoFloating == true) 
				{
					sysinfoFloating						= false;
					SmartGroupBox1.Visible				= true;
					sysInfoLinkLabel.Visible			= false;
					// Leaving the floating state also closes the floating panel, so it cannot stay
					// open over the docked group box.
					sysinfoFloatingPanel.Visible		= false;
				}
			}
		}

		private void sysInfoLinkLabel_Click(object sender, System.EventArgs e)
		{
			// Centers the panel across the page just below the link. On a 647-pixel page, a
			// 260-pixel panel lands at x = (647 - 260) / 2 = 193. Each click toggles the panel's
			// visibility. The panel was added to Controls before the docked panel, so it draws in
			// front of it.
			sysinfoFloatingPanel.Location				= new Point( (this.Width - sysinfoFloatingPanel.Width) / 2, sysInfoLinkLabel.Height );
			sysinfoFloatingPanel.Visible				= ! sysinfoFloatingPanel.Visible;
		}

		private void TouchHomePage_Load(object sender, EventArgs e) {
			// Fades the drag tip from the page's background color to its foreground color, pushing
			// each step through dragTipLabel_ColorFadeProgress.
			ColorFadeUtility dragColorFader		= new ColorFadeUtility(this.BackColor, this.ForeColor, 10, 1);
			dragColorFader.ColorFadeProgress += new ColorFadeProgressEvent(this.dragTipLabel_ColorFadeProgress);
			dragColorFader.Start();
		}

		/// <summary>
		/// Receives each intermediate color from the fader and applies it to the tip label.
		/// </summary>
		void dragTipLabel_ColorFadeProgress(Object sender, Color value) {
			this.dragTipLabel.ForeColor	= value;
		}
		/// <summary>
		/// Shared by the docked and floating profiler links, so both open the same page.
		/// </summary>
		private void profilerLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			MainController.Instance.ActionManager.Execute(new ShowSystemProfilePage());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Disposes the container that was handed to the double-buffered panels' constructors,
			// then lets the base class dispose the child controls.
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.sysinfoFloatingPanel = new DoubleBufferedPanel(this.components);
			this.smartGroupBox2 = new SmartGroupBox();
			this.doubleBufferedTableLayoutPanel3 = new DoubleBufferedTableLayoutPanel(this.components);
			this.floatingModelTitleLabel = new SmartLabel();
			this.floatingProductTitleLabel = new SmartLabel();
			this.floatingSerialTitleLabel = new SmartLabel();
			this.floatingOsTitleLabel = new SmartLabel();
			this.floatingProcessorTitleLabel = new SmartLabel();
			this.floatingHarddriveTitleLabel = new SmartLabel();
			this.floatingMemoryTitleLabel = new SmartLabel();
			this.fModelValueLabel = new SmartLabel();
			this.fProductValueLabel = new SmartLabel();
			this.fSerialValueLabel = new SmartLabel();
			this.fOsValueLabel = new SmartLabel();
			this.fProcessorValueLabel = new SmartLabel();
			this.fHarddriveValueLabel = new SmartLabel();
			this.fMemoryValueLabel = new SmartLabel();
			this.floatingProfilerLinkLabel = new SmartLinkLabel();
			this.doubleBufferedPanel1 = new DoubleBufferedPanel(this.components);
			this.doubleBufferedTableLayoutPanel2 = new DoubleBufferedTableLayoutPanel(this.components);
			this.dragTipLabel = new SmartLabel();
			this.iconSliderControl1 = new StaticIconSliderControl();
			this.SmartGroupBox1 = new SmartGroupBox();
			this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
			this.modelTitleLabel = new SmartLabel();
			this.productTitleLabel = new SmartLabel();
			this.serialTitleLabel = new SmartLabel();
			this.osTitleLabel = new SmartLabel();
			this.processorTitleLabel = new SmartLabel();
			this.harddriveTitleLabel = new SmartLabel();
			this.memoryTitleLabel = new SmartLabel();
			this.modelValueLabel = new SmartLabel();
			this.productValueLabel = new SmartLabel();
			this.serialValueLabel = new SmartLabel();
			this.osValueLabel = new SmartLabel();
			this.processorValueLabel = new SmartLabel();
			this.harddriveValueLabel = new SmartLabel();
			this.memoryValueLabel = new SmartLabel();
			this.sysInfo = new SmartLabel();
			this.profilerLinkLabel = new SmartLinkLabel();
			this.sysInfoLinkLabel = new meldanix.views.custom.controls.SmartLinkLabel();
			this.sysinfoFloatingPanel.SuspendLayout();
			this.smartGroupBox2.SuspendLayout();
			this.doubleBufferedTableLayoutPanel3.SuspendLayout();
			this.doubleBufferedPanel1.SuspendLayout();
			this.doubleBufferedTableLayoutPanel2.SuspendLayout();
			this.SmartGroupBox1.SuspendLayout();
			this.doubleBufferedTableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			//
			// sysinfoFloatingPanel
			//
			this.sysinfoFloatingPanel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.sysinfoFloatingPanel.AutoSize = true;
			this.sysinfoFloatingPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.sysinfoFloatingPanel.BackColor = System.Drawing.Color.Transparent;
			this.sysinfoFloatingPanel.Controls.Add(this.smartGroupBox2);
			this.sysinfoFloatingPanel.Location = new System.Drawing.Point(3, 30);
			this.sysinfoFloatingPanel.Name = "sysinfoFloatingPanel";
			this.sysinfoFloatingPanel.Size = new System.Drawing.Size(260, 86);
			this.sysinfoFloatingPanel.TabIndex = 7;
			this.sysinfoFloatingPanel.ThisThumbScroll = true;
			this.sysinfoFloatingPanel.Visible = false;
			//
			// smartGroupBox2
			//
			this.smartGroupBox2.AutoSize = true;
			this.smartGroupBox2.BackColor = System.Drawing.Color.Transparent;
			this.smartGroupBox2.Controls.Add(this.doubleBufferedTableLayoutPanel3);
			this.smartGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.smartGroupBox2.Location = new System.Drawing.Point(0, 0);
			this.smartGroupBox2.Margin = new System.Windows.Forms.Padding(0);
			this.smartGroupBox2.Name = "smartGroupBox2";
			this.smartGroupBox2.Size = new System.Drawing.Size(260, 86);
			this.smartGroupBox2.TabIndex = 4;
			this.smartGroupBox2.TabStop = false;
			//
			// doubleBufferedTableLayoutPanel3
			//
			this.doubleBufferedTableLayoutPanel3.AutoSize = true;
			this.doubleBufferedTableLayoutPanel3.ColumnCount = 6;
			this.doubleBufferedTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.floatingModelTitleLabel, 0, 1);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.floatingProductTitleLabel, 0, 2);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.floatingSerialTitleLabel, 0, 3);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.floatingOsTitleLabel, 2, 1);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.floatingProcessorTitleLabel, 2, 2);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.floatingHarddriveTitleLabel, 4, 1);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.floatingMemoryTitleLabel, 4, 2);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.fModelValueLabel, 1, 1);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.fProductValueLabel, 1, 2);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.fSerialValueLabel, 1, 3);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.fOsValueLabel, 3, 1);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.fProcessorValueLabel, 3, 2);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.fHarddriveValueLabel, 5, 1);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.fMemoryValueLabel, 5, 2);
			this.doubleBufferedTableLayoutPanel3.Controls.Add(this.floatingProfilerLinkLabel, 2, 0);
			this.doubleBufferedTableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doubleBufferedTableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
			this.doubleBufferedTableLayoutPanel3.Name = "doubleBufferedTableLayoutPanel3";
			this.doubleBufferedTableLayoutPanel3.RowCount = 4;
			this.doubleBufferedTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.doubleBufferedTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.doubleBufferedTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.doubleBufferedTableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.doubleBufferedTableLayoutPanel3.Size = new System.Drawing.Size(254, 67);
			this.doubleBufferedTableLayoutPanel3.TabIndex = 2;
			//
			// floatingModelTitleLabel
			//
			this.floatingModelTitleLabel.Antialiased = true;
			this.floatingModelTitleLabel.ApplyDialogStyle = true;
			this.floatingModelTitleLabel.AutoSize = true;
			this.floatingModelTitleLabel.Location = new System.Drawing.Point(3, 13);
			this.floatingModelTitleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
			this.floatingModelTitleLabel.Name = "floatingModelTitleLabel";
			this.floatingModelTitleLabel.Size = new System.Drawing.Size(55, 13);
			this.floatingModelTitleLabel.TabIndex = 0;
			this.floatingModelTitleLabel.Text = "modelTitle";
			this.floatingModelTitleLabel.UseMnemonic = false;
			//
			// floatingProductTitleLabel
			//
			this.floatingProductTitleLabel.Antialiased = true;
			this.floatingProductTitleLabel.ApplyDialogStyle = true;
			this.floatingProductTitleLabel.AutoSize = true;
			this.floatingProductTitleLabel.Location = new System.Drawing.Point(3, 31);
			this.floatingProductTitleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
			this.floatingProductTitleLabel.Name = "floatingProductTitleLabel";
			this.floatingProductTitleLabel.Size = new System.Drawing.Size(63, 13);
			this.floatingProductTitleLabel.TabIndex = 1;
			this.floatingProductTitleLabel.Text = "productTitle";
			this.floatingProductTitleLabel.UseMnemonic = false;
			//
			// floatingSerialTitleLabel
			//
			this.floatingSerialTitleLabel.Antialiased = true;
			this.floatingSerialTitleLabel.ApplyDialogStyle = true;
			this.floatingSerialTitleLabel.AutoSize = true;
			this.floatingSerialTitleLabel.Location = new System.Drawing.Point(3, 49);
			this.floatingSerialTitleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
			this.floatingSerialTitleLabel.Name = "floatingSerialTitleLabel";
			this.floatingSerialTitleLabel.Size = new System.Drawing.Size(51, 13);
			this.floatingSerialTitleLabel.TabIndex = 2;
			this.floatingSerialTitleLabel.Text = "serialTitle";
			this.floatingSerialTitleLabel.UseMnemonic = false;
			//
			// floatingOsTitleLabel
			//
			this.floatingOsTitleLabel.Antialiased = true;
			this.floatingOsTitleLabel.ApplyDialogStyle = true;
			this.floatingOsTitleLabel.AutoSize = true;
			this.floatingOsTitleLabel.Location = new System.Drawing.Point(78, 13);
			this.floatingOsTitleLabel.Name = "floatingOsTitleLabel";
			this.floatingOsTitleLabel.Size = new System.Drawing.Size(38, 13);
			this.floatingOsTitleLabel.TabIndex = 3;
			this.floatingOsTitleLabel.Text = "osTitle";
			this.floatingOsTitleLabel.UseMnemonic = false;
			//
			// floatingProcessorTitleLabel
			//
			this.floatingProcessorTitleLabel.Antialiased = true;
			this.floatingProcessorTitleLabel.ApplyDialogStyle = true;
			this.floatingProcessorTitleLabel.AutoSize = true;
			this.floatingProcessorTitleLabel.Location = new System.Drawing.Point(78, 31);
			this.floatingProcessorTitleLabel.Name = "floatingProcessorTitleLabel";
			this.floatingProcessorTitleLabel.Size = new System.Drawing.Size(73, 13);
			this.floatingProcessorTitleLabel.TabIndex = 4;
			this.floatingProcessorTitleLabel.Text = "processorTitle";
			this.floatingProcessorTitleLabel.UseMnemonic = false;
			//
			// floatingHarddriveTitleLabel
			//
			this.floatingHarddriveTitleLabel.Antialiased = true;
			this.floatingHarddriveTitleLabel.ApplyDialogStyle = true;
			this.floatingHarddriveTitleLabel.AutoSize = true;
			this.floatingHarddriveTitleLabel.Location = new System.Drawing.Point(174, 13);
			this.floatingHarddriveTitleLabel.Name = "floatingHarddriveTitleLabel";
			this.floatingHarddriveTitleLabel.Size = new System.Drawing.Size(71, 13);
			this.floatingHarddriveTitleLabel.TabIndex = 5;
			this.floatingHarddriveTitleLabel.Text = "harddriveTitle";
			this.floatingHarddriveTitleLabel.UseMnemonic = false;
			//
			// floatingMemoryTitleLabel
			//
			this.floatingMemoryTitleLabel.Antialiased = true;
			this.floatingMemoryTitleLabel.ApplyDialogStyle = true;
			this.floatingMemoryTitleLabel.AutoSize = true;
			this.floatingMemoryTitleLabel.Location = new System.Drawing.Point(174, 31);
			this.floatingMemoryTitleLabel.Name = "floatingMemoryTitleLabel";
			this.floatingMemoryTitleLabel.Size = new System.Drawing.Size(63, 13);
			this.floatingMemoryTitleLabel.TabIndex = 6;
			this.floatingMemoryTitleLabel.Text = "memoryTitle";
			this.floatingMemoryTitleLabel.UseMnemonic = false;
			//
			// fModelValueLabel
			//
			this.fModelValueLabel.Antialiased = true;
			this.fModelValueLabel.ApplyDialogStyle = true;
			this.fModelValueLabel.AutoSize = true;
			this.fModelValueLabel.Location = new System.Drawing.Point(72, 13);
			this.fModelValueLabel.Name = "fModelValueLabel";
			this.fModelValueLabel.Size = new System.Drawing.Size(0, 13);
			this.fModelValueLabel.TabIndex = 7;
			this.fModelValueLabel.UseMnemonic = false;
			//
			// fProductValueLabel
			//
			this.fProductValueLabel.Antialiased = true;
			this.fProductValueLabel.ApplyDialogStyle = true;
			this.fProductValueLabel.AutoSize = true;
			this.fProductValueLabel.Location = new System.Drawing.Point(72, 31);
			this.fProductValueLabel.Name = "fProductValueLabel";
			this.fProductValueLabel.Size = new System.Drawing.Size(0, 13);
			this.fProductValueLabel.TabIndex = 8;
			this.fProductValueLabel.UseMnemonic = false;
			//
			// fSerialValueLabel
			//
			this.fSerialValueLabel.Antialiased = true;
			this.fSerialValueLabel.ApplyDialogStyle = true;
			this.fSerialValueLabel.AutoSize = true;
			this.fSerialValueLabel.Location = new System.Drawing.Point(72, 49);
			this.fSerialValueLabel.Name = "fSerialValueLabel";
			this.fSerialValueLabel.Size = new System.Drawing.Size(0, 13);
			this.fSerialValueLabel.TabIndex = 9;
			this.fSerialValueLabel.UseMnemonic = false;
			//
			// fOsValueLabel
			//
			this.fOsValueLabel.Antialiased = true;
			this.fOsValueLabel.ApplyDialogStyle = true;
			this.fOsValueLabel.AutoSize = true;
			this.fOsValueLabel.Location = new System.Drawing.Point(168, 13);
			this.fOsValueLabel.Name = "fOsValueLabel";
			this.fOsValueLabel.Size = new System.Drawing.Size(0, 13);
			this.fOsValueLabel.TabIndex = 10;
			this.fOsValueLabel.UseMnemonic = false;
			//
			// fProcessorValueLabel
			//
			this.fProcessorValueLabel.Antialiased = true;
			this.fProcessorValueLabel.ApplyDialogStyle = true;
			this.fProcessorValueLabel.AutoSize = true;
			this.fProcessorValueLabel.Location = new System.Drawing.Point(168, 31);
			this.fProcessorValueLabel.Name = "fProcessorValueLabel";
			this.fProcessorValueLabel.Size = new System.Drawing.Size(0, 13);
			this.fProcessorValueLabel.TabIndex = 11;
			this.fProcessorValueLabel.UseMnemonic = false;
			//
			// fHarddriveValueLabel
			//
			this.fHarddriveValueLabel.Antialiased = true;
			this.fHarddriveValueLabel.ApplyDialogStyle = true;
			this.fHarddriveValueLabel.AutoSize = true;
			this.fHarddriveValueLabel.Location = new System.Drawing.Point(251, 13);
			this.fHarddriveValueLabel.Name = "fHarddriveValueLabel";
			this.fHarddriveValueLabel.Size = new System.Drawing.Size(0, 13);
			this.fHarddriveValueLabel.TabIndex = 12;
			this.fHarddriveValueLabel.UseMnemonic = false;
			//
			// fMemoryValueLabel
			//
			this.fMemoryValueLabel.Antialiased = true;
			this.fMemoryValueLabel.ApplyDialogStyle = true;
			this.fMemoryValueLabel.AutoSize = true;
			this.fMemoryValueLabel.Location = new System.Drawing.Point(251, 31);
			this.fMemoryValueLabel.Name = "fMemoryValueLabel";
			this.fMemoryValueLabel.Size = new System.Drawing.Size(0, 13);
			this.fMemoryValueLabel.TabIndex = 13;
			this.fMemoryValueLabel.UseMnemonic = false;
			//
			// floatingProfilerLinkLabel
			//
			this.floatingProfilerLinkLabel.ApplyDialogStyle = true;
			this.floatingProfilerLinkLabel.AutoSize = true;
			this.floatingProfilerLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.floatingProfilerLinkLabel.Location = new System.Drawing.Point(78, 0);
			this.floatingProfilerLinkLabel.Name = "floatingProfilerLinkLabel";
			this.floatingProfilerLinkLabel.Size = new System.Drawing.Size(84, 13);
			this.floatingProfilerLinkLabel.TabIndex = 15;
			this.floatingProfilerLinkLabel.TabStop = true;
			this.floatingProfilerLinkLabel.Text = "smartLinkLabel1";
			this.floatingProfilerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.profilerLinkLabel_LinkClicked);
			//
			// doubleBufferedPanel1
			//
			this.doubleBufferedPanel1.Controls.Add(this.doubleBufferedTableLayoutPanel2);
			this.doubleBufferedPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doubleBufferedPanel1.Location = new System.Drawing.Point(0, 0);
			this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
			this.doubleBufferedPanel1.Size = new System.Drawing.Size(647, 457);
			this.doubleBufferedPanel1.TabIndex = 6;
			this.doubleBufferedPanel1.ThisThumbScroll = true;
			//
			// doubleBufferedTableLayoutPanel2
			//
			this.doubleBufferedTableLayoutPanel2.ColumnCount = 1;
			this.doubleBufferedTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.doubleBufferedTableLayoutPanel2.Controls.Add(this.dragTipLabel, 0, 3);
			this.doubleBufferedTableLayoutPanel2.Controls.Add(this.iconSliderControl1, 0, 2);
			this.doubleBufferedTableLayoutPanel2.Controls.Add(this.SmartGroupBox1, 0, 1);
			this.doubleBufferedTableLayoutPanel2.Controls.Add(this.sysInfoLinkLabel, 0, 0);
			this.doubleBufferedTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doubleBufferedTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.doubleBufferedTableLayoutPanel2.Name = "doubleBufferedTableLayoutPanel2";
			this.doubleBufferedTableLayoutPanel2.RowCount = 4;
			this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.doubleBufferedTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.doubleBufferedTableLayoutPanel2.Size = new System.Drawing.Size(647, 457);
			this.doubleBufferedTableLayoutPanel2.TabIndex = 5;
			//
			// dragTipLabel
			//
			this.dragTipLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dragTipLabel.ApplyDialogStyle = true;
			this.dragTipLabel.Location = new System.Drawing.Point(3, 440);
			this.dragTipLabel.Name = "dragTipLabel";
			this.dragTipLabel.Size = new System.Drawing.Size(641, 17);
			this.dragTipLabel.TabIndex = 4;
			this.dragTipLabel.Text = "dragTipLabel";
			this.dragTipLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.dragTipLabel.UseMnemonic = false;
			//
			// iconSliderControl1
			//
			this.iconSliderControl1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.iconSliderControl1.BackColor = System.Drawing.Color.Transparent;
			this.iconSliderControl1.BackDropImage = null;
			this.iconSliderControl1.LeftArrowImage = null;
			this.iconSliderControl1.Location = new System.Drawing.Point(3, 187);
			this.iconSliderControl1.Name = "iconSliderControl1";
			this.iconSliderControl1.RightArrowImage = null;
			this.iconSliderControl1.Size = new System.Drawing.Size(641, 250);
			this.iconSliderControl1.TabIndex = 0;
			this.iconSliderControl1.Text = "iconSliderControl1";
			//
			// SmartGroupBox1
			//
			this.SmartGroupBox1.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.SmartGroupBox1.AutoSize = true;
			this.SmartGroupBox1.Controls.Add(this.doubleBufferedTableLayoutPanel1);
			this.SmartGroupBox1.Location = new System.Drawing.Point(160, 54);
			this.SmartGroupBox1.Name = "SmartGroupBox1";
			this.SmartGroupBox1.Size = new System.Drawing.Size(327, 96);
			this.SmartGroupBox1.TabIndex = 3;
			this.SmartGroupBox1.TabStop = false;
			//
			// doubleBufferedTableLayoutPanel1
			//
			this.doubleBufferedTableLayoutPanel1.AutoSize = true;
			this.doubleBufferedTableLayoutPanel1.ColumnCount = 6;
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.modelTitleLabel, 0, 1);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.productTitleLabel, 0, 2);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.serialTitleLabel, 0, 3);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.osTitleLabel, 2, 1);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.processorTitleLabel, 2, 2);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.harddriveTitleLabel, 4, 1);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.memoryTitleLabel, 4, 2);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.modelValueLabel, 1, 1);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.productValueLabel, 1, 2);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.serialValueLabel, 1, 3);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.osValueLabel, 3, 1);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.processorValueLabel, 3, 2);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.harddriveValueLabel, 5, 1);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.memoryValueLabel, 5, 2);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.sysInfo, 0, 0);
			this.doubleBufferedTableLayoutPanel1.Controls.Add(this.profilerLinkLabel, 2, 0);
			this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
			this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
			this.doubleBufferedTableLayoutPanel1.RowCount = 4;
			this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(321, 77);
			this.doubleBufferedTableLayoutPanel1.TabIndex = 2;
			//
			// modelTitleLabel
			//
			this.modelTitleLabel.Antialiased = true;
			this.modelTitleLabel.ApplyDialogStyle = true;
			this.modelTitleLabel.AutoSize = true;
			this.modelTitleLabel.Location = new System.Drawing.Point(3, 23);
			this.modelTitleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
			this.modelTitleLabel.Name = "modelTitleLabel";
			this.modelTitleLabel.Size = new System.Drawing.Size(81, 13);
			this.modelTitleLabel.TabIndex = 0;
			this.modelTitleLabel.Text = "modelTitleLabel";
			this.modelTitleLabel.UseMnemonic = false;
			//
			// productTitleLabel
			//
			this.productTitleLabel.Antialiased = true;
			this.productTitleLabel.ApplyDialogStyle = true;
			this.productTitleLabel.AutoSize = true;
			this.productTitleLabel.Location = new System.Drawing.Point(3, 41);
			this.productTitleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
			this.productTitleLabel.Name = "productTitleLabel";
			this.productTitleLabel.Size = new System.Drawing.Size(89, 13);
			this.productTitleLabel.TabIndex = 1;
			this.productTitleLabel.Text = "productTitleLabel";
			this.productTitleLabel.UseMnemonic = false;
			//
			// serialTitleLabel
			//
			this.serialTitleLabel.Antialiased = true;
			this.serialTitleLabel.ApplyDialogStyle = true;
			this.serialTitleLabel.AutoSize = true;
			this.serialTitleLabel.Location = new System.Drawing.Point(3, 59);
			this.serialTitleLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 5);
			this.serialTitleLabel.Name = "serialTitleLabel";
			this.serialTitleLabel.Size = new System.Drawing.Size(77, 13);
			this.serialTitleLabel.TabIndex = 2;
			this.serialTitleLabel.Text = "serialTitleLabel";
			this.serialTitleLabel.UseMnemonic = false;
			//
			// osTitleLabel
			//
			this.osTitleLabel.Antialiased = true;
			this.osTitleLabel.ApplyDialogStyle = true;
			this.osTitleLabel.AutoSize = true;
			this.osTitleLabel.Location = new System.Drawing.Point(104, 23);
			this.osTitleLabel.Name = "osTitleLabel";
			this.osTitleLabel.Size = new System.Drawing.Size(64, 13);
			this.osTitleLabel.TabIndex = 3;
			this.osTitleLabel.Text = "osTitleLabel";
			this.osTitleLabel.UseMnemonic = false;
			//
			// processorTitleLabel
			//
			this.processorTitleLabel.Antialiased = true;
			this.processorTitleLabel.ApplyDialogStyle = true;
			this.processorTitleLabel.AutoSize = true;
			this.processorTitleLabel.Location = new System.Drawing.Point(104, 41);
			this.processorTitleLabel.Name = "processorTitleLabel";
			this.processorTitleLabel.Size = new System.Drawing.Size(99, 13);
			this.processorTitleLabel.TabIndex = 4;
			this.processorTitleLabel.Text = "processorTitleLabel";
			this.processorTitleLabel.UseMnemonic = false;
			//
			// harddriveTitleLabel
			//
			this.harddriveTitleLabel.Antialiased = true;
			this.harddriveTitleLabel.ApplyDialogStyle = true;
			this.harddriveTitleLabel.AutoSize = true;
			this.harddriveTitleLabel.Location = new System.Drawing.Point(215, 23);
			this.harddriveTitleLabel.Name = "harddriveTitleLabel";
			this.harddriveTitleLabel.Size = new System.Drawing.Size(97, 13);
			this.harddriveTitleLabel.TabIndex = 5;
			this.harddriveTitleLabel.Text = "harddriveTitleLabel";
			this.harddriveTitleLabel.UseMnemonic = false;
			//
			// memoryTitleLabel
			//
			this.memoryTitleLabel.Antialiased = true;
			this.memoryTitleLabel.ApplyDialogStyle = true;
			this.memoryTitleLabel.AutoSize = true;
			this.memoryTitleLabel.Location = new System.Drawing.Point(215, 41);
			this.memoryTitleLabel.Name = "memoryTitleLabel";
			this.memoryTitleLabel.Size = new System.Drawing.Size(89, 13);
			this.memoryTitleLabel.TabIndex = 6;
			this.memoryTitleLabel.Text = "memoryTitleLabel";
			this.memoryTitleLabel.UseMnemonic = false;
			//
			// modelValueLabel
			//
			this.modelValueLabel.Antialiased = true;
			this.modelValueLabel.ApplyDialogStyle = true;
			this.modelValueLabel.AutoSize = true;
			this.modelValueLabel.Location = new System.Drawing.Point(98, 23);
			this.modelValueLabel.Name = "modelValueLabel";
			this.modelValueLabel.Size = new System.Drawing.Size(0, 13);
			this.modelValueLabel.TabIndex = 7;
			this.modelValueLabel.UseMnemonic = false;
			//
			// productValueLabel
			//
			this.productValueLabel.Antialiased = true;
			this.productValueLabel.ApplyDialogStyle = true;
			this.productValueLabel.AutoSize = true;
			this.productValueLabel.Location = new System.Drawing.Point(98, 41);
			this.productValueLabel.Name = "productValueLabel";
			this.productValueLabel.Size = new System.Drawing.Size(0, 13);
			this.productValueLabel.TabIndex = 8;
			this.productValueLabel.UseMnemonic = false;
			//
			// serialValueLabel
			//
			this.serialValueLabel.Antialiased = true;
			this.serialValueLabel.ApplyDialogStyle = true;
			this.serialValueLabel.AutoSize = true;
			this.serialValueLabel.Location = new System.Drawing.Point(98, 59);
			this.serialValueLabel.Name = "serialValueLabel";
			this.serialValueLabel.Size = new System.Drawing.Size(0, 13);
			this.serialValueLabel.TabIndex = 9;
			this.serialValueLabel.UseMnemonic = false;
			//
			// osValueLabel
			//
			this.osValueLabel.Antialiased = true;
			this.osValueLabel.ApplyDialogStyle = true;
			this.osValueLabel.AutoSize = true;
			this.osValueLabel.Location = new System.Drawing.Point(209, 23);
			this.osValueLabel.Name = "osValueLabel";
			this.osValueLabel.Size = new System.Drawing.Size(0, 13);
			this.osValueLabel.TabIndex = 10;
			this.osValueLabel.UseMnemonic = false;
			//
			// processorValueLabel
			//
			this.processorValueLabel.Antialiased = true;
			this.processorValueLabel.ApplyDialogStyle = true;
			this.processorValueLabel.AutoSize = true;
			this.processorValueLabel.Location = new System.Drawing.Point(209, 41);
			this.processorValueLabel.Name = "processorValueLabel";
			this.processorValueLabel.Size = new System.Drawing.Size(0, 13);
			this.processorValueLabel.TabIndex = 11;
			this.processorValueLabel.UseMnemonic = false;
			//
			// harddriveValueLabel
			//
			this.harddriveValueLabel.Antialiased = true;
			this.harddriveValueLabel.ApplyDialogStyle = true;
			this.harddriveValueLabel.AutoSize = true;
			this.harddriveValueLabel.Location = new System.Drawing.Point(318, 23);
			this.harddriveValueLabel.Name = "harddriveValueLabel";
			this.harddriveValueLabel.Size = new System.Drawing.Size(0, 13);
			this.harddriveValueLabel.TabIndex = 12;
			this.harddriveValueLabel.UseMnemonic = false;
			//
			// memoryValueLabel
			//
			this.memoryValueLabel.Antialiased = true;
			this.memoryValueLabel.ApplyDialogStyle = true;
			this.memoryValueLabel.AutoSize = true;
			this.memoryValueLabel.Location = new System.Drawing.Point(318, 41);
			this.memoryValueLabel.Name = "memoryValueLabel";
			this.memoryValueLabel.Size = new System.Drawing.Size(0, 13);
			this.memoryValueLabel.TabIndex = 13;
			this.memoryValueLabel.UseMnemonic = false;
			//
			// sysInfo
			//
			this.sysInfo.Antialiased = true;
			this.sysInfo.ApplyDialogStyle = true;
			this.sysInfo.AutoSize = true;
			this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.sysInfo, 2);
			this.sysInfo.Location = new System.Drawing.Point(3, 0);
			this.sysInfo.Margin = new System.Windows.Forms.Padding(3, 0, 3, 10);
			this.sysInfo.Name = "sysInfo";
			this.sysInfo.Size = new System.Drawing.Size(40, 13);
			this.sysInfo.TabIndex = 14;
			this.sysInfo.Text = "sysInfo";
			this.sysInfo.UseMnemonic = false;
			//
			// profilerLinkLabel
			//
			this.profilerLinkLabel.ApplyDialogStyle = true;
			this.profilerLinkLabel.AutoSize = true;
			this.profilerLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.profilerLinkLabel.Location = new System.Drawing.Point(104, 0);
			this.profilerLinkLabel.Name = "profilerLinkLabel";
			this.profilerLinkLabel.Size = new System.Drawing.Size(84, 13);
			this.profilerLinkLabel.TabIndex = 15;
			this.profilerLinkLabel.TabStop = true;
			this.profilerLinkLabel.Text = "smartLinkLabel1";
			this.profilerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.profilerLinkLabel_LinkClicked);
			//
			// sysInfoLinkLabel
			//
			this.sysInfoLinkLabel.ActiveLinkColor = System.Drawing.Color.White;
			this.sysInfoLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.sysInfoLinkLabel.ApplyDialogStyle = true;
			this.sysInfoLinkLabel.AutoSize = true;
			this.sysInfoLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
			this.sysInfoLinkLabel.LinkColor = System.Drawing.Color.White;
			this.sysInfoLinkLabel.Location = new System.Drawing.Point(304, 0);
			this.sysInfoLinkLabel.Name = "sysInfoLinkLabel";
			this.sysInfoLinkLabel.Size = new System.Drawing.Size(39, 13);
			this.sysInfoLinkLabel.SmartLinkLabelBehavior = SmartLinkLabelBehavior.AlwaysUnderline;
			this.sysInfoLinkLabel.TabIndex = 5;
			this.sysInfoLinkLabel.TabStop = true;
			this.sysInfoLinkLabel.Text = "sysinfo";
			this.sysInfoLinkLabel.Visible = false;
			this.sysInfoLinkLabel.Click += new System.EventHandler(this.sysInfoLinkLabel_Click);
			//
			// TouchHomePage
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.sysinfoFloatingPanel);
			this.Controls.Add(this.doubleBufferedPanel1);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "TouchHomePage";
			this.Size = new System.Drawing.Size(647, 457);
			this.Load += new System.EventHandler(this.TouchHomePage_Load);
			this.ClientSizeChanged += new System.EventHandler(this.TouchHomePage_ClientSizeChanged);
			this.sysinfoFloatingPanel.ResumeLayout(false);
			this.sysinfoFloatingPanel.PerformLayout();
			this.smartGroupBox2.ResumeLayout(false);
			this.smartGroupBox2.PerformLayout();
			this.doubleBufferedTableLayoutPanel3.ResumeLayout(false);
			this.doubleBufferedTableLayoutPanel3.PerformLayout();
			this.doubleBufferedPanel1.ResumeLayout(false);
			this.doubleBufferedTableLayoutPanel2.ResumeLayout(false);
			this.doubleBufferedTableLayoutPanel2.PerformLayout();
			this.SmartGroupBox1.ResumeLayout(false);
			this.SmartGroupBox1.PerformLayout();
			this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
			this.doubleBufferedTableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
