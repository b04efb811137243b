/*
 * Shows a saved system profile as a Windows Forms page, and lets the user save that profile to an
 * HTML or text file. The constructor fills the header, builds one device table from a sysinfo page
 * iterator and puts it at the top of the main panel. For an original profile it then hides the
 * added and removed boxes and stops. Otherwise a DiffVisitor walks the profiler's diff, and its
 * callbacks append one table per device to the added or removed panel. The save button picks a
 * file name and writes the profiler's result to it.
 */
using System;
using System.Windows.Forms;
using log4net;
using meldanix.helpers.Utilities;
using meldanix.models.profiler;
using meldanix.models.properties;
using meldanix.models.sysinfo.page;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;
using asapi;
using System.IO;
using System.Text.RegularExpressions;

namespace meldanix.views.pages.profiler {
	/// <summary>
	/// System Info Profiler view
	/// </summary>
	public class SystemProfilePage : UserControl {

		#region Private Constants
		private static readonly ILog LOG = LogManager.GetLogger(typeof(SystemProfilePage));
		#endregion

		// model
		Profiler profiler;
		/// <summary>
		/// Set only when the profile is not an original one; for an original profile it stays null
		/// and no diff callbacks are ever attached.
		/// </summary>
		DiffVisitor diffVisitor;

		// keep track of whether or not we've started collecting changes
		bool asapi_hasNewDevice;
		/// <summary>
		/// Both flags start false. The first device of each kind flips its flag and clears that
		/// panel's designer placeholder (warning icon and "no devices" label). If no device of a
		/// kind arrives, the placeholder stays visible.
		/// </summary>
		bool asapi_hasRemovedDevice;

		private DoubleBufferedTableLayoutPanel bodyLayoutPanel;
		private DoubleBufferedTableLayoutPanel headerLayoutPanel;
		private System.Windows.Forms.PictureBox categoryImage;
		private DoubleBufferedTableLayoutPanel titleLayoutPanel;
		private SmartLabel categoryDescription;
		private SmartLabel categoryTitle;
		SeparatorLine separatorLine1;

		private DoubleBufferedTableLayoutPanel mainPanel;
		private SmartButton saveButton;
		private SmartGroupBox originalSmartGroupBox;
		private SmartGroupBox newSmartGroupBox;
		private SmartGroupBox removedSmartGroupBox;
		private DoubleBufferedTableLayoutPanel originalTablePanel;
		private DoubleBufferedTableLayoutPanel newTablePanel;
		private DoubleBufferedTableLayoutPanel removedTablePanel;
		private System.Windows.Forms.PictureBox noNewDevicesImage;
		private System.Windows.Forms.PictureBox noRemovedDevicesImage;
		private SmartLabel originalProfileLabel;
		private SmartLabel noNewDevicesLabel;
		private SmartLabel noRemovedDevicesLabel;

		private DoubleBufferedPanel scrollingPanel;

		private SmartGroupBox changedSmartGroupBox;
		private DoubleBufferedTableLayoutPanel changedTablePanel;

