/*
 * Hosts a given user control inside a themed, double-buffered page whose frame is a one-cell table
 * layout wrapping the content panel. The parameterless constructor builds that frame and sets
 * colors from app settings. The other constructors run it first, then either dock the control
 * straight into the content panel or place it under a header row with a back button and the
 * current action's title. Clicking back steps the page history back one page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using meldanix.controllers;
using meldanix.models.properties;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls.carecenter
{
   public class CareCenterPage : System.Windows.Forms.UserControl
   {
      private SmartLabel pageTitleLabel;
      private System.ComponentModel.IContainer components;
      private DoubleBufferedPanel contentPanel;
      private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
      /// <summary>
      /// Chooses whether the hosted control gets a header row with a back button and title, or
      /// fills the content panel alone.
      /// </summary>
      public enum ShowBackButton
      {
         Yes,
         No
      }
      public CareCenterPage()
      {
         InitializeComponent();

         // Repainting the whole control on resize and painting through a back buffer keeps the
         // themed background from flickering on resize.
         this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
         this.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
         ContentPanel.BackColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
      }

      public CareCenterPage(UserControl uc)
         : this(uc, ShowBackButton.No)
      {
      }

      /// <summary>
      /// The chained this() call runs InitializeComponent first, so contentPanel exists before
      /// anything is added to it.
      /// </summary>
      public CareCenterPage(UserControl uc, ShowBackButton showBackButton)
         : this()
      {            
         if (showBackButton == ShowBackButton.No)
         {
            uc.Dock = DockStyle.Fill;

            ContentPanel.Controls.Add(uc);
         }
         else
         {
            DoubleBufferedTableLayoutPanel panel = new DoubleBufferedTableLayoutPanel();
            panel.BackColor = Color.Transparent;
            panel.Dock = DockStyle.Fill;
            // Column 0 auto-sizes to the back button, which lands in cell (0,0) because it is the
            // first control added.
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            BlackGlowingButton backButton = new BlackGlowingButton();
            //notice : this is to support fullscreen meldanix and the air meldanix at the same time
            backButton.IgnoreBlackButtonBehavior = !AppSetting.USE_BLACK_GLOWING_BUTTON.BoolValue;
            backButton.Text = MeldanixLocalization.GetString("Showback");
            backButton.Click += new EventHandler(BackButtonClicked);
            backButton.AutoSize = true;
            panel.Controls.Add(backButton);
            
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.pageTitleLabel = new SmartLabel();
            this.pageTitleLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            this.pageTitleLabel.Dock = DockStyle.Fill;
            this.pageTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
            panel.Controls.Add(this.pageTitleLabel, 1, 0);

            panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // Row 0 auto-sizes to the header, and row 1 takes 100 percent of the remaining height
            // for the hosted control.
            panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f));
            
            // The title is read once while the page is built, so it is not refreshed if the
            // current action changes later.
            pageTitleLabel.Text = MainController.Instance.ActionManager.CurrentAction.HeaderString;
            // Only a hosted control that implements IHeaderColorProvider sets the title color; any
            // other control leaves the label's default color.
            IHeaderColorProvider hcp = uc as IHeaderColorProvider;
            if (hcp != null)
            {
               pageTitleLabel.ForeColor = hcp.HeaderColor();
            }
                        
            uc.Dock = DockStyle.Fill;
            uc.AutoSize = true;
            panel.Controls.Add(uc, 0, 1);
            // Spanning both columns stretches the hosted control across the full width, under both
            // the button and the title.
            panel.SetColumnSpan(uc, 2);

            ContentPanel.Controls.Add(panel);
         }

      }

      private void BackButtonClicked(object sender, EventArgs e)
      {
         MainController.Instance.ActionManager.PageHistory.GotoPreviousPage();
      }

      public DoubleBufferedPanel ContentPanel
      {
         get { return this.contentPanel; }
      }

      private void CareCenterPage_Paint(object sender, PaintEventArgs e)
      {
      }
      
      /// <summary>
      /// Stacks topControl in row 0 and pageControl in row 1 of a new fill-docked table added to
      /// contentPanel. Both rows auto-size, so neither row is stretched to fill leftover height.
      /// </summary>
      protected static void AddContentsToMainPanel(UserControl topControl, UserControl pageControl, DoubleBufferedPanel contentPanel)
      {
         DoubleBufferedTableLayoutPanel panel = new DoubleBufferedTableLayoutPanel();

         // add topcontrol to first row
         topControl.Dock = DockStyle.Fill;
         panel.Controls.Add(topControl, 0, 0);        
         panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

         // add pagecontrol to second row
         pageControl.Dock = DockStyle.Fill;
         panel.Controls.Add(pageControl, 0, 1);
         panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
         
         panel.Dock = DockStyle.Fill;
         contentPanel.Controls.Add(panel);
      }

      /// <summary>
      /// The components container holds the panels created in InitializeComponent, so disposing it
      /// releases them along with the page.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      private void InitializeComponent()
      {
          this.components = new System.ComponentModel.Container();
          this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
          this.contentPanel = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
          this.doubleBufferedTableLayoutPanel1.SuspendLayout();
          this.SuspendLayout();
          // 
          // doubleBufferedTableLayoutPanel1
          // 
          this.doubleBufferedTableLayoutPanel1.ColumnCount = 1;
          this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
          this.doubleBufferedTableLayoutPanel1.Controls.Add(this.contentPanel, 0, 0);
          this.doubleBufferedTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
          this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
          this.doubleBufferedTableLayoutPanel1.RowCount = 1;
          this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
          this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(800, 572);
          this.doubleBufferedTableLayoutPanel1.TabIndex = 2;
          // 
          // contentPanel
          // 
          this.contentPanel.BackColor = System.Drawing.Color.White;
          this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
          this.contentPanel.Location = new System.Drawing.Point(8, 0);
          this.contentPanel.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
          this.contentPanel.Name = "contentPanel";
          this.contentPanel.Size = new System.Drawing.Size(784, 572);
          this.contentPanel.TabIndex = 0;
          // 
          // CareCenterPage
          // 
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
          this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
          this.Margin = new System.Windows.Forms.Padding(0);
          this.Name = "CareCenterPage";
          this.Size = new System.Drawing.Size(800, 572);
          this.Paint += new System.Windows.Forms.PaintEventHandler(this.CareCenterPage_Paint);
          this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
          this.ResumeLayout(false);

      }
   }
}
