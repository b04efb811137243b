/*
 * Action that passes one stored URL to UrlExecutor.Execute when run. It is never cached and can
 * always execute.
 */
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet.actions;

namespace meldanix.controllers.actions.utility
{
    public class LaunchScriptletUrl : IAction
    {
        private string url_;

        public LaunchScriptletUrl(string url)
        {
            url_ = url;
        }

        #region IAction

        /// <summary>
        /// The URL is used exactly as given to the constructor.
        /// </summary>
        public void Execute()
        {
            UrlExecutor.Execute(url_);
        }

        public bool CacheAction()
        {
            return false;
        }

        public string HeaderString
        {
            get { return "LaunchScriptletUrl"; }
        }

        #endregion

        public bool CanExecute()
        {
            return true;
        }
    }
}
