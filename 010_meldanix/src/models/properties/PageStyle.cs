/*
 * Lists the selectable page styles, each pinned to an explicit integer from 0 to 14, with
 * default_style as 0 and so the enum's default value.
 */
namespace meldanix.models.properties {
    public enum PageStyle {
        default_style=0,
        melvato_cat=1,
        support_center=2,
        inception=3,
        classic=4,
        system_tools=5,
        system_tools_hdd=6,
        system_tools_ots=7,
        system_tools_ots_tonopah=8,
        system_tools_pelvitia=9,
        system_tools_wpf=10,
        lttlite=11,
        touch=12,
        veldarex=13,
        gaming=14
    } 
}
