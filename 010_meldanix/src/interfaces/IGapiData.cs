/*
 * Declares a read-only record for a positioned UI element (bounds, text, id, type, action and
 * scriptlet), and a callback that delivers a whole new list of such records at once.
 */
using System.Collections.Generic;

namespace meldanix.interfaces
{
    public delegate void GapiDataUpdateDelegate(List<IGapiData> newData);

    public interface IGapiData
    {
        int X { get;}

        int Y { get;}

        int Width { get;}

        int Height { get;}

        string Text { get;}

        string Id { get;}

        string Type { get;}

        string Action { get;}

        string Scriptlet { get;}
    }
}
