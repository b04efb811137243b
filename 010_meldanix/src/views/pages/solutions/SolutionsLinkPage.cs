/*
 * Shows a solution, or the first solution of a troubleshooter, in a double-buffered flow panel
 * once two separate loads have finished. The constructor requests the Solution and Troubleshooter
 * categories. Each callback records its result under mutex_, and whichever callback finds both
 * results present calls OnEverythingLoaded. That method either restores a prior view after a
 * restart, or tries the name as a troubleshooter and falls back to a plain solution.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.views;
using meldanix.models.scriptlet.controller;
using meldanix.controllers;
using meldanix.models.scriptlet.views.solution;
using View = meldanix.models.scriptlet.views.solution.View;
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.troubleshooter;

namespace meldanix.views.pages.solutions
{
    public partial class SolutionsLinkPage : UserControl
    {
        private string solutionName_;
        private List<ViewableScriptlet> loadedSolutions_;
        private bool areTroubleshootersLoaded_;
        /// <summary>
        /// Guards loadedSolutions_ and areTroubleshootersLoaded_, so the two callbacks can finish
        /// in either order and the both-ready check sees a consistent pair.
        /// </summary>
        private object mutex_ = new object();

        public SolutionsLinkPage(string solutionName)
        {
            solutionName_ = solutionName;
            InitializeComponent();

            MainController.Instance.ScriptletLoader.LoadCategory(Category.Solution, new OnCompleteDelegate(OnSolutionsLoaded));
            MainController.Instance.ScriptletLoader.LoadCategory(Category.Troubleshooter, new OnCompleteDelegate(OnTroubleshootersLoaded));
        }

        private ScriptletDisplayer OnSolutionsLoaded(List<ViewableScriptlet> solutions)             
        {
            lock (mutex_)
            {
                loadedSolutions_ = solutions;
                if (loadedSolutions_ != null && areTroubleshootersLoaded_) OnEverythingLoaded();
            }
            return null;
        }

        private ScriptletDisplayer OnTroubleshootersLoaded(List<ViewableScriptlet> viewable)
        {
            lock (mutex_)
            {
                // Only the fact that this load finished is kept, because TryToLoadTroubleshooter
                // reads the troubleshooter back from the loader by name.
                areTroubleshootersLoaded_ = true;
                if (loadedSolutions_ != null && areTroubleshootersLoaded_) OnEverythingLoaded();
            }
            return null;
        }

        private void OnEverythingLoaded()
        {            
            ApplicationStatus.RestartStatus restartStatus = ApplicationStatus.Instance.ShouldLoadPriorState;

            //loading a new troubleshooter
            if (restartStatus == ApplicationStatus.RestartStatus.NoRestart)
            {
                if (!TryToLoadTroubleshooter(solutionName_)) LoadSolution(solutionName_, "");
            }
            //we are restarting after a custom action
            else
            {
                //reset status
                ApplicationStatus.Instance.ShouldLoadPriorState = ApplicationStatus.RestartStatus.NoRestart;

                // load the latest state of troubleshooter
                View view = new View("Troubleshooter", "SolutionTemplate");
                // On a restart the view is built without a scriptlet or arguments. The status is
                // reset first, so later pages take the fresh-start path.
                solutionViewer.Controls.Add(view);
            }
        }

        private bool TryToLoadTroubleshooter(string troubleshooterName)
        {
            ScriptletLoader loader = MainController.Instance.ScriptletLoader;

            Troubleshooter troubleshooter = loader.GetLoadedTroubleshooter(troubleshooterName);

            if (troubleshooter != null)
            {
                string startNode = troubleshooter.StartNode;
                string solutionName = troubleshooter.GetNodeSolution(startNode);

                StringBuilder sb = new StringBuilder();
                // For troubleshooter T with start node N, the arguments become
                // "troubleshooter-name=T&troubleshooter-current-node=N".
                sb.Append("troubleshooter-name=" + troubleshooterName);
                sb.Append("&troubleshooter-current-node=" + startNode);
                string arguments = sb.ToString();
                Scriptlet newSolution = LoadSolution(solutionName, arguments);

                // Returns true only when the start node's solution was found in loadedSolutions_
                // and its view was added; otherwise the caller shows the name as a plain solution.
                if (newSolution != null)
                {
                    return true;
                }
            }

            return false;
        }

        private Scriptlet LoadSolution(string solutionName, string arguments)
        {
            // Only the first solution with a matching name gets a view. A null return means
            // nothing matched and nothing was added.
            foreach (ViewableScriptlet solution in loadedSolutions_)
            {
                if (solution.Name == solutionName)
                {
                    View view = new View(solution, "Troubleshooter", "SolutionTemplate", arguments);
                    solutionViewer.Controls.Add(view);

                    return solution.Scriptlet;
                }
            }
            return null;
        }
    }
}
