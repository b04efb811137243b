/*
 * Shows a single help window shared by every instance through a static field, and can move it to a
 * test, a category node or a searched node. A hidden or minimized window is disposed and rebuilt
 * rather than restored, and CloseHelpWindowIfOpen clears the shared field.
 */
using System.Windows.Forms;
using meldanix.views.custom.utilities;
using meldanix.views.windows.help;
using asapi;
using PelviMex.SystemInformation;

namespace meldanix.controllers.actions.utility
{
	public class ShowHelpWindow : ActionForUIElementBase
	{
		private static HelpMainWindow helpMainWindow = null;

		public enum SearchTypes
		{
			GENERIC_SEARCH,
			HELPNODE_KEY,
			TEST_GUID,
		}

		private readonly asapi.Test test = null;
		private readonly asapi.CategoryNode catNode = null;

		private readonly string searchString = null;
		private readonly SearchTypes searchType = SearchTypes.GENERIC_SEARCH;

		public ShowHelpWindow() {}

		public ShowHelpWindow( string searchString, SearchTypes searchType)
		{
			this.searchString = searchString;
			this.searchType = searchType;
		}

		public static void CloseHelpWindowIfOpen()
		{
			if (helpMainWindow == null)
			{
				return;
			}

			helpMainWindow.Close();
			helpMainWindow = null;
		}

		public ShowHelpWindow( Test test )
		{
			this.test = test;
		}

		public ShowHelpWindow( CategoryNode catNode )
		{
			this.catNode = catNode;
		}

		private static void LaunchNewHelpMainWindow()
		{
			helpMainWindow = new HelpMainWindow();
			helpMainWindow.StartPosition = FormStartPosition.Manual;
			// The window bounds are fitted to the working area of the primary screen, then the
			// window is shown.
			helpMainWindow.Bounds = FormCenterSize.FitFormToScreen( helpMainWindow.Bounds, helpMainWindow.Margin, Screen.PrimaryScreen.WorkingArea );

			helpMainWindow.Show();
		}

		public override void Execute()
		{
			if( helpMainWindow == null )
			{
				LaunchNewHelpMainWindow();
			}
			else if( !helpMainWindow.Visible || helpMainWindow.WindowState == FormWindowState.Minimized )
			{
				helpMainWindow.Dispose();
				LaunchNewHelpMainWindow();
			}

			helpMainWindow.BringToFront();

			// Each constructor sets at most one target, so at most one selection below applies.
			if( test != null )
			{
				helpMainWindow.SelectTreeNodeFor( test );
			}

			if( catNode != null )
			{
				helpMainWindow.SelectTreeNodeFor( catNode );
			}
			else if( searchString != null )
			{
				// GENERIC_SEARCH has no case here, so a generic search only brings the window
				// forward.
				switch( searchType )
				{
					case SearchTypes.HELPNODE_KEY:
						// The search string is used as a key into the window's GenericHelpNodes.
						helpMainWindow.SelectTreeNodeFor( helpMainWindow.GenericHelpNodes[ searchString ] );
						break;
					case SearchTypes.TEST_GUID:
						var test = asapicsharp.testByGuid( searchString );
						if( test != null )
						{
							helpMainWindow.SelectTreeNodeFor( test );
						}
						break;
				}
			}
		}

		public bool CacheAction()
		{
			return false;
		}

		public override string HeaderString
		{
			get { return "ShowHelpWindow"; }
		}

		public override bool CanExecute()
		{
			return true;
		}
	}
}
