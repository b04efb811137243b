using meldanix.models.properties;
using meldanix.views.custom.utilities;
namespace meldanix.views.custom.controls
{
    public class MultiColorCompositePanel : System.Windows.Forms.UserControl
    {
        #region Area: Private Vars 
        private bool m_bIsBodyCollapsed = false;
        private int m_OriginalHeight = 0;
        #endregion Area: Private Vars

        #region Area: Common Settings
        /// <summary>
        /// Get the Body custompanel
        /// </summary>
        public CurvedContainerPanel Body
        {
            get { return bodyPanel; }
        }
        /// <summary>
        /// Get the Header custompanel
        /// </summary>
        public CurvedContainerPanel Header
        {
            get { return headerPanel; }
        }
        public CurvedContainerPanel LeftBar
        {
            get { return leftBarPanel; }
        }
        #endregion Area: Common Settings

        #region Area: MultiColor Left Bar
        private System.Drawing.Color m_colorLeftBarTip = System.Drawing.Color.FromArgb(11, 157, 221);
        private System.Drawing.Color m_colorLeftBarFill = System.Drawing.Color.FromArgb(16, 109, 174);
        private int m_startLeftBarFill = 14;
        private System.Drawing.Color m_colorLeftBarBorder = System.Drawing.Color.FromArgb(9, 79, 129);
        private int m_widthLeftBarBorder = 2;        
        private int m_angleLeftBar = 90;
        #endregion Area: MultiColor Left Bar

        #region Area: MultiColor Header
        private System.Drawing.Color m_colorHeaderTopGradient = System.Drawing.Color.FromArgb(214, 214, 214);
        private System.Drawing.Color m_colorHeaderBottomGradient = System.Drawing.Color.FromArgb(255, 255, 255);
        #endregion Area: MultiColor Header

        /// <summary>
        /// Constructor
        /// </summary>
        public MultiColorCompositePanel()
        {
            InitializeComponent();
            InitHeader();
            InitBody();
            IntitLeftBar();

            // Save original height
            m_OriginalHeight = this.Height;
        }

        private void IntitLeftBar()
        {
            CustomBrushValues customBrushValues = new CustomBrushValues();

            CustomBrushColors[] theBrush = new CustomBrushColors[4]
                {
                    new CustomBrushColors(),
                    new CustomBrushColors(),
                    new CustomBrushColors(),
                    new CustomBrushColors()
                };

            {
                theBrush[0].c = m_colorLeftBarTip;
                theBrush[0].pixels = 0;

                theBrush[1].c = m_colorLeftBarTip;
                theBrush[1].pixels = m_startLeftBarFill;

                theBrush[2].c = m_colorLeftBarFill;
                theBrush[2].pixels = m_startLeftBarFill;

                theBrush[3].c = m_colorLeftBarFill;
                theBrush[3].pixels = -1;
            };

            // Border
	        leftBarPanel.BorderWidth = m_widthLeftBarBorder;
            leftBarPanel.BorderColor = m_colorLeftBarBorder;            
            customBrushValues.AngleRotation = m_angleLeftBar;
            customBrushValues.list = theBrush;
            leftBarPanel.CustomBrush = customBrushValues;
            leftBarPanel.Curve = GraphicsUtility.CurveType.TopLeft;

            leftBarPanel.BrushType = CurvedContainerPanel.BRUSH_TYPE.CUSTOM_BRUSH;       
        }

        private void InitBody()
        {
            bodyPanel.BorderWidth = 0;
            bodyPanel.Curve = GraphicsUtility.CurveType.None;
            bodyPanel.BackgroundColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
        }

        private void InitHeader()
        {
            headerPanel.Curve = GraphicsUtility.CurveType.TopRight;
            headerPanel.BorderWidth = 0;
            headerPanel.GradientAngle = 90;
            headerPanel.GradientBackgroundColorStart = m_colorHeaderTopGradient;
            headerPanel.GradientBackgroundColorEnd = m_colorHeaderBottomGradient;
            headerPanel.BrushType = CurvedContainerPanel.BRUSH_TYPE.GRADIENT_BRUSH;
            headerPanel.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
        }

