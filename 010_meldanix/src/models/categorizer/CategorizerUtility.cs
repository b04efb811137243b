using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using appupdatercommon.utilities;
using asapi;
using meldanix.controllers;
using meldanix.controllers.actions.utility;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.module;
using meldanix.models.script;
using Code = PelviMex.Actions.MeldanixExitCode;

namespace meldanix.models.categorizer
{
    /// <summary>
    /// Utility functions related to the Categorizer (LinkCategorizer and ExecCategorizer)
    /// </summary>
    public class CategorizerUtility
    {
        private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(CategorizerUtility));

        public static List<ICategoryNode> GetListOfTopLevelNodes()
        {
            // The link panel categorizer is built on first use, so callers need not refresh before
            // asking for nodes.
            if (MainController.Instance.LinkPanelCategorizer == null)
            {
                MainController.Instance.RefreshCategorizers();
            }
            return GetListOfTopLevelNodes(MainController.Instance.LinkPanelCategorizer.root());
        }
        /// <summary>
        /// Only the direct children of the given node come back, because the handler stops
        /// collecting once it is inside a nested category.
        /// </summary>
        public static List<ICategoryNode> GetListOfTopLevelNodes(CategoryNode cn)
        {
            TopLevelNodesHandler tlnh = new TopLevelNodesHandler();
            cn.iterate(tlnh);
            return tlnh.ICategoryNodes;
        }
        /// <summary>
        /// This method is used to get the top level category node based on the given device.
        /// Logic used is very simple right now
        /// It iterates through all the top level categories and returns the first category which
        /// has this device
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static CategoryNode GetTopLevelCategoryForDevice(Device d)
        {
            // A device counts only if it sits directly under a top-level category. Devices nested
            // deeper are not found, and null is returned when nothing matches.
            return GetListOfTopLevelNodes()
                .OfType<CategoryNode>()
                .Select(categoryNode => new { categoryNode, devices = GetListOfTopLevelNodes(categoryNode) })
                .Where(a => a.devices.OfType<DeviceNode>().Any(dn => dn.device().guid() == d.guid()))
                .Select(a => a.categoryNode)
                .FirstOrDefault();
        }
        /// <summary>
        /// This method is used to get the top level category node based on the given category.
        /// Logic used is very simple right now
        /// It iterates through all the top level categories and returns the first category which
        /// has this category
        /// </summary>
        /// <param name="cn"></param>
        /// <returns></returns>
        public static CategoryNode GetTopLevelCategoryForCategory(CategoryNode cn)
        {
            // Keys are compared exactly, with case mattering. Only categories one level under a
            // top-level category can match.
            return GetListOfTopLevelNodes()
                .OfType<CategoryNode>()
                .Select(categoryNode => new { categoryNode, devices = GetListOfTopLevelNodes(categoryNode) })
                .Where(a => a.devices.OfType<CategoryNode>().Any(check => check.key() == cn.key()))
                .Select(a => a.categoryNode)
                .FirstOrDefault();
        }
        /// <summary>
        /// Returns a list of modules that should be considered for the given top level 
        /// category. It will retrieve the modules associated with the top level 
        /// category, as well as any diagnostics modules that are under sub-categories.
        /// NOT IN USE ANY MORE - with ref to SKIP_MODULES_ON_RESULT property
        /// </summary>
        /// <param name="categoryNode"></param>
        /// <returns></returns>
        [Obsolete]
        public static List<Module> GetListOfModulesPerCategory(CategoryNode categoryNode)
        {
            List<Module> moduleList = new List<Module>();
            // Modules whose guid appears in the configured skip list are left out. All other
            // modules are kept in their original order.
            for (uint i = 0; i < categoryNode.ModuleCount(); i++)
            {
                Module m = categoryNode.ModuleAtIndex(i);
                if (ModuleUtility.NotDiagnosticModules().Contains(m.guid()))
                {
                    // skip because we don't want it as part of a regular mfg_master run
                }
                else
                {
                    moduleList.Add(m);
                }
            }

            return moduleList;
        }

        /// <summary>
        /// Tests whether a category node should be display according to whether it has an explicit script, and 
        /// that script has at least 1 module, and therefore tests.
        /// If it doesn't have an explicit script it'll default to the package happy path, and that will always be 
        /// valid.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsCategoryNodeOkToDisplay(CategoryNode c)
        {
            // A node is hidden only when it has an explicit script with no test runs. A node
            // without an explicit script is always shown.
            return (c.hasExplicitScript())
                   && c.script().testRunSpecCount() < 1
                       ? false
                       : true;
        }

        /// <summary>
        /// This method provides a new script that concatenates all top-level CategoryNodes in the categorizer into
        /// one large script. This is used for scanning all categories Multi-DU.
        /// </summary>
        /// <param name="categorizer">Categorizer to search for CategoryNodes in</param>
        /// <param name="categories">CategoryNodes to be combined in the script - separated by a ','.</param>
        /// <returns>A complete script which is a combination of all categories.</returns>

