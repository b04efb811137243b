namespace meldanix.views.helpers
{
	using System;
	using System.Collections.Generic;
    using System.Drawing;
    using System.Reflection;
    using System.Security.Permissions;
    using System.Windows.Forms;

	using meldanix.controllers;

	using PelviMex;

	/// <summary>
	/// Helper class for GAPIProvider - provides help for situations specific to the UI.
	/// </summary>
	public class GAPIProviderHelper
	{
        /// <summary>
		/// This can be used for creating most UIElementInfos when all ActionSequences can
        /// both be enabled and bring into view.
		/// </summary>
		public static GAPIProvider.UIElementInfo CreateUIElementInfo(Control element)
		{
			return CreateUIElementInfo(element, null, null);
		}

        /// <summary>
		/// This can be used to create most UIElementInfos for a given control that has been
		/// added to the Main form.
		/// </summary>
        /// <param name="actionSequencesToEnable">Sequences of actions to <b>Enable</b> the element.
        /// If null all actions will be used.</param>
        /// <param name="actionSequencesToBringIntoView">Sequences of actions to <b>BringIntoView</b> the element.
        /// If null all actions will be used.</param>
        public static GAPIProvider.UIElementInfo CreateUIElementInfo(Control element,
            List<List<IAction>> actionSequencesToEnable,
            List<List<IAction>> actionSequencesToBringIntoView)
        {
            // The key is the control's type name, with ":" and the control name appended when the
            // name is not empty, e.g. "Button:okButton" or just "Button".
            string key = element.GetType().Name;

			// Throws if the control's Name is null; Windows Forms controls normally default to an
			// empty name.
			if(! element.Name.Equals(""))
			{
                key  += ":" + element.Name;
			}

            List<IAction> actions = GAPIProvider.ActionListFromInstance(element);
            string elementId = GAPIProvider.FullIdFromParentAndShortId<Control>(element.Parent, key);
			
            List<GAPIProvider.Description> descriptions =
                GAPIProvider.DescriptionListFromInstanceAndDisplayedText(element, element.Text);

            // Find visible rectangle
            new ReflectionPermission(ReflectionPermissionFlag.MemberAccess).Demand();
            // Stays null when no ancestor currently shows a scrollbar, and then the full control
            // bounds are reported.
            ScrollableControl ScrollParent = null;

            // Find nearest scrollable parent
            Control curParent = element.Parent;
            while (curParent != null && ScrollParent == null)
            {
                if (curParent is ScrollableControl)
                {
                    // VScroll and HScroll are non-public properties on the base type, read by
                    // reflection; only an ancestor with a scrollbar showing counts.
                    if ((bool)curParent.GetType().BaseType.InvokeMember("VScroll",
                        BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.NonPublic, null, curParent, null)
                        || (bool)curParent.GetType().BaseType.InvokeMember("HScroll",
                        BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.NonPublic, null, curParent, null))
                    {
                        ScrollParent = curParent as ScrollableControl;
                    }
                }
                // The search stops at the first scrolling ancestor, so outer scrolling containers
                // are never considered.
                curParent = curParent.Parent;
            }

            // In screen coordinates, matching the parent rectangle built below.
            Rectangle visibleRectangle = new Rectangle(element.PointToScreen(new Point(0, 0)), new Size(element.Width, element.Height));
            if (ScrollParent != null)
            {
                // If parent scrollable control has a scroll, check to see if this control is visible
                int width = (int)ScrollParent.HorizontalScroll.GetType().BaseType.InvokeMember("PageSize",
                    BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.NonPublic, null, 
                    ScrollParent.HorizontalScroll, null);
                // PageSize is the visible extent of the scroll area, read through reflection
                // because it is not public.
                int height = (int)ScrollParent.VerticalScroll.GetType().BaseType.InvokeMember("PageSize",
                    BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.NonPublic, null,
                    ScrollParent.VerticalScroll, null);
                // The scroll parent's location is relative to its own parent; a top-level scroll
                // parent has none, so its client origin is used instead.
                Point parentOrigin = ScrollParent.Parent != null
                    ? ScrollParent.Parent.PointToScreen(ScrollParent.Location)
                    : ScrollParent.PointToScreen(Point.Empty);
                Rectangle parentRectangle = new Rectangle(parentOrigin, new Size(width, height));                
                if (!parentRectangle.Contains(visibleRectangle))
                {
                    // If this control is partially visible, set the visible rectangle
                    visibleRectangle = Rectangle.Intersect(parentRectangle, visibleRectangle);
                    // Slivers under 5 pixels in either direction count as not visible, and an
                    // empty rectangle at 0,0 is reported instead.
                    if (visibleRectangle.Height < 5 || visibleRectangle.Width < 5)
                    {
                        visibleRectangle = new Rectangle();
                    }
                }
            }          

            GAPIProvider.PositionedRectangle rectangle = new GAPIProvider.PositionedRectangle(
                visibleRectangle.X,
                visibleRectangle.Y,
                visibleRectangle.Width,
                visibleRectangle.Height);

			return new meldanix.controllers.GAPIProvider.UIElementInfo(
				elementId, actions, rectangle, descriptions, actionSequencesToEnable, actionSequencesToBringIntoView);
		}

        /// <summary>
        /// The returned form is not thread-safe unless you are running on the main thread.  (You can test via a call to
        /// this.InvokeRequired().)
        /// </summary>
        public static Form MainForm
        {
            // Static and process-wide; it must be assigned before GetMainForm returns anything but
            // null.
            get;
            set;
        }

        public static Form GetMainForm()
        {
            return MainForm;
        }
    }
}
