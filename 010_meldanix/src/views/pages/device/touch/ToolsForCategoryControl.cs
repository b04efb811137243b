/*
 * Shows one ExternalToolControl for each tool under a category whose executable can be found on
 * disk. The tools are laid out side by side, because the designer sets the table's GrowStyle to
 * AddColumns. SetTools drives the process, calling CommandExistsInPathEnvironment for each
 * ToolNode. The logger is created only when first used.
 */
using System;
using System.Windows.Forms;
using asapi;
using log4net;
using meldanix.models.categorizer;

namespace meldanix.views.pages.device.touch {
    public partial class ToolsForCategoryControl : UserControl {
        #region Local Variables

        private static ILog __log;
        /// <summary>
        /// Lazily creates the class-wide logger on first access.
        /// </summary>
        private static ILog LOG {
            get {
                if (__log == null) {
                    __log = LogManager.GetLogger(typeof(ToolsForCategoryControl));
                }
                return __log;
            }
        }

        #endregion

        public ToolsForCategoryControl() {
            InitializeComponent();
        }

        public void SetTools(CategoryNode category) {
            foreach (ICategoryNode node in CategorizerUtility.GetListOfTopLevelNodes(category)) {
                if (node is ToolNode) {
                    ToolNode tool = node as ToolNode;
                    if (CommandExistsInPathEnvironment(tool.execCommand())) {
                        ExternalToolControl extToolControl = new ExternalToolControl(tool);
                        LOG.Debug("Adding control for " + tool.name());
                        extToolControl.Anchor = AnchorStyles.None;

                        extToolControl.Dock = DockStyle.Fill;
                        // Every added column carries the same 100 percent weight, so the tools
                        // share the width equally.
                        ColumnStyle addedColStyle = new ColumnStyle(SizeType.Percent, 100F);
                        this.doubleBufferedTableLayoutPanel1.ColumnStyles.Add(addedColStyle);
                        this.doubleBufferedTableLayoutPanel1.Controls.Add(extToolControl);
                    }
                }
            }
        }

        /// <summary>
        /// Looks for the file directly under the current directory first. It then looks in each
        /// folder listed in PATH and returns true at the first match, or false if none holds the
        /// file.
        /// </summary>
        private bool CommandExistsInPathEnvironment(string command) {
            if (System.IO.File.Exists(System.Environment.CurrentDirectory + "\\" + command)) {
                return true;
            }
            String path = System.Environment.GetEnvironmentVariable("PATH");
            // Expands entries such as %SystemRoot%\system32 into real folders before splitting on
            // semicolons.
            path = System.Environment.ExpandEnvironmentVariables(path);
            string[] pathList = path.Split(';');

            if (System.IO.File.Exists(System.Environment.CurrentDirectory + "\\" + command)) {
                return true;
            }

            // Example: with PATH "C:\Tools;C:\Bin" and command "x.exe", it checks C:\Tools\x.exe
            // and then C:\Bin\x.exe.
            for (uint i=0; i < pathList.Length; ++i) {
                string curPath = pathList[i] + "\\" + command;

                if (System.IO.File.Exists(curPath)) {
                    return true;
                }
            }

            return false;
        }
    }
}
