/*
 * Shows a borderless, topmost popup that summarizes one history category as bold counts next to
 * labels, drawn as a white rounded box with a pointer arrow aimed at a control. A category
 * constructor or one of the Update methods clears the two-column layout panel, adds a title row of
 * key and total at row 0, and adds a nested two-column table of per-type counts at row 1. Each of
 * these builders also rebuilds overriddenContent as plain text, one line per row. PrettyShow then
 * positions the form under or above the control, sets Orientation and TipX for OnPaint, and starts
 * a five-second timer that hides it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


using meldanix.models.eventdatastore;
using meldanix.models.properties;
using asapi;
using System.Drawing;
using System.Drawing.Drawing2D;
using meldanix.views.custom.utilities;
namespace meldanix.views.custom.controls.carecenter
{
  public class JALDALIXHistoryToolTipForm : Form
  {
    #region Fields

    // animation and timers
    private Timer animTimer = new Timer() { Interval = 20 };
    /// <summary>
    /// Replaced with a fresh instance on every PrettyShow, so the five seconds always count from
    /// the latest show.
    /// </summary>
    private Timer closeTimer = new Timer() { Interval = 5000 };
    // checks orientation
    private AnchorStyles orientation;
    /// <summary>
    /// Plain-text mirror of the shown rows, such as "key" + "value" + ".\r\n" for the title and
    /// "name - count.\r\n" for each category row.
    /// </summary>
    private string overriddenContent = "";
    private HistoryCategory historyCategory;
    private System.ComponentModel.IContainer components;
    private TableLayoutPanel layoutPanel;

    #endregion
    #region Properties
    /// <summary>
    /// Changing the side also moves the 12-pixel padding to that edge, which reserves the strip
    /// where OnPaint draws the arrow, because the docked layout panel stays inside the padding.
    /// Padding and repaint change only when the value actually differs.
    /// </summary>
    private AnchorStyles Orientation
    {
      get { return orientation; }
      set
      {
        if (value != AnchorStyles.Top && value != AnchorStyles.Bottom)
          throw new ArgumentOutOfRangeException();
        if (orientation != value)
        {
          orientation = value;
          if (orientation == AnchorStyles.Top)
            Padding = new Padding(3, 3, 3, 12);
          else
            Padding = new Padding(3, 12, 3, 3);
          Invalidate();
        }
      }
    }
    /// <summary>
    /// X of the arrow's left edge in this form's client coordinates, set by FitToolTip; the arrow
    /// is 20 pixels wide with its point at TipX + 10.
    /// </summary>
    private int TipX { get; set; }
    #endregion
    #region Constructor
    public JALDALIXHistoryToolTipForm()
    {
      InitializeComponent();
      // The field starts at the default AnchorStyles value, so this assignment counts as a change
      // and applies the initial Bottom padding.
      Orientation = AnchorStyles.Bottom;
    }
    #endregion
    #region Methods
    /// <summary>
    /// Draws a gray shadow, then the white body offset 2 pixels up and left. For a 200x200 client
    /// area with Bottom orientation: height 195 and Y 5, inflated to (2,7,196,191), shifted to
    /// (3,8) for the shadow, and then (1,6) for the body.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      Rectangle clip = ClientRectangle;
      clip.Height -= 5;
      if (orientation == AnchorStyles.Bottom)
        clip.Y += 5;
      clip.Inflate(-2, -2);
      clip.X += 1;
      clip.Y += 1;
      System.Drawing.Drawing2D.GraphicsPath roundedRectangle = GraphicsUtility.RoundACorner(clip, 8, GraphicsUtility.CurveType.All);

      e.Graphics.FillPath(Brushes.Gray, roundedRectangle);

      clip.X -= 2;
      clip.Y -= 2;
      roundedRectangle = GraphicsUtility.RoundACorner(clip, 8, GraphicsUtility.CurveType.All);
      e.Graphics.FillPath(Brushes.White, roundedRectangle);
      e.Graphics.DrawPath(Pens.Black, roundedRectangle);
      // The arrow is filled and outlined, then filled again 1 pixel closer to the body, so white
      // covers the body's black outline where the two meet and they read as one shape.
      if (orientation == AnchorStyles.Bottom)
      {
        Point[] arrowPointsBottom = new Point[]{
          new Point(TipX,10),
          new Point(10+TipX,0),
          new Point(20+TipX,10)
        };
        e.Graphics.FillPolygon(Brushes.White, arrowPointsBottom);
        e.Graphics.DrawPolygon(Pens.Black, arrowPointsBottom);
        for (int i = 0; i < arrowPointsBottom.Length; ++i)
          arrowPointsBottom[i].Y += 1;
        e.Graphics.FillPolygon(Brushes.White, arrowPointsBottom);
      }
      else
      {
        // With Top orientation the box sits above the control, so the arrow hangs from the body's
        // bottom edge and spans clip.Bottom - 5 to clip.Bottom + 5.
        Point[] arrowPointsTop = new Point[]{
          new Point(TipX,clip.Bottom-5),
          new Point(10+TipX,clip.Bottom+5),
          new Point(20+TipX,clip.Bottom-5)
        };
        e.Graphics.FillPolygon(Brushes.White, arrowPointsTop);
        e.Graphics.DrawPolygon(Pens.Black, arrowPointsTop);
        for (int i = 0; i < arrowPointsTop.Length; ++i)
          arrowPointsTop[i].Y -= 1;
        e.Graphics.FillPolygon(Brushes.White, arrowPointsTop);
      }
    }

    /// <summary>
    /// Nothing is shown when no builder has added rows, because AddTitle is the only code that
    /// fills the panel.
    /// </summary>
    public void PrettyShow(Control c)
    {
      if (layoutPanel.Controls.Count == 0)
        return; //dont show if there is no data.


      FitToolTip(c);
      // show as normal
      base.Show();

      // make the tooltip close in 5 seconds
      closeTimer.Stop();
      // Stopping and disposing the old timer keeps an earlier show's tick from hiding a tooltip
      // that was just shown again.
      closeTimer.Dispose();
      closeTimer = new Timer() { Interval = 5000 };
      // The handler stops the timer first, so it fires only once per show.
      closeTimer.Tick += (s, e) =>
      {
        closeTimer.Stop();
        PrettyHide(c);
      };
      closeTimer.Start();
    }
    public void PrettyHide(Control c)
    {
      Hide();
    }
    /// <summary>
    /// Example: a control at screen (100,50) with height 20 and bottom margin 3 puts the form at
    /// Top 50+20+3+5 = 78 and Left 100-15 = 85. Left is then clamped to 5 pixels inside the
    /// screen's working area.
    /// </summary>
    private void FitToolTip(Control c)
    {
      Location = c.PointToScreen(Point.Empty);
      Orientation = AnchorStyles.Bottom;
      Top += c.Height + c.Margin.Bottom + (5);
      Left -= 15;
      Screen s = Screen.FromControl(c);

      Left = Math.Min(Math.Max(s.WorkingArea.Left + (5), Left), s.WorkingArea.Right - (5) - Width);
      // If the box would end within 5 pixels of the working area's bottom, it flips above the
      // control. Subtracting Height plus the control's height and margin puts it 5 pixels above
      // the control's top.
      if (Top > s.WorkingArea.Bottom - (5) - Height)
      {
        Orientation = AnchorStyles.Top;
        Top -= Height + c.Height + c.Margin.Bottom;
      }
      // With no border, the client origin equals the form's location. In the example, TipX = 100 -
      // 85 = 15, so the arrow's point lands at x 25, 10 pixels right of the control's left edge.
      TipX = PointToClient(c.PointToScreen(new Point(0,c.Height))).X;
    }
    #endregion

    #region Constructor Category Initializers

    /// <summary>
    /// The data must be the list type that matches the category, or the panel stays empty and
    /// PrettyShow shows nothing. Performance and SystemChanges add no rows here;
    /// UpdatePerformanceData and UpdateSystemChangesData fill the panel for those.
    /// </summary>
    public JALDALIXHistoryToolTipForm(HistoryCategory category, object data)
      : this()
    {
      historyCategory = category;
      switch (category)
      {
        case HistoryCategory.CriticalEvents:
          if (data is List<AlertLog>)
          InitializeCriticalEvents((List<AlertLog>)data);
          break;
        case HistoryCategory.HardwareTests:
          if(data is List<ScriptLog>)
          InitializeHardwareTests((List<ScriptLog>)data);
          break;
        case HistoryCategory.Performance:
          break;
        case HistoryCategory.RestorePoints:
          if(data is List<RestorePointsHistoryLog.SystemRestorePoint>)
          InitializeRestorePoints((List<RestorePointsHistoryLog.SystemRestorePoint>)data);
          break;
        case HistoryCategory.SystemChanges:
          break;
      }
    }
    private void AddTitle(string key, string value)
    {

      AddTitle(key, value, Color.Black);
    }
    /// <summary>
    /// Both labels go to row 0 of layoutPanel, and every builder clears the panel before calling
    /// this, so the title always takes the top row while the category table goes to row 1.
    /// </summary>
    private void AddTitle(string key, string value, Color color)
    {
      SmartLabel keyLabel = new SmartLabel()
      {
        AutoSize = true,
        SmartFont = new SmartFont(SmartFontSize.Small_2),
        Padding = new Padding(0, 0, 0, 2),
        Margin = new Padding(0, 0, 0, 2),
        Text = key
      };
      SmartLabel valueLabel = new SmartLabel()
      {
        AutoSize = true,
        ForeColor = color,
        SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold),
        Padding = new Padding(0, 0, 0, 2),
        Margin = new Padding(0, 0, 0, 2),
        Text = value
      };
      overriddenContent += keyLabel.Text + valueLabel.Text + ".\r\n";
      layoutPanel.Controls.Add(keyLabel, 0, 0);
      layoutPanel.Controls.Add(valueLabel, 1, 0);
    }
    /// <summary>
    /// Tallies alerts by type. For example, two alerts of one type and one of another give a title
    /// count of 3 and two rows with counts 2 and 1. Rows follow the dictionary's enumeration order.
    /// </summary>
    private void InitializeCriticalEvents(List<AlertLog> list)
    {
      overriddenContent = "";

      Dictionary<AlertType.AlertType_ENUM, int> numbersByType = new Dictionary<AlertType.AlertType_ENUM,int>();

      layoutPanel.Controls.Clear();
      // Removing "{number}" and trimming turns a localized sentence of the form "{number} text"
      // into a bare label, and the count is shown in the separate red bold label.
      AddTitle(MeldanixLocalization.GetString("profilerlog.numberCriticalEvents").Replace("{number}", "").Trim(), list.Count.ToString(), Color.Red);
      foreach (AlertLog curLog in list)
      {
        AlertType.AlertType_ENUM enumType = curLog.type().enumValue();
        if (numbersByType.ContainsKey(enumType))
          ++numbersByType[enumType];
        else
          numbersByType.Add(enumType, 1);
      }
      JaldalixLiteTable categoryContainer = new JaldalixLiteTable()
      {
        AutoSize = true,
        AutoSizeMode = AutoSizeMode.GrowAndShrink,
        ColumnCount = 2
      };
      categoryContainer.ColumnStyles.Clear();
      categoryContainer.ColumnStyles.Add(new ColumnStyle());
      categoryContainer.ColumnStyles.Add(new ColumnStyle());
      // RowCount and RowStyles are reset so rows are appended from 0 with one autosized row style
      // each.
      categoryContainer.RowCount = 0;
      categoryContainer.RowStyles.Clear();
      layoutPanel.Controls.Add(categoryContainer, 0, 1);
      layoutPanel.SetColumnSpan(categoryContainer, 2);
      foreach (KeyValuePair<AlertType.AlertType_ENUM, int> kvp in numbersByType)
      {
        AlertType alertType = new AlertType(kvp.Key);
        SmartLabel title = new SmartLabel()
        {
          Text = JaldalixLiteHistoryEntry.GetAlertTitle(alertType),
          AutoSize = true,
          SmartFont = new SmartFont(SmartFontSize.Small_2),
          Margin = new Padding(2),
        };
        SmartLabel value = new SmartLabel()
        {
          Text = kvp.Value.ToString(),
          AutoSize = true,
          SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold),
          Margin = new Padding(2),
        }; 
        categoryContainer.Controls.Add(title, 0, categoryContainer.RowCount);
        // The post-increment puts the value in the same row as its title and then advances
        // RowCount. On the first pass both labels land in row 0, and RowCount becomes 1.
        categoryContainer.Controls.Add(value, 1, categoryContainer.RowCount++);
        categoryContainer.RowStyles.Add(new RowStyle());

        overriddenContent += title.Text + " - " + value.Text + ".\r\n";
      }
    }

    /// <summary>
    /// Same layout as the critical events summary, but it counts scripts by result, and each
    /// count's color comes from GetTestResultColor for that result.
    /// </summary>
    private void InitializeHardwareTests(List<ScriptLog> list)
    {
      overriddenContent = "";
      Dictionary<TestResult.TestResult_ENUM, int> numbersByType = new Dictionary<TestResult.TestResult_ENUM, int>();

      layoutPanel.Controls.Clear();
      AddTitle(MeldanixLocalization.GetString("profilerlog.numberTestsRan").Replace("{number}", "").Trim(), list.Count.ToString());

      foreach (ScriptLog curLog in list)
      {
        TestResult.TestResult_ENUM enumType = curLog.result().enumValue();
        if (numbersByType.ContainsKey(enumType))
          ++numbersByType[enumType];
        else
          numbersByType.Add(enumType, 1);
      }
      JaldalixLiteTable categoryContainer = new JaldalixLiteTable()
      {
        AutoSize = true,
        AutoSizeMode = AutoSizeMode.GrowAndShrink,
        ColumnCount = 2
      };
      categoryContainer.ColumnStyles.Clear();
      categoryContainer.ColumnStyles.Add(new ColumnStyle());
      categoryContainer.ColumnStyles.Add(new ColumnStyle());
      categoryContainer.RowCount = 0;
      categoryContainer.RowStyles.Clear();
      layoutPanel.Controls.Add(categoryContainer, 0, 1);
      layoutPanel.SetColumnSpan(categoryContainer, 2);
      foreach (KeyValuePair<TestResult.TestResult_ENUM, int> kvp in numbersByType)
      {
        TestResult result = new TestResult(kvp.Key);
        SmartLabel title = new SmartLabel()
        {
          Text = result.localizedName(),
          AutoSize = true,
          SmartFont = new SmartFont(SmartFontSize.Small_2),
          Margin = new Padding(2),
        };
        SmartLabel value = new SmartLabel()
        {
          Text = kvp.Value.ToString(),
          ForeColor = JaldalixLiteHistoryEntry.GetTestResultColor(result),
          AutoSize = true,
          SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold),
          Margin = new Padding(2),
        };
        categoryContainer.Controls.Add(title, 0, categoryContainer.RowCount);
        categoryContainer.Controls.Add(value, 1, categoryContainer.RowCount++);
        categoryContainer.RowStyles.Add(new RowStyle());

        overriddenContent += title.Text + " - " + value.Text + ".\r\n";
      }
    }

    /// <summary>
    /// Shows only the total restore point count with no category table, so the panel has just row
    /// 0.
    /// </summary>
    private void InitializeRestorePoints(List<RestorePointsHistoryLog.SystemRestorePoint> list)
    {
      overriddenContent = "";
      layoutPanel.Controls.Clear();
      AddTitle(MeldanixLocalization.GetString("profilerlog.numberRestorePoints").Replace("{number}", "").Trim(), list.Count.ToString());
    }
    #endregion
    #region Constructor Data Initializers
    /// <summary>
    /// Each dictionary must contain every ChangeType key read here, or the indexer throws
    /// KeyNotFoundException. The total adds five counts: services Added, Removed and Changed, plus
    /// startup programs Added and Removed.
    /// </summary>
    internal void UpdatePerformanceData(Dictionary<ChangeType, List<Change>> services, Dictionary<ChangeType, List<Change>> startupPrograms)
    {
      overriddenContent = "";

      layoutPanel.Controls.Clear();
      int totalChanges = 0;
      totalChanges += services[ChangeType.Added].Count;
      totalChanges += services[ChangeType.Removed].Count;
      totalChanges += services[ChangeType.Changed].Count;
      totalChanges += startupPrograms[ChangeType.Added].Count;
      totalChanges += startupPrograms[ChangeType.Removed].Count;

      AddTitle(MeldanixLocalization.GetString("profilerlog.numberPerformanceChanges").Replace("{number}", "").Trim(), totalChanges.ToString());
      JaldalixLiteTable categoryContainer = new JaldalixLiteTable()
      {
        AutoSize = true,
        AutoSizeMode = AutoSizeMode.GrowAndShrink,
        ColumnCount = 2
      };
      categoryContainer.ColumnStyles.Clear();
      categoryContainer.ColumnStyles.Add(new ColumnStyle());
      categoryContainer.ColumnStyles.Add(new ColumnStyle());
      categoryContainer.RowCount = 0;
      categoryContainer.RowStyles.Clear();
      layoutPanel.Controls.Add(categoryContainer, 0, 1);
      layoutPanel.SetColumnSpan(categoryContainer, 2);
      // The localized strings serve as dictionary keys. If two of them resolve to the same text,
      // the initializer's Add throws ArgumentException.
      Dictionary<String, String> values = new Dictionary<string, string>() { 
          { 
            MeldanixLocalization.GetString("profilerlog.startupProgramsAdded") ,
            startupPrograms[ChangeType.Added].Count.ToString()
      },
      { 
            MeldanixLocalization.GetString("profilerlog.startupProgramsRemoved") ,
            startupPrograms[ChangeType.Removed].Count.ToString()
      },
      { 
            MeldanixLocalization.GetString("profilerlog.servicesAdded") ,
            services[ChangeType.Added].Count.ToString()
      },
      { 
            MeldanixLocalization.GetString("profilerlog.servicesRemoved") ,
            services[ChangeType.Removed].Count.ToString()
      },
      { 
            MeldanixLocalization.GetString("profilerlog.servicesChanged") ,
            services[ChangeType.Changed].Count.ToString()
      }
    };
      foreach (KeyValuePair<string, string> kvp in values)
      {
        SmartLabel title = new SmartLabel()
        {
          Text = kvp.Key,
          AutoSize = true,
          SmartFont = new SmartFont(SmartFontSize.Small_2),
          Margin = new Padding(2),
        };
        SmartLabel value = new SmartLabel()
        {
          Text = kvp.Value,
          AutoSize = true,
          SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold),
          Margin = new Padding(2),
        };
        categoryContainer.Controls.Add(title, 0, categoryContainer.RowCount);
        categoryContainer.Controls.Add(value, 1, categoryContainer.RowCount++);
        categoryContainer.RowStyles.Add(new RowStyle());

        overriddenContent += title.Text + " - " + value.Text + ".\r\n";
      }
    }
    /// <summary>
    /// Both dictionaries need Added, Removed and Changed keys. The total adds all six lists, and
    /// each appears as its own row below the title.
    /// </summary>
    internal void UpdateSystemChangesData(Dictionary<ChangeType, List<Change>> softwareChanges, Dictionary<ChangeType, List<Change>> hardwareChanges)
    {
      overriddenContent = "";
      layoutPanel.Controls.Clear();

      int totalChanges = 0;
      totalChanges += softwareChanges[ChangeType.Added].Count;
      totalChanges += softwareChanges[ChangeType.Removed].Count;
      totalChanges += softwareChanges[ChangeType.Changed].Count;
      totalChanges += hardwareChanges[ChangeType.Added].Count;
      totalChanges += hardwareChanges[ChangeType.Removed].Count;
      totalChanges += hardwareChanges[ChangeType.Changed].Count;

      AddTitle(MeldanixLocalization.GetString("profilerlog.numberSystemChanges").Replace("{number}", "").Trim(), totalChanges.ToString());
      JaldalixLiteTable categoryContainer = new JaldalixLiteTable()
      {
        AutoSize = true,
        AutoSizeMode = AutoSizeMode.GrowAndShrink,
        ColumnCount = 2
      };
      categoryContainer.ColumnStyles.Clear();
      categoryContainer.ColumnStyles.Add(new ColumnStyle());
      categoryContainer.ColumnStyles.Add(new ColumnStyle());
      categoryContainer.RowCount = 0;
      categoryContainer.RowStyles.Clear();
      layoutPanel.Controls.Add(categoryContainer, 0, 1);
      layoutPanel.SetColumnSpan(categoryContainer, 2);
      Dictionary<String, String> values = new Dictionary<string, string>() { 
          { 
            MeldanixLocalization.GetString("profilerlog.programsAdded") ,
            softwareChanges[ChangeType.Added].Count.ToString()
      },
      { 
            MeldanixLocalization.GetString("profilerlog.programsRemoved") ,
            softwareChanges[ChangeType.Removed].Count.ToString()
      },
      { 
            MeldanixLocalization.GetString("profilerlog.programsChanged") ,
            softwareChanges[ChangeType.Changed].Count.ToString()
      },

      { 
            MeldanixLocalization.GetString("profilerlog.hardwareAdded") ,
            hardwareChanges[ChangeType.Added].Count.ToString()
      },
      { 
            MeldanixLocalization.GetString("profilerlog.hardwareRemoved") ,
            hardwareChanges[ChangeType.Removed].Count.ToString()
      },
      { 
            MeldanixLocalization.GetString("profilerlog.hardwareChanged") ,
            hardwareChanges[ChangeType.Changed].Count.ToString()
      }
    };
      foreach (KeyValuePair<string, string> kvp in values)
      {
        SmartLabel title = new SmartLabel()
        {
          Text = kvp.Key,
          AutoSize = true,
          SmartFont = new SmartFont(SmartFontSize.Small_2),
          Margin = new Padding(2),
        };
        SmartLabel value = new SmartLabel()
        {
          Text = kvp.Value,
          AutoSize = true,
          SmartFont = new SmartFont(SmartFontSize.Small_2, SmartFontStyle.Bold),
          Margin = new Padding(2),
        };
        categoryContainer.Controls.Add(title, 0, categoryContainer.RowCount);
        categoryContainer.Controls.Add(value, 1, categoryContainer.RowCount++);
        categoryContainer.RowStyles.Add(new RowStyle());

        overriddenContent += title.Text + " - " + value.Text + ".\r\n";
      }
    }
    #endregion
    #region Designer
    /// <summary>
    /// Disposes the components container only when disposing is true and the container exists, then
    /// lets the base form release its handle.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The form auto-sizes to the panel, has no border and no taskbar entry, and uses a manual
    /// start position so FitToolTip's Location is kept. HotPink is both the back color and the
    /// TransparencyKey, so every pixel OnPaint leaves unpainted is transparent and only the rounded
    /// box and arrow are visible.
    /// </summary>
    private void InitializeComponent()
    {
      layoutPanel = new TableLayoutPanel();
      SuspendLayout();
      layoutPanel.AutoSize = true;
      layoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      layoutPanel.BackColor = Color.Transparent;
      layoutPanel.ColumnCount = 2;
      layoutPanel.ColumnStyles.Add(new ColumnStyle());
      layoutPanel.ColumnStyles.Add(new ColumnStyle());
      layoutPanel.Dock = DockStyle.Fill;
      layoutPanel.Location = new Point(0, 0);
      layoutPanel.Name = "layoutPanel";
      layoutPanel.RowCount = 2;
      layoutPanel.RowStyles.Add(new RowStyle());
      layoutPanel.RowStyles.Add(new RowStyle());
      layoutPanel.Size = new Size(200, 200);
      layoutPanel.TabIndex = 0;
      AutoScaleMode = AutoScaleMode.None;
      AutoSize = true;
      AutoSizeMode = AutoSizeMode.GrowAndShrink;
      BackColor = Color.HotPink;
      ClientSize = new Size(200, 200);
      Controls.Add(layoutPanel);
      FormBorderStyle = FormBorderStyle.None;
      Name = "ToolTipForm";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.Manual;
      Text = "ToolTipForm";
      TopMost = true;
      TransparencyKey = Color.HotPink;
      ResumeLayout(false);
    }
    #endregion
  }
}
