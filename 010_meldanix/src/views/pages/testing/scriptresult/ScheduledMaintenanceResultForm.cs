using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.helpers.externalinterfaces;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.testing.scriptresult
{
    /// <summary>
    /// Modal message shown when a scheduled maintenance run ends. Each given button runs its list of
    /// actions in order and closes the form; the OK button only closes it.
    /// </summary>
    public class ScheduledMaintenanceResultForm : Form
    {
        private readonly DoubleBufferedTableLayoutPanel table = new DoubleBufferedTableLayoutPanel();
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel();

        private ScheduledMaintenanceResultForm(string message, string title)
        {
            Text = title;
            Font = SmartFont.DefaultFont;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = true;
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(10);

            table.AutoSize = true;
            table.ColumnCount = 2;
            table.ColumnStyles.Add(new ColumnStyle());
            table.ColumnStyles.Add(new ColumnStyle());
            table.Dock = DockStyle.Fill;

            DynamicPictureBox icon = new DynamicPictureBox();
            icon.Image = ImageManager.GetImage64("system_information_2");
            icon.Size = new Size(64, 64);
            table.Controls.Add(icon, 0, 0);

            SmartLabel messageLabel = new SmartLabel();
            messageLabel.AutoSize = true;
            messageLabel.MaximumSize = new Size(400, 0);
            messageLabel.Text = message;
            table.Controls.Add(messageLabel, 1, 0);

            buttonPanel.AutoSize = true;
            buttonPanel.Anchor = AnchorStyles.Right;
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            table.Controls.Add(buttonPanel, 0, 1);
            table.SetColumnSpan(buttonPanel, 2);
            Controls.Add(table);

            SmartButton okButton = AddButton(MeldanixLocalization.GetString("MessageBox.OK"), null);
            AcceptButton = okButton;
        }

        private SmartButton AddButton(string text, List<IAction> actions)
        {
            SmartButton button = new SmartButton();
            button.AutoSize = true;
            button.Text = text;
            button.Click += delegate(object sender, EventArgs e)
            {
                Close();
                if (actions != null)
                {
                    foreach (IAction action in actions)
                    {
                        MainController.Instance.ActionManager.Execute(action);
                    }
                }
            };
            buttonPanel.Controls.Add(button);
            return button;
        }

        public static void Show(string message, string title)
        {
            using (ScheduledMaintenanceResultForm form = new ScheduledMaintenanceResultForm(message, title))
            {
                form.ShowDialog();
            }
        }

        public static void Show(string message, string title, string buttonText, List<IAction> actions)
        {
            using (ScheduledMaintenanceResultForm form = new ScheduledMaintenanceResultForm(message, title))
            {
                form.AddButton(buttonText, actions);
                form.ShowDialog();
            }
        }

        public static void Show(string message, string title, string firstButtonText, List<IAction> firstActions,
                                string secondButtonText, List<IAction> secondActions)
        {
            using (ScheduledMaintenanceResultForm form = new ScheduledMaintenanceResultForm(message, title))
            {
                // Buttons flow right to left, so the second is added first to read first, second, OK.
                form.AddButton(secondButtonText, secondActions);
                form.AddButton(firstButtonText, firstActions);
                form.ShowDialog();
            }
        }
    }
}
