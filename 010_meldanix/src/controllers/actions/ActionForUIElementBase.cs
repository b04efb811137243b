/*
 * Base for actions tied to a UI element: it holds a header string and an element-info reference
 * that can be set once, reports the action as never cached, and leaves Execute and CanExecute to
 * subclasses.
 */
using System;
using meldanix.interfaces;
using PelviMex;
using PelviMex.Actions;

namespace meldanix.controllers.actions
{
    public abstract class ActionForUIElementBase : IActionForUIElement
    {
        public virtual string HeaderString { get; protected set; }

        private ITypeProvider elementInfo;

        public ITypeProvider UIElementInfo
        {
            get => elementInfo;
            set
            {
                // Only replacing one non-null value with another throws. Null can always be
                // assigned, so the value can be cleared and then set again.
                if (elementInfo != null && value != null)
                {
                    throw new InvalidOperationException("Cannot set the UIElementInfo property more than once.");
                }
                elementInfo = value;
            }
        }

        public abstract void Execute();

        /// <summary>
        /// Not kept for later replay.
        /// </summary>
        public bool CacheAction()
        {
            return false;
        }

        public abstract bool CanExecute();
    }
}
