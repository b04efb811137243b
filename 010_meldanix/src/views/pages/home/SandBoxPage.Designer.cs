namespace meldanix.views.pages.home
{
    partial class SandBoxPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.tabControl1 = new meldanix.views.custom.controls.SmartTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.iconSliderControl1 = new meldanix.views.custom.controls.iconslider.IconSliderControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panel1 = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.smartLabel36 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel35 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel24 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel23 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel18 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel34 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel17 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel12 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel22 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel11 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel33 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel16 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel1 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel21 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel10 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel32 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel15 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel2 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel20 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel9 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel31 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel14 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel6 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel19 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel8 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel13 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel3 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel7 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel5 = new meldanix.views.custom.controls.SmartLabel();
            this.smartLabel4 = new meldanix.views.custom.controls.SmartLabel();
            this.dynamicPictureBox9 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox8 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox6 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox5 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox7 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox3 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox4 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox2 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.dynamicPictureBox1 = new meldanix.views.custom.controls.DynamicPictureBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.smartRadioButton1 = new meldanix.views.custom.controls.SmartRadioButton();
            this.smartCheckBox1 = new meldanix.views.custom.controls.SmartCheckBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.regularImageButton = new meldanix.views.custom.controls.SmartButton();
            this.scaledImageButton = new meldanix.views.custom.controls.ScaledImageButton();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.reloadButton = new meldanix.views.custom.controls.SmartButton();
            this.solutionViewer = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.sysinfoButton = new System.Windows.Forms.Button();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.doubleBufferedPanel1 = new meldanix.views.custom.controls.DoubleBufferedPanel(this.components);
            this.doubleBufferedTableLayoutPanel1 = new meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel(this.components);
            this.fillLogSysinfoButton = new meldanix.views.custom.controls.SmartButton();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.button1 = new meldanix.views.custom.controls.SmartButton();
            this.progressPath = new System.Windows.Forms.Label();
            this.progressBar = new meldanix.views.custom.controls.SmartProgressBar();
            this.scanButton = new meldanix.views.custom.controls.SmartButton();
            this.driveComboBox = new System.Windows.Forms.ComboBox();
            this.textBox = new System.Windows.Forms.TextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.doubleBufferedPanel1.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(590, 501);
            this.tabControl1.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.iconSliderControl1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(582, 475);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Icon Slider Control";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // iconSliderControl1
            // 
            this.iconSliderControl1.BackColor = System.Drawing.Color.Transparent;
            this.iconSliderControl1.BackDropImage = null;
            this.iconSliderControl1.Location = new System.Drawing.Point(138, 162);
            this.iconSliderControl1.Name = "iconSliderControl1";
            this.iconSliderControl1.Size = new System.Drawing.Size(306, 138);
            this.iconSliderControl1.TabIndex = 0;
            this.iconSliderControl1.Text = "iconSliderControl1";
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(582, 475);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Detailed Sysinfo Tree";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Controls.Add(this.dynamicPictureBox9);
            this.tabPage3.Controls.Add(this.dynamicPictureBox8);
            this.tabPage3.Controls.Add(this.dynamicPictureBox6);
            this.tabPage3.Controls.Add(this.dynamicPictureBox5);
            this.tabPage3.Controls.Add(this.dynamicPictureBox7);
            this.tabPage3.Controls.Add(this.dynamicPictureBox3);
            this.tabPage3.Controls.Add(this.dynamicPictureBox4);
            this.tabPage3.Controls.Add(this.dynamicPictureBox2);
            this.tabPage3.Controls.Add(this.dynamicPictureBox1);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(582, 475);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Text & Images";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.smartLabel36);
            this.panel1.Controls.Add(this.smartLabel35);
            this.panel1.Controls.Add(this.smartLabel24);
            this.panel1.Controls.Add(this.smartLabel23);
            this.panel1.Controls.Add(this.smartLabel18);
            this.panel1.Controls.Add(this.smartLabel34);
            this.panel1.Controls.Add(this.smartLabel17);
            this.panel1.Controls.Add(this.smartLabel12);
            this.panel1.Controls.Add(this.smartLabel22);
            this.panel1.Controls.Add(this.smartLabel11);
            this.panel1.Controls.Add(this.smartLabel33);
            this.panel1.Controls.Add(this.smartLabel16);
            this.panel1.Controls.Add(this.smartLabel1);
            this.panel1.Controls.Add(this.smartLabel21);
            this.panel1.Controls.Add(this.smartLabel10);
            this.panel1.Controls.Add(this.smartLabel32);
            this.panel1.Controls.Add(this.smartLabel15);
            this.panel1.Controls.Add(this.smartLabel2);
            this.panel1.Controls.Add(this.smartLabel20);
            this.panel1.Controls.Add(this.smartLabel9);
            this.panel1.Controls.Add(this.smartLabel31);
            this.panel1.Controls.Add(this.smartLabel14);
            this.panel1.Controls.Add(this.smartLabel6);
            this.panel1.Controls.Add(this.smartLabel19);
            this.panel1.Controls.Add(this.smartLabel8);
            this.panel1.Controls.Add(this.smartLabel13);
            this.panel1.Controls.Add(this.smartLabel3);
            this.panel1.Controls.Add(this.smartLabel7);
            this.panel1.Controls.Add(this.smartLabel5);
            this.panel1.Controls.Add(this.smartLabel4);
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(226, 469);
            this.panel1.TabIndex = 2;
            this.panel1.ThisThumbScroll = true;
            // 
            // smartLabel36
            // 
            this.smartLabel36.ApplyDialogStyle = true;
            this.smartLabel36.AutoSize = true;
            this.smartLabel36.Location = new System.Drawing.Point(3, 595);
            this.smartLabel36.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel36.Name = "smartLabel36";
            this.smartLabel36.Size = new System.Drawing.Size(51, 13);
            this.smartLabel36.TabIndex = 0;
            this.smartLabel36.Text = "Header 1";
            this.smartLabel36.UseMnemonic = false;
            // 
            // smartLabel35
            // 
            this.smartLabel35.ApplyDialogStyle = true;
            this.smartLabel35.AutoSize = true;
            this.smartLabel35.Location = new System.Drawing.Point(4, 630);
            this.smartLabel35.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel35.Name = "smartLabel35";
            this.smartLabel35.Size = new System.Drawing.Size(51, 13);
            this.smartLabel35.TabIndex = 0;
            this.smartLabel35.Text = "Header 2";
            this.smartLabel35.UseMnemonic = false;
            // 
            // smartLabel24
            // 
            this.smartLabel24.ApplyDialogStyle = true;
            this.smartLabel24.AutoSize = true;
            this.smartLabel24.Location = new System.Drawing.Point(3, 447);
            this.smartLabel24.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel24.Name = "smartLabel24";
            this.smartLabel24.Size = new System.Drawing.Size(51, 13);
            this.smartLabel24.TabIndex = 0;
            this.smartLabel24.Text = "Header 1";
            this.smartLabel24.UseMnemonic = false;
            // 
            // smartLabel23
            // 
            this.smartLabel23.ApplyDialogStyle = true;
            this.smartLabel23.AutoSize = true;
            this.smartLabel23.Location = new System.Drawing.Point(4, 482);
            this.smartLabel23.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel23.Name = "smartLabel23";
            this.smartLabel23.Size = new System.Drawing.Size(51, 13);
            this.smartLabel23.TabIndex = 0;
            this.smartLabel23.Text = "Header 2";
            this.smartLabel23.UseMnemonic = false;
            // 
            // smartLabel18
            // 
            this.smartLabel18.ApplyDialogStyle = true;
            this.smartLabel18.AutoSize = true;
            this.smartLabel18.Location = new System.Drawing.Point(3, 299);
            this.smartLabel18.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel18.Name = "smartLabel18";
            this.smartLabel18.Size = new System.Drawing.Size(51, 13);
            this.smartLabel18.TabIndex = 0;
            this.smartLabel18.Text = "Header 1";
            this.smartLabel18.UseMnemonic = false;
            // 
            // smartLabel34
            // 
            this.smartLabel34.ApplyDialogStyle = true;
            this.smartLabel34.AutoSize = true;
            this.smartLabel34.Location = new System.Drawing.Point(6, 728);
            this.smartLabel34.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel34.Name = "smartLabel34";
            this.smartLabel34.Size = new System.Drawing.Size(32, 13);
            this.smartLabel34.TabIndex = 0;
            this.smartLabel34.Text = "Small";
            this.smartLabel34.UseMnemonic = false;
            // 
            // smartLabel17
            // 
            this.smartLabel17.ApplyDialogStyle = true;
            this.smartLabel17.AutoSize = true;
            this.smartLabel17.Location = new System.Drawing.Point(4, 334);
            this.smartLabel17.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel17.Name = "smartLabel17";
            this.smartLabel17.Size = new System.Drawing.Size(51, 13);
            this.smartLabel17.TabIndex = 0;
            this.smartLabel17.Text = "Header 2";
            this.smartLabel17.UseMnemonic = false;
            // 
            // smartLabel12
            // 
            this.smartLabel12.ApplyDialogStyle = true;
            this.smartLabel12.AutoSize = true;
            this.smartLabel12.Location = new System.Drawing.Point(3, 151);
            this.smartLabel12.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel12.Name = "smartLabel12";
            this.smartLabel12.Size = new System.Drawing.Size(51, 13);
            this.smartLabel12.TabIndex = 0;
            this.smartLabel12.Text = "Header 1";
            this.smartLabel12.UseMnemonic = false;
            // 
            // smartLabel22
            // 
            this.smartLabel22.ApplyDialogStyle = true;
            this.smartLabel22.AutoSize = true;
            this.smartLabel22.Location = new System.Drawing.Point(6, 580);
            this.smartLabel22.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel22.Name = "smartLabel22";
            this.smartLabel22.Size = new System.Drawing.Size(32, 13);
            this.smartLabel22.TabIndex = 0;
            this.smartLabel22.Text = "Small";
            this.smartLabel22.UseMnemonic = false;
            // 
            // smartLabel11
            // 
            this.smartLabel11.ApplyDialogStyle = true;
            this.smartLabel11.AutoSize = true;
            this.smartLabel11.Location = new System.Drawing.Point(4, 186);
            this.smartLabel11.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel11.Name = "smartLabel11";
            this.smartLabel11.Size = new System.Drawing.Size(51, 13);
            this.smartLabel11.TabIndex = 0;
            this.smartLabel11.Text = "Header 2";
            this.smartLabel11.UseMnemonic = false;
            // 
            // smartLabel33
            // 
            this.smartLabel33.ApplyDialogStyle = true;
            this.smartLabel33.AutoSize = true;
            this.smartLabel33.Location = new System.Drawing.Point(4, 660);
            this.smartLabel33.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel33.Name = "smartLabel33";
            this.smartLabel33.Size = new System.Drawing.Size(51, 13);
            this.smartLabel33.TabIndex = 0;
            this.smartLabel33.Text = "Header 3";
            this.smartLabel33.UseMnemonic = false;
            // 
            // smartLabel16
            // 
            this.smartLabel16.ApplyDialogStyle = true;
            this.smartLabel16.AutoSize = true;
            this.smartLabel16.Location = new System.Drawing.Point(6, 432);
            this.smartLabel16.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel16.Name = "smartLabel16";
            this.smartLabel16.Size = new System.Drawing.Size(32, 13);
            this.smartLabel16.TabIndex = 0;
            this.smartLabel16.Text = "Small";
            this.smartLabel16.UseMnemonic = false;
            // 
            // smartLabel1
            // 
            this.smartLabel1.ApplyDialogStyle = true;
            this.smartLabel1.AutoSize = true;
            this.smartLabel1.Location = new System.Drawing.Point(3, 3);
            this.smartLabel1.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel1.Name = "smartLabel1";
            this.smartLabel1.Size = new System.Drawing.Size(51, 13);
            this.smartLabel1.TabIndex = 0;
            this.smartLabel1.Text = "Header 1";
            this.smartLabel1.UseMnemonic = false;
            // 
            // smartLabel21
            // 
            this.smartLabel21.ApplyDialogStyle = true;
            this.smartLabel21.AutoSize = true;
            this.smartLabel21.Location = new System.Drawing.Point(4, 512);
            this.smartLabel21.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel21.Name = "smartLabel21";
            this.smartLabel21.Size = new System.Drawing.Size(51, 13);
            this.smartLabel21.TabIndex = 0;
            this.smartLabel21.Text = "Header 3";
            this.smartLabel21.UseMnemonic = false;
            // 
            // smartLabel10
            // 
            this.smartLabel10.ApplyDialogStyle = true;
            this.smartLabel10.AutoSize = true;
            this.smartLabel10.Location = new System.Drawing.Point(6, 284);
            this.smartLabel10.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel10.Name = "smartLabel10";
            this.smartLabel10.Size = new System.Drawing.Size(32, 13);
            this.smartLabel10.TabIndex = 0;
            this.smartLabel10.Text = "Small";
            this.smartLabel10.UseMnemonic = false;
            // 
            // smartLabel32
            // 
            this.smartLabel32.ApplyDialogStyle = true;
            this.smartLabel32.AutoSize = true;
            this.smartLabel32.Location = new System.Drawing.Point(5, 709);
            this.smartLabel32.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel32.Name = "smartLabel32";
            this.smartLabel32.Size = new System.Drawing.Size(40, 13);
            this.smartLabel32.TabIndex = 0;
            this.smartLabel32.Text = "Normal";
            this.smartLabel32.UseMnemonic = false;
            // 
            // smartLabel15
            // 
            this.smartLabel15.ApplyDialogStyle = true;
            this.smartLabel15.AutoSize = true;
            this.smartLabel15.Location = new System.Drawing.Point(4, 364);
            this.smartLabel15.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel15.Name = "smartLabel15";
            this.smartLabel15.Size = new System.Drawing.Size(51, 13);
            this.smartLabel15.TabIndex = 0;
            this.smartLabel15.Text = "Header 3";
            this.smartLabel15.UseMnemonic = false;
            // 
            // smartLabel2
            // 
            this.smartLabel2.ApplyDialogStyle = true;
            this.smartLabel2.AutoSize = true;
            this.smartLabel2.Location = new System.Drawing.Point(4, 38);
            this.smartLabel2.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel2.Name = "smartLabel2";
            this.smartLabel2.Size = new System.Drawing.Size(51, 13);
            this.smartLabel2.TabIndex = 0;
            this.smartLabel2.Text = "Header 2";
            this.smartLabel2.UseMnemonic = false;
            // 
            // smartLabel20
            // 
            this.smartLabel20.ApplyDialogStyle = true;
            this.smartLabel20.AutoSize = true;
            this.smartLabel20.Location = new System.Drawing.Point(5, 561);
            this.smartLabel20.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel20.Name = "smartLabel20";
            this.smartLabel20.Size = new System.Drawing.Size(40, 13);
            this.smartLabel20.TabIndex = 0;
            this.smartLabel20.Text = "Normal";
            this.smartLabel20.UseMnemonic = false;
            // 
            // smartLabel9
            // 
            this.smartLabel9.ApplyDialogStyle = true;
            this.smartLabel9.AutoSize = true;
            this.smartLabel9.Location = new System.Drawing.Point(4, 216);
            this.smartLabel9.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel9.Name = "smartLabel9";
            this.smartLabel9.Size = new System.Drawing.Size(51, 13);
            this.smartLabel9.TabIndex = 0;
            this.smartLabel9.Text = "Header 3";
            this.smartLabel9.UseMnemonic = false;
            // 
            // smartLabel31
            // 
            this.smartLabel31.ApplyDialogStyle = true;
            this.smartLabel31.AutoSize = true;
            this.smartLabel31.Location = new System.Drawing.Point(5, 686);
            this.smartLabel31.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel31.Name = "smartLabel31";
            this.smartLabel31.Size = new System.Drawing.Size(51, 13);
            this.smartLabel31.TabIndex = 0;
            this.smartLabel31.Text = "Header 4";
            this.smartLabel31.UseMnemonic = false;
            // 
            // smartLabel14
            // 
            this.smartLabel14.ApplyDialogStyle = true;
            this.smartLabel14.AutoSize = true;
            this.smartLabel14.Location = new System.Drawing.Point(5, 413);
            this.smartLabel14.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel14.Name = "smartLabel14";
            this.smartLabel14.Size = new System.Drawing.Size(40, 13);
            this.smartLabel14.TabIndex = 0;
            this.smartLabel14.Text = "Normal";
            this.smartLabel14.UseMnemonic = false;
            // 
            // smartLabel6
            // 
            this.smartLabel6.ApplyDialogStyle = true;
            this.smartLabel6.AutoSize = true;
            this.smartLabel6.Location = new System.Drawing.Point(6, 136);
            this.smartLabel6.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel6.Name = "smartLabel6";
            this.smartLabel6.Size = new System.Drawing.Size(32, 13);
            this.smartLabel6.TabIndex = 0;
            this.smartLabel6.Text = "Small";
            this.smartLabel6.UseMnemonic = false;
            // 
            // smartLabel19
            // 
            this.smartLabel19.ApplyDialogStyle = true;
            this.smartLabel19.AutoSize = true;
            this.smartLabel19.Location = new System.Drawing.Point(5, 538);
            this.smartLabel19.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel19.Name = "smartLabel19";
            this.smartLabel19.Size = new System.Drawing.Size(51, 13);
            this.smartLabel19.TabIndex = 0;
            this.smartLabel19.Text = "Header 4";
            this.smartLabel19.UseMnemonic = false;
            // 
            // smartLabel8
            // 
            this.smartLabel8.ApplyDialogStyle = true;
            this.smartLabel8.AutoSize = true;
            this.smartLabel8.Location = new System.Drawing.Point(5, 265);
            this.smartLabel8.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel8.Name = "smartLabel8";
            this.smartLabel8.Size = new System.Drawing.Size(40, 13);
            this.smartLabel8.TabIndex = 0;
            this.smartLabel8.Text = "Normal";
            this.smartLabel8.UseMnemonic = false;
            // 
            // smartLabel13
            // 
            this.smartLabel13.ApplyDialogStyle = true;
            this.smartLabel13.AutoSize = true;
            this.smartLabel13.Location = new System.Drawing.Point(5, 390);
            this.smartLabel13.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel13.Name = "smartLabel13";
            this.smartLabel13.Size = new System.Drawing.Size(51, 13);
            this.smartLabel13.TabIndex = 0;
            this.smartLabel13.Text = "Header 4";
            this.smartLabel13.UseMnemonic = false;
            // 
            // smartLabel3
            // 
            this.smartLabel3.ApplyDialogStyle = true;
            this.smartLabel3.AutoSize = true;
            this.smartLabel3.Location = new System.Drawing.Point(4, 68);
            this.smartLabel3.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel3.Name = "smartLabel3";
            this.smartLabel3.Size = new System.Drawing.Size(51, 13);
            this.smartLabel3.TabIndex = 0;
            this.smartLabel3.Text = "Header 3";
            this.smartLabel3.UseMnemonic = false;
            // 
            // smartLabel7
            // 
            this.smartLabel7.ApplyDialogStyle = true;
            this.smartLabel7.AutoSize = true;
            this.smartLabel7.Location = new System.Drawing.Point(5, 242);
            this.smartLabel7.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel7.Name = "smartLabel7";
            this.smartLabel7.Size = new System.Drawing.Size(51, 13);
            this.smartLabel7.TabIndex = 0;
            this.smartLabel7.Text = "Header 4";
            this.smartLabel7.UseMnemonic = false;
            // 
            // smartLabel5
            // 
            this.smartLabel5.ApplyDialogStyle = true;
            this.smartLabel5.AutoSize = true;
            this.smartLabel5.Location = new System.Drawing.Point(5, 117);
            this.smartLabel5.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel5.Name = "smartLabel5";
            this.smartLabel5.Size = new System.Drawing.Size(40, 13);
            this.smartLabel5.TabIndex = 0;
            this.smartLabel5.Text = "Normal";
            this.smartLabel5.UseMnemonic = false;
            // 
            // smartLabel4
            // 
            this.smartLabel4.ApplyDialogStyle = true;
            this.smartLabel4.AutoSize = true;
            this.smartLabel4.Location = new System.Drawing.Point(5, 94);
            this.smartLabel4.Margin = new System.Windows.Forms.Padding(3);
            this.smartLabel4.Name = "smartLabel4";
            this.smartLabel4.Size = new System.Drawing.Size(51, 13);
            this.smartLabel4.TabIndex = 0;
            this.smartLabel4.Text = "Header 4";
            this.smartLabel4.UseMnemonic = false;
            // 
            // dynamicPictureBox9
            // 
            this.dynamicPictureBox9.AnimationInterval = 25;
            this.dynamicPictureBox9.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox9.CurrentStep = 0;
            this.dynamicPictureBox9.Image = null;
            this.dynamicPictureBox9.Location = new System.Drawing.Point(360, 134);
            this.dynamicPictureBox9.Margin = new System.Windows.Forms.Padding(0);
            this.dynamicPictureBox9.Name = "dynamicPictureBox9";
            this.dynamicPictureBox9.PercentageFinal = 100D;
            this.dynamicPictureBox9.PercentageInitial = 80D;
            this.dynamicPictureBox9.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.TOP_LEFT;
            this.dynamicPictureBox9.Size = new System.Drawing.Size(64, 64);
            this.dynamicPictureBox9.TabIndex = 1;
            this.dynamicPictureBox9.Text = "dynamicPictureBox1";
            this.dynamicPictureBox9.TimeToFinishAnimation = 0.17;
            this.dynamicPictureBox9.ToolTipText = "";
            this.dynamicPictureBox9.MouseLeave += new System.EventHandler(this.Shrink);
            this.dynamicPictureBox9.MouseEnter += new System.EventHandler(this.Grow);
            // 
            // dynamicPictureBox8
            // 
            this.dynamicPictureBox8.AnimationInterval = 25;
            this.dynamicPictureBox8.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox8.CurrentStep = 0;
            this.dynamicPictureBox8.Image = null;
            this.dynamicPictureBox8.Location = new System.Drawing.Point(296, 134);
            this.dynamicPictureBox8.Margin = new System.Windows.Forms.Padding(0);
            this.dynamicPictureBox8.Name = "dynamicPictureBox8";
            this.dynamicPictureBox8.PercentageFinal = 100D;
            this.dynamicPictureBox8.PercentageInitial = 80D;
            this.dynamicPictureBox8.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.TOP_CENTER;
            this.dynamicPictureBox8.Size = new System.Drawing.Size(64, 64);
            this.dynamicPictureBox8.TabIndex = 1;
            this.dynamicPictureBox8.Text = "dynamicPictureBox1";
            this.dynamicPictureBox8.TimeToFinishAnimation = 0.17;
            this.dynamicPictureBox8.ToolTipText = "";
            this.dynamicPictureBox8.MouseLeave += new System.EventHandler(this.Shrink);
            this.dynamicPictureBox8.MouseEnter += new System.EventHandler(this.Grow);
            // 
            // dynamicPictureBox6
            // 
            this.dynamicPictureBox6.AnimationInterval = 25;
            this.dynamicPictureBox6.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox6.CurrentStep = 0;
            this.dynamicPictureBox6.Image = null;
            this.dynamicPictureBox6.Location = new System.Drawing.Point(360, 70);
            this.dynamicPictureBox6.Margin = new System.Windows.Forms.Padding(0);
            this.dynamicPictureBox6.Name = "dynamicPictureBox6";
            this.dynamicPictureBox6.PercentageFinal = 100D;
            this.dynamicPictureBox6.PercentageInitial = 80D;
            this.dynamicPictureBox6.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_LEFT;
            this.dynamicPictureBox6.Size = new System.Drawing.Size(64, 64);
            this.dynamicPictureBox6.TabIndex = 1;
            this.dynamicPictureBox6.Text = "dynamicPictureBox1";
            this.dynamicPictureBox6.TimeToFinishAnimation = 0.17;
            this.dynamicPictureBox6.ToolTipText = "";
            this.dynamicPictureBox6.MouseLeave += new System.EventHandler(this.Shrink);
            this.dynamicPictureBox6.MouseEnter += new System.EventHandler(this.Grow);
            // 
            // dynamicPictureBox5
            // 
            this.dynamicPictureBox5.AnimationInterval = 25;
            this.dynamicPictureBox5.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox5.CurrentStep = 0;
            this.dynamicPictureBox5.Image = null;
            this.dynamicPictureBox5.Location = new System.Drawing.Point(296, 70);
            this.dynamicPictureBox5.Margin = new System.Windows.Forms.Padding(0);
            this.dynamicPictureBox5.Name = "dynamicPictureBox5";
            this.dynamicPictureBox5.PercentageFinal = 100D;
            this.dynamicPictureBox5.PercentageInitial = 80D;
            this.dynamicPictureBox5.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_CENTER;
            this.dynamicPictureBox5.Size = new System.Drawing.Size(64, 64);
            this.dynamicPictureBox5.TabIndex = 1;
            this.dynamicPictureBox5.Text = "dynamicPictureBox1";
            this.dynamicPictureBox5.TimeToFinishAnimation = 0.17;
            this.dynamicPictureBox5.ToolTipText = "";
            this.dynamicPictureBox5.MouseLeave += new System.EventHandler(this.Shrink);
            this.dynamicPictureBox5.MouseEnter += new System.EventHandler(this.Grow);
            // 
            // dynamicPictureBox7
            // 
            this.dynamicPictureBox7.AnimationInterval = 25;
            this.dynamicPictureBox7.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox7.CurrentStep = 0;
            this.dynamicPictureBox7.Image = null;
            this.dynamicPictureBox7.Location = new System.Drawing.Point(232, 134);
            this.dynamicPictureBox7.Margin = new System.Windows.Forms.Padding(0);
            this.dynamicPictureBox7.Name = "dynamicPictureBox7";
            this.dynamicPictureBox7.PercentageFinal = 100D;
            this.dynamicPictureBox7.PercentageInitial = 80D;
            this.dynamicPictureBox7.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.TOP_RIGHT;
            this.dynamicPictureBox7.Size = new System.Drawing.Size(64, 64);
            this.dynamicPictureBox7.TabIndex = 1;
            this.dynamicPictureBox7.Text = "dynamicPictureBox1";
            this.dynamicPictureBox7.TimeToFinishAnimation = 0.17;
            this.dynamicPictureBox7.ToolTipText = "";
            this.dynamicPictureBox7.MouseLeave += new System.EventHandler(this.Shrink);
            this.dynamicPictureBox7.MouseEnter += new System.EventHandler(this.Grow);
            // 
            // dynamicPictureBox3
            // 
            this.dynamicPictureBox3.AnimationInterval = 25;
            this.dynamicPictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox3.CurrentStep = 0;
            this.dynamicPictureBox3.Image = null;
            this.dynamicPictureBox3.Location = new System.Drawing.Point(360, 6);
            this.dynamicPictureBox3.Margin = new System.Windows.Forms.Padding(0);
            this.dynamicPictureBox3.Name = "dynamicPictureBox3";
            this.dynamicPictureBox3.PercentageFinal = 100D;
            this.dynamicPictureBox3.PercentageInitial = 80D;
            this.dynamicPictureBox3.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_LEFT;
            this.dynamicPictureBox3.Size = new System.Drawing.Size(64, 64);
            this.dynamicPictureBox3.TabIndex = 1;
            this.dynamicPictureBox3.Text = "dynamicPictureBox1";
            this.dynamicPictureBox3.TimeToFinishAnimation = 0.17;
            this.dynamicPictureBox3.ToolTipText = "";
            this.dynamicPictureBox3.MouseLeave += new System.EventHandler(this.Shrink);
            this.dynamicPictureBox3.MouseEnter += new System.EventHandler(this.Grow);
            // 
            // dynamicPictureBox4
            // 
            this.dynamicPictureBox4.AnimationInterval = 25;
            this.dynamicPictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox4.CurrentStep = 0;
            this.dynamicPictureBox4.Image = null;
            this.dynamicPictureBox4.Location = new System.Drawing.Point(232, 70);
            this.dynamicPictureBox4.Margin = new System.Windows.Forms.Padding(0);
            this.dynamicPictureBox4.Name = "dynamicPictureBox4";
            this.dynamicPictureBox4.PercentageFinal = 100D;
            this.dynamicPictureBox4.PercentageInitial = 80D;
            this.dynamicPictureBox4.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.MIDDLE_RIGHT;
            this.dynamicPictureBox4.Size = new System.Drawing.Size(64, 64);
            this.dynamicPictureBox4.TabIndex = 1;
            this.dynamicPictureBox4.Text = "dynamicPictureBox1";
            this.dynamicPictureBox4.TimeToFinishAnimation = 0.17;
            this.dynamicPictureBox4.ToolTipText = "";
            this.dynamicPictureBox4.MouseLeave += new System.EventHandler(this.Shrink);
            this.dynamicPictureBox4.MouseEnter += new System.EventHandler(this.Grow);
            // 
            // dynamicPictureBox2
            // 
            this.dynamicPictureBox2.AnimationInterval = 25;
            this.dynamicPictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox2.CurrentStep = 0;
            this.dynamicPictureBox2.Image = null;
            this.dynamicPictureBox2.Location = new System.Drawing.Point(296, 6);
            this.dynamicPictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.dynamicPictureBox2.Name = "dynamicPictureBox2";
            this.dynamicPictureBox2.PercentageFinal = 100D;
            this.dynamicPictureBox2.PercentageInitial = 80D;
            this.dynamicPictureBox2.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_CENTER;
            this.dynamicPictureBox2.Size = new System.Drawing.Size(64, 64);
            this.dynamicPictureBox2.TabIndex = 1;
            this.dynamicPictureBox2.Text = "dynamicPictureBox1";
            this.dynamicPictureBox2.TimeToFinishAnimation = 0.17;
            this.dynamicPictureBox2.ToolTipText = "";
            this.dynamicPictureBox2.MouseLeave += new System.EventHandler(this.Shrink);
            this.dynamicPictureBox2.MouseEnter += new System.EventHandler(this.Grow);
            // 
            // dynamicPictureBox1
            // 
            this.dynamicPictureBox1.AnimationInterval = 25;
            this.dynamicPictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.dynamicPictureBox1.CurrentStep = 0;
            this.dynamicPictureBox1.Image = null;
            this.dynamicPictureBox1.Location = new System.Drawing.Point(232, 6);
            this.dynamicPictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.dynamicPictureBox1.Name = "dynamicPictureBox1";
            this.dynamicPictureBox1.PercentageFinal = 100D;
            this.dynamicPictureBox1.PercentageInitial = 80D;
            this.dynamicPictureBox1.PictureAlignment = meldanix.views.custom.controls.PictureAlignments.BOTTOM_RIGHT;
            this.dynamicPictureBox1.Size = new System.Drawing.Size(64, 64);
            this.dynamicPictureBox1.TabIndex = 1;
            this.dynamicPictureBox1.Text = "dynamicPictureBox1";
            this.dynamicPictureBox1.TimeToFinishAnimation = 0.17;
            this.dynamicPictureBox1.ToolTipText = "";
            this.dynamicPictureBox1.MouseLeave += new System.EventHandler(this.Shrink);
            this.dynamicPictureBox1.MouseEnter += new System.EventHandler(this.Grow);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.smartRadioButton1);
            this.tabPage4.Controls.Add(this.smartCheckBox1);
            this.tabPage4.Controls.Add(this.radioButton1);
            this.tabPage4.Controls.Add(this.checkBox1);
            this.tabPage4.Controls.Add(this.regularImageButton);
            this.tabPage4.Controls.Add(this.scaledImageButton);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(582, 475);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Scaled Image Button";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // smartRadioButton1
            // 
            this.smartRadioButton1.AutoSize = true;
            this.smartRadioButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.smartRadioButton1.Location = new System.Drawing.Point(306, 96);
            this.smartRadioButton1.MinimumSize = new System.Drawing.Size(185, 28);
            this.smartRadioButton1.Name = "smartRadioButton1";
            this.smartRadioButton1.Oversized = true;
            this.smartRadioButton1.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.smartRadioButton1.Size = new System.Drawing.Size(185, 28);
            this.smartRadioButton1.TabIndex = 6;
            this.smartRadioButton1.TabStop = true;
            this.smartRadioButton1.Text = "smartRadioButton1";
            this.smartRadioButton1.UseVisualStyleBackColor = true;
            // 
            // smartCheckBox1
            // 
            this.smartCheckBox1.AutoSize = true;
            this.smartCheckBox1.Location = new System.Drawing.Point(306, 130);
            this.smartCheckBox1.MinimumSize = new System.Drawing.Size(65, 28);
            this.smartCheckBox1.Name = "smartCheckBox1";
            this.smartCheckBox1.Oversized = true;
            this.smartCheckBox1.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.smartCheckBox1.Size = new System.Drawing.Size(159, 28);
            this.smartCheckBox1.TabIndex = 5;
            this.smartCheckBox1.Text = "asdfasddasdfasdfasdfasdf";
            this.smartCheckBox1.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(306, 57);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(226, 17);
            this.radioButton1.TabIndex = 4;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "radioButton1 asdf asdf asdf asd fasdf asd f";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(306, 34);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(80, 17);
            this.checkBox1.TabIndex = 3;
            this.checkBox1.Text = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // regularImageButton
            // 
            this.regularImageButton.ApplyDialogStyle = true;
            this.regularImageButton.Location = new System.Drawing.Point(79, 46);
            this.regularImageButton.Name = "regularImageButton";
            this.regularImageButton.Size = new System.Drawing.Size(38, 38);
            this.regularImageButton.TabIndex = 2;
            this.regularImageButton.ToolTipText = "";
            this.regularImageButton.UseVisualStyleBackColor = true;
            // 
            // scaledImageButton
            // 
            this.scaledImageButton.Location = new System.Drawing.Point(35, 46);
            this.scaledImageButton.Name = "scaledImageButton";
            this.scaledImageButton.ScaledImage = null;
            this.scaledImageButton.Size = new System.Drawing.Size(38, 38);
            this.scaledImageButton.TabIndex = 0;
            this.scaledImageButton.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.reloadButton);
            this.tabPage5.Controls.Add(this.solutionViewer);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(582, 475);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Solution Demo";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // reloadButton
            // 
            this.reloadButton.ApplyDialogStyle = true;
            this.reloadButton.Location = new System.Drawing.Point(460, 3);
            this.reloadButton.Name = "reloadButton";
            this.reloadButton.Size = new System.Drawing.Size(116, 33);
            this.reloadButton.TabIndex = 5;
            this.reloadButton.Text = "Reload Solutions";
            this.reloadButton.ToolTipText = "";
            this.reloadButton.UseVisualStyleBackColor = true;
            this.reloadButton.Click += new System.EventHandler(this.reloadButton_Click);
            // 
            // solutionViewer
            // 
            this.solutionViewer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.solutionViewer.AutoScroll = true;
            this.solutionViewer.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.solutionViewer.Location = new System.Drawing.Point(2, 39);
            this.solutionViewer.Name = "solutionViewer";
            this.solutionViewer.Size = new System.Drawing.Size(576, 438);
            this.solutionViewer.TabIndex = 4;
            // 
            // tabPage6
            // 
            this.tabPage6.BackColor = System.Drawing.Color.Black;
            this.tabPage6.Controls.Add(this.button2);
            this.tabPage6.Controls.Add(this.sysinfoButton);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(582, 475);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "ButtonTest";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // sysinfoButton
            // 
            this.sysinfoButton.AutoSize = true;
            this.sysinfoButton.Location = new System.Drawing.Point(106, 81);
            this.sysinfoButton.Name = "sysinfoButton";
            this.sysinfoButton.Size = new System.Drawing.Size(106, 23);
            this.sysinfoButton.TabIndex = 0;
            this.sysinfoButton.Text = "System Information";
            this.sysinfoButton.UseVisualStyleBackColor = true;
            this.sysinfoButton.Click += new System.EventHandler(this.sysinfoButton_Click);
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.doubleBufferedPanel1);
            this.tabPage7.Controls.Add(this.fillLogSysinfoButton);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(582, 475);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "LogSysinfo";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // doubleBufferedPanel1
            // 
            this.doubleBufferedPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleBufferedPanel1.AutoScroll = true;
            this.doubleBufferedPanel1.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.doubleBufferedPanel1.Location = new System.Drawing.Point(6, 6);
            this.doubleBufferedPanel1.Name = "doubleBufferedPanel1";
            this.doubleBufferedPanel1.Size = new System.Drawing.Size(567, 434);
            this.doubleBufferedPanel1.TabIndex = 2;
            this.doubleBufferedPanel1.ThisThumbScroll = true;
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 1;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 1;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.doubleBufferedTableLayoutPanel1.Size = new System.Drawing.Size(0, 0);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // fillLogSysinfoButton
            // 
            this.fillLogSysinfoButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fillLogSysinfoButton.ApplyDialogStyle = true;
            this.fillLogSysinfoButton.Location = new System.Drawing.Point(19, 446);
            this.fillLogSysinfoButton.Name = "fillLogSysinfoButton";
            this.fillLogSysinfoButton.Size = new System.Drawing.Size(112, 23);
            this.fillLogSysinfoButton.TabIndex = 1;
            this.fillLogSysinfoButton.Text = "Fill with Log Sysinfo";
            this.fillLogSysinfoButton.ToolTipText = "";
            this.fillLogSysinfoButton.UseVisualStyleBackColor = true;
            this.fillLogSysinfoButton.Click += new System.EventHandler(this.fillLogSysinfoButton_Click);
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.button1);
            this.tabPage8.Controls.Add(this.progressPath);
            this.tabPage8.Controls.Add(this.progressBar);
            this.tabPage8.Controls.Add(this.scanButton);
            this.tabPage8.Controls.Add(this.driveComboBox);
            this.tabPage8.Controls.Add(this.textBox);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size(582, 475);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Text = "Hard Drive Scanner";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.ApplyDialogStyle = true;
            this.button1.Location = new System.Drawing.Point(309, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(267, 76);
            this.button1.TabIndex = 15;
            this.button1.Text = "Init";
            this.button1.ToolTipText = "";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // progressPath
            // 
            this.progressPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.progressPath.Location = new System.Drawing.Point(306, 132);
            this.progressPath.Name = "progressPath";
            this.progressPath.Size = new System.Drawing.Size(270, 42);
            this.progressPath.TabIndex = 14;
            this.progressPath.Text = "progressPath";
            this.progressPath.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(306, 114);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(270, 15);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Blocks;
            this.progressBar.TabIndex = 13;
            this.progressBar.Visible = false;
            // 
            // scanButton
            // 
            this.scanButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.scanButton.ApplyDialogStyle = true;
            this.scanButton.Location = new System.Drawing.Point(488, 85);
            this.scanButton.Name = "scanButton";
            this.scanButton.Size = new System.Drawing.Size(88, 23);
            this.scanButton.TabIndex = 12;
            this.scanButton.Text = "Start Scan";
            this.scanButton.ToolTipText = "";
            this.scanButton.UseVisualStyleBackColor = true;
            this.scanButton.Click += new System.EventHandler(this.scanButton_Click);
            // 
            // driveComboBox
            // 
            this.driveComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.driveComboBox.FormattingEnabled = true;
            this.driveComboBox.Location = new System.Drawing.Point(306, 87);
            this.driveComboBox.Name = "driveComboBox";
            this.driveComboBox.Size = new System.Drawing.Size(176, 21);
            this.driveComboBox.TabIndex = 11;
            // 
            // textBox
            // 
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.Location = new System.Drawing.Point(3, 3);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox.Size = new System.Drawing.Size(297, 469);
            this.textBox.TabIndex = 10;
            this.textBox.Text = "Console:\r\n";
            // 
            // button2
            // 
            this.button2.AutoSize = true;
            this.button2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button2.Location = new System.Drawing.Point(106, 42);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(121, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Drive Space Manager";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // SandBoxPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tabControl1);
            this.Name = "SandBoxPage";
            this.Size = new System.Drawing.Size(590, 501);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.doubleBufferedPanel1.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private meldanix.views.custom.controls.iconslider.IconSliderControl iconSliderControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private meldanix.views.custom.controls.SmartTabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage3;
        private meldanix.views.pages.sysinfo.treeview.DetailedSysinfoTreeControl detailedSysinfoTreeControl1;
        private meldanix.views.custom.controls.SmartLabel smartLabel2;
        private meldanix.views.custom.controls.SmartLabel smartLabel3;
        private meldanix.views.custom.controls.SmartLabel smartLabel1;
        private meldanix.views.custom.controls.DoubleBufferedPanel panel1;
        private meldanix.views.custom.controls.SmartLabel smartLabel6;
        private meldanix.views.custom.controls.SmartLabel smartLabel4;
        private meldanix.views.custom.controls.SmartLabel smartLabel5;
        private meldanix.views.custom.controls.SmartLabel smartLabel8;
        private meldanix.views.custom.controls.SmartLabel smartLabel7;
        private meldanix.views.custom.controls.SmartLabel smartLabel12;
        private meldanix.views.custom.controls.SmartLabel smartLabel11;
        private meldanix.views.custom.controls.SmartLabel smartLabel10;
        private meldanix.views.custom.controls.SmartLabel smartLabel9;
        private meldanix.views.custom.controls.SmartLabel smartLabel18;
        private meldanix.views.custom.controls.SmartLabel smartLabel17;
        private meldanix.views.custom.controls.SmartLabel smartLabel16;
        private meldanix.views.custom.controls.SmartLabel smartLabel15;
        private meldanix.views.custom.controls.SmartLabel smartLabel14;
        private meldanix.views.custom.controls.SmartLabel smartLabel13;
        private meldanix.views.custom.controls.SmartLabel smartLabel24;
        private meldanix.views.custom.controls.SmartLabel smartLabel23;
        private meldanix.views.custom.controls.SmartLabel smartLabel22;
        private meldanix.views.custom.controls.SmartLabel smartLabel21;
        private meldanix.views.custom.controls.SmartLabel smartLabel20;
        private meldanix.views.custom.controls.SmartLabel smartLabel19;
        private meldanix.views.custom.controls.SmartLabel smartLabel32;
        private meldanix.views.custom.controls.SmartLabel smartLabel31;
        private meldanix.views.custom.controls.SmartLabel smartLabel34;
        private meldanix.views.custom.controls.SmartLabel smartLabel33;
        private meldanix.views.custom.controls.SmartLabel smartLabel36;
        private meldanix.views.custom.controls.SmartLabel smartLabel35;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox1;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox2;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox3;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox4;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox6;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox5;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox7;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox8;
        private meldanix.views.custom.controls.DynamicPictureBox dynamicPictureBox9;
        private System.Windows.Forms.TabPage tabPage4;
        private meldanix.views.custom.controls.ScaledImageButton scaledImageButton;
        private meldanix.views.custom.controls.SmartButton regularImageButton;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.FlowLayoutPanel solutionViewer;
        private meldanix.views.custom.controls.SmartButton reloadButton;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.CheckBox checkBox1;
        private meldanix.views.custom.controls.SmartCheckBox smartCheckBox1;
        private meldanix.views.custom.controls.SmartRadioButton smartRadioButton1;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.TabPage tabPage7;
        private meldanix.views.custom.controls.SmartButton fillLogSysinfoButton;
        private meldanix.views.custom.controls.DoubleBufferedPanel doubleBufferedPanel1;
        private meldanix.views.custom.controls.DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.Label progressPath;
        private meldanix.views.custom.controls.SmartProgressBar progressBar;
        private meldanix.views.custom.controls.SmartButton scanButton;
        private System.Windows.Forms.ComboBox driveComboBox;
        private System.Windows.Forms.TextBox textBox;
        private meldanix.views.custom.controls.SmartButton button1;
        private System.Windows.Forms.Button sysinfoButton;
        private System.Windows.Forms.Button button2;
    }
}
