using System;
using System.Windows.Threading;
using PelviMex.Actions;
using PelviMex.View;
using meldanix.interfaces;
using appupdatercommon.utilities;
using System.Security;
using meldanix.models.properties;
using meldanix.views.windows.dialogs;


namespace meldanix.controllers.actions.utility
{
    /// <summary>
    /// Encapsulates the behavior of launching a web page with a message box prompt first.
    /// The inputs are a title for the message box, a body for the message box, and the url to go to if
    /// 'Yes' is chosen (displays a yes/no message box).
    /// </summary>
    public class LaunchWebPageAfterMessageBoxQuery : PelviMex.Actions.IAction
    {
        #region Private Methods
        /// <summary>
        /// Store the title and body for use later when actually launching the message box
        /// and the url for use later when actually launching the web page.
        /// </summary>
        private string title_;
        private string body_;
        private string urlToGoTo_;
        #endregion Private Methods

        #region Constructors

        /// <summary>
        /// The URL is resolved through the action factory only if the user answers Yes.
        /// </summary>
        public LaunchWebPageAfterMessageBoxQuery(string title, string body, string urlToGoTo)
        {
            title_ = title;
            body_ = body;
            urlToGoTo_ = urlToGoTo;
        }
        #endregion Constructors

        #region Public Methods

        public void Execute()
        {
            //first show the message box and then, if the user selects yes, launch the url
            PelviMex.View.MELDANIXMessageBoxReturn yesNoResult = MainController.Instance.ViewController.ShowMessageBox(body_, title_, PelviMex.View.MELDANIXMessageBoxOption.YES_NO, PelviMex.View.MELDANIXMessageBoxLook.QUESTION);	
			// Any answer other than Yes, including closing the box, does nothing.
			if (PelviMex.View.MELDANIXMessageBoxReturn.YES == yesNoResult)
			{
                LaunchWebPage();
			}
        }

        public bool CacheAction()
        {
            return false;
        }

        public String HeaderString { get { return "LaunchWebPageAfterMessageBoxQuery"; } }

        public bool CanExecute()
        {
            //if I want to do anything special, launch a webpage is eligible here...
            return true;
        }
        #endregion Public Methods

        #region Private Methods
        
        private void LaunchWebPage()
        {
            PelviMex.Actions.IAction launchWebPage = MainController.Instance.ViewController.ActionFactory.CreateLaunchWebPage(urlToGoTo_);            
            launchWebPage.Execute();
        }
        #endregion Private Methods
    }
}
