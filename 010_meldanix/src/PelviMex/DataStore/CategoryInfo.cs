/*
 * Holds one category's name, color, extension list, custom flag and visibility. It also keeps an
 * old copy of each value so callers can tell what changed since the last save. Objects are built
 * empty, from separate values, or from an XML element in the same layout that GetXml writes. The
 * setters and a one-time extension snapshot decide which edits count as changes:
 * CategoryChangeDemandsReScan reports name or extension changes, and IsSavable adds color and
 * visibility. SaveCategoryValues makes the current values the new baseline, so the expected order
 * is edit, check, then save.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using PelviMex.View;


namespace PelviMex.DataStore
{
    public class CategoryInfo : ICategoryInfo
    {
        /// <summary>
        /// While true, the next color change or visibility assignment also overwrites the old
        /// value, so that first edit does not count as a change. Only the parameterless and XML
        /// constructors set these flags; the other two constructors leave them false, so their
        /// edits count from the start.
        /// </summary>
        private Boolean initialColor, initialVisibility;
        /// <summary>
        /// The old* fields are the baseline that CategoryChangeDemandsReScan and IsSavable compare
        /// against; SaveCategoryValues refreshes all of them.
        /// </summary>
        private String oldName = "";

        private Color oldColor = new Color(0, 0, 0);
        private List<String> oldExtensions = new List<string>();
        private bool oldIsVisible = false;

        private String name = "";
        private Color color = new Color(0, 0, 0);

        public String Name
        {
            get { return name; }

            /* 
             * The first time this value is set, store away the current value as the old value.
             * Don't store away an empty string as the old value
             */
            set
            {
                // Don't allow the object to take on an empty string as its value
                if (name != value && !String.IsNullOrEmpty(value))
                {
                    // While the name is still empty, the first non-empty name is also copied into
                    // oldName, so naming a new category is not a rename. Example: setting "Music"
                    // leaves name and oldName both "Music"; a later "Audio" leaves oldName at
                    // "Music".
                    if (String.IsNullOrEmpty(name))
                    {
                        oldName = value;
                    }
                    name = value;
                }
            }
        }
        public Color Color
        {
            get { return color; }

            /* 
             * The first time this value is changed, store away the current value as the old value.
             */
            set
            {
                // Assigning an equal color changes nothing and keeps the initial flag set.
                if (!value.Equals(color))
                {
                    // For the first differing color while the flag is set, oldColor takes the new
                    // value too, so IsSavable stays false for that edit.
                    if (initialColor)
                    {
                        oldColor = value;
                    }
                    initialColor = false;

                    color = value;
                }
            }
        }

        /// <summary>
        /// Becomes true once InitExtensions has taken its snapshot; after that, calls leave
        /// oldExtensions alone.
        /// </summary>
        private bool oldExtensionsInitialized = false;

        private List<String> extensions = new List<String>();
        public List<String> Extensions
        {
            get
            {
                // The snapshot is taken before the list is handed out, so edits made in place
                // through the returned list differ from oldExtensions.
                InitExtensions();
                return extensions;
            }

            set
            {
                // The caller's list is kept by reference, so removing empty entries also changes
                // that list. If no snapshot exists yet, InitExtensions copies this new list, and
                // the first assignment does not count as a change.
                extensions = value;
                extensions.RemoveAll(String.IsNullOrEmpty);
                InitExtensions();
            }
        }

        private void InitExtensions()
        {
            if (!oldExtensionsInitialized)
            {
                // The snapshot is a new list, so later edits to extensions never reach it; empty
                // entries are left out.
                oldExtensions = new List<string>();
                if (extensions.Count > 0)
                {
                    foreach (string str in extensions)
                    {
                        if (!String.IsNullOrEmpty(str))
                        {
                            oldExtensions.Add(str);
                        }
                    }
                }
                oldExtensionsInitialized = true;
            }
        }

        private Boolean isCustom = false;
        public Boolean IsCustom
        {
            get { return isCustom; }
            set
            {
                isCustom = value;
            }
        }

        private Boolean isVisible = false;
        public Boolean IsVisible
        {
            get { return isVisible; }

            /* 
             * The first time this value is set, store away its value as oldIsVisible
             */
            set
            {
                // This setter does its bookkeeping even when the value is unchanged, so any first
                // assignment clears the flag and fixes oldIsVisible to that value.
                isVisible = value;
                if (initialVisibility)
                {
                    oldIsVisible = value;
                }
                initialVisibility = false;
            }
        }

        public CategoryInfo()
        {
            oldName = name = "";
            oldColor = color = new Color(0, 0, 0);
            oldExtensions = extensions = new List<String>();
            isCustom = false;
            oldIsVisible = isVisible = false;
            initialColor = initialVisibility = true;
        }

        public CategoryInfo(String _name, int _color, String _extensions,
                            Boolean _isCustom, Boolean _isVisible)
        {
            // FromArgb reads the int as 0xAARRGGBB and only red, green and blue are kept; for
            // example 0x00FF8000 gives 255, 128, 0.
            System.Drawing.Color tempColor = System.Drawing.Color.FromArgb(_color);
            oldName = name = _name;
            oldColor = color = new Color(tempColor.R, tempColor.G, tempColor.B);
            // oldExtensions and extensions start as the same list object; the first access to
            // Extensions replaces oldExtensions with a separate copy.
            oldExtensions = extensions = new List<string>(_extensions.Split('|'));
            isCustom = _isCustom;
            oldIsVisible = isVisible = _isVisible;
        }

        public CategoryInfo(String _name, Color _color, IEnumerable<String> _extensions,
                            Boolean _isCustom, Boolean _isVisible)
        {
            oldName = name = _name;
            oldColor = color = _color;
            oldExtensions = extensions = new List<string>(_extensions);
            isCustom = _isCustom;
            oldIsVisible = isVisible = _isVisible;
        }

        /// <summary>
        /// Missing elements fall back to an empty name, color 0,0,0, no extensions, not custom, and
        /// visible.
        /// </summary>
        public CategoryInfo(XmlNode node)
        {
            name = GetStringValue(node, "Name");
            oldName = name;
            this.color = GetColorValue(node);
            oldColor = color;
            extensions = GetExtensionValues(node);
            oldExtensions = extensions;
            isCustom = GetBoolValue(node, "IsCustom", false);
            isVisible = GetBoolValue(node, "IsVisible", true);
            oldIsVisible = isVisible;
            initialColor = initialVisibility = true;
        }

        static string GetStringValue(XmlNode parent, string key)
        {
            // The indexer returns the first child element with that name, or null when there is
            // none.
            XmlNode node = parent[key];
            return node == null ? "" : node.InnerText;
        }

        static List<String> GetExtensionValues(XmlNode parent)
        {
            XmlNode extensionsNode = parent["Extensions"];
            List<String> returnList = new List<String>();
            if (extensionsNode != null && extensionsNode.HasChildNodes)
            {
                // Every child's text is taken, whatever its element name.
                foreach (XmlNode thisNode in extensionsNode.ChildNodes)
                {
                    returnList.Add(thisNode.InnerText);
                }
            }
            return returnList;
        }

        static Color GetColorValue(XmlNode parent)
        {
            int red = 0, green = 0, blue = 0;
            XmlNode colorNode = parent["Color"];
            if (colorNode != null)
            {
                XmlNode redNode = colorNode["Red"];
                if (redNode != null)
                {
                    // TryParse leaves the component at 0 when the text is not an integer; numbers
                    // outside 0 to 255 pass through unchanged.
                    Int32.TryParse(redNode.InnerText, out red);
                }

                XmlNode greenNode = colorNode["Green"];
                if (greenNode != null)
                {
                    Int32.TryParse(greenNode.InnerText, out green);
                }

                XmlNode blueNode = colorNode["Blue"];
                if (blueNode != null)
                {
                    Int32.TryParse(blueNode.InnerText, out blue);
                }
            }
            return new Color(red, green, blue);
        }

        static bool GetBoolValue(XmlNode parent, string key, bool defaultValue)
        {
            XmlNode node = parent[key];
            if (node == null)
            {
                return defaultValue;
            }

            Boolean returnValue;
            // Missing or unparsable text gives the default. Boolean.TryParse ignores case, so the
            // "True" and "False" that GetXml writes read back correctly.
            return Boolean.TryParse(node.InnerText, out returnValue) ? returnValue : defaultValue;
        }

        /// <summary>
        /// The name and extensions are XML-escaped, so characters such as &lt; or &amp; parse back
        /// as the same text.
        /// </summary>
        public String GetXml()
        {
            // Element names and nesting match what the XmlNode constructor reads, so feeding the
            // output back restores the same values.
            String output = "";

            output += "<CategoryInfo>\n";
            output += "<Name>" + System.Security.SecurityElement.Escape(name) + "</Name>\n";
            output += "<Color>" + "\n" +
                      "<Red>" + color.Red + "</Red>\n" +
                      "<Green>" + color.Green + "</Green>\n" +
                      "<Blue>" + color.Blue + "</Blue>\n" +
                      "</Color>\n";

            // An empty list is written as a self-closing element, which GetExtensionValues reads
            // as no extensions.
            if (extensions.Count > 0)
            {
                output += "<Extensions>\n";
                foreach (String thisExtension in extensions)
                {
                    output += "<string>" + System.Security.SecurityElement.Escape(thisExtension) + "</string>\n";
                }
                output += "</Extensions>";
            }
            else
            {
                output += "<Extensions />\n";
            }

            output += "<IsCustom>" + isCustom + "</IsCustom>\n" +
                      "<IsVisible>" + isVisible + "</IsVisible>\n";

            output += "</CategoryInfo>";

            return output;
        }

        internal Boolean CategoryChangeDemandsReScan
        {
            // Only name and extension edits require a rescan; color and visibility do not.
            get { return name != oldName || ExtensionsChanged(); }
        }

        internal void SaveCategoryValues()
        {
            // This is a copy rather than the same list, so later edits to extensions still compare
            // against the saved state.
            oldExtensions = new List<String>();
            oldExtensions.AddRange(extensions);
            oldIsVisible = isVisible;
            oldColor = color;
            oldName = name;
        }

        private bool ExtensionsChanged()
        {
            return !ExtensionsAreEqual(oldExtensions);
        }

        private bool ExtensionsAreEqual(ICollection<string> otherExt)
        {
            // Built-in categories always compare equal here, so their extension edits never
            // trigger a rescan and never make Equals false.
            if (!isCustom)
            {
                return true;
            }

            // Order is ignored: ["jpg","png"] and ["png","jpg"] have equal counts and every entry
            // is found, so they compare equal.
            if (otherExt.Count != extensions.Count)
            {
                return false;
            }

            foreach (String thisExtension in otherExt)
            {
                if (!extensions.Contains(thisExtension))
                {
                    return false;
                }
            }
            return true;
        }

        public Boolean IsSavable
        {
            // A change to IsCustom alone does not make the category savable.
            get { return CategoryChangeDemandsReScan || (!color.Equals(oldColor)) || (isVisible != oldIsVisible); }
        }

        #region Overrides
        public override bool Equals(object obj)
        {
            if (!(obj is CategoryInfo))
            {
                return false;
            }

            CategoryInfo otherCategory = obj as CategoryInfo;

            // isCustom must match, and ExtensionsAreEqual returns true for built-in categories, so
            // two built-in categories that differ only in extensions are equal.
            return name == otherCategory.name &&
                   color.Equals(otherCategory.color) &&
                   isVisible == otherCategory.isVisible &&
                   isCustom == otherCategory.isCustom &&
                   ExtensionsAreEqual(otherCategory.extensions);
        }

        public override int GetHashCode()
        {
            // The hash is built only from name and color, which Equals also requires to match, so
            // equal objects give equal hashes.
            return name.GetHashCode() + color.GetHashCode();
        }
        #endregion
    }
}
