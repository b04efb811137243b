using meldanix.models.properties;

namespace meldanix.controllers.actions
{
    /// <summary>
    /// For anything new like CareCenterCheckPageAction with unique requirements, we should create a new class and inherit from the BasicPageAction class.
    /// </summary>
    public abstract class CareCenterCheckPageAction : BasicPageAction
    {
        public override bool NeedsFooterHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots)
            {
                return true;
            }
            return false;
        }
        public override bool NeedsLinkPanelHidden()
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_ots
                || AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.system_tools_pelvitia)
            {
                return true;
            }
            return false;
        }
    }
}
