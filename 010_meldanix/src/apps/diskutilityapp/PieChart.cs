using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Text;

namespace meldanix.apps.diskutilityapp
{
    /// <summary>
    /// One slice of the disk-usage pie. Color is the PelviMex view type, not System.Drawing.Color,
    /// and Value is a long.
    /// </summary>
    public interface ISliceData
    {
        string Name { get; }
        string Tooltip { get; }
        long Value { get; }
        PelviMex.View.Color Color { get; }
        bool Visible { get; }
    }
}

namespace meldanix.apps.diskutilityapp.PieChart
{
    public enum ShadowStyle
    {
        NoShadow,
        UniformShadow,
        GradualShadow
    }
    /// <summary>
    /// How a slice edge is coloured relative to its surface colour, from no edge through to full
    /// contrast.
    /// </summary>
    public enum EdgeColorType
    {
        NoEdge,
        SystemColor,
        SurfaceColor,
        DarkerThanSurface,
        DarkerDarkerThanSurface,
        LighterThanSurface,
        LighterLighterThanSurface,
        Contrast,
        EnhancedContrast,
        FullContrast,
    }

}
