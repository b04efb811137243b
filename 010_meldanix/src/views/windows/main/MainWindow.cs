/*
 * The main application window, styled at construction from app settings and localization, with one
 * docked child control that serves as a swappable layout. WndProc checks each message with the
 * logo-compliance manager until one is recognized as a shutdown. FormClosing cancels any close
 * that arrives before the main controller has begun exiting, and then dispatches an exit action
 * unless such a shutdown was seen. The explicit IMainWindow members forward to the form's own
 * properties and Load event.
 */
namespace meldanix.views.windows.main
{
	using log4net;
	using meldanix.controllers;
	using meldanix.controllers.keyboard;
	using meldanix.controllers.logocompliance;
	using meldanix.models.properties;
	using meldanix.models.version;
	using meldanix.views.custom.utilities;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
   
	/// <summary>
	/// front end window
	/// </summary>
	public class MainWindow : Form, IMainWindow
	{
		private static log4net.ILog __log = null;
		/// <summary>
		/// Creates the logger on first access and reuses it afterwards.
		/// </summary>
		private static ILog LOG 
		{
			get 
			{
				if(__log == null) 
				{
					__log = LogManager.GetLogger(typeof(MainWindow));
				}
				return __log;
			}
		}

		// Windows Form Designer generated class
		private System.ComponentModel.IContainer components;
		private Size? fixedSize = null;

		#region Life Cycle
		public MainWindow()
		{		
			InitializeComponent();
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true); 
			Text = MeldanixLocalization.GetString("title");

			if(AppSetting.SHOW_VERSION_IN_TITLE    .BoolValue)
			{
				Text = Text + "  " + VersionUtility.GetMajorMinorBuildIDRevisionNumberOnly();
			}

			Font = SmartFont.DefaultFont;
			BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
			ForeColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
			// KeyPreview makes the form raise KeyDown before the focused child control does, so
			// MainWindow_KeyDown sees keys typed anywhere in the window.
			KeyPreview= true;

			MouseHook.HookRec(this);
			
			Icon = Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);

			// Only RTL languages change the direction; otherwise the current RightToLeft value is
			// kept.
			RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : this.RightToLeft;
			RightToLeftLayout = MeldanixLocalization.IsRTLLanguage ? true : false;
		}

		#endregion
		private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(!MainController.Instance.ExitInitiated)
			{
				e.Cancel = true;

				// If a shutdown message was detected, no exit action is queued and the close
				// simply stays cancelled.
				if (!bIsLogoComplianceShutdown)
				{
					MainController.Instance.ActionManager.Execute(new meldanix.controllers.actions.utility.ExitAction(true));
				}
			}
		}
		bool bIsLogoComplianceShutdown = false;
		private void MainWindow_KeyDown (object sender, System.Windows.Forms.KeyEventArgs e)
		{
			KeyboardActionDispatcher.HandleKeys(sender, e);
		}
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// The flag is sticky: once a message is recognized as a shutdown, later messages are
			// no longer checked.
			if(!bIsLogoComplianceShutdown)
			{
				bIsLogoComplianceShutdown = LogoComplianceManager.IsShutdown(m);
			}

			// Exceptions from default message handling are logged as fatal and swallowed rather
			// than propagated.
			try
			{	
				base.WndProc (ref m);
			}
			catch(Exception e)
			{
				LOG.Fatal(@"A known Microsoft .Net error: " + e.Message + e.Source + e.StackTrace);
			}
		}
		/// <summary>
		/// gets/sets layout
		/// </summary>
		public Control Layout
		{
			get
			{
				// Zero or several child controls read back as null, not as the first child.
				if(Controls.Count != 1)
				{
					return null;
				}
				return Controls[0];
			}
			set
			{
				// A null value is ignored, and re-setting the control that is already the only
				// child does nothing. Otherwise all existing children are removed, which does not
				// dispose them, and the new one is docked to fill the form.
				if(value != null && (Controls.Count != 1 || value != Controls[0]))
				{
					Controls.Clear();
					Controls.Add(value);
					value.Dock = DockStyle.Fill;
				}
			}
		}
        
		public Form AsForm()
		{
			return this;
		}

		/// <summary>
		/// The value is only stored here; nothing in this class reads it.
		/// </summary>
		public Size? FixedSize
		{
			get
			{
				return fixedSize;
			}
			set
			{
				fixedSize = value;
			}
		}

		#region Cleanup
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
			this.SuspendLayout();
			// 
			// MainWindow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(942, 716);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "MainWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MainWindow";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainWindow_KeyDown);
			this.ResumeLayout(false);
		}
		#endregion
        
		#endregion

		#region IMainWindow Members

		Point IMainWindow.Location
		{
			get
			{
				return this.Location;
			}
			set
			{
				this.Location = value;
			}
		}

		Size IMainWindow.Size
		{
			get
			{
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}

		int IMainWindow.Width
		{
			get
			{
				return this.Width;
			}
			set
			{
				this.Width = value;
			}
		}

		int IMainWindow.Height
		{
			get
			{
				return this.Height;
			}
			set
			{
				this.Height = value;
			}
		}

		FormWindowState IMainWindow.WindowState
		{
			get
			{
				return this.WindowState;
			}
			set
			{
				this.WindowState = value;
			}
		}

		Padding IMainWindow.Margin
		{
			get
			{
				return this.Margin;
			}
			set
			{
				this.Margin = value;
			}
		}

		event EventHandler IMainWindow.Load
		{
			add
			{
				this.Load += value;
			}
			remove
			{
				this.Load -= value;
			}
		}

		Rectangle IMainWindow.Bounds
		{
			get { return this.Bounds; }
			set { this.Bounds = value; }
		}

		#endregion
	}
}
