namespace meldanix.views.windows.messagebox
{
    using meldanix.controllers;
    using meldanix.views.helpers;
    using meldanix.controllers.actions.gapi;
    using meldanix.models.properties;
    using meldanix.views.custom.controls;
    using meldanix.views.custom.utilities;
    using PelviMex;
    using PelviMex.Actions;
    using PelviMex.View;
    using Color = System.Drawing.Color;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class MessageBoxForm : Form, IMessageBox
    {
        private class ResultContainer
        {
            private readonly MELDANIXMessageBoxReturn returnValue;

            public ResultContainer(MELDANIXMessageBoxReturn returnValue)
            {
                this.returnValue = returnValue;
            }

            public MELDANIXMessageBoxReturn ReturnValue
            {
                get { return returnValue; }
            }
        }

        private bool messageBoxClosed = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DoubleBufferedTableLayoutPanel doubleBufferedTableLayoutPanel1;
        private DynamicPictureBox dynamicPictureBox1;
        private SmartLabel messageLabel;
        private DoubleBufferedFlowLayoutPanel buttonsPanel;
        private TextBox inputTextBox;

        /// <summary>
        /// Parameterless constructor use only by the Forms Designer.
        /// </summary>
        public MessageBoxForm()
        {
            InitializeComponent();
            this.Font = SmartFont.DefaultFont;
            ReturnValue = MELDANIXMessageBoxReturn.NOT_SET;
        }

        /// <summary>
        /// Gets the button panel.
        /// </summary>
        /// <value>The button panel.</value>
        public DoubleBufferedFlowLayoutPanel ButtonPanel
        {
            get { return this.buttonsPanel; }
        }

        /// <summary>
        /// Gets the table.
        /// </summary>
        /// <value>The table.</value>
        public DoubleBufferedTableLayoutPanel Table
        {
            get { return this.doubleBufferedTableLayoutPanel1; }
        }

        // Both options and look are mandatory.
        // Title and message are optional. When not provided the Title of the Window and the content of the message will be left in blank.
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxForm"/> class.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="message">The message.</param>
        /// <param name="look">The look.</param>
        /// <param name="option">The option.</param>
        /// <param name="type">The type.</param>
        public MessageBoxForm(string title, string message, MELDANIXMessageBoxLook look, MELDANIXMessageBoxOption option, MELDANIXMessageBoxType type)
            : this()
        {
            Text = title;
            messageLabel.Text = message;
            messageLabel.HighContrastAccessible = true;

            // no input text box
            if (type == MELDANIXMessageBoxType.CONFIRM)
            {
                inputTextBox.Visible = false;
            }

            // Setting the right image accordingly to the selected look.
            switch (look)
            {
                case MELDANIXMessageBoxLook.ERROR:
                    dynamicPictureBox1.Image = meldanix.models.properties.ImageManager.GetImage64("error_1");
                    break;
                case MELDANIXMessageBoxLook.INFO:
                    dynamicPictureBox1.Image = ImageManager.GetImage64("system_information_2");
                    break;
                case MELDANIXMessageBoxLook.QUESTION:
                    dynamicPictureBox1.Image = ImageManager.GetImage64("system_information");
                    break;
                case MELDANIXMessageBoxLook.WARNING:
                    dynamicPictureBox1.Image = ImageManager.GetImage64("warning");
                    break;
                case MELDANIXMessageBoxLook.PLAIN:
                default:
                    break;
            }

            // Let's generate the accordingly buttons.
            SmartButton okButton = new SmartButton();
            okButton.Name = "okButton";
            okButton.AutoSize = true;
            okButton.Text = MeldanixLocalization.GetString("MessageBox.OK");
            List<object> tags = new List<object>();
            tags.Add(new ResultContainer(MELDANIXMessageBoxReturn.OK));
            tags.Add(new ElementTagWithAction(new MessageBoxButtonIdAction(MessageBoxButtonIdAction.ButtonType.OK)));
            okButton.Tag = new ElementTagHelper(tags);
            okButton.Click += new System.EventHandler(ButtonClicked);

            SmartButton cancelButton = new SmartButton();
            cancelButton.Name = "cancelButton";
            cancelButton.AutoSize = true;
            cancelButton.Text = MeldanixLocalization.GetString("cancel");
            tags = new List<object>();
            tags.Add(new ResultContainer(MELDANIXMessageBoxReturn.CANCEL));
            tags.Add(new ElementTagWithAction(new MessageBoxButtonIdAction(MessageBoxButtonIdAction.ButtonType.CANCEL)));
            cancelButton.Tag = new ElementTagHelper(tags);
            cancelButton.Click += new System.EventHandler(ButtonClicked);

            SmartButton retryButton = new SmartButton();
            retryButton.Name = "retryButton";
            retryButton.AutoSize = true;
            retryButton.Text = MeldanixLocalization.GetString("MessageBox.RETRY");
            tags = new List<object>();
            tags.Add(new ResultContainer(MELDANIXMessageBoxReturn.RETRY));
            tags.Add(new ElementTagWithAction(new MessageBoxButtonIdAction(MessageBoxButtonIdAction.ButtonType.RETRY)));
            retryButton.Tag = new ElementTagHelper(tags);
            retryButton.Click += new System.EventHandler(ButtonClicked);

            SmartButton yesButton = new SmartButton();
            yesButton.Name = "yesButton";
            yesButton.AutoSize = true;
            yesButton.Text = MeldanixLocalization.GetString("MessageBox.YES");
            tags = new List<object>();
            tags.Add(new ResultContainer(MELDANIXMessageBoxReturn.YES));
            tags.Add(new ElementTagWithAction(new MessageBoxButtonIdAction(MessageBoxButtonIdAction.ButtonType.YES)));
            yesButton.Tag = new ElementTagHelper(tags);
            yesButton.Click += new System.EventHandler(ButtonClicked);

            SmartButton noButton = new SmartButton();
            noButton.Name = "noButton";
            noButton.AutoSize = true;
            noButton.Text = MeldanixLocalization.GetString("MessageBox.NO");
            tags = new List<object>();
            tags.Add(new ResultContainer(MELDANIXMessageBoxReturn.NO));
            tags.Add(new ElementTagWithAction(new MessageBoxButtonIdAction(MessageBoxButtonIdAction.ButtonType.NO)));
            noButton.Tag = new ElementTagHelper(tags);
            noButton.Click += new System.EventHandler(ButtonClicked);

            switch (option)
            {
                case MELDANIXMessageBoxOption.OK:
                    buttonsPanel.Controls.Add(okButton);
                    break;
                case MELDANIXMessageBoxOption.OK_CANCEL:
                    buttonsPanel.Controls.Add(cancelButton);
                    buttonsPanel.Controls.Add(okButton);
                    break;
                case MELDANIXMessageBoxOption.RETRY_CANCEL:
                    buttonsPanel.Controls.Add(cancelButton);
                    buttonsPanel.Controls.Add(retryButton);
                    break;
                case MELDANIXMessageBoxOption.YES_NO:
                    buttonsPanel.Controls.Add(noButton);
                    buttonsPanel.Controls.Add(yesButton);
                    break;
                case MELDANIXMessageBoxOption.YES_NO_CANCEL:
                    buttonsPanel.Controls.Add(cancelButton);
                    buttonsPanel.Controls.Add(noButton);
                    buttonsPanel.Controls.Add(yesButton);
                    break;
                case MELDANIXMessageBoxOption.YES_NO_RETRY_CANCEL:
                    buttonsPanel.Controls.Add(cancelButton);
                    buttonsPanel.Controls.Add(retryButton);
                    buttonsPanel.Controls.Add(noButton);
                    break;
            }

            // The size of all the items should be equal or smaller than the size of the doubleBufferedTableLayoutPanel
            ClientSize = doubleBufferedTableLayoutPanel1.PreferredSize;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            custom.utilities.DialogStyle.DialogStyleUtility.SetDialogStyleRec(this, true);
            StartPosition = FormStartPosition.CenterParent;

            RightToLeft = MeldanixLocalization.IsRTLLanguage ? RightToLeft.Yes : RightToLeft;
            
            RightToLeftLayout = MeldanixLocalization.IsRTLLanguage;

            AcceptButton = (Button) buttonsPanel.Controls[buttonsPanel.Controls.Count - 1];

            if (dynamicPictureBox1.Image == null)
            {
                dynamicPictureBox1.Width = 0;
            }
        }

        /// <summary>
        /// Buttons the clicked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonClicked(object sender, EventArgs e)
        {
            ElementTagHelper eth = (ElementTagHelper)((Control)sender).Tag;

            ReturnValue = eth.GetElementTag<ResultContainer>().ReturnValue;

            if (MainController.Instance.InvokeRequired)
            {
                MainController.Instance.Invoke(new ExecuteOperationDelegate(delegate()
                {
                    MainController.Instance.ActionManager.Execute(eth.GetElementTag<ElementTagWithAction>().Action);
                }));
            }
            else
            {
                MainController.Instance.ActionManager.Execute(eth.GetElementTag<ElementTagWithAction>().Action);
            }

            Close();
        }

        #region IMessageBox Members

        /// <summary>
        /// Gets the return value.
        /// </summary>
        /// <value>The return value.</value>
        public MELDANIXMessageBoxReturn ReturnValue { get; private set; }

        /// <summary>
        /// Gets the input value.
        /// </summary>
        /// <value>The input value.</value>
        public string InputValue
        {
            get
            {
                return inputTextBox.Text;
            }
        }

        #endregion

        /// <summary>
        /// Handles the FormClosing event of the MessageBoxForm control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
        private void MessageBoxForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This Switch is necessary in case the user closes the message box by pressing the red X
            // also in case the user presses esc
            if (ReturnValue == MELDANIXMessageBoxReturn.NOT_SET)
            {
                ReturnValue = MELDANIXMessageBoxReturn.CLOSE;
            }

            messageBoxClosed = true;
        }

