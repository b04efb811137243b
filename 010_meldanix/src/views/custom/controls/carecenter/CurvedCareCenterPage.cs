/*
 * Hosts a given user control in a page whose content area is a CurvedContainerPanel inside a
 * one-cell table layout, colored from app settings. The parameterless constructor builds that
 * frame. When the main page style is lttlite, it also drops the margins and switches the panel to
 * a gradient brush. The other constructors run it first, then either dock the control straight
 * into the panel or put it under a header row with a back button and the current action's title.
 * The lttlite style also changes the title font and the button label. Clicking back steps the page
 * history back one page.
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
   public class CurvedCareCenterPage : System.Windows.Forms.UserControl
   {
      private SmartLabel pageTitleLabel;
      private System.ComponentModel.IContainer components;
      private CurvedContainerPanel contentPanel;
      private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
      public enum ShowBackButton
      {
         Yes,
         No
      }
      public CurvedCareCenterPage()
      {
         InitializeComponent();

         this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
         this.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
         // The theme color goes to BackgroundColor, while InitializeComponent leaves the panel's
         // BackColor transparent.
         ContentPanel.BackgroundColor = AppSetting.THEME_COLOR_BACKGROUND.ColorValue;
        
         // Change a few settings for the lite page style.
         if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
         {
            // Zero margins let the content panel reach the page edges instead of keeping the
            // 8-pixel side margins set in InitializeComponent.
            this.doubleBufferedTableLayoutPanel1.Margin = new Padding(0);
            ContentPanel.Margin = new Padding(0);
            ContentPanel.BrushType = CurvedContainerPanel.BRUSH_TYPE.GRADIENT_BRUSH;

            // Convert.ToInt32 with base 16 reads each eight-digit ARGB hex string as a
            // two's-complement int, the packed form that Color.FromArgb(int) takes.
            ContentPanel.GradientBackgroundColorStart = Color.FromArgb(Convert.ToInt32("FFF2F2F2", 16));
            ContentPanel.GradientBackgroundColorEnd = Color.FromArgb(Convert.ToInt32("FFB3B3B3", 16));
            // These start and end colors replace the Blue and White gradient pair set in
            // InitializeComponent.
            ContentPanel.GradientAngle = 90;
         }
      }

      public CurvedCareCenterPage(UserControl uc)
         : this(uc, ShowBackButton.No)
      {
      }

      /// <summary>
      /// this() runs first, so the style-dependent panel settings are already in place before the
      /// header or the hosted control is added.
      /// </summary>
      public CurvedCareCenterPage(UserControl uc, ShowBackButton showBackButton)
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
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            BlackGlowingButton backButton = new BlackGlowingButton();
            //notice : this is to support fullscreen meldanix and the air meldanix at the same time
            backButton.IgnoreBlackButtonBehavior = !AppSetting.USE_BLACK_GLOWING_BUTTON.BoolValue;
            
            // A 10-pixel left margin offsets the back button from the panel's left edge.
            backButton.Margin = new Padding(10, 0, 0, 0);
            backButton.Text = MeldanixLocalization.GetString("Showback");
            backButton.Click += new EventHandler(BackButtonClicked);
            backButton.AutoSize = true;
            panel.Controls.Add(backButton);

            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.pageTitleLabel = new SmartLabel();
            // In the lite style the title gets a smaller font, and the button is relabelled with
            // the "back" string, overwriting the "Showback" text assigned above.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
            {
               this.pageTitleLabel.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontSize.Small_1);
               backButton.Text = MeldanixLocalization.GetString("back");
            }
            else
            {
               this.pageTitleLabel.SmartFont = new meldanix.views.custom.utilities.SmartFont(meldanix.views.custom.utilities.SmartFontStyle.Bold);
            }
            this.pageTitleLabel.Dock = DockStyle.Fill;
            this.pageTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
            panel.Controls.Add(this.pageTitleLabel, 1, 0);

            // Row 0 auto-sizes to the header, and row 1 gets the full remaining height for the
            // hosted control.
            panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f));            
            // The title is read once at construction. Unlike CareCenterPage, no header color is
            // taken from the hosted control here.
            pageTitleLabel.Text = MainController.Instance.ActionManager.CurrentAction.HeaderString;
                                    
            uc.Dock = DockStyle.Fill;
            uc.AutoSize = true;
            panel.Controls.Add(uc, 0, 1);
            // Spanning both columns places the hosted control across the full width under the
            // button and the title.
            panel.SetColumnSpan(uc, 2);

            ContentPanel.Controls.Add(panel);
         }

      }

      private void BackButtonClicked(object sender, EventArgs e)
      {
         MainController.Instance.ActionManager.PageHistory.GotoPreviousPage();
      }

      /// <summary>
      /// Protected, so only derived pages reach the curved panel, unlike CareCenterPage, where
      /// ContentPanel is public.
      /// </summary>
      protected CurvedContainerPanel ContentPanel
      {
         get { return this.contentPanel; }
      }

      /// <summary>
      /// Stacks topControl above pageControl in two auto-sized rows of a new fill-docked table
      /// added to the given panel, so neither row stretches into leftover height.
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
      /// Disposing components releases the table layout and the curved panel created with that
      /// container in InitializeComponent.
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
         this.contentPanel = new meldanix.views.custom.controls.CurvedContainerPanel(this.components);
         this.doubleBufferedTableLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // doubleBufferedTableLayoutPanel1
         // 
         this.doubleBufferedTableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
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
         this.contentPanel.BackColor = System.Drawing.Color.Transparent;
         this.contentPanel.BackgroundColor = System.Drawing.Color.White;
         this.contentPanel.CustomBrush = null;
         this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.contentPanel.GradientBackgroundColorEnd = System.Drawing.Color.White;
         this.contentPanel.GradientBackgroundColorStart = System.Drawing.Color.Blue;
         this.contentPanel.Location = new System.Drawing.Point(8, 0);
         this.contentPanel.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
         this.contentPanel.Name = "contentPanel";
         this.contentPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
         this.contentPanel.Size = new System.Drawing.Size(784, 572);
         this.contentPanel.TabIndex = 0;
         this.contentPanel.ThisThumbScroll = true;
         // 
         // CurvedCareCenterPage
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
         this.Margin = new System.Windows.Forms.Padding(0);
         this.Name = "CurvedCareCenterPage";
         this.Size = new System.Drawing.Size(800, 572);
         this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
         this.ResumeLayout(false);
      }
   }
}