		#region UI builder
		/// <summary>
		/// The Constructor.
		/// </summary>
		public SystemProfilePage(Profiler profiler) {
			// Must run first, because every following line sets properties on controls that this
			// call creates.
			InitializeComponent();

			// setup fonts and text
			categoryTitle.SmartFont = new SmartFont( SmartFontSize.Header_2, SmartFontStyle.Bold );

			this.profiler = profiler;

			categoryTitle.Text = MeldanixLocalization.GetString("SysInfoProfiler.linkName");
			categoryDescription.Text = MeldanixLocalization.GetString("SysInfoProfiler.pageDescription");
			categoryImage.Image = ImageManagerFactory.GetImage32("system_profiler");

			saveButton.Text = MeldanixLocalization.GetString("TestResultsPage.save");
			if( AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.touch ) {
				// make button taller
				this.saveButton.Height += 10;
			}

			originalSmartGroupBox.Text = MeldanixLocalization.GetString("SysInfoProfiler.originalConfiguration");
			originalProfileLabel.Text = MeldanixLocalization.GetString("SysInfoProfiler.originalProfileDescription");
			newSmartGroupBox.Text = MeldanixLocalization.GetString("SysInfoProfiler.addedDevices");
			noNewDevicesLabel.Text = MeldanixLocalization.GetString("SysInfoProfiler.noAddedDevices");
			noNewDevicesImage.Image = ImageManagerFactory.GetImage24("warning-3");
			removedSmartGroupBox.Text = MeldanixLocalization.GetString("SysInfoProfiler.removedDevices");
			noRemovedDevicesLabel.Text = MeldanixLocalization.GetString("SysInfoProfiler.noRemovedDevices");
			noRemovedDevicesImage.Image = ImageManagerFactory.GetImage24("warning-3");


			// build sysinfo table
			DeviceSysinfoTable devicesTable = new DeviceSysinfoTable();
			// The handler is given devicesTable before Iterate runs. Whatever the iterator
			// produces for the "sysinfo-profiler" page ends up in that one table.
			SystemInfoProfilerUIHandler uiHandler = new SystemInfoProfilerUIHandler( devicesTable );
			SysinfoPageIterator iterator = new SysinfoPageIterator( uiHandler, "sysinfo-profiler" );
			iterator.Iterate();

			// add it
			devicesTable.Width = mainPanel.Width;
			devicesTable.Anchor = ( AnchorStyles ) ( AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right );
			devicesTable.Margin = new Padding( devicesTable.Margin.Left, devicesTable.Margin.Top, devicesTable.Margin.Right, devicesTable.Margin.Bottom + 10 );
			// The designer leaves row 0 of mainPanel empty (the group boxes sit in rows 1 to 4),
			// so the device table goes above them.
			mainPanel.Controls.Add( devicesTable, 0, 0 );
			mainPanel.RowStyles.Add( new RowStyle() );

			// if this is an original profile, stop
			if( profiler.OriginalProfile ) {
				// Only the device table and the original-configuration box with its description
				// stay visible. The diff is never visited.
				newSmartGroupBox.Visible = removedSmartGroupBox.Visible = false;
				return;
			}

			// create a diff visitor
			diffVisitor = new DiffVisitor();
			diffVisitor.OnDeviceAdded += diffVisitor_OnDeviceAdded;
			diffVisitor.OnGenericDeviceAdded += diffVisitor_OnGenericDeviceAdded;
			diffVisitor.OnDeviceRemoved += diffVisitor_OnDeviceRemoved;
			diffVisitor.OnGenericDeviceRemoved += diffVisitor_OnGenericDeviceRemoved;
			diffVisitor.OnDeviceChanged += diffVisitor_OnDeviceChanged;
			diffVisitor.OnDeviceMoved += diffVisitor_OnDeviceMoved;
			diffVisitor.OnGenericDeviceChanged += diffVisitor_OnGenericDeviceChanged;
			// The handlers registered above turn each diff entry into rows in the added and
			// removed panels.
			profiler.Diff.visit( diffVisitor );

			// hide the original
			originalSmartGroupBox.Visible = false;
		}
		#endregion

		#region diff visitor
		void diffVisitor_OnDeviceAdded( DeviceAdded change ) {
			asapi_AddNewDevice( change.device() );
		}

		/// <summary>
		/// A changed device is shown twice: its new state under added devices and its old state
		/// under removed devices. The moved and generic-changed handlers below do the same.
		/// </summary>
		void diffVisitor_OnDeviceChanged( DeviceChanged change ) {
			asapi_AddNewDevice( change.newDevice() );
			asapi_AddRemovedDevice( change.oldDevice() );
		}

		void diffVisitor_OnDeviceMoved( DeviceMoved change ) {
			asapi_AddNewDevice( change.newDevice() );
			asapi_AddRemovedDevice( change.oldDevice() );
		}

		void diffVisitor_OnDeviceRemoved( DeviceRemoved change ) {
			asapi_AddRemovedDevice( change.device() );
		}

		void diffVisitor_OnGenericDeviceAdded( GenericDeviceAdded change ) {
			asapi_AddNewDevice( change.device() );
		}