        /// <summary>
        /// Gets a value indicating whether [message box closed].
        /// </summary>
        /// <value><c>true</c> if [message box closed]; otherwise, <c>false</c>.</value>
        public bool MessageBoxClosed
        {
            get { return this.messageBoxClosed; }
        }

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

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doubleBufferedTableLayoutPanel1 = new DoubleBufferedTableLayoutPanel(this.components);
            this.dynamicPictureBox1 = new DynamicPictureBox();
            this.messageLabel = new SmartLabel();
            this.buttonsPanel = new DoubleBufferedFlowLayoutPanel(this.components);
            this.inputTextBox = new TextBox();
            this.doubleBufferedTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doubleBufferedTableLayoutPanel1
            // 
            this.doubleBufferedTableLayoutPanel1.AutoSize = true;
            this.doubleBufferedTableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.doubleBufferedTableLayoutPanel1.BackColor = SystemColors.Control;
            this.doubleBufferedTableLayoutPanel1.ColumnCount = 2;
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.dynamicPictureBox1, 0, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.messageLabel, 1, 0);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.buttonsPanel, 0, 2);
            this.doubleBufferedTableLayoutPanel1.Controls.Add(this.inputTextBox, 1, 1);
            this.doubleBufferedTableLayoutPanel1.Location = new Point(0, 0);
            this.doubleBufferedTableLayoutPanel1.Margin = new Padding(10, 3, 3, 3);
            this.doubleBufferedTableLayoutPanel1.MaximumSize = new Size(550, 0);
            this.doubleBufferedTableLayoutPanel1.Name = "doubleBufferedTableLayoutPanel1";
            this.doubleBufferedTableLayoutPanel1.RowCount = 3;
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.doubleBufferedTableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.doubleBufferedTableLayoutPanel1.Size = new Size(297, 122);
            this.doubleBufferedTableLayoutPanel1.TabIndex = 0;
            // 
            // dynamicPictureBox1
            // 
            this.dynamicPictureBox1.Anchor = AnchorStyles.Top;
            this.dynamicPictureBox1.AnimationInterval = 25;
            this.dynamicPictureBox1.BackColor = Color.Transparent;
            this.dynamicPictureBox1.CurrentStep = 0;
            this.dynamicPictureBox1.Image = null;
            this.dynamicPictureBox1.Location = new Point(10, 10);
            this.dynamicPictureBox1.Margin = new Padding(10);
            this.dynamicPictureBox1.Name = "dynamicPictureBox1";
            this.dynamicPictureBox1.PercentageFinal = 100D;
            this.dynamicPictureBox1.PercentageInitial = 80D;
            this.dynamicPictureBox1.PictureAlignment = PictureAlignments.TOP_RIGHT;
            this.dynamicPictureBox1.Size = new Size(64, 64);
            this.dynamicPictureBox1.TabIndex = 0;
            this.dynamicPictureBox1.Text = "dynamicPictureBox1";
            this.dynamicPictureBox1.TimeToFinishAnimation = 0.2D;
            this.dynamicPictureBox1.ToolTipText = "";
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = AnchorStyles.Left;
            this.messageLabel.ApplyDialogStyle = true;
            this.messageLabel.AutoSize = true;
            this.messageLabel.Location = new Point(94, 35);
            this.messageLabel.Margin = new Padding(10);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(50, 13);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = "Message";
            this.messageLabel.UseMnemonic = false;
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.AutoSize = true;
            this.buttonsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.doubleBufferedTableLayoutPanel1.SetColumnSpan(this.buttonsPanel, 2);
            this.buttonsPanel.Dock = DockStyle.Fill;
            this.buttonsPanel.FlowDirection = FlowDirection.RightToLeft;
            this.buttonsPanel.Location = new Point(3, 113);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Padding = new Padding(3);
            this.buttonsPanel.Size = new Size(291, 6);
            this.buttonsPanel.TabIndex = 2;
            // 
            // inputTextBox
            // 
            this.inputTextBox.Dock = DockStyle.Fill;
            this.inputTextBox.Location = new Point(87, 87);
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.Size = new Size(207, 20);
            this.inputTextBox.TabIndex = 3;
            // 
            // MessageBoxForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.ClientSize = new Size(297, 156);
            this.Controls.Add(this.doubleBufferedTableLayoutPanel1);
            this.MaximizeBox = false;
            this.MaximumSize = new Size(600, 1200);
            this.MinimizeBox = false;
            this.Name = "MessageBoxForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ConfirmMessageBox";
            this.FormClosing += new FormClosingEventHandler(this.MessageBoxForm_FormClosing);
            this.doubleBufferedTableLayoutPanel1.ResumeLayout(false);
            this.doubleBufferedTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    public class MessageBoxFactory
    {
        private MessageBoxFactory()
        {
            
        }

        /// <summary>
        /// Gets the message box.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="option">The option.</param>
        /// <param name="look">The look.</param>
        /// <param name="title">The title.</param>
        /// <param name="message">The message.</param>
        /// <returns></returns>
        public static MessageBoxForm GetMessageBox(asapi.MessageBox2_Types type, asapi.MessageBox2_Options option, asapi.MessageBox2_Looks look, string title,
                                                    string message)
        {
        	return new MessageBoxForm(title, message, MessageBox2toUILook(look), MessageBox2toUIOptions(option), MessageBox2toUIType(type));
        }

        /// <summary>
        /// Messages the box2to UI type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static MELDANIXMessageBoxType MessageBox2toUIType(asapi.MessageBox2_Types type)
        {
            Dictionary<asapi.MessageBox2_Types, MELDANIXMessageBoxType> dict = new Dictionary<asapi.MessageBox2_Types, MELDANIXMessageBoxType>();
            dict[asapi.MessageBox2_Types.EMB_TYPE_OK] = MELDANIXMessageBoxType.INPUT;
            dict[asapi.MessageBox2_Types.EMB_TYPE_YESNO ] = MELDANIXMessageBoxType.CONFIRM;
            return dict[type];
        }

        /// <summary>
        /// Messages the box2to UI options.
        /// </summary>
        /// <param name="option">The option.</param>
        /// <returns></returns>
        public static MELDANIXMessageBoxOption MessageBox2toUIOptions(asapi.MessageBox2_Options option)
        {
            Dictionary<asapi.MessageBox2_Options, MELDANIXMessageBoxOption> dict = new Dictionary<asapi.MessageBox2_Options, MELDANIXMessageBoxOption>();
            dict[asapi.MessageBox2_Options.EMB_OPTION_OK] = MELDANIXMessageBoxOption.OK;
            dict[asapi.MessageBox2_Options.EMB_OPTION_CANCEL_OK] = MELDANIXMessageBoxOption.OK_CANCEL;
            dict[asapi.MessageBox2_Options.EMB_OPTION_RETRY] = MELDANIXMessageBoxOption.RETRY_CANCEL;
            dict[asapi.MessageBox2_Options.EMB_OPTION_YESNO] = MELDANIXMessageBoxOption.YES_NO;
            dict[asapi.MessageBox2_Options.EMB_OPTION_YESNOCANCEL] = MELDANIXMessageBoxOption.YES_NO_CANCEL;
            dict[asapi.MessageBox2_Options.EMB_OPTION_CANCELRETRYNO] = MELDANIXMessageBoxOption.YES_NO_RETRY_CANCEL;
            return dict[option];
        }

        /// <summary>
        /// Messages the box2to UI look.
        /// </summary>
        /// <param name="look">The look.</param>
        /// <returns></returns>
        public static MELDANIXMessageBoxLook MessageBox2toUILook(asapi.MessageBox2_Looks look)
        {
            Dictionary<asapi.MessageBox2_Looks, MELDANIXMessageBoxLook> dict = new Dictionary<asapi.MessageBox2_Looks, MELDANIXMessageBoxLook>();
            dict[asapi.MessageBox2_Looks.EMB_LOOK_DEFAULT] = MELDANIXMessageBoxLook.PLAIN;
            dict[asapi.MessageBox2_Looks.EMB_LOOK_ERROR] = MELDANIXMessageBoxLook.ERROR;
            dict[asapi.MessageBox2_Looks.EMB_LOOK_INFORMATION] = MELDANIXMessageBoxLook.INFO;
            dict[asapi.MessageBox2_Looks.EMB_LOOK_INFORMATION2] = MELDANIXMessageBoxLook.QUESTION;
            dict[asapi.MessageBox2_Looks.EMB_LOOK_WARNING] = MELDANIXMessageBoxLook.WARNING;
            return dict[look];
        }

        /// <summary>
        /// UIs the returnto message box2.
        /// </summary>
        /// <param name="returnValue">The return value.</param>
        /// <returns></returns>
        public static asapi.MessageBox2_Returns UIReturntoMessageBox2(MELDANIXMessageBoxReturn returnValue)
        {
            Dictionary<MELDANIXMessageBoxReturn, asapi.MessageBox2_Returns> dict = new Dictionary<MELDANIXMessageBoxReturn, asapi.MessageBox2_Returns>();
            dict[MELDANIXMessageBoxReturn.CANCEL] = asapi.MessageBox2_Returns.EMB_RET_CANCEL;
            dict[MELDANIXMessageBoxReturn.RETRY] = asapi.MessageBox2_Returns.EMB_RET_RETRY;
            dict[MELDANIXMessageBoxReturn.NO] = asapi.MessageBox2_Returns.EMB_RET_NO;
            dict[MELDANIXMessageBoxReturn.YES] = asapi.MessageBox2_Returns.EMB_RET_YES;
            dict[MELDANIXMessageBoxReturn.CLOSE] = asapi.MessageBox2_Returns.EMB_RET_INVALID;
            dict[MELDANIXMessageBoxReturn.OK] = asapi.MessageBox2_Returns.EMB_RET_OK;
            dict[MELDANIXMessageBoxReturn.NOT_SET] = asapi.MessageBox2_Returns.EMB_RET_UNINITIALIZED;
            return dict[returnValue];
        }
    }
}
