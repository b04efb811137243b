/*
 * Layout contract with four replaceable panels (header, page, link and footer) and a background
 * image. Visibility switches exist only for the footer and link panels, using the two-valued
 * PanelVisibility enum.
 */
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.layouts
{
    public interface ILayout
    {
        UserControl HeaderPanelControl { get; set; }
        UserControl PagePanelControl { get; set; }
        UserControl LinkPanelControl { get; set; }
        UserControl FooterPanelControl { get; set; }
        PanelVisibility FooterVisibility { get; set; }
        PanelVisibility LinkPanelVisibility { get; set; }
        Image BackgroundImage { get; set; }
    }

    public enum PanelVisibility
    {
        VISIBLE,
        HIDDEN
    }
}
