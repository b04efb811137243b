/*
 * Paints context menus in one of two looks chosen by the MAIN_PAGE_STYLE setting: a light scheme
 * for support_center and a dark one otherwise. System colors take over when Windows high contrast
 * is on. The border, background, selected-item highlight and item text are each overridden. The
 * setting is read again on each paint, so a change shows on the next repaint.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using meldanix.models.properties;

namespace meldanix.views.contextmenu
{
    public class SmartContextMenuRenderer : ToolStripRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // Outlines in grey 96,96,96, or in the system text color under high contrast.
            e.Graphics.DrawPath((SystemInformation.HighContrast ? SystemPens.ControlText : new Pen(Color.FromArgb(96, 96, 96))), CreateBorderPath(e.AffectedBounds));
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.support_center)
            {
                e.Graphics.FillRectangle((SystemInformation.HighContrast)
                        ? SystemBrushes.Control
                        : Brushes.White, e.AffectedBounds);
            }
            else
            {
                e.Graphics.FillRectangle((SystemInformation.HighContrast)
                        ? SystemBrushes.Control
                        : Brushes.Black, e.AffectedBounds);
            }
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            // Only enabled, selected items are filled; nothing is painted here for the rest.
            if (e.Item.Enabled && e.Item.Selected)
            {
                // Later checks override earlier ones. The default translucent blue (alpha 100)
                // gives way to opaque light grey in support_center. High contrast replaces both,
                // with ControlDarkDark at alpha 100, or opaque Highlight in support_center.
                SolidBrush brush = new SolidBrush(Color.FromArgb(100, 11, 157, 221));

                if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.support_center)
                {
                    brush = new SolidBrush(Color.FromArgb(255, 243, 243, 243));
                }
                
                if (SystemInformation.HighContrast)
                {
                    brush = new SolidBrush(Color.FromArgb(100, SystemColors.ControlDarkDark));
                    if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.support_center)
                    {
                        brush = new SolidBrush(Color.FromArgb(255, SystemColors.Highlight));
                    }
                    
                }
                e.Graphics.FillRectangle((Brush)brush, e.Item.ContentRectangle);
            }
        }

        /// <summary>
        /// After the one-pixel shrink, Right and Bottom are the last pixels inside the original
        /// bounds: 0,0,100,50 gives edges at x 0 and 99, y 0 and 49. The path runs along the top,
        /// right, bottom and left edges, and the single-point segments between them add nothing
        /// visible.
        /// </summary>
        private static GraphicsPath CreateBorderPath(Rectangle rect)
        {
            //We're having runtime exceptions thrown which seemed to have solved by shrinking the rect.
            rect.Width--;
            rect.Height--;

            GraphicsPath rounded = new GraphicsPath();
            rounded.AddLine(rect.Left, rect.Top, rect.Right, rect.Top);
            rounded.AddLine(rect.Right, rect.Top, rect.Right, rect.Top);
            rounded.AddLine(rect.Right, rect.Top, rect.Right, rect.Bottom);
            rounded.AddLine(rect.Right, rect.Bottom, rect.Right, rect.Bottom);
            rounded.AddLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom);
            rounded.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Bottom);
            rounded.AddLine(rect.Left, rect.Bottom, rect.Left, rect.Top);
            rounded.AddLine(rect.Left, rect.Top, rect.Left, rect.Top);
            return rounded;
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            // High contrast and non-menu items keep the color the base renderer chooses.
            if (e.Item is ToolStripMenuItem && !SystemInformation.HighContrast)
            {
                ToolStripMenuItem menuitem = e.Item as ToolStripMenuItem;

                Color color = SystemColors.MenuText;
                // Top-level items drawn without visual styles keep MenuText; every other item is
                // recolored by selection state and page style.
                if (!GetIsTopLevel(menuitem) || ToolStripManager.VisualStylesEnabled)
                {
                    if (menuitem.Selected || menuitem.Pressed)
                    {
                        if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.support_center)
                        {
                            color = Color.FromArgb(78, 78, 78);
                        }
                        else
                        {
                            color = SystemColors.HighlightText;
                        }
                    }                        
                    else
                    {
                        if (AppSetting.MAIN_PAGE_STYLE.EnumValue<PageStyle>() == PageStyle.support_center)
                        {
                            color = Color.FromArgb(124, 124, 124);
                        }
                        else
                        {
                            color = SystemColors.MenuText;
                        }
                    }                        
                }

                e.TextColor = color;
            }

            // Runs in every case and draws the text with whatever TextColor was set above.
            base.OnRenderItemText(e);
        }

        private static bool GetIsTopLevel(ToolStripMenuItem toolStripMenuItem)
        {
            bool result = false;
            try
            {
                Type type = typeof(ToolStripMenuItem);

                // IsTopLevel is not public, so it is read by reflection. Any failure leaves false,
                // and the item is then recolored like a submenu entry.
                Object value = type.InvokeMember("IsTopLevel",
                    BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetProperty,
                    null,
                    toolStripMenuItem,
                    null);

                result = (bool)value;

            } catch { }

            return result;
        }
    }
}
