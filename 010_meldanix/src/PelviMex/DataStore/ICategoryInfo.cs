using System;
using System.Collections.Generic;
using System.Xml;
using PelviMex.View;

namespace PelviMex.DataStore
{
    /// <summary>
    /// The stored state of a category.
    /// </summary>
    public interface ICategoryInfo
    {
        String Name { get; set; }
        Color Color { get; set; }
        List<String> Extensions { get; set; }
        Boolean IsCustom { get; set; }
        Boolean IsVisible { get; set; }
        String GetXml();
        Boolean IsSavable { get; }
        int GetHashCode();
    }
}