		void diffVisitor_OnGenericDeviceChanged( GenericDeviceChanged change ) {
			asapi_AddNewDevice( change.newDevice() );
			asapi_AddRemovedDevice( change.oldDevice() );
		}

		void diffVisitor_OnGenericDeviceRemoved( GenericDeviceRemoved change ) {
			asapi_AddRemovedDevice( change.device() );
		}
		#endregion

		#region helpers
		/// <summary>
		/// Drops the placeholder controls and resets the panel to one auto-sized column with zero
		/// rows, so device tables can be stacked from row 0.
		/// </summary>
		void asapi_prepareTable( DoubleBufferedTableLayoutPanel table ) {
			table.Controls.Clear();
			table.ColumnCount = 1;
			table.ColumnStyles.Clear();
			table.ColumnStyles.Add( new ColumnStyle() );
			table.RowCount = 0;
			table.RowStyles.Clear();
		}

		void asapi_AddNewDevice( Device d ) {
			// if this is the first one, prepare the table
			if( ! asapi_hasNewDevice ) {
				asapi_prepareTable( newTablePanel );
				asapi_hasNewDevice = true;
			}

			// The header reads "name: description" and the icon comes from the device type.
			DeviceSysinfoTable d2 = new DeviceSysinfoTable( d.name() + ": " + d.description(), d.deviceType().iconName() );

			// walk all the properties
			DeviceProperty p;
			// The device keeps the position between firstProperty and nextProperty. The loop ends
			// when nextProperty returns null. AddProperty recurses through childProperty, not this
			// position, so it does not disturb the loop.
			for( p = d.firstProperty( PropertyCategory.ALL() ) ; p != null ; p = d.nextProperty() ) {
				AddProperty( d2, p );
			}

			// add it
			d2.Dock = DockStyle.Fill;
			// The post-increment places the table at the current RowCount and then grows it. For
			// example, the first device goes to row 0 and RowCount becomes 1; the second goes to
			// row 1.
			newTablePanel.Controls.Add( d2, 0, newTablePanel.RowCount++ );
			newTablePanel.RowStyles.Add( new RowStyle() );
		}

		void asapi_AddRemovedDevice( Device d ) {
			// if this is the first one, prepare the table
			if( ! asapi_hasRemovedDevice ) {
				asapi_prepareTable( removedTablePanel );
				asapi_hasRemovedDevice = true;
			}

			// Same construction as for added devices, but the result goes into the removed panel
			// and uses its own first-use flag.
			DeviceSysinfoTable d2 = new DeviceSysinfoTable( d.name() + ": " + d.description(), d.deviceType().iconName() );

			// walk all the properties
			DeviceProperty p;
			for( p = d.firstProperty( PropertyCategory.ALL() ) ; p != null ; p = d.nextProperty() ) {
				AddProperty( d2, p );
			}

			// add it
			d2.Dock = DockStyle.Fill;
			removedTablePanel.Controls.Add( d2, 0, removedTablePanel.RowCount++ );
			removedTablePanel.RowStyles.Add( new RowStyle() );
		}

		// Add a property with its children to the table. Depth-first recursion.
		// Uses recursion instead of iteration because each property has a different depth.
		private void AddProperty( DeviceSysinfoTable l, DeviceProperty dp ) {
			// skip internal properties
			if( dp.category().isCapable( PropertyCategory.Internal() ) == true )
				return;

			// Every property is added with 0 as the last argument, whatever its depth, so children
			// are listed in the same table right after their parent.
			l.AddProperty( dp.localizedName(), dp.value().toString(), 0 );

			// Iterate through the child properties of this property.
			for( int i = 0; i < (int) dp.childPropertyCount() ; i++ ) {
				// The Internal check runs again for each child. An internal property is skipped
				// together with its whole subtree, even if some descendants are not internal.
				AddProperty( l, dp.childProperty( i ) );
			}
		}
		#endregion

