/*
 * A page that shows Offer-category scriptlets in the small action item style. It adds no behavior
 * of its own; both values go to the ActionItemDisplayPage base constructor.
 */
using System.Drawing;
using System.Windows.Forms;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.views;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.views.pages.tonopah
{
	internal class OfferDisplayPage :
		meldanix.views.custom.controls.carecenter.ActionItemDisplayPage
	{
		private System.ComponentModel.IContainer components;

		public OfferDisplayPage()
			: base(Category.Offer, DisplayStyle.SmallActionItem)
		{
		}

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
			SuspendLayout();
			// 
			// OfferDisplayPage
			// 
			AutoScaleMode = AutoScaleMode.None;
			Name = "CriticalUpdatePage";
			Size = new Size(800, 585);
			ResumeLayout(false);
		}
	}
}
