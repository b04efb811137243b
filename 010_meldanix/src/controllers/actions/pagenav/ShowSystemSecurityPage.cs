/*
 * Mirrors the system health action for the security page. Execute clears the current page, then
 * wraps SystemSecurityPage according to MAIN_PAGE_STYLE. Tonopah gets a curved care-center page
 * with a back button, lttlite gets the PageManager page for the security action-item category, and
 * every other style gets a plain care-center page. The footer is hidden for ots and pelvitia and
 * the link panel for those plus tonopah. The action stays available during test runs.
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
using meldanix.views.pages.systemsecurity;
using meldanix.views.pages.systemhealth;
using meldanix.views.pages;
using meldanix.views.custom.controls.carecenter;

namespace meldanix.controllers.actions.pagenav
{
  public class ShowSystemSecurityPage : IPageAction
  {
    public bool RequiresDisablingToRunTests()
    {
      return false;
    }

    /// <summary>
    /// The footer is hidden for ots and pelvitia only.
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

    /// <summary>
    /// The link panel is hidden for ots, pelvitia and tonopah.
    /// </summary>
    public bool NeedsLinkPanelHidden()
    {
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

    public void Execute()
    {
      // Clearing first means the old page is gone before any branch builds the new one, including
      // the lttlite factory lookup.
      MainController.Instance.ClearPage();
    if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots_tonopah)
      {
        MainController.Instance.SetPage(new CurvedCareCenterPage(new SystemSecurityPage(),
                                                             CurvedCareCenterPage.ShowBackButton.Yes));
      }
    else if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.lttlite)
      {
      MainController.Instance.SetPage(MainController.Instance.ViewController.PageManager.getPage(
        ActionItemView.getPageFactory(Category.SecurityActionItem)));
      // Only lttlite marks a link-panel button, using the id "security"; the other branches make
      // no such call.
      MainController.Instance.ViewController.NavigationManager.SetCurrentLinkPanelButton("security");
      }
    else
      {
        // The plain wrapper is built without a ShowBackButton argument, unlike the tonopah branch.
        MainController.Instance.SetPage(new CareCenterPage(new SystemSecurityPage()));
      }
    }

    public bool CacheAction()
    {
      return true;
    }

    public bool CanExecute()
    {
      return true;
    }

    public string HeaderString
    {
      get
      {
        return MeldanixLocalization.GetString("SystemSecurityPage.title");
      }
    }
  }
}