        public static Script GetScriptForCategories(Categorizer categorizer, string categories)
        {
            // Category keys are matched case-insensitively and trimmed, and duplicate keys
            // collapse into one entry. Requested keys with no explicit script stay null and are
            // skipped later.
            bool hasNoScriptNodes = true;
            Dictionary<string, Script> scripts = new Dictionary<string, Script>();
            
            // seed wait list
            foreach (string s in categories.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries))
            {
                // For example, "CPU, memory,,cpu" seeds the two keys "cpu" and "memory".
                scripts[s.Trim().ToLowerInvariant()] = null;
            }

            // remove nodes we don't have scripts for, while building map of key to scripts
            foreach (CategoryNode categoryNode in GetListOfTopLevelNodes(categorizer.root()).OfType<CategoryNode>())
            {
                string key = categoryNode.key().ToLowerInvariant();

                // Only top-level categories are searched. A requested key that names a nested
                // category is never found.
                if (scripts.ContainsKey(key) && categoryNode.hasExplicitScript())
                {
                    scripts[key] = categoryNode.script();
                    hasNoScriptNodes = false;
                }
            }

            // zero nodes: die hard because theres nothing to run. Something went wrong
            if (hasNoScriptNodes)
            {
                Log.Error("Empty script was evaluated for categories: " + categories);
                // This exit code marks the case where no requested category had a script. A script
                // that exists but has no test runs is caught by the later check, with a different
                // code.
                ExitAction.ExitCode = Code.MOD_SCRIPT_EVAL_STAGE;
                return null;
            }

            // for $n, designate 1 script and append everything to it; needs to be the same instance
            Script resultScript = null;
            // The flag is reset so that it now tracks whether any test run spec is present, not
            // whether any script was found.
            hasNoScriptNodes = true;
            foreach (Script s in scripts.Values.Where(s => s != null))
            {
                if (resultScript == null)
                {
                    // A copy of the first script found becomes the result and takes the appends
                    // below, so the categorizer's own script stays as it was. The order of scripts
                    // follows the dictionary, not the order of the input string.
                    resultScript = new Script(s);
                    if (resultScript.testRunSpecCount() > 0)
                    {
                        hasNoScriptNodes = false;
                    }
                    continue;
                }
                for (uint i = 0; i < s.testRunSpecCount(); ++i)
                {
                    resultScript.append(s.testRunSpecAtIndex(i));
                    hasNoScriptNodes = false;
                }
                for (uint i = 0; i < s.haltOnResultCount(); ++i)
                {
                    resultScript.addHaltOnResult(s.haltOnResultAtIndex(i));
                }
                for (uint i = 0; i < s.skipDevicesOnResultCount(); ++i)
                {
                    resultScript.addSkipDevicesOnResult(s.skipDevicesOnResultAtIndex(i));
                }
            }
            
            // zero nodes: die hard because theres nothing to run. Something went wrong
            if (hasNoScriptNodes)
            {
                // Reaching this point means scripts were found but none had a test run spec.
                ExitAction.ExitCode = Code.MOD_SCRIPT_EVAL_MODULE;
                return null;
            }

