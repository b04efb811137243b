/*
 * Builds a fresh Profiler on each Execute, calls ProfileSystemAgainstLeastRecent on it, and hands
 * that profiler to a new SystemProfilePage. The field keeps only the latest profiler, and each run
 * replaces it. CanExecute blocks the action while scripts report tests running. The footer and
 * link-panel checks follow the same style rules as the other page actions.
 */
using System.Text;
using asapi;
using System.Windows.Forms;
using meldanix.models.eventdatastore;
using meldanix.models.properties;
using meldanix.models.scriptlet;
using meldanix.models.datetime;
using meldanix.models.profiler;
using meldanix.views.pages.profiler;
using meldanix.views.pages.actionitemview;

namespace meldanix.controllers.actions.pagenav
{
    class ShowSystemProfilePage : IPageAction
    {
        /// <summary>
        /// Holds the profiler from the most recent Execute; it is null until the first call.
        /// </summary>
        private Profiler profiler;

        /// <summary>The log4net Logger</summary>
        private static log4net.ILog LOG = log4net.LogManager.GetLogger(
                          System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public void Execute()
        {
            profiler = new Profiler();
            // Profiling is called before the page is constructed, so the page receives the
            // profiler only after that call has returned.
            profiler.ProfileSystemAgainstLeastRecent();
            MainController.Instance.SetPage(new SystemProfilePage(profiler));
        }

        public bool CacheAction()
        {
            return true;
        }

        public bool CanExecute()
        {
            // A test run makes this action unavailable, the same as the system information page.
            if (ScriptRunner.instance().areTestsRunning())
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public string HeaderString
        {
            get
            {
                return MeldanixLocalization.GetString("SysInfoProfiler.linkName");
            }
        }

        public bool RequiresDisablingToRunTests()
        {
        return false;
        }

        /// <summary>
        /// The footer is hidden only for the ots and pelvitia styles.
        /// </summary>
        public bool NeedsFooterHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool NeedsLinkPanelHidden()
        {
            // Tonopah hides the link panel here but, per NeedsFooterHidden, keeps the footer.
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia ||
                AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
