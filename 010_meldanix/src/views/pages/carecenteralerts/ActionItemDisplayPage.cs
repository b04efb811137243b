using System.Collections.Generic;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.views;

namespace meldanix.views.custom.controls.carecenter
{
    /// <summary>
    /// Page body listing action-item scriptlets in one HTML view. Built on a category, it loads and
    /// shows that category's scriptlets itself; built on a page name, the derived page chooses what
    /// to show through actionItemList_.
    /// </summary>
    public class ActionItemDisplayPage : UserControl
    {
        protected HtmlView actionItemList_;
        private readonly bool sortByPriority_;

        public ActionItemDisplayPage(Category category, DisplayStyle preferredStyle)
            : this(category.Name, preferredStyle, true, "MainTemplate")
        {
            MainController.Instance.ScriptletLoader.LoadCategory(category, DisplayScriptlets);
        }

        /// <param name="sortByPriority">True to show the scriptlets of a category by descending
        /// priority, as the lttlite action item view does; false keeps the order they come in.</param>
        public ActionItemDisplayPage(string pageName, DisplayStyle preferredStyle, bool sortByPriority, string templateName)
        {
            sortByPriority_ = sortByPriority;
            AutoScaleMode = AutoScaleMode.None;
            Name = pageName;
            actionItemList_ = new HtmlView(preferredStyle, pageName, templateName);
            actionItemList_.Dock = DockStyle.Fill;
            Controls.Add(actionItemList_);
        }

        private ScriptletDisplayer DisplayScriptlets(List<ViewableScriptlet> scripts)
        {
            if (sortByPriority_)
            {
                scripts.Sort(delegate(ViewableScriptlet x, ViewableScriptlet y) { return y.Scriptlet.Priority.CompareTo(x.Scriptlet.Priority); });
            }
            foreach (ViewableScriptlet script in scripts)
            {
                actionItemList_.DisplayScriptlet(script);
            }
            return null;
        }
    }
}
