/*
 * Strip that shows the page history as a row of links after a "You are here:" label, with ">>"
 * labels between them. It subscribes to the action manager's page-executed event on load and
 * rebuilds the whole row on each event. Clicking a link executes that page's action again through
 * the same manager.
 */
using System;
using System.Windows.Forms;

using PelviMex.Actions;

using meldanix.controllers;
using meldanix.helpers.Utilities;

namespace meldanix.views.custom.controls
{
    public partial class TextBreadcrumbControl : UserControl
    {
        public TextBreadcrumbControl()
        {
            InitializeComponent();
        }

        private void TextBreadcrumbControl_Load(object sender, EventArgs e)
        {
            // Skipped when hosted in the designer, so no subscription or controller access happens
            // there; Dispose removes the handler again.
            if (!DesignerUtility.IsDesignerHosted(this))
            {
                MainController.Instance.ActionManager.OnPageActionExecuted += OnPageActionExecuted;
                // Called directly with null arguments to build the initial strip; the handler
                // never reads its arguments.
                OnPageActionExecuted(null, null);
            }
        }

        private void OnPageActionExecuted(object source, PageActionExecutedEvtArgs args)
        {
            // Old controls are copied out, removed, then disposed, since clearing the collection
            // alone does not dispose them.
            Control[] oldControls = new Control[pagesTable.Controls.Count];
            pagesTable.Controls.CopyTo(oldControls, 0);
            pagesTable.Controls.Clear();
            foreach (Control oldControl in oldControls)
            {
                oldControl.Dispose();
            }

            SmartLabel hereLabel = new SmartLabel();
            hereLabel.Text = "You are here: ";
            hereLabel.AutoSize = true;
            hereLabel.Anchor = AnchorStyles.Left;
            AppendToTable(hereLabel);

            bool isFirst = true;
            foreach (IAction action in MainController.Instance.ActionManager.PageHistory)
            {
                if (!isFirst)
                {
                    SmartLabel separator = new SmartLabel();
                    separator.Text = ">>";
                    separator.AutoSize = true;
                    separator.Anchor = AnchorStyles.Left;
                    AppendToTable(separator);
                }

                SmartLinkLabel link = new SmartLinkLabel();
                link.Anchor = AnchorStyles.Left;
                link.Text = action.HeaderString;
                link.Tag = action;
                link.AutoSize = true;
                link.Click += new EventHandler(PageActionClicked);
                link.LinkBehavior = LinkBehavior.AlwaysUnderline;
                AppendToTable(link);

                isFirst = false;
            }
        }

        private void AppendToTable(Control control)
        {
            // Each control goes into the current last column, then a new auto-size column is added
            // so the next control has a free slot.
            pagesTable.Controls.Add(control, pagesTable.ColumnCount - 1, 0);
            pagesTable.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            pagesTable.ColumnCount += 1;
        }

        private void PageActionClicked(object sender, EventArgs e)
        {
            // The link's Tag holds the IAction that was attached when the strip was built.
            SmartLinkLabel link = (SmartLinkLabel)sender;
            IAction action = (IAction)link.Tag;
            MainController.Instance.ActionManager.Execute(action);
        }
    }
}
