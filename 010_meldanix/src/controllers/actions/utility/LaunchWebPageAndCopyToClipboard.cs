/*
 * Offers a coupon code before opening a web page. If the user confirms, the code is copied to the
 * clipboard; the base action launches the page either way.
 */
using PelviMex;
using PelviMex.Actions;
using System.Windows;
using meldanix.models.properties;
using PelviMex.Internet;
using PelviMex.View;

namespace meldanix.controllers.actions.utility
{
	using String = System.String;

	public class LaunchWebPageAndCopyToClipboard : LaunchWebPage
	{
		private readonly string couponCode;
		
		public LaunchWebPageAndCopyToClipboard(string url, string couponCode, ILaunchWebpagePrivacyConsentHandler privacyConsentHandler) 
            : base(url, false, privacyConsentHandler)
		{
			this.couponCode = couponCode;
		}
		
		public override void Execute()
		{
			// Every {code} placeholder in the localized text is replaced with the coupon.
			string messageBoxText = MeldanixLocalization.GetString("prompt.coupon.text").Replace("{code}", couponCode);

			MELDANIXMessageBoxReturn messageBoxResult = MainController.Instance.ViewController.ShowMessageBox(
				messageBoxText,
				MeldanixLocalization.GetString("prompt.coupon.title"),
				MELDANIXMessageBoxOption.OK_CANCEL,
                MELDANIXMessageBoxLook.PLAIN,
                MELDANIXMessageBoxType.CONFIRM);

			// Cancel only skips the copy; the page launch below still happens.
			if (messageBoxResult == MELDANIXMessageBoxReturn.OK)
            {
                Clipboard.SetText(couponCode);
			}

            base.Execute(); // we always want to try to launch the webpage
		}
	}
}
