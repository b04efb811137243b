/*
 * Shows one troubleshooter or solution scriptlet inside a bordered panel once two category loads
 * requested from the main controller's scriptlet loader have both reported back. Each load
 * callback runs under a shared lock and checks whether the other has finished, so whichever
 * arrives second triggers the final step. That step first tries the constructor's name as a
 * troubleshooter, whose start node supplies a solution name and an argument string. If that fails
 * it tries the name as a solution. When the application is restoring prior state, it shows a
 * template view with no scriptlet instead.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.controller;
using meldanix.views.custom.controls;

namespace meldanix.views.pages.solutions
{
	public class TroubleshooterPage : UserControl
	{
        /// <summary>
        /// Name passed to the constructor; it is looked up first as a troubleshooter name and,
        /// failing that, as a solution name.
        /// </summary>
        private string troubleshooterName_;

        /// <summary>
        /// Stays null until the solution callback delivers a non-null list; a non-null value is
        /// half of the both-loaded condition.
        /// </summary>
        private List<ViewableScriptlet> loadedSolutions_;
        /// <summary>
        /// Set only by the troubleshooter callback; the other half of the both-loaded condition.
        /// </summary>
        private bool areTroubleshootersLoaded_ = false;

        private System.ComponentModel.IContainer components;
        private BorderedImagePanel borderPanel_;
        private models.scriptlet.views.solution.View scriptletView_;

        /// <summary>
        /// Both callbacks lock this object so the check of the two load states and the step that
        /// follows are not interleaved.
        /// </summary>
        private object mutex_ = new object();
        
		public TroubleshooterPage(string troubleshooterName)
		{
            troubleshooterName_ = troubleshooterName;
            
			InitializeComponent();
            InitializeTroubleshooter();
	    }
        
        
        private void InitializeTroubleshooter()
        {
            // Either request may finish first, so each callback tests both conditions rather than
            // relying on this order.
            controllers.MainController.Instance.ScriptletLoader.LoadCategory(Category.Solution, new OnCompleteDelegate(OnSolutionsLoaded));
            controllers.MainController.Instance.ScriptletLoader.LoadCategory(Category.Troubleshooter, new OnCompleteDelegate(OnTroubleshootersLoaded));
        }
        
        private ScriptletDisplayer OnSolutionsLoaded(List<ViewableScriptlet> solutions)
        {
            lock (mutex_)
            {
                this.loadedSolutions_ = solutions;

                if (this.loadedSolutions_ != null && this.areTroubleshootersLoaded_)
                {
                    OnEverythingLoaded();
                }
            }

            // No displayer is returned; the page builds its own view in CreateScriptletView.
            return null;
        }

        private ScriptletDisplayer OnTroubleshootersLoaded(List<ViewableScriptlet> viewable)
        {
            lock (mutex_)
            {
                // The list itself is not kept, because TryToLoadTroubleshooter fetches
                // troubleshooters from the loader by name.
                this.areTroubleshootersLoaded_ = true;

                if (this.loadedSolutions_ != null && this.areTroubleshootersLoaded_)
                {
                    OnEverythingLoaded();
                }
            }

            return null;
        }

        private void OnEverythingLoaded()
        {
            var shouldRestore = ApplicationStatus.Instance.ShouldLoadPriorState;
            // Any restart status other than None means prior state is being restored, and the
            // restore path is taken instead.
            if (shouldRestore == ApplicationStatus.RestartStatus.None)
            {
                if (TryToLoadTroubleshooter(troubleshooterName_) == false)
                {
                    // Fallback that treats the name as a solution with no arguments; if no
                    // solution matches either, nothing is added to the panel.
                    LoadSolution(troubleshooterName_, "");
                }
            }
            else
            {
                // Cleared so that the next page that checks this status loads normally.
                ApplicationStatus.Instance.ShouldLoadPriorState = ApplicationStatus.RestartStatus.None;
                
                // We've done some kind of restart, so this solution won't be the right scriptlet to use for the
                // loaded state, thus we just make something up
                this.CreateScriptletView(null, "");
            }
        }

        private bool TryToLoadTroubleshooter(string troubleshooterName)
        {
            // Check if we're supposed to be loading a troubleshooter and not a solution
            var loader = controllers.MainController.Instance.ScriptletLoader;
            var troubleshooter = loader.GetLoadedTroubleshooter(troubleshooterName);
            if (troubleshooter != null)
            {
                var startNode = troubleshooter.StartNode;
                // The solution attached to the start node is the scriptlet that actually runs.
                var solutionName = troubleshooter.GetNodeSolution(startNode);
                
                // This is a troubleshooter name, so we make up an arguments list for the script that we're going
                // to kick-off to indicate that there is a troubleshooter
                var arguments = new System.Text.StringBuilder();
                // For a troubleshooter "net" starting at node "n1", the string becomes
                // "troubleshooter-name=net&troubleshooter-current-node=n1".
                arguments.Append("troubleshooter-name=" + troubleshooterName);
                arguments.Append("&troubleshooter-current-node=" + startNode);
                
                // A null result means the start node's solution is not among the loaded solutions,
                // so false is returned and the caller retries the name as a solution.
                var scriptlet = LoadSolution(solutionName, arguments.ToString());
                if (scriptlet != null)
                {
                    return true;
                }
            }
            
            return false;
        }
        
        private Scriptlet LoadSolution(string solutionName, string arguments)
        {
            // Linear search where the first name match wins; loadedSolutions_ is non-null here
            // because OnEverythingLoaded runs only after it is set.
            foreach (ViewableScriptlet s in loadedSolutions_)
            {
                if (s.Name == solutionName)
                {
                    CreateScriptletView(s, arguments);
                    return s.Scriptlet;
                }
            }
            return null;
        }
        
        private void CreateScriptletView(ViewableScriptlet scriptlet, string arguments)
        {
            // A null scriptlet gives the restore path a view built only from the template names.
            if (scriptlet == null)
            {
                scriptletView_ = new models.scriptlet.views.solution.View("Troubleshooter", "SolutionTemplate");
            }
            else
            {
                scriptletView_ = new models.scriptlet.views.solution.View(scriptlet, "Troubleshooter", "Troubleshooter", arguments);
            }
            scriptletView_.Dock = DockStyle.Fill;
            // Each call adds another view to the panel rather than replacing one.
            borderPanel_.Controls.Add(scriptletView_);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.borderPanel_ = new BorderedImagePanel();
            this.borderPanel_.Location = new Point(0, 0);
            this.borderPanel_.Name = "borderPanel_";
            this.borderPanel_.Size = new Size(890, 475);
            this.borderPanel_.TabIndex = 0;
            this.borderPanel_.ImageSet = @"scriptlets\panels\troubleshooters";
            this.borderPanel_.layout_ = ImageLayout.Stretch;
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = Color.Black;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.Controls.Add(this.borderPanel_);
            this.Name = "TroubleshooterPage";
            this.Size = new Size(789, 528);
            this.ResumeLayout(false);
        }
	}
}
