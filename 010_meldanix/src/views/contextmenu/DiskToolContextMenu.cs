/*
 * Builds the right-click menus for a disk tool's file list, with items that explore a file, folder
 * or parent folder. Each item's Tag holds the value from ExternalToolsUtility.EXPLORE_FILE,
 * wrapped through ElementTagHelper in GetFileContextMenuStrip, and one shared click handler runs
 * the tagged element's action. The AppSetting.CUSTOM_RENDER_CONTEXT_MENU flag picks the coloring
 * path: when set, the menu gets a SmartContextMenuRenderer; otherwise each item recolors its own
 * text in a Paint handler.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using PelviMex;
using System.Drawing;
using PelviMex.View;
using meldanix.views.helpers;
using Color = System.Drawing.Color;
using PelviMex.Utilities;
using meldanix.apps.diskutilityapp.TreeMap;
using meldanix.models.properties;
using meldanix.models.externaltools;

namespace meldanix.views.contextmenu
{
    public class DiskToolContextMenu
    {
        /// <summary>
        /// Get context menu for list content  
        /// </summary>
        public ContextMenuStrip GetListFilesContextMenuStrip(string filename)
        {
            ContextMenuStrip newMenu = new ContextMenuStrip();
            newMenu.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
            newMenu.ForeColor = AppSetting.COLOR_HELPMENU_FORECOLOR.ColorValue;

            ToolStripMenuItem item;

            // The first item is bold and explores the given path itself.
            item = new ContextMenuItem(MeldanixLocalization.GetString("DiskTool.menu.open"));
            item.Font = new Font(item.Font, FontStyle.Bold);
            item.Click += new EventHandler(DisktoolPopupMenuHandler);
            // The per-item paint hook is only needed when the custom renderer is off, since the
            // renderer set below takes over drawing otherwise.
            if (!AppSetting.CUSTOM_RENDER_CONTEXT_MENU.BoolValue)
            {
                item.Paint += new System.Windows.Forms.PaintEventHandler(item_Paint);
            }
            // Here the Tag is the raw EXPLORE_FILE value, not a tag built through ElementTagHelper
            // as in GetFileContextMenuStrip.
            item.Tag = ExternalToolsUtility.EXPLORE_FILE(filename);
            newMenu.Items.Add(item);

            item = new ContextMenuItem(MeldanixLocalization.GetString("DiskTool.menu.openfolder"));
            item.Click += new EventHandler(DisktoolPopupMenuHandler);
            if (!AppSetting.CUSTOM_RENDER_CONTEXT_MENU.BoolValue)
            {
                item.Paint += new System.Windows.Forms.PaintEventHandler(item_Paint);
            }
            // The parent folder is the text before the last backslash; for example "C:\data\a.txt"
            // has it at index 7, and Remove(7) gives "C:\data". With no backslash the item is
            // still added but gets no Tag.
            int lastIndexOfSlash = filename.LastIndexOf("\\");
            if (lastIndexOfSlash >= 0)
            {
                item.Tag = ExternalToolsUtility.EXPLORE_FILE(filename.Remove(lastIndexOfSlash));
            }
            newMenu.Items.Add(item);

            if (AppSetting.CUSTOM_RENDER_CONTEXT_MENU.BoolValue)
            {
                newMenu.Renderer = new SmartContextMenuRenderer();
            }

            return newMenu;
        }

        /// <summary>
        /// The type picks the first item's text and name ("OpenFile" or "OpenFolder"); only a file
        /// also gets a second item exploring its parent folder.
        /// </summary>
        public ContextMenuStrip GetFileContextMenuStrip(string filename, fType type)
        {
            ContextMenuStrip newMenu = new ContextMenuStrip();
            newMenu.BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
            newMenu.ForeColor = AppSetting.COLOR_HELPMENU_FORECOLOR.ColorValue;
            newMenu.Name = "FolderListMenu";
            newMenu.Tag = ElementTagHelper.CreateFromElement(newMenu, UIElementSignificance.Important); // Tag the control container for further use by link entities                     


            ToolStripMenuItem item;

            item = new ContextMenuItem((type == fType.File) ? MeldanixLocalization.GetString("DiskTool.menu.openfile") : MeldanixLocalization.GetString("DiskTool.menu.openfolder"));
            item.Name = (type == fType.File) ? "OpenFile" : "OpenFolder";
            item.Font = new Font(item.Font, FontStyle.Bold);
            item.Click += new EventHandler(DisktoolPopupMenuHandler);
            if (!AppSetting.CUSTOM_RENDER_CONTEXT_MENU.BoolValue)
            {
                item.Paint += new System.Windows.Forms.PaintEventHandler(item_Paint);
            }
            // The EXPLORE_FILE value is wrapped in an ElementTagWithAction and registered with the
            // item, which is what the shared click handler later executes.
            item.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(ExternalToolsUtility.EXPLORE_FILE(filename)), item);
            newMenu.Items.Add(item);

            if (type == fType.File)
            {
                item = new ContextMenuItem(MeldanixLocalization.GetString("DiskTool.menu.openfolder"));
                item.Name = "OpenFolder";
                item.Click += new EventHandler(DisktoolPopupMenuHandler);
                if (!AppSetting.CUSTOM_RENDER_CONTEXT_MENU.BoolValue)
                {
                    item.Paint += new System.Windows.Forms.PaintEventHandler(item_Paint);
                }
                // The same last-backslash split as in GetListFilesContextMenuStrip gives the
                // parent folder; without a backslash the item has no Tag.
                int lastIndexOfSlash = filename.LastIndexOf("\\");
                if (lastIndexOfSlash >= 0)
                {
                    item.Tag = ElementTagHelper.CreateFromElement(new ElementTagWithAction(ExternalToolsUtility.EXPLORE_FILE(filename.Remove(lastIndexOfSlash))), item);
                }
                newMenu.Items.Add(item);
            }

            if (AppSetting.CUSTOM_RENDER_CONTEXT_MENU.BoolValue)
            {
                newMenu.Renderer = new SmartContextMenuRenderer();
            }

            return newMenu;
        }

        /// <summary>
        /// Runs on every repaint of an item, so the text turns black while the item is highlighted
        /// and returns to the configured menu color once it is not.
        /// </summary>
        private static void item_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                if (item.Selected)
                {
                    item.ForeColor = Color.Black;
                }
                else
                {
                    item.ForeColor = AppSetting.COLOR_HELPMENU_FORECOLOR.ColorValue;
                }
            }
        }


        /// <summary>
        /// Called when user selects a item in popup menu
        /// </summary>
        private static void DisktoolPopupMenuHandler(object sender, EventArgs e)
        {
            // Every item of both menus is wired here, so what a click does depends only on the Tag
            // set when the item was built.
            ElementTagHelper.ExecuteActionOfTaggedElement(sender);
        }
    }
}
