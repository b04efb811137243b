/*
 * Declares the treemap node contract (name, full name, size, fill color, children, depth level,
 * directory-or-file type and tooltip) plus an orientation enum.
 */
#region Using directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace meldanix.apps.diskutilityapp.TreeMap
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    //
    // TREEMAP ENTRY
    //
    public interface TreemapEntry
    {
        string Name { get; }
        string FullName { get; }
        long Size { get; }
        Color Filling { get; }
        /// <summary>
        /// Children is a non-generic ICollection, so each element must be cast when read.
        /// </summary>
        ICollection Children { get; }

        int Level { get; }
        fType Type { get; }

        string ToolTipText { get; }
    }

    public enum fType
    {
        Directory = 0,
        File = 1
    }
}
