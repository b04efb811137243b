/*
 * Page that shows scriptlets from the Message category in the SmallActionItem display style, with
 * the listing handled by the ActionItemDisplayPage base. It also disposes its component container.
 */
namespace meldanix.views.pages.tonopah
{
    using System.Drawing;

	using System.Windows.Forms;

    using meldanix.views.custom.controls.carecenter;
	using meldanix.models.scriptlet;

	internal class CriticalUpdatePage : ActionItemDisplayPage
    {
        private System.ComponentModel.IContainer components = null;

        /**
         * Creates a CriticalUpdatePage which will search for Scriptlets in the
         * Message Category, and will display the scriptlets using the
         * SmallActionItem DisplayStyle.
         */
        public CriticalUpdatePage()
            : base(Category.Message,
                DisplayStyle.SmallActionItem)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only during explicit disposal and only if it was created;
            // the base class is disposed in every case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // CriticalUpdatePage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "CriticalUpdatePage";
            this.Size = new System.Drawing.Size(800, 585);
            this.ResumeLayout(false);

		}
	}
}
