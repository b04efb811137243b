/*
 * Contract for a provider that returns the color used for a header.
 */
using System.Drawing;
using PelviMex.View;

namespace meldanix.views
{
    public interface IHeaderColorProvider
    {
        System.Drawing.Color HeaderColor();
    }
}
