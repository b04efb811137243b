using System.Drawing;
using System.Windows.Forms;
using asapi;
using meldanix.interfaces;
using meldanix.models.engine;
using meldanix.models.properties;
using meldanix.views.custom.controls;
using meldanix.views.custom.utilities;

namespace meldanix.views.pages.testing.scriptrunning.windowed
{
    /// <summary>
    /// Window of a windowed script run showing the whole script's progress beside the windows of
    /// its tests. Script events may arrive off the UI thread, so the update re-enters itself there.
    /// </summary>
    public class TestRunProgressWindow : Form
    {
        private readonly Script script;
        private readonly ScriptObserverWrapper scriptObserverWrapper = new ScriptObserverWrapper();
        private readonly SmartLabel progressLabel = new SmartLabel();
        private readonly SmartProgressBar progressBar = new SmartProgressBar();

        public TestRunProgressWindow(Script script)
        {
            this.script = script;
            BackColor = AppSetting.COLOR_BACKCOLOR.ColorValue;
            ForeColor = AppSetting.COLOR_FORECOLOR_TEXT.ColorValue;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;

            DoubleBufferedTableLayoutPanel table = new DoubleBufferedTableLayoutPanel();
            table.ColumnCount = 1;
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.Dock = DockStyle.Fill;
            table.Padding = new Padding(10);

            SmartLabel titleLabel = new SmartLabel();
            titleLabel.AutoSize = true;
            titleLabel.SmartFont = new SmartFont(SmartFontSize.Header_2, SmartFontStyle.Bold);
            titleLabel.Text = MeldanixLocalization.GetString("TestRunningPage.overallProgress");
            table.Controls.Add(titleLabel, 0, 0);

            progressBar.Dock = DockStyle.Fill;
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;
            table.Controls.Add(progressBar, 0, 1);

            progressLabel.AutoSize = true;
            progressLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            table.Controls.Add(progressLabel, 0, 2);
            Controls.Add(table);

            scriptObserverWrapper.OnScriptStateChange += OnScriptStateChange;
            script.registerScriptObserver(scriptObserverWrapper);
            ThreadSafeUpdatePercentage(null);
        }

        private void OnScriptStateChange(object source, IScriptStateChangeEvent args)
        {
            if (args.Type == ScriptEventType.SCRIPT_EVENT)
            {
                ThreadSafeUpdatePercentage(null);
            }
        }

        private void ThreadSafeUpdatePercentage(object[] args)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new AsyncInvokeDelegate(ThreadSafeUpdatePercentage), new object[] { args });
                return;
            }
            int percent = (int)script.percentComplete(true);
            progressBar.Value = percent;
            progressLabel.Text = percent + "%";
        }
    }
}
