/*
 * Assigns treemap colors and holds the pie category settings. The static constructor reads the
 * palette once from the DRIVESPACE_TREEMAP_COLORS setting and loads the pie settings file only if
 * it exists. getColor gives each top-level directory the next palette color the first time it is
 * seen, reuses that color for the directory's descendants, and varies saturation by depth. The
 * color map and palette index are shared by the whole process and are never reset.
 */
using meldanix.models.properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using PelviMex;
using PelviMex.DataStore;
using meldanix.controllers;
using meldanix.interfaces;
using Shell32;
using meldanix.models.DriveSpaceData;
using System.Linq;
using meldanix.models.piesetting;

namespace meldanix.apps.diskutilityapp
{
    public static class DiskHelper
    {
        //This class deals with coloring
        private static Color[] colors;

        /// <summary>
        /// Next palette slot to hand out; it wraps to 0 after the last one, so with three colors
        /// the slots go 0, 1, 2, 0.
        /// </summary>
        private static int colorIndex = 0;

        /// <summary>
        /// Maps a directory key to its assigned base color; entries are only ever added.
        /// </summary>
        private static readonly Dictionary<string, Color> baseColors;

        /// <summary>
        /// Names of the built-in pie categories, in the order of their rows in PieSettings.
        /// </summary>
        public static readonly string[] Categories = { "Pictures", "Music/Audio", "Video", "Documents", "Programs", "Windows", "Web Files", "CD/DVD Images", "Compressed", "Other", "Unscanned", "Free space", "Recycle Bin" };

        /// <summary>
        /// The pie settings that PieSettings lists, rebuilds and saves.
        /// </summary>
        public static readonly DataStoreSetting dset = new DataStoreSetting(MainController.Instance.Core.Application.DataDirectory + "\\datastore\\piesettings.xml");

        /// <summary>
        /// Static field initializers, including dset, run before this body, so dset already exists
        /// when it is loaded here.
        /// </summary>
        static DiskHelper()
        {
            baseColors = new Dictionary<string, Color>();
            
            fillColors();

            if (System.IO.File.Exists(dset.FileName))
            {
                dset.Load();
            }
        }

        private static void fillColors()
        {
            string[] colorArray = getList(AppSetting.DRIVESPACE_TREEMAP_COLORS.StringValue);

            colors = new Color[colorArray.Length];

            for(int i = 0; i < colorArray.Length; i++)
            {
                // Each entry is parsed as a hexadecimal 32-bit ARGB value.
                colors[i] = Color.FromArgb(Convert.ToInt32(colorArray[i], 16));
            }
        }

        /// <summary>
        /// Level 0 is always white. For level 2 and deeper, the directory is replaced by any known
        /// key that its path contains; if several keys match, the last one enumerated wins. A key
        /// not seen before takes the next palette color. Below level 1, the factor 0.85^level is
        /// passed to ModifySaturation: 0.7225 at level 2 and about 0.614 at level 3.
        /// </summary>
        public static Color getColor(int level, string topleveldirectory)
        {
            if (level == 0) return Color.White;

            var baseDirectory = topleveldirectory;

            Color basecolor;

            if (level > 1)
            {
                // Find the highest level key in the colormap
                foreach (string key in baseColors.Keys)
                {
                    if (topleveldirectory.Contains(key))
                    {
                        baseDirectory = key;
                    }
                }
            }

            if (baseColors.ContainsKey(baseDirectory)) basecolor = baseColors[baseDirectory];
            else
            {
                basecolor = colors[colorIndex];
                baseColors.Add(baseDirectory, basecolor);
                colorIndex = colorIndex == colors.Length - 1 ? 0 : colorIndex + 1;
            }

            if (level == 1) return basecolor;
            else return ColorConvertor.ModifySaturation(basecolor, Math.Pow(0.85, level));
        }

        private static string[] getList(string setting)
        {
            // Whitespace around the whole setting is trimmed, then it is split on '|', so "A|B "
            // gives two entries.
            return setting.Trim().Split('|');
        }
    }
}
