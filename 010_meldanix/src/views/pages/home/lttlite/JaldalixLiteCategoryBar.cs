using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using meldanix.models.messages;
using meldanix.models.properties;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.home.lttlite
{
    /// <summary>
    /// Tab row of the lttlite home page: one link per message category, the selected one showing
    /// its selected text, each followed by its count of new messages; and the two arrows that page
    /// through the slides of the selected category.
    /// </summary>
    public class JaldalixLiteCategoryBar : UserControl
    {
        private readonly FlowLayoutPanel tabPanel = new FlowLayoutPanel();
        private readonly DynamicPictureBox leftArrow = new DynamicPictureBox();
        private readonly DynamicPictureBox rightArrow = new DynamicPictureBox();
        private readonly Dictionary<string, SmartLinkLabel> tabs = new Dictionary<string, SmartLinkLabel>();
        private readonly Dictionary<string, HomePageCategory> categories = new Dictionary<string, HomePageCategory>();

        public event EventHandler SelectionChanged;
        public event EventHandler LeftArrowClicked;
        public event EventHandler RightArrowClicked;

        /// <summary>
        /// Null until a category is selected.
        /// </summary>
        public string SelectedCategoryId { get; private set; }

        public bool ArrowsVisible
        {
            get { return leftArrow.Visible; }
            set { leftArrow.Visible = rightArrow.Visible = value; }
        }

        public JaldalixLiteCategoryBar()
        {
            tabPanel.AutoSize = true;
            tabPanel.BackColor = Color.Transparent;
            tabPanel.Dock = DockStyle.Top;
            tabPanel.WrapContents = false;

            leftArrow.Image = ImageManager.GetImage("arrow_left");
            leftArrow.Size = new Size(32, 32);
            leftArrow.Cursor = Cursors.Hand;
            leftArrow.Anchor = AnchorStyles.Left;
            leftArrow.Click += (sender, e) => { if (LeftArrowClicked != null) LeftArrowClicked(this, e); };

            rightArrow.Image = ImageManager.GetImage("arrow_right");
            rightArrow.Size = new Size(32, 32);
            rightArrow.Cursor = Cursors.Hand;
            rightArrow.Anchor = AnchorStyles.Right;
            rightArrow.Click += (sender, e) => { if (RightArrowClicked != null) RightArrowClicked(this, e); };

            Controls.Add(tabPanel);
            Controls.Add(leftArrow);
            Controls.Add(rightArrow);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // The arrows sit at the middle height of the bar, on its left and right edges.
            leftArrow.Location = new Point(0, (Height - leftArrow.Height) / 2);
            rightArrow.Location = new Point(Width - rightArrow.Width, (Height - rightArrow.Height) / 2);
        }

        public void SetCategories(List<HomePageCategory> categoryList)
        {
            tabPanel.Controls.Clear();
            tabs.Clear();
            categories.Clear();
            foreach (HomePageCategory category in categoryList)
            {
                SmartLinkLabel tab = new SmartLinkLabel();
                tab.AutoSize = true;
                tab.Tag = category.CategoryId;
                tab.LinkClicked += (sender, e) => SelectCategory((string)((Control)sender).Tag);
                tabs.Add(category.CategoryId, tab);
                categories.Add(category.CategoryId, category);
                tabPanel.Controls.Add(tab);
                UpdateTab(category.CategoryId);
            }
        }

        /// <summary>
        /// Unknown ids are ignored; selecting the selected category raises no event.
        /// </summary>
        public void SelectCategory(string categoryId)
        {
            if (!tabs.ContainsKey(categoryId) || categoryId == SelectedCategoryId)
            {
                return;
            }
            string previous = SelectedCategoryId;
            SelectedCategoryId = categoryId;
            if (previous != null)
            {
                UpdateTab(previous);
            }
            UpdateTab(categoryId);
            if (SelectionChanged != null)
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        public void IncrementNewMessages(string categoryId)
        {
            if (categories.ContainsKey(categoryId))
            {
                ++categories[categoryId].NumberOfNewMessages;
                UpdateTab(categoryId);
            }
        }

        /// <summary>
        /// The count never goes below zero.
        /// </summary>
        public void DecrementNewMessages(string categoryId)
        {
            if (categories.ContainsKey(categoryId) && categories[categoryId].NumberOfNewMessages > 0)
            {
                --categories[categoryId].NumberOfNewMessages;
                UpdateTab(categoryId);
            }
        }

        private void UpdateTab(string categoryId)
        {
            HomePageCategory category = categories[categoryId];
            SmartLinkLabel tab = tabs[categoryId];
            bool selected = categoryId == SelectedCategoryId;
            tab.Text = (selected ? category.SelectedText : category.DisplayText)
                       + (category.NumberOfNewMessages > 0 ? " (" + category.NumberOfNewMessages + ")" : "");
            tab.LinkBehavior = selected ? LinkBehavior.NeverUnderline : LinkBehavior.HoverUnderline;
        }
    }
}