		#region Event handlers
		private void saveButton_Click( object sender, EventArgs e ) {
			// get filename to write to
			//these are the used chars that we'd like to get rid of 
			//  when making the file name.
			string filename = "";
			// These characters are later put inside a regex character class to sanitize the
			// suggested file name.
			string invalidChars = new string( Path.GetInvalidFileNameChars() );

			// Autosave applies only when the setting is exactly "Desktop". The name is then built
			// from the localized title and the current time, as title_yyyyMMdd_HHmmss.html.
			if( AppSetting.AUTOSAVE_FILE_LOCATION.StringValue == "Desktop" ) {
				//autogenerate name and put on desktop
				filename = String.Format( "{0}\\{1}_{2:yyyyMMdd}_{2:HHmmss}.html", System.Environment.GetFolderPath( System.Environment.SpecialFolder.Desktop ), MeldanixLocalization.GetString( "SysInfoProfiler.title" ), System.DateTime.Now );
				// The confirmation is shown before the file is written.
				MeldanixMessageBox.Show( MeldanixLocalization.GetString( "autoSaveConfirmation" ), MeldanixLocalization.GetString( "TestResultsPage.save" ) );
			} else {
				// prompt user for name and place
				SaveFileDialog d = new SaveFileDialog();
				d.RestoreDirectory = true;
				d.SupportMultiDottedExtensions = true;
				d.ValidateNames = true;
				d.AddExtension = true;
				d.DefaultExt = "html";
				d.Filter = FileDialogFilterExtensions.GetTextAndHtmlExtensionsFilter();
				d.FileName = MeldanixLocalization.GetString( "SysInfoProfiler.title" );
				// Each invalid character in the localized title becomes a space. For example, a
				// '/' in the title turns "A/B" into "A B".
				d.FileName = Regex.Replace( d.FileName, "[" + invalidChars + "]", " " );
				// Cancelling the dialog leaves without creating any file.
				if( d.ShowDialog() != DialogResult.OK ) {
					return;
				}
				filename = d.FileName;
			}
			// if filename is okay, create a file
			StreamWriter outputStream = new StreamWriter( filename );
			String outputString;

			//export file as HTML, if the filename is .html, otherwise .txt
			if( filename.EndsWith( "html" ) ) {
				outputString = new ProfilerResultHtml( this.profiler ).ToString();
			} else {
				outputString = new ProfilerResultText( this.profiler ).ToString();
			}
			outputStream.Write( outputString );
			// The writer is closed only on this path; an exception thrown while building or
			// writing the output skips this call.
			outputStream.Close();
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing ) {
			// components holds the double-buffered panels created with it in InitializeComponent,
			// so disposing it releases them along with this control.
			if( disposing && ( components != null ) ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Designer Generated Graphics Layout
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.bodyLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
			this.separatorLine1 = new SeparatorLine();
			this.headerLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
			this.categoryImage = new System.Windows.Forms.PictureBox();
			this.titleLayoutPanel = new DoubleBufferedTableLayoutPanel(this.components);
			this.categoryDescription = new meldanix.views.custom.controls.SmartLabel();
			this.categoryTitle = new meldanix.views.custom.controls.SmartLabel();
			this.saveButton = new SmartButton();
			this.scrollingPanel = new DoubleBufferedPanel(this.components);
			this.mainPanel = new DoubleBufferedTableLayoutPanel(this.components);
			this.changedSmartGroupBox = new SmartGroupBox();
			this.changedTablePanel = new DoubleBufferedTableLayoutPanel(this.components);
			this.originalSmartGroupBox = new SmartGroupBox();
			this.originalTablePanel = new DoubleBufferedTableLayoutPanel(this.components);
			this.originalProfileLabel = new meldanix.views.custom.controls.SmartLabel();
			this.newSmartGroupBox = new SmartGroupBox();
			this.newTablePanel = new DoubleBufferedTableLayoutPanel(this.components);
			this.noNewDevicesImage = new System.Windows.Forms.PictureBox();
			this.noNewDevicesLabel = new meldanix.views.custom.controls.SmartLabel();
			this.removedSmartGroupBox = new SmartGroupBox();
			this.removedTablePanel = new DoubleBufferedTableLayoutPanel(this.components);
			this.noRemovedDevicesImage = new System.Windows.Forms.PictureBox();
			this.noRemovedDevicesLabel = new meldanix.views.custom.controls.SmartLabel();
			this.bodyLayoutPanel.SuspendLayout();
			this.headerLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.categoryImage)).BeginInit();
			this.titleLayoutPanel.SuspendLayout();
			this.scrollingPanel.SuspendLayout();
			this.mainPanel.SuspendLayout();
			this.changedSmartGroupBox.SuspendLayout();
			this.originalSmartGroupBox.SuspendLayout();
			this.originalTablePanel.SuspendLayout();
			this.newSmartGroupBox.SuspendLayout();
			this.newTablePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.noNewDevicesImage)).BeginInit();
			this.removedSmartGroupBox.SuspendLayout();
			this.removedTablePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.noRemovedDevicesImage)).BeginInit();
			this.SuspendLayout();
			// 
			// bodyLayoutPanel
			// 
			this.bodyLayoutPanel.ColumnCount = 1;
			this.bodyLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.bodyLayoutPanel.Controls.Add(this.separatorLine1, 0, 1);
			this.bodyLayoutPanel.Controls.Add(this.headerLayoutPanel, 0, 0);
			this.bodyLayoutPanel.Controls.Add(this.scrollingPanel, 0, 2);
			this.bodyLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bodyLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this.bodyLayoutPanel.Name = "bodyLayoutPanel";
			this.bodyLayoutPanel.RowCount = 3;
			this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.bodyLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.bodyLayoutPanel.Size = new System.Drawing.Size(500, 400);
			this.bodyLayoutPanel.TabIndex = 0;
			// 
			// separatorLine1
			// 
			this.separatorLine1.AutoSize = true;
			this.separatorLine1.BackColor = System.Drawing.Color.Transparent;
			this.separatorLine1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.separatorLine1.ForeColor = System.Drawing.Color.Transparent;
			this.separatorLine1.Location = new System.Drawing.Point(0, 60);
			this.separatorLine1.Margin = new System.Windows.Forms.Padding(0);
			this.separatorLine1.MinimumSize = new System.Drawing.Size(0, 3);
			this.separatorLine1.Name = "separatorLine1";
			this.separatorLine1.Size = new System.Drawing.Size(500, 3);
			this.separatorLine1.TabIndex = 4;
			// 
			// headerLayoutPanel
			// 
			this.headerLayoutPanel.ColumnCount = 3;
			this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.headerLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.headerLayoutPanel.Controls.Add(this.categoryImage, 0, 0);
			this.headerLayoutPanel.Controls.Add(this.titleLayoutPanel, 1, 0);
			this.headerLayoutPanel.Controls.Add(this.saveButton, 2, 0);
			this.headerLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.headerLayoutPanel.Location = new System.Drawing.Point(3, 3);
			this.headerLayoutPanel.Name = "headerLayoutPanel";
			this.headerLayoutPanel.RowCount = 1;
			this.headerLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.headerLayoutPanel.Size = new System.Drawing.Size(494, 54);
			this.headerLayoutPanel.TabIndex = 0;
			// 
			// categoryImage
			// 
			this.categoryImage.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.categoryImage.Location = new System.Drawing.Point(3, 3);
			this.categoryImage.Name = "categoryImage";
			this.categoryImage.Size = new System.Drawing.Size(48, 48);
			this.categoryImage.TabIndex = 0;
			this.categoryImage.TabStop = false;
			// 
			// titleLayoutPanel
			// 
			this.titleLayoutPanel.AutoSize = true;
			this.titleLayoutPanel.ColumnCount = 1;
			this.titleLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.titleLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.titleLayoutPanel.Controls.Add(this.categoryDescription, 0, 1);
			this.titleLayoutPanel.Controls.Add(this.categoryTitle, 0, 0);
			this.titleLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.titleLayoutPanel.Location = new System.Drawing.Point(57, 3);
			this.titleLayoutPanel.Name = "titleLayoutPanel";
			this.titleLayoutPanel.RowCount = 2;
			this.titleLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.titleLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.titleLayoutPanel.Size = new System.Drawing.Size(152, 48);
			this.titleLayoutPanel.TabIndex = 1;
			// 
			// categoryDescription
			// 
			this.categoryDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.categoryDescription.ApplyDialogStyle = true;
			this.categoryDescription.AutoSize = true;
			this.categoryDescription.Location = new System.Drawing.Point(15, 27);
			this.categoryDescription.Margin = new System.Windows.Forms.Padding(15, 0, 3, 0);
			this.categoryDescription.Name = "categoryDescription";
			this.categoryDescription.Size = new System.Drawing.Size(134, 17);
			this.categoryDescription.TabIndex = 1;
			this.categoryDescription.Text = "categoryDescription";
			this.categoryDescription.ToolTipText = "";
			// 
			// categoryTitle
			// 
			this.categoryTitle.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.categoryTitle.ApplyDialogStyle = true;
			this.categoryTitle.AutoSize = true;
			this.categoryTitle.Location = new System.Drawing.Point(15, 0);
			this.categoryTitle.Margin = new System.Windows.Forms.Padding(15, 0, 3, 0);
			this.categoryTitle.Name = "categoryTitle";
			this.categoryTitle.Size = new System.Drawing.Size(130, 24);
			this.categoryTitle.TabIndex = 0;
			this.categoryTitle.Text = "categoryTitle";
			this.categoryTitle.ToolTipText = "";
			// 
			// saveButton
			// 
			this.saveButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.saveButton.ApplyDialogStyle = true;
			this.saveButton.AutoSize = true;
			this.saveButton.Location = new System.Drawing.Point(409, 15);
			this.saveButton.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(75, 23);
			this.saveButton.TabIndex = 2;
			this.saveButton.Text = "saveButton";
			this.saveButton.ToolTipText = "";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// scrollingPanel
			// 
			this.scrollingPanel.AutoScroll = true;
			this.scrollingPanel.Controls.Add(this.mainPanel);
			this.scrollingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scrollingPanel.Location = new System.Drawing.Point(3, 66);
			this.scrollingPanel.Name = "scrollingPanel";
			this.scrollingPanel.Size = new System.Drawing.Size(494, 331);
			this.scrollingPanel.TabIndex = 6;
			// 
			// mainPanel
			// 
			this.mainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.mainPanel.AutoSize = true;
			this.mainPanel.ColumnCount = 1;
			this.mainPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.mainPanel.Controls.Add(this.changedSmartGroupBox, 0, 4);
			this.mainPanel.Controls.Add(this.originalSmartGroupBox, 0, 1);
			this.mainPanel.Controls.Add(this.newSmartGroupBox, 0, 2);
			this.mainPanel.Controls.Add(this.removedSmartGroupBox, 0, 3);
			this.mainPanel.Location = new System.Drawing.Point(0, 0);
			this.mainPanel.Margin = new System.Windows.Forms.Padding(0);
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.RowCount = 5;
			this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainPanel.Size = new System.Drawing.Size(494, 161);
			this.mainPanel.TabIndex = 5;
			// 
			// changedSmartGroupBox
			// 
			this.changedSmartGroupBox.AutoSize = true;
			this.changedSmartGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.changedSmartGroupBox.Controls.Add(this.changedTablePanel);
			this.changedSmartGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.changedSmartGroupBox.Location = new System.Drawing.Point(3, 139);
			this.changedSmartGroupBox.Name = "changedSmartGroupBox";
			this.changedSmartGroupBox.Size = new System.Drawing.Size(488, 19);
			this.changedSmartGroupBox.TabIndex = 3;
			this.changedSmartGroupBox.TabStop = false;
			this.changedSmartGroupBox.Text = "changedSmartGroupBox";
			this.changedSmartGroupBox.Visible = false;
			// 
			// changedTablePanel
			// 
			this.changedTablePanel.AutoSize = true;
			this.changedTablePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.changedTablePanel.ColumnCount = 2;
			this.changedTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.changedTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.changedTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.changedTablePanel.Location = new System.Drawing.Point(3, 16);
			this.changedTablePanel.Name = "changedTablePanel";
			this.changedTablePanel.RowCount = 1;
			this.changedTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.changedTablePanel.Size = new System.Drawing.Size(482, 0);
			this.changedTablePanel.TabIndex = 0;
			// 
			// originalSmartGroupBox
			// 
			this.originalSmartGroupBox.AutoSize = true;
			this.originalSmartGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.originalSmartGroupBox.Controls.Add(this.originalTablePanel);
			this.originalSmartGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.originalSmartGroupBox.Location = new System.Drawing.Point(3, 3);
			this.originalSmartGroupBox.Name = "originalSmartGroupBox";
			this.originalSmartGroupBox.Size = new System.Drawing.Size(488, 36);
			this.originalSmartGroupBox.TabIndex = 0;
			this.originalSmartGroupBox.TabStop = false;
			this.originalSmartGroupBox.Text = "originalSmartGroupBox";
			// 
			// originalTablePanel
			// 
			this.originalTablePanel.AutoSize = true;
			this.originalTablePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.originalTablePanel.ColumnCount = 1;
			this.originalTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.originalTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.originalTablePanel.Controls.Add(this.originalProfileLabel, 0, 0);
			this.originalTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.originalTablePanel.Location = new System.Drawing.Point(3, 16);
			this.originalTablePanel.Name = "originalTablePanel";
			this.originalTablePanel.RowCount = 1;
			this.originalTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.originalTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.originalTablePanel.Size = new System.Drawing.Size(482, 17);
			this.originalTablePanel.TabIndex = 0;
			// 
			// originalProfileLabel
			// 
			this.originalProfileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.originalProfileLabel.ApplyDialogStyle = true;
			this.originalProfileLabel.AutoSizeVertical = true;
			this.originalProfileLabel.Location = new System.Drawing.Point(3, 0);
			this.originalProfileLabel.Name = "originalProfileLabel";
			this.originalProfileLabel.Size = new System.Drawing.Size(476, 17);
			this.originalProfileLabel.TabIndex = 0;
			this.originalProfileLabel.Text = "originalProfileLabel";
			this.originalProfileLabel.ToolTipText = "";
			// 
			// newSmartGroupBox
			// 
			this.newSmartGroupBox.AutoSize = true;
			this.newSmartGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.newSmartGroupBox.Controls.Add(this.newTablePanel);
			this.newSmartGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.newSmartGroupBox.Location = new System.Drawing.Point(3, 45);
			this.newSmartGroupBox.Name = "newSmartGroupBox";
			this.newSmartGroupBox.Size = new System.Drawing.Size(488, 41);
			this.newSmartGroupBox.TabIndex = 1;
			this.newSmartGroupBox.TabStop = false;
			this.newSmartGroupBox.Text = "newSmartGroupBox";
			// 
			// newTablePanel
			// 
			this.newTablePanel.AutoSize = true;
			this.newTablePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.newTablePanel.ColumnCount = 2;
			this.newTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.newTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.newTablePanel.Controls.Add(this.noNewDevicesImage, 0, 0);
			this.newTablePanel.Controls.Add(this.noNewDevicesLabel, 1, 0);
			this.newTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.newTablePanel.Location = new System.Drawing.Point(3, 16);
			this.newTablePanel.Name = "newTablePanel";
			this.newTablePanel.RowCount = 1;
			this.newTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.newTablePanel.Size = new System.Drawing.Size(482, 22);
			this.newTablePanel.TabIndex = 0;
			// 
			// noNewDevicesImage
			// 
			this.noNewDevicesImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.noNewDevicesImage.Location = new System.Drawing.Point(3, 3);
			this.noNewDevicesImage.Name = "noNewDevicesImage";
			this.noNewDevicesImage.Size = new System.Drawing.Size(16, 16);
			this.noNewDevicesImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.noNewDevicesImage.TabIndex = 0;
			this.noNewDevicesImage.TabStop = false;
			// 
			// noNewDevicesLabel
			// 
			this.noNewDevicesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.noNewDevicesLabel.ApplyDialogStyle = true;
			this.noNewDevicesLabel.AutoSizeVertical = true;
			this.noNewDevicesLabel.Location = new System.Drawing.Point(25, 2);
			this.noNewDevicesLabel.Name = "noNewDevicesLabel";
			this.noNewDevicesLabel.Size = new System.Drawing.Size(454, 17);
			this.noNewDevicesLabel.TabIndex = 1;
			this.noNewDevicesLabel.Text = "noNewDevicesLabel";
			this.noNewDevicesLabel.ToolTipText = "";
			// 
			// removedSmartGroupBox
			// 
			this.removedSmartGroupBox.AutoSize = true;
			this.removedSmartGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.removedSmartGroupBox.Controls.Add(this.removedTablePanel);
			this.removedSmartGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.removedSmartGroupBox.Location = new System.Drawing.Point(3, 92);
			this.removedSmartGroupBox.Name = "removedSmartGroupBox";
			this.removedSmartGroupBox.Size = new System.Drawing.Size(488, 41);
			this.removedSmartGroupBox.TabIndex = 2;
			this.removedSmartGroupBox.TabStop = false;
			this.removedSmartGroupBox.Text = "removedSmartGroupBox";
			// 
			// removedTablePanel
			// 
			this.removedTablePanel.AutoSize = true;
			this.removedTablePanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.removedTablePanel.ColumnCount = 2;
			this.removedTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.removedTablePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.removedTablePanel.Controls.Add(this.noRemovedDevicesImage, 0, 0);
			this.removedTablePanel.Controls.Add(this.noRemovedDevicesLabel, 1, 0);
			this.removedTablePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.removedTablePanel.Location = new System.Drawing.Point(3, 16);
			this.removedTablePanel.Name = "removedTablePanel";
			this.removedTablePanel.RowCount = 1;
			this.removedTablePanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.removedTablePanel.Size = new System.Drawing.Size(482, 22);
			this.removedTablePanel.TabIndex = 0;
			// 
			// noRemovedDevicesImage
			// 
			this.noRemovedDevicesImage.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.noRemovedDevicesImage.Location = new System.Drawing.Point(3, 3);
			this.noRemovedDevicesImage.Name = "noRemovedDevicesImage";
			this.noRemovedDevicesImage.Size = new System.Drawing.Size(16, 16);
			this.noRemovedDevicesImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.noRemovedDevicesImage.TabIndex = 0;
			this.noRemovedDevicesImage.TabStop = false;
			// 
			// noRemovedDevicesLabel
			// 
			this.noRemovedDevicesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.noRemovedDevicesLabel.ApplyDialogStyle = true;
			this.noRemovedDevicesLabel.AutoSizeVertical = true;
			this.noRemovedDevicesLabel.Location = new System.Drawing.Point(25, 2);
			this.noRemovedDevicesLabel.Name = "noRemovedDevicesLabel";
			this.noRemovedDevicesLabel.Size = new System.Drawing.Size(454, 17);
			this.noRemovedDevicesLabel.TabIndex = 1;
			this.noRemovedDevicesLabel.Text = "noRemovedDevicesLabel";
			this.noRemovedDevicesLabel.ToolTipText = "";
			// 
			// SystemProfilePage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoSize = true;
			this.Controls.Add(this.bodyLayoutPanel);
			this.Name = "SystemProfilePage";
			this.Size = new System.Drawing.Size(500, 400);
			this.bodyLayoutPanel.ResumeLayout(false);
			this.bodyLayoutPanel.PerformLayout();
			this.headerLayoutPanel.ResumeLayout(false);
			this.headerLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.categoryImage)).EndInit();
			this.titleLayoutPanel.ResumeLayout(false);
			this.titleLayoutPanel.PerformLayout();
			this.scrollingPanel.ResumeLayout(false);
			this.scrollingPanel.PerformLayout();
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.changedSmartGroupBox.ResumeLayout(false);
			this.changedSmartGroupBox.PerformLayout();
			this.originalSmartGroupBox.ResumeLayout(false);
			this.originalSmartGroupBox.PerformLayout();
			this.originalTablePanel.ResumeLayout(false);
			this.newSmartGroupBox.ResumeLayout(false);
			this.newSmartGroupBox.PerformLayout();
			this.newTablePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.noNewDevicesImage)).EndInit();
			this.removedSmartGroupBox.ResumeLayout(false);
			this.removedSmartGroupBox.PerformLayout();
			this.removedTablePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.noRemovedDevicesImage)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
