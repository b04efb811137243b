/*
 * Gives clicked controls focus across a whole control tree and scrolls a scrollable container to
 * bring a nested control into view. HookRec subscribes click and control-added handlers on a
 * control and all its descendants, and the control-added handler hooks later children the same
 * way; UnhookRec removes them from the tree as it stands. ScrollControlIntoView checks ancestry
 * and scroll state, gets the target offset from GetMagicScrollValue, which takes its origin from
 * GetMagicDisplayRect, and applies it to AutoScrollPosition.
 */
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace meldanix.views.custom.utilities
{
    public class MouseHook
    {
        protected static void setClickFocus(Control c)
        {
            // The handlers are static methods, so delegates made here compare equal to those made
            // in removeClickFocus, which lets -= detach them.
            c.ControlAdded += new ControlEventHandler(SmartFocus_ControlAdded);
            c.MouseClick += new MouseEventHandler(SmartFocus_MouseClick);
        }

        protected static void removeClickFocus(Control c)
        {
            c.ControlAdded -= new ControlEventHandler(SmartFocus_ControlAdded);
            c.MouseClick -= new MouseEventHandler(SmartFocus_MouseClick);
        }

        /// <summary>
        /// ComboBoxes are left alone; other controls take focus on click when their window already
        /// holds focus.
        /// </summary>
        static void SmartFocus_MouseClick(object sender, MouseEventArgs e)
        {
            Control c = sender as Control;
            if (c != null)
            {
                if (c is ComboBox) return;
                if (c.TopLevelControl != null && c.TopLevelControl.ContainsFocus)
                    c.Focus();

                // With no top-level control, the parent chain is searched for a control whose full
                // type name is WinFormsAdapter in System.Windows.Forms.Integration, and focus is
                // taken only when one is found.
                Control p = c.TopLevelControl;
                if (p == null)
                {
                    p = c.Parent;
                    while (p != null)
                    {
                        if (p.GetType().FullName == "System.Windows.Forms.Integration.WinFormsAdapter")
                        {
                            c.Focus();
                            break;
                        }
                        p = p.Parent;                        
                    }
                }
            }
        }

        /// <summary>
        /// A newly added child is hooked together with its whole subtree, so controls added after
        /// HookRec also take focus on click.
        /// </summary>
        static void SmartFocus_ControlAdded(object sender, ControlEventArgs e)
        {
            HookRec(e.Control);
        }

        /// <summary>
        /// Hooking the same tree twice subscribes each handler twice, and one UnhookRec then
        /// removes only one of the two.
        /// </summary>
        public static void HookRec(Control c)
        {
            setClickFocus(c);

            foreach(Control cc in c.Controls)
            {
                HookRec(cc);
            }
        }

        public static void UnhookRec(Control c)
        {
            removeClickFocus(c);

            foreach (Control cc in c.Controls)
            {
                UnhookRec(cc);
            }
        }

        public static void ScrollControlIntoView(ScrollableControl scrollableControl, Control control)
        {
            Rectangle clientRect = scrollableControl.ClientRectangle;


            //make sure that the control we're caring about is parented by the parent
            bool isRecursiveControl = false;
            // Scrolling happens only when scrollableControl is an ancestor of the control at any
            // depth.
            var parent = control.Parent;
            while (parent != null)
            {
                if (parent == scrollableControl)
                {
                    isRecursiveControl = true;
                    break;
                }
                parent = parent.Parent;
            }

            if (isRecursiveControl &&
                scrollableControl.AutoScroll &&
                (scrollableControl.HorizontalScroll.Visible || scrollableControl.VerticalScroll.Visible) &&
                control != null && clientRect.Width > 0 && clientRect.Height > 0)
            {
                var magicScrollValue = GetMagicScrollValue(scrollableControl, control);

                // AutoScrollPosition reads as negative offsets but is set with positive ones,
                // hence the negation. Example: scrolled 100 right, a control at X -50 and margin 0
                // give an offset of 50, so the new position is 100 - 50 = 50.
                scrollableControl.AutoScrollPosition = new Point(-scrollableControl.AutoScrollPosition.X - magicScrollValue.X, -scrollableControl.AutoScrollPosition.Y - magicScrollValue.Y);
            }
        }


        /// <summary>
        /// This is from SetScrollPosControlBounds() is System.Windows.Forms.Layout.Layoutengine.cs.
        /// This gets us the point we need to scroll to in order to bring the control into view.
        /// </summary>
        /// <param name="scrollableControl"></param>
        /// <param name="control"></param>
        /// <returns></returns>
        static Point GetMagicScrollValue(ScrollableControl scrollableControl, Control control)
        {
            Rectangle clientRect = scrollableControl.ClientRectangle;
            Rectangle displayRect = GetMagicDisplayRect(scrollableControl);

            int x = displayRect.X;
            int y = displayRect.Y;

            //this is the width/height around the bounds of the control we want to make sure is in the view, so that there's padding
            int marginWidth = scrollableControl.AutoScrollMargin.Width;
            int marginHeight = scrollableControl.AutoScrollMargin.Height;

            Rectangle controlBounds = control.Bounds;
            // Bounds are relative to the direct parent, so for deeper descendants they are mapped
            // through screen coordinates into scrollableControl's client space.
            if (control.Parent != scrollableControl)
            {
                controlBounds = scrollableControl.RectangleToClient(control.Parent.RectangleToScreen(controlBounds));
            }
            
            // A control left of the margin shifts until its left edge sits at the margin. One past
            // the right edge shifts until its right edge plus margin meets the client width,
            // unless that pushes the left edge under the margin, and then the left edge wins.
            // Example: width 200, control X 180, width 50, margin 0 give -30.
            if (controlBounds.X < marginWidth)
            {
                x = displayRect.X + marginWidth - controlBounds.X;
            }
            else if (controlBounds.X + controlBounds.Width + marginWidth > clientRect.Width)
            {
                x = clientRect.Width - (controlBounds.X + controlBounds.Width + marginWidth - displayRect.X);
                if (controlBounds.X + x - displayRect.X < marginWidth)
                {
                    x = displayRect.X + marginWidth - controlBounds.X;
                }
            }
            // The vertical axis follows the same rule with the margin height.
            if (controlBounds.Y < marginHeight)
            {
                y = displayRect.Y + marginHeight - controlBounds.Y;
            }
            else if (controlBounds.Y + controlBounds.Height + marginHeight > clientRect.Height)
            {
                y = clientRect.Height - (controlBounds.Y + controlBounds.Height + marginHeight - displayRect.Y);
                if (controlBounds.Y + y - displayRect.Y < marginHeight)
                {
                    y = displayRect.Y + marginHeight - controlBounds.Y;
                }
            }

            // The control's AutoScrollOffset is added on both axes.
            x += control.AutoScrollOffset.X;

            return new Point(x, y + control.AutoScrollOffset.Y);
        }

        /// <summary>
        /// This is from GetMagicDisplayRect() in System.Windows.Forms.Layout.Layoutengine.cs.
        /// </summary>
        /// <param name="scrollableControl"></param>
        /// <returns></returns>
        static Rectangle GetMagicDisplayRect(ScrollableControl scrollableControl)
        {
            // Without AutoScroll, a visible scrollbar makes its Maximum the extent on that axis;
            // otherwise the client rectangle is returned as is.
            Rectangle clientRect = scrollableControl.ClientRectangle;
            if ((!scrollableControl.AutoScroll) && scrollableControl.HorizontalScroll.Visible)
            {
                clientRect = new Rectangle(clientRect.X, 
                    clientRect.Y,
                    scrollableControl.HorizontalScroll.Maximum, 
                    clientRect.Height);
            }
            if ((!scrollableControl.AutoScroll) && scrollableControl.VerticalScroll.Visible)
            {
                clientRect = new Rectangle(clientRect.X,
                    clientRect.Y,
                    clientRect.Width,
                    scrollableControl.VerticalScroll.Maximum);
            }

            return clientRect;
        }
    }
}
