/*
 * Shows a new TouchSystemScriptsPage on every Execute, whatever the page style. Only the footer
 * and link-panel answers depend on MAIN_PAGE_STYLE. The action is always available, including
 * during a test run, and its header comes from the CUIWindow.testScripts localization key.
 */
using System.Text;
using meldanix.models.scriptlet;
using asapi;
using log4net;
using System.Windows.Forms;
using meldanix.views.pages.systemscripts;
using meldanix.models.properties;
using meldanix.views;
using meldanix.views.pages;
using meldanix.helpers.externalinterfaces;
using meldanix.views.pages.systemscripts.touch;

namespace meldanix.controllers.actions.pagenav
{
  class ShowSystemScriptsPage : IPageAction
  {
    public void Execute()
    {
      // There is no style branch here, so every style, lttlite included, gets the touch page, and
      // the current page is not cleared first.
      MainController.Instance.SetPage(new TouchSystemScriptsPage());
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
        return MeldanixLocalization.GetString("CUIWindow.testScripts");
      }
    }

    /// <summary>
    /// The footer is hidden only for the ots and pelvitia styles; tonopah keeps it.
    /// </summary>
    public bool NeedsFooterHidden()
    {
      // For example, with tonopah this returns false and keeps the footer, while
      // NeedsLinkPanelHidden returns true.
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

    public bool RequiresDisablingToRunTests()
    {
      return false;
    }
  }
}
