using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.messages;
using meldanix.models.scriptlet.observers;
using meldanix.models.scriptlet.troubleshooter;

namespace meldanix.models.scriptlet.loader
{
    /// <summary>
    /// Called once the category is loaded, with its triggered scriptlets. A displayer it returns
    /// is told when a scriptlet of the category later changes its trigger.
    /// </summary>
    public delegate ScriptletDisplayer OnCompleteDelegate(List<ViewableScriptlet> scriptlets);

    public delegate void TriggerValueChangeDelegate(Scriptlet scriptlet, bool newValue);

    /// <summary>
    /// Loads the scriptlets of a category from the xml files in scriptlets\&lt;category&gt;\ of the
    /// install folder (or from a downloaded manifest), evaluates their triggers, and keeps them.
    /// A file holds one or more &lt;scriptlet&gt; elements, or &lt;troubleshooter&gt; elements.
    /// </summary>
    public class ScriptletLoader
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ScriptletLoader));
        private static readonly object instanceLock_ = new object();
        private static ScriptletLoader instance_;

        private readonly Dictionary<Category, List<Scriptlet>> categories_ = new Dictionary<Category, List<Scriptlet>>();
        private readonly Dictionary<Category, List<ScriptletDisplayer>> displayers_ = new Dictionary<Category, List<ScriptletDisplayer>>();
        private readonly Dictionary<string, Troubleshooter> troubleshooters_ = new Dictionary<string, Troubleshooter>();
        private readonly List<VoidDelegate> runCompleteDelegates_ = new List<VoidDelegate>();
        private readonly EnumerationCompleteObserver enumerationObserver_ = new EnumerationCompleteObserver();

        /// <summary>
        /// Evaluates the loaded scriptlets again once the engine has enumerated the machine, whose
        /// values their triggers read.
        /// </summary>
        private class EnumerationCompleteObserver : asapi.EnumerationObserver
        {
            public override void handleEnumerationComplete(bool success)
            {
                if (ScriptletController.AreScriptletEvaluationsEnabled())
                {
                    Instance.ReanalyzeAll();
                }
            }
        }

        private ScriptletLoader()
        {
            asapi.asapicsharp.registerEnumerationObserver(enumerationObserver_);
        }

        public static ScriptletLoader Instance
        {
            get
            {
                lock (instanceLock_)
                {
                    if (instance_ == null)
                    {
                        instance_ = new ScriptletLoader();
                    }
                    return instance_;
                }
            }
        }

        /// <summary>
        /// Loads the category from its files unless it is loaded, then calls onComplete. On the
        /// main window's thread onComplete runs from its message loop, after the caller (a page's
        /// constructor) has returned; elsewhere it runs at once.
        /// </summary>
        public void LoadCategory(Category category, OnCompleteDelegate onComplete)
        {
            if (!IsCategoryComplete(category))
            {
                Load(category, ReadFolder(category));
            }
            MainController controller = MainController.Instance;
            if (onComplete != null && controller.ViewController != null && controller.ViewController.MainWindow != null && !controller.InvokeRequired)
            {
                controller.BeginInvoke(delegate(object[] args) { Complete(category, onComplete); }, new object[1]);
                return;
            }
            Complete(category, onComplete);
        }

        /// <summary>
        /// Reads the category's files again, then calls onComplete.
        /// </summary>
        public void ReloadCategory(Category category, OnCompleteDelegate onComplete)
        {
            Load(category, ReadFolder(category));
            Complete(category, onComplete);
        }

        /// <summary>
        /// Replaces the category's scriptlets with those of the downloaded manifest file.
        /// </summary>
        public void LoadCategoryFromDownloadedContent(Category category, string fileLocation, OnCompleteDelegate onComplete)
        {
            List<Scriptlet> scriptlets = new List<Scriptlet>();
            ReadFile(fileLocation, category, scriptlets);
            Load(category, scriptlets);
            Complete(category, onComplete);
        }

        /// <summary>
        /// A category is loaded within LoadCategory and its callback is only posted, so no
        /// callback is left registered with the loader and there is nothing to remove.
        /// </summary>
        public void UnregisterLoadCallback(Category category, OnCompleteDelegate onComplete)
        {
        }

        public bool IsCategoryComplete(Category category)
        {
            lock (categories_)
            {
                return categories_.ContainsKey(category);
            }
        }

        /// <summary>
        /// The triggered scriptlets of the category; empty while it is not loaded.
        /// </summary>
        public List<ViewableScriptlet> GetLoadedCategory(Category category)
        {
            List<ViewableScriptlet> list = new List<ViewableScriptlet>();
            lock (categories_)
            {
                if (categories_.ContainsKey(category))
                {
                    foreach (Scriptlet scriptlet in categories_[category])
                    {
                        if (scriptlet.IsTriggered)
                        {
                            list.Add(ViewableScriptlet.CompleteScriptletConversion(scriptlet));
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// The loaded scriptlet of the given name, triggered or not; null when there is none.
        /// </summary>
        public Scriptlet GetLoadedScriptlet(string name)
        {
            lock (categories_)
            {
                foreach (List<Scriptlet> scriptlets in categories_.Values)
                {
                    Scriptlet scriptlet = scriptlets.Find(s => s.Name == name);
                    if (scriptlet != null)
                    {
                        return scriptlet;
                    }
                }
            }
            return null;
        }

        public Troubleshooter GetLoadedTroubleshooter(string name)
        {
            lock (categories_)
            {
                Troubleshooter troubleshooter;
                troubleshooters_.TryGetValue(name, out troubleshooter);
                return troubleshooter;
            }
        }

        /// <summary>
        /// The delegate is run each time scriptlets have been loaded or evaluated again.
        /// </summary>
        public void RegisterScriptletRunCompleteDelegate(VoidDelegate onRunComplete)
        {
            lock (runCompleteDelegates_)
            {
                runCompleteDelegates_.Add(onRunComplete);
            }
        }

        public void RegisterAndRunScriptletRunCompleteDelegate(VoidDelegate onRunComplete)
        {
            RegisterScriptletRunCompleteDelegate(onRunComplete);
            onRunComplete();
        }

        private List<Scriptlet> ReadFolder(Category category)
        {
            List<Scriptlet> scriptlets = new List<Scriptlet>();
            string directory = Path.Combine("scriptlets", category.Path);
            if (Directory.Exists(directory))
            {
                string[] files = Directory.GetFiles(directory, "*.xml");
                Array.Sort(files, StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    ReadFile(file, category, scriptlets);
                }
            }
            return scriptlets;
        }

        private void ReadFile(string file, Category category, List<Scriptlet> scriptlets)
        {
            try
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.Load(file);
                foreach (XmlElement element in document.GetElementsByTagName("scriptlet"))
                {
                    scriptlets.Add(new Scriptlet(element, category));
                }
                foreach (XmlElement element in document.GetElementsByTagName("troubleshooter"))
                {
                    Troubleshooter troubleshooter = new Troubleshooter(element);
                    lock (categories_)
                    {
                        troubleshooters_[troubleshooter.Name] = troubleshooter;
                    }
                }
            }
            catch (Exception e)
            {
                LOG.Error("Could not load the scriptlets of " + file + ": " + e.Message);
            }
        }

        private void Load(Category category, List<Scriptlet> scriptlets)
        {
            foreach (Scriptlet scriptlet in scriptlets)
            {
                Scriptlet s = scriptlet;
                if (s.Analyze(() => Reanalyze(s)))
                {
                    StatusChangeObserver.StatusChanged(s);
                }
            }
            lock (categories_)
            {
                categories_[category] = scriptlets;
            }
            ScriptletCategoryObserver.CategoryChanged(category);
            RunCompleteDelegates();
        }

        private void Complete(Category category, OnCompleteDelegate onComplete)
        {
            if (onComplete != null)
            {
                ScriptletDisplayer displayer = onComplete(GetLoadedCategory(category));
                if (displayer != null)
                {
                    lock (displayers_)
                    {
                        if (!displayers_.ContainsKey(category))
                        {
                            displayers_[category] = new List<ScriptletDisplayer>();
                        }
                        displayers_[category].Add(displayer);
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates the scriptlet again after a value its trigger reads has changed, and tells the
        /// category's displayers (on the main thread) and observers of what changed.
        /// </summary>
        private void Reanalyze(Scriptlet scriptlet)
        {
            bool wasTriggered = scriptlet.IsTriggered;
            if (!scriptlet.Analyze(() => Reanalyze(scriptlet)))
            {
                return;
            }
            StatusChangeObserver.StatusChanged(scriptlet);
            if (wasTriggered != scriptlet.IsTriggered)
            {
                List<ScriptletDisplayer> displayers;
                lock (displayers_)
                {
                    displayers = displayers_.ContainsKey(scriptlet.Category) ? new List<ScriptletDisplayer>(displayers_[scriptlet.Category]) : new List<ScriptletDisplayer>();
                }
                foreach (ScriptletDisplayer displayer in displayers)
                {
                    ScriptletDisplayer d = displayer;
                    MainController.Instance.Invoke(() => d.ScriptletTriggerValueChanged(scriptlet, scriptlet.IsTriggered));
                }
            }
            ScriptletCategoryObserver.CategoryChanged(scriptlet.Category);
            RunCompleteDelegates();
        }

        private void ReanalyzeAll()
        {
            List<Scriptlet> all = new List<Scriptlet>();
            lock (categories_)
            {
                foreach (List<Scriptlet> scriptlets in categories_.Values)
                {
                    all.AddRange(scriptlets);
                }
            }
            all.ForEach(Reanalyze);
        }

        private void RunCompleteDelegates()
        {
            List<VoidDelegate> delegates;
            lock (runCompleteDelegates_)
            {
                delegates = new List<VoidDelegate>(runCompleteDelegates_);
            }
            delegates.ForEach(d => d());
        }
    }
}