            return resultScript;
        }

        /// <summary>
        /// Builds a list of Tools from the categorizer.
        /// </summary>
        public static Dictionary<string, string> GetTools()
        {
            var tools = new Dictionary<string, string>();
            // Tools are collected only from directly under top-level categories. Add throws if two
            // tools share a key.
            GetListOfTopLevelNodes()
                .OfType<CategoryNode>()
                .SelectMany(cn => GetListOfTopLevelNodes(cn).OfType<ToolNode>())
                .Select(icn => icn)
                .ToList()
                .ForEach(tn => tools.Add(tn.key(), tn.execCommand()));
            return tools;
        }

        /// <summary>
        /// Attempts to find a tool in the categorizer and launches it if it can be found.
        /// </summary>
        /// <param name="key"></param>
        public static void LaunchTool(string key)
        {
            // The first tool with a matching key wins, and the key match is case-sensitive. When
            // no tool matches, an error is logged and the exit code is set instead of throwing.
            ToolNode t = (from cn in GetListOfTopLevelNodes().OfType<CategoryNode>()
                          from tn in GetListOfTopLevelNodes(cn).OfType<ToolNode>()
                          where tn.key() == key
                          select tn).FirstOrDefault();

            if (t != null)
            {
                MainController.Instance.ActionManager.Execute(
                    new RunExternalToolAction(t.execCommand(), t.execArguments(), "", false, true, false, null));
            }
            else
            {
                Log.Error("Tool not found: " + key);
                ExitAction.ExitCode = Code.LINKPANEL_TOOL_LAUNCH_FAIL;
            }
        }

        /// <summary>
        /// URL needs to be derived from the voyeur element
        /// 
        /// this method is called from background thread only
        /// </summary>
        internal static bool DownloadCategorizerFile(string url, string file)
        {
            return DownloadCategorizerFile(url, file, true);
        }

        internal static bool DownloadCategorizerFile(string url, string file, bool setErrorCodeOnFailure)
        {
            // The id and build values are added to the URL before downloading, so the logged URL
            // shows the full request.
            url = UrlAppender.AppendDataToUrl(url, new List<string> {"id", "build"});

            Log.Debug("Attempting to download categorizer file from: " + url);
            string con 
                = MainController.Instance.DownloadUtility.DownloadText(url,
                                                                       (e) => HandleDownloadException(url, e),
                                                                       true, 5000, 0);
            
            string signatureFailureMessage = null;
            
            // The signature is checked only when some content came back, so
            // signatureFailureMessage stays null on an empty download.
            bool con_yn = con != null && con.Length > 0;
            bool sig_valid = (con_yn)
                              && TonopahController.Instance.VerifyXmlSignature(con, out signatureFailureMessage);

            Log.Debug("Non-empty categorizer XML results? " + con_yn);
            Log.Debug("Verified signature of categorizer XML results? " + sig_valid);

            // log any existing signature failure message
            if (!string.IsNullOrEmpty(signatureFailureMessage))
            {
                Log.Error("Categorizer failed validation: " + signatureFailureMessage);
            }

            // failure check
            if (!con_yn || !sig_valid)
            {
                Log.Error("Failed to download categorizer file from: " + url);
                if(setErrorCodeOnFailure)
                     ExitAction.ExitCode = Code.GENERAL_XML_DOWNLOAD;
                return false;
            }

            try
            {
                if (!File.Exists(file))
                {
                    File.WriteAllText(file, con);
                    Log.Debug("Successfully wrote categorizer file: " + file);
                    return true;
                }
                try
                {
                    string fileCon = File.ReadAllText(file);
                    // The existing file is rewritten only when its content differs by ordinal
                    // comparison, which avoids needless disk writes.
                    if(string.CompareOrdinal(con, fileCon) == 0)
                    {
                        Log.Debug("Local diagnosticcategories.xml content matches: " + url);
                        return true;
                    }
                }
                catch(Exception e)
                {
                    // A failure to read the existing file is treated as a download failure. The
                    // file is not overwritten in that case.
                    Log.Error("Failed to read existing local categorizer file from: " + file);
                    Log.Error("Failed to read the categorizer file: " + e);
                    if(setErrorCodeOnFailure)
                        ExitAction.ExitCode = Code.GENERAL_XML_DOWNLOAD;
                    return false;
                }
                File.WriteAllText(file, con);
                Log.Debug("Successfully wrote categorizer file: " + file);
                return true;
                
            }
            catch (Exception e)
            {
                // A write failure falls through to the shared failure path below.
                Log.Error("Failed to write the categorizer file: " + e);
            }

            // failure
            Log.Error("Failed to download categorizer file from: " + url);
            if (setErrorCodeOnFailure)
                ExitAction.ExitCode = Code.GENERAL_XML_DOWNLOAD;
            return false;
        }

        private static void HandleDownloadException(string url, Exception e)
        {
            Log.Error("PROXY FAILURE - Failed to download categorizer file");
#region   "potential candidate for IProxyCSharp library"
            Log.Error("PROXY FAILURE -   Proxy used: " + url);
            Log.Error("PROXY FAILURE -   Translated URL: " + url);
            Log.Error("PROXY FAILURE -   Download Exception: " + e);
#endregion
        }
        #region Iterate through the first level of categorizer (actions) to filter



        private class TopLevelNodesHandler : ICategoryHandler
        {
            public readonly List<ICategoryNode> ICategoryNodes = new List<ICategoryNode>();
            private int level = 0;

            public override bool handleCategory(CategoryNode c)
            {
                // The level counter goes up on every category entry and down on every exit. Only
                // categories entered at depth zero, meaning the children of the iterated root, are
                // collected. This assumes iterate hands the root itself to none of these handlers,
                // so the root's own children land at level zero.
                if (level++ == 0)
                {
                    ICategoryNodes.Add(c);
                }
                return true;
            }

            public override bool handleCategoryExit(CategoryNode c)
            {
                level--;
                return true;
            }

            public override bool handleDevice(DeviceNode d)
            {
                if (level == 0)
                {
                    ICategoryNodes.Add(d);
                }
                return true;
            }

            public override bool handleTool(ToolNode t)
            {
                if (level == 0)
                {
                    ICategoryNodes.Add(t);
                }
                return true;
            }

            public override bool handleUIElement(UIElementNode u)
            {
                if (level == 0)
                {
                    ICategoryNodes.Add(u);
                }
                return true;
            }
        }

        #endregion
    }
}