        /// <summary>
        /// Enable/Disable expand/collapse the body panel		
        /// </summary>
        public bool CollapeBody
        {
            get { return m_bIsBodyCollapsed; }
            set
            {
                if (value && !m_bIsBodyCollapsed)
                    m_OriginalHeight = this.Height;
                m_bIsBodyCollapsed = value;
                Collapse(value);
            }
        }

        private void Collapse(bool value)
        {
            if (value)
            {
                int iHeight = Header.Height;
                this.Height = iHeight;
            }
            else
            {
                this.Height = m_OriginalHeight;
            }
        }
    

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
            this.baseTable = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.rightPanel = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.headerPanel = new meldanix.views.custom.controls.CurvedContainerPanel(this.components);
            this.bodyPanel = new meldanix.views.custom.controls.CurvedContainerPanel(this.components);
            this.leftBarPanel = new meldanix.views.custom.controls.CurvedContainerPanel(this.components);
            this.baseTable.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // baseTable
            // 
            this.baseTable.ColumnCount = 2;
            this.baseTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.baseTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.baseTable.Controls.Add(this.rightPanel, 1, 0);
            this.baseTable.Controls.Add(this.leftBarPanel, 0, 0);
            this.baseTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.baseTable.Location = new System.Drawing.Point(0, 0);
            this.baseTable.Margin = new System.Windows.Forms.Padding(0);
            this.baseTable.Name = "baseTable";
            this.baseTable.RowCount = 1;
            this.baseTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.baseTable.Size = new System.Drawing.Size(300, 150);
            this.baseTable.TabIndex = 0;
            // 
            // rightPanel
            // 
            this.rightPanel.ColumnCount = 1;
            this.rightPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rightPanel.Controls.Add(this.headerPanel, 0, 0);
            this.rightPanel.Controls.Add(this.bodyPanel, 0, 1);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightPanel.Location = new System.Drawing.Point(26, 0);
            this.rightPanel.Margin = new System.Windows.Forms.Padding(0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.RowCount = 2;
            this.rightPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.rightPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rightPanel.Size = new System.Drawing.Size(274, 150);
            this.rightPanel.TabIndex = 0;
            // 
            // headerPanel
            // 
            this.headerPanel.CustomBrush = null;
            this.headerPanel.AutoSize = true;
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.headerPanel.GradientBackgroundColorEnd = System.Drawing.Color.White;
            this.headerPanel.GradientBackgroundColorStart = System.Drawing.Color.Blue;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Margin = new System.Windows.Forms.Padding(0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(274, 32);
            this.headerPanel.TabIndex = 0;
            // 
            // bodyPanel
            // 
            this.bodyPanel.CustomBrush = null;
            this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bodyPanel.GradientBackgroundColorEnd = System.Drawing.Color.White;
            this.bodyPanel.GradientBackgroundColorStart = System.Drawing.Color.Blue;
            this.bodyPanel.Location = new System.Drawing.Point(0, 32);
            this.bodyPanel.Margin = new System.Windows.Forms.Padding(0);
            this.bodyPanel.Name = "bodyPanel";
            this.bodyPanel.Size = new System.Drawing.Size(274, 118);
            this.bodyPanel.TabIndex = 1;
            // 
            // leftBarPanel
            // 
            this.leftBarPanel.CustomBrush = null;
            this.leftBarPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftBarPanel.GradientBackgroundColorEnd = System.Drawing.Color.White;
            this.leftBarPanel.GradientBackgroundColorStart = System.Drawing.Color.Blue;
            this.leftBarPanel.Location = new System.Drawing.Point(0, 0);
            this.leftBarPanel.Margin = new System.Windows.Forms.Padding(0);
            this.leftBarPanel.Name = "leftBarPanel";
            this.leftBarPanel.Size = new System.Drawing.Size(26, 150);
            this.leftBarPanel.TabIndex = 1;
            // 
            // MultiColorCompositePanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.baseTable);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MultiColorCompositePanel";
            this.Size = new System.Drawing.Size(300, 150);
            this.baseTable.ResumeLayout(false);
            this.rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private DoubleBufferedTableLayoutPanel baseTable;
        private DoubleBufferedTableLayoutPanel rightPanel;
        private CurvedContainerPanel headerPanel;
        private CurvedContainerPanel bodyPanel;
        private CurvedContainerPanel leftBarPanel;
    }
}
