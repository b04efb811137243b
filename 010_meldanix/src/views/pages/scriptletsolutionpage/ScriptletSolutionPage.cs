/*
 * Renders one solution scriptlet, picked by name, as an HTML view that fills the whole control.
 * The constructor stores the name, then asks the shared scriptlet loader for the Solution
 * category. When the loader calls back with the list, the entry whose name matches is displayed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.views;
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.troubleshooter;

namespace meldanix.views.pages.scriptletsolutionpage
{
    public partial class ScriptletSolutionPage : UserControl
    {
        private string solutionName;

        public ScriptletSolutionPage(string solutionName)
        {
            InitializeComponent();
            this.solutionName = solutionName;

            MainController.Instance.ScriptletLoader.LoadCategory(Category.Solution, new OnCompleteDelegate(SolutionsLoaded));
        }

        private ScriptletDisplayer SolutionsLoaded(List<ViewableScriptlet> solutions)
        {
            this.Cursor = Cursors.WaitCursor;
            foreach (ViewableScriptlet scriptlet in solutions)
            {
                if (scriptlet.Name == solutionName)
                {
                    HtmlView view = new HtmlView(DisplayStyle.Solution, "Solutions", "MainTemplate");
                    view.DisplayScriptlet(scriptlet);
                    // Controls are cleared before each add, so if several scriptlets share the
                    // name, each match replaces the previous one and the last stays shown; with no
                    // match the page keeps its existing contents.
                    this.Controls.Clear();
                    this.Controls.Add(view);
                    view.Dock = DockStyle.Fill;
                }
            }
            this.Cursor = Cursors.Default;
            return null;
        }
    }
}
