/*
 * Plots one channel against another as an XY chart: one channel on X, and up to two channels on a
 * left (blue) and a right (red) Y axis. SelectionHasChanged rebuilds three strips of channel
 * buttons, keeps or picks default channels and calls DrawGraph. Button clicks go through
 * UpdateChannelSelection, which stores the pick and redraws. DrawGraph clears and refills the two
 * named series through FillData and SetAxisLimits. The three selection fields are the state shared
 * by all of these, and the mouse handler reads them to snap the cursors to the nearest point and
 * show a readout. Line type and point markers are saved through the lazily created
 * XYWindowSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.QuickSetSettings.NeedWork;
namespace ManagementLayerNS.UserInterface.Windows
{
  public class XY_WIndows : ManagementLayerNS.UserInterface.Windows.SingleChartWindowSettings
  {
    /// <summary>
    /// True only while InitWindow fills the line type list and loads the stored index.
    /// </summary>
    private bool setupInit = false;
    /// <summary>
    /// Channel on the X axis. DrawGraph plots nothing while this is null.
    /// </summary>
    private SelectionV2C mHorizontalSelection2;
    /// <summary>
    /// Left and right Y channels. A null field means that curve is empty and its axis is hidden.
    /// SelectionHasChanged, UpdateChannelSelection, DrawGraph and chart1_MouseMove all read and
    /// write these fields.
    /// </summary>
    private SelectionV2C mVerticalLeftSelection2;
    private SelectionV2C mVerticalRightSelection2;

    /// <summary>
    /// Filled by FindRecordSpeedAndStartTime in DrawGraph. They supply the unit names for the axis
    /// titles and the mouse readout.
    /// </summary>
    protected InterfaceFactoryNS.CommonTypes.IVirtualUnits mUnitsHorizontal;
    protected InterfaceFactoryNS.CommonTypes.IVirtualUnits mUnitsVerticalRight;

    #region Static Data
    /// <summary>
    /// Backing field for XYWindowSettings.
    /// </summary>
    private XYWindow_Settings mXYWindowSettings;
    /// <summary>
    /// Created on first use and kept for the life of the window.
    /// </summary>
    private XYWindow_Settings XYWindowSettings => mXYWindowSettings ?? (mXYWindowSettings = InterfaceFactoryNS.ObjectFactoryBank.CreateInstance(XYWindow_Settings.Load()
     , GUID_ID.Guid_XYWindowSettings,
     -99, new object[] { }) as XYWindow_Settings);
    #endregion

    #region Construction and Setup
    public XY_WIndows(InterfaceFactoryNS.Interfaces.IDataSource storagetLayer, SelectionV2C currentSelection)
      : base(storagetLayer, currentSelection)
    {
    }
    /// <summary>
    /// Chains to the main constructor with no data source and no selection.
    /// </summary>
    public XY_WIndows()
      : this(null, null)
    {
    }
    #endregion

    #region Core Implementation
    protected override void InitWindow()
    {
      // While this is true, lineTypeComboBox_SelectedIndexChanged does not save. Filling the list
      // and loading the stored index here therefore does not write the setting back.
      setupInit = true;
      InitializeComponent();
      // The order of these items must match XYWindow_Settings.ChartLineTypeE and the cases in
      // GetLineType, because SelectedIndex is cast straight to and from that enum.
      lineTypeComboBox.Items.Clear();
      lineTypeComboBox.Items.Add(Line_STRING);
      lineTypeComboBox.Items.Add(Point_STRING);
      lineTypeComboBox.Items.Add(Spline_STRING);
      lineTypeComboBox.Items.Add(StepLine_STRING);
      // Runs while setupInit is still true, so the stored line type is shown without being saved
      // again.
      ReLoadSettings();

      setupInit = false;
    }

    protected override void ReLoadSettings()
    {
      // The stored value must be 0 to 3. Setting a ComboBox SelectedIndex outside its four items
      // throws.
      XYWindow_Settings.ChartLineTypeE chartLineTypeE = (XYWindow_Settings.ChartLineTypeE)(XYWindowSettings as QuickSetBaseClass<QuickSetCode<QS_XYWindowKey>, QS_XYWindowKey>).GetParameters(QS_XYWindowKey.ZoomWindow_LineType).GetENUM();
      // The enum value is used directly as the list index.
      lineTypeComboBox.SelectedIndex = (int)chartLineTypeE;

      // Changing Checked raises showPointsCheckBox_CheckedChanged, which setupInit does not guard.
      // If the value differs, that handler saves it and redraws.
      showPointsCheckBox.Checked = (XYWindowSettings as QuickSetBaseClass<QuickSetCode<QS_XYWindowKey>, QS_XYWindowKey>).GetParameters(QS_XYWindowKey.ZoomWindow_PointsOn).GetBool();
    }
    #endregion

    #region Chart
    /// <summary>
    /// Maps the list position to a chart type. No selection (-1) or an unknown index draws as Line.
    /// </summary>
    private SeriesChartType GetLineType()
    {
      int selectionLineType = lineTypeComboBox.SelectedIndex;
      if (selectionLineType < 0)
      {
        return SeriesChartType.Line;
      }

      // Each case number is a list position from InitWindow. For example, index 2 (Spline_STRING)
      // maps to SeriesChartType.Spline.
      switch (selectionLineType)
      {
        case 0: { return SeriesChartType.Line; }
        case 1: { return SeriesChartType.Point; }
        case 2: { return SeriesChartType.Spline; }
        case 3: { return SeriesChartType.StepLine; }
        default: { return SeriesChartType.Line; }
      }
    }

    /// <summary>
    /// The designer creates exactly one area, ChartArea1. Every axis, cursor and limit change in
    /// this class goes through it.
    /// </summary>
    protected override ChartArea GetChartArea() => chart1.ChartAreas[0];

    protected override Chart GetChart() => chart1;

    /// <summary>
    /// Called after each redraw so the checked buttons match the three axis picks.
    /// </summary>
    private void MenuUpdate()
    {
      MenuUpdateStrip(verticalToolStripLeft, mVerticalLeftSelection2);
      MenuUpdateStrip(horizontalToolStrip1, mHorizontalSelection2);
      MenuUpdateStrip(verticalToolStripRight, mVerticalRightSelection2);
    }

    /// <summary>
    /// A button with a null Tag is an Off button; it is checked only when this axis has no channel.
    /// Other buttons are compared by channel rather than by reference, because each button holds
    /// its own selection instance made by CreateNewSelection.
    /// </summary>
    private void MenuUpdateStrip(ToolStrip toolStrip, SelectionV2C selection)
    {
      foreach (var x in toolStrip.Items)
      {
        ToolStripButton b = x as ToolStripButton;
        if (b is null) { continue; }
        if (b.Tag is null)
        {
          // Example: with the right axis set to null, the right strip's Off button is checked and
          // every channel button is unchecked.
          b.Checked = selection is null;

          continue;
        }
        SelectionV2C sel = b.Tag as SelectionV2C;

        if (selection is null ||
          sel.GetRecordChannelIndex.Channel != selection.GetRecordChannelIndex.Channel)
        {
          b.Checked = false;
          continue;
        }
        b.Checked = true;
      }
    }
    #endregion

    #region Add Remove Selections

    /// <summary>
    /// The button text is the channel's DisplayValue. All three strips route clicks to the given
    /// handler.
    /// </summary>
    private void AddToolStrip(ToolStrip toolStrip, SelectionV2C selection, EventHandler eventHandler)
    {
      // The Tag carries the selection that UpdateChannelSelection assigns to the axis when this
      // button is clicked.
      ToolStripButton button = new ToolStripButton(selection.GetRecordChannelIndex.Channel.DisplayValue.ToString(),
         null,
         eventHandler)
      {
        DisplayStyle = ToolStripItemDisplayStyle.Text,
        Tag = selection
      };
      toolStrip.Items.Add(button);
    }

    /// <summary>
    /// Used only for the two vertical strips. Its null Tag is what clears an axis in
    /// UpdateChannelSelection.
    /// </summary>
    private void AddToolStripOff(ToolStrip toolStrip, EventHandler eventHandler)
    {
      ToolStripButton button = new ToolStripButton("Off",
         null,
         eventHandler)
      {
        DisplayStyle = ToolStripItemDisplayStyle.Text,
        Tag = null
      };
      toolStrip.Items.Add(button);
    }

    /// <summary>
    /// Removes the Off buttons too. The axis picks are not reset, so a later SelectionHasChanged
    /// can keep them if their channels come back.
    /// </summary>
    protected override void NoSelection()
    {
      horizontalToolStrip1.Items.Clear();
      verticalToolStripLeft.Items.Clear();
      verticalToolStripRight.Items.Clear();
    }

    /// <summary>
    /// Rebuilds all three strips. Off buttons are added first so they sit at the top of the
    /// vertical strips. The X strip gets none, so the horizontal channel can be switched but not
    /// removed. A previous pick is kept only if its channel is still in the new selection, and is
    /// then replaced by a fresh selection from the new set.
    /// </summary>
    protected override void SelectionHasChanged(SelectionV2C newSelections)
    {
      horizontalToolStrip1.Items.Clear();
      verticalToolStripLeft.Items.Clear();
      verticalToolStripRight.Items.Clear();
      // New renderers are set on every rebuild. Each one paints checked buttons in its own axis
      // colour.
      horizontalToolStrip1.Renderer = new MyRendererXAxis();
      verticalToolStripLeft.Renderer = new MyRendererLeft();
      verticalToolStripRight.Renderer = new MyRendererRight();
      bool verticalLeft = false;
      bool verticalRight = false;
      bool horizontel = false;
      AddToolStripOff(verticalToolStripRight, ChannelPickedVerticalRight);
      AddToolStripOff(verticalToolStripLeft, ChannelPickedVerticalLeft);
      // With no selection only the Off buttons remain, and the chart is not redrawn.
      if (newSelections is null)
      {
        return;
      }

      // Counts the position of rvi in newSelections, so CreateNewSelection(selectionIndex) refers
      // to the same channel as rvi.
      int selectionIndex = -1;
      foreach (RecordVChannelIndex rvi in newSelections)
      {
        selectionIndex++;
        if (!(mHorizontalSelection2 is null))
        {
          // Matches on Channel.Value. Example: the old left pick is on a channel whose value sits
          // at position 2 of the new set, so the left pick becomes CreateNewSelection(2).
          if (rvi.Channel.Value == mHorizontalSelection2.GetRecordChannelIndex.Channel.Value)
          {
            horizontel = true;
            mHorizontalSelection2 = newSelections.CreateNewSelection(selectionIndex);
          }
        }
        if (!(mVerticalLeftSelection2 is null))
        {
          if (rvi.Channel.Value == mVerticalLeftSelection2.GetRecordChannelIndex.Channel.Value)
          {
            verticalLeft = true;
            mVerticalLeftSelection2 = newSelections.CreateNewSelection(selectionIndex);
          }
        }
        if (!(mVerticalRightSelection2 is null))
        {
          if (rvi.Channel.Value == mVerticalRightSelection2.GetRecordChannelIndex.Channel.Value)
          {
            verticalRight = true;
            mVerticalRightSelection2 = newSelections.CreateNewSelection(selectionIndex);
          }
        }
        // Each strip gets its own fresh instance, so no two buttons share a Tag object.
        AddToolStrip(horizontalToolStrip1, newSelections.CreateNewSelection(selectionIndex), ChannelPickedHorizontal);
        AddToolStrip(verticalToolStripLeft, newSelections.CreateNewSelection(selectionIndex), ChannelPickedVerticalLeft);
        AddToolStrip(verticalToolStripRight, newSelections.CreateNewSelection(selectionIndex), ChannelPickedVerticalRight);
      }
      if (newSelections.HasSelection)
      {
        // When neither vertical pick survived and there are at least two channels, the second
        // channel goes on the left axis and the right axis is cleared.
        if (!verticalLeft && !verticalRight && newSelections.Count > 1)
        {
          mVerticalLeftSelection2 = newSelections.CreateNewSelection(1);  //defualt two channels sleected
          mVerticalRightSelection2 = null;
        }

        // X defaults to the first channel when the old X channel is gone.
        if (!horizontel && newSelections.HasSelection)
        {
          mHorizontalSelection2 = newSelections.CreateNewSelection(0);
        }
      }
      // Draw first, then MenuUpdate, so the checked buttons reflect the final picks, including
      // defaults.
      DrawGraph(mHorizontalSelection2, mVerticalLeftSelection2, mVerticalRightSelection2);
      MenuUpdate();
    }

    protected override void ReLoadChart()
    {
      // Redraws with the current picks and leaves the button strips as they are.
      DrawGraph(mHorizontalSelection2, mVerticalLeftSelection2, mVerticalRightSelection2);
    }

    /// <summary>
    /// One handler per strip. Each one only says which axis field UpdateChannelSelection should
    /// set.
    /// </summary>
    private void ChannelPickedHorizontal(object sender, EventArgs e)
    {
      UpdateChannelSelection(sender, e, AxisE.xAxisE);
    }

    private void ChannelPickedVerticalLeft(object sender, EventArgs e)
    {
      UpdateChannelSelection(sender, e, AxisE.leftAxisE);
    }

    private void ChannelPickedVerticalRight(object sender, EventArgs e)
    {
      UpdateChannelSelection(sender, e, AxisE.rightAxisE);
    }

    /// <summary>
    /// NoneE means redraw without changing any axis pick.
    /// </summary>
    private enum AxisE { NoneE, leftAxisE, xAxisE, rightAxisE }

    /// <summary>
    /// NoneE skips the pick and just redraws with the current channels; the settings handlers use
    /// it. An Off button has a null Tag, so picking it sets that axis to null, which removes its
    /// curve and hides its axis.
    /// </summary>
    private void UpdateChannelSelection(object sender, EventArgs e, AxisE vertical)
    {
      if (vertical != AxisE.NoneE)
      {
        var item = sender as ToolStripItem;
        if (item is null)
        {
          return;
        }

        // An Off button gives null here. A channel button gives the selection stored by
        // AddToolStrip.
        SelectionV2C select = item.Tag as SelectionV2C;

        if (vertical == AxisE.leftAxisE)
        {
          mVerticalLeftSelection2 = select;
        }
        else if (vertical == AxisE.xAxisE)
        {
          mHorizontalSelection2 = select;
        }
        else if (vertical == AxisE.rightAxisE)
        {
          mVerticalRightSelection2 = select;
        }
      }
      DrawGraph(mHorizontalSelection2, mVerticalLeftSelection2, mVerticalRightSelection2);
      MenuUpdate();
    }

    /// <summary>
    /// Creates a Y axis only for a side that currently has a channel.
    /// </summary>
    protected override void SetUpChart()
    {
      SetUpChart(mVerticalLeftSelection2 is object,
                 mVerticalRightSelection2 is object);
    }

    /// <summary>
    /// These colours are shared by the series lines, the Point-mode markers and the button
    /// renderers, so a curve and its button always match.
    /// </summary>
    public static Color LeftColor() => Color.Blue;

    public static Brush LeftBrush() => Brushes.Blue;

    public static Color RightColor() => Color.Red;

    public static Brush RightBrush() => Brushes.Red;

    public static Color XAixsColor() => Color.Green;

    public static Brush XAixsBrush() => Brushes.Green;

    /// <summary>
    /// Recreates the two series under the names SeriesLeft and SeriesRight; DrawGraph and the
    /// cursor code look them up by these names. The right series is drawn against AxisY2.
    /// </summary>
    protected void SetUpChart(bool leftSide, bool rightSide)
    {
      // Also removes the designer's placeholder Series1, leaving only the left and right series.
      chart1.Series.Clear();
      Series leftSeries = chart1.Series.Add(SeriesLeft);
      Series rightSeries = chart1.Series.Add(SeriesRight);
      ChartArea chart = GetChartArea();
      // A starting format only. FillData replaces the X format using the sample interval.
      chart.AxisX.LabelStyle.Format = "###,##0.00000";

      chart.AxisX.Enabled = AxisEnabled.True;
      chart.AxisX.Enabled = AxisEnabled.True;
      chart.AxisX.LabelStyle.Enabled = true;
      chart.AxisX.ScaleView.Zoomable = false;
      chart.AxisX.IsLogarithmic = false;

      chart.AxisY.LabelStyle.Format = "###,##0.00000";
      chart.AxisY2.LabelStyle.Format = "###,##0.00000";
      chart.AxisY.ScaleView.Zoomable = false;
      chart.AxisY2.ScaleView.Zoomable = false;

      chart.AxisY.Enabled = leftSide ? AxisEnabled.True : AxisEnabled.False;
      chart.AxisY2.Enabled = rightSide ? AxisEnabled.True : AxisEnabled.False;
      chart.AxisY.LabelStyle.Enabled = leftSide;
      chart.AxisY2.LabelStyle.Enabled = rightSide;

      chart.AxisY.Title = string.Empty;
      chart.AxisY2.Title = string.Empty;

      leftSeries.ChartType = GetLineType();
      leftSeries.XValueType = ChartValueType.Double;
      leftSeries.YValueType = ChartValueType.Double;
      leftSeries.MarkerStyle = MarkerStyle.None;
      leftSeries.IsVisibleInLegend = false;
      leftSeries.Color = LeftColor();

      // Default markers. DrawGraph resets MarkerStyle from showPointsCheckBox on every draw.
      leftSeries.MarkerStyle = MarkerStyle.Circle;
      leftSeries.MarkerSize = 3;
      leftSeries.MarkerColor = Color.Green;
      leftSeries.MarkerBorderColor = Color.Transparent;
      leftSeries.MarkerBorderWidth = 1;

      // The right series ends up on AxisType.Secondary, which is AxisY2, so its Y values scale
      // independently of the left curve.
      rightSeries.YAxisType = AxisType.Primary;
      rightSeries.ChartType = GetLineType();
      rightSeries.XValueType = ChartValueType.Double;
      rightSeries.YValueType = ChartValueType.Double;
      rightSeries.MarkerStyle = MarkerStyle.None;
      rightSeries.IsVisibleInLegend = false;
      rightSeries.YAxisType = AxisType.Secondary;
      rightSeries.Color = RightColor();
      rightSeries.MarkerStyle = MarkerStyle.Circle;
      rightSeries.MarkerSize = 3;
      rightSeries.MarkerColor = Color.Green;
      rightSeries.MarkerBorderColor = Color.Transparent;
      rightSeries.MarkerBorderWidth = 1;

      //-- defaults
      chart.CursorX.IsUserEnabled = false;
      // The built-in cursors are not driven by the user. chart1_MouseMove places them itself with
      // SetCursorPixelPosition.
      chart.CursorY.IsUserEnabled = false;
      chart.CursorX.IsUserSelectionEnabled = false;
      chart.CursorY.IsUserSelectionEnabled = false;
      chart.CursorX.LineColor = Color.Navy;
      chart.CursorX.LineWidth = 1;
      chart.CursorX.LineDashStyle = ChartDashStyle.Dot;
      chart.CursorX.Interval = 0;
      chart.CursorY.LineColor = Color.Navy;
      chart.CursorY.LineWidth = 1;
      chart.CursorY.LineDashStyle = ChartDashStyle.Dot;
      chart.CursorY.Interval = 0;
      // Runs after the defaults above, so any property it also sets takes its value.
      ApplyGlobalSettings(chart, true, true);
    }

    //-- Plot Graph ------------------------------------------------------------
    private void DrawGraph(SelectionV2C newSelectionA, SelectionV2C verticalLeft, SelectionV2C verticalRight)
    {
      //-- Create the Chart when there are no curves --------------------------
      if (GetChart().Series.Count < 1)
      {
        // Series are rebuilt only when the collection is empty. Otherwise the existing left and
        // right series are reused and only restyled below.
        SetUpChart(verticalLeft is object, verticalRight is object);
      }

      //-- Check Series's and clear them -------------------------------------
      Series rightSeries = null;
      Series leftSeries = null;
      // The name indexer throws when a series is missing, and the empty catch leaves any series
      // not yet found as null. Right is looked up first, so if it is missing, left stays null too.
      try
      {
        rightSeries = chart1.Series[SeriesRight];
        leftSeries = chart1.Series[SeriesLeft];
      }
      catch
      {
      }
      if (rightSeries is object)
      {
        rightSeries.MarkerStyle = showPointsCheckBox.Checked ? MarkerStyle.Circle : MarkerStyle.None;
        rightSeries.Points.Clear();
        rightSeries.ChartType = GetLineType();
        // In Point mode the markers are the whole curve, so they take the series colour. Otherwise
        // markers are green over the coloured line.
        rightSeries.MarkerColor = rightSeries.ChartType == SeriesChartType.Point ? RightColor() : Color.Green;
      }
      if (leftSeries is object)
      {
        leftSeries.MarkerStyle = showPointsCheckBox.Checked ? MarkerStyle.Circle : MarkerStyle.None;
        leftSeries.Points.Clear();
        leftSeries.ChartType = GetLineType();
        leftSeries.MarkerColor = leftSeries.ChartType == SeriesChartType.Point ? LeftColor() : Color.Green;
      }

      //-- Plot Data -------------------------------------------
      if (newSelectionA is null || verticalLeft is null && verticalRight is null)
      {
        // The series stay cleared, so the chart is empty. The window text and axis titles keep
        // their earlier values.
        return;
      }

      //----------------------------------
      MDataSource.FindRecordSpeedAndStartTime(newSelectionA.GetRecordChannelIndex
         , out Speed
        , out DateTime dt
        , out mUnitsHorizontal);

      //....................................................
      StringBuilder sb = new StringBuilder(XY_WINDOWS_TITLE_STRING);
      bool isLeft = false;
      if (!(verticalLeft is null))
      {
        // Speed is overwritten by each lookup. FillData formats the X labels from the last one
        // read: right if set, else left.
        MDataSource.FindRecordSpeedAndStartTime(verticalLeft.GetRecordChannelIndex
       , out Speed
      , out dt
      , out mUnitsVerticalLeft);

        sb.Append("Channel " + newSelectionA.VChannelFirstSelected.DisplayValue.ToString() + "(X) vs " +
          verticalLeft.VChannelFirstSelected.DisplayValue.ToString() + "(Y)");
        isLeft = true;
      }
      if (isLeft && !(verticalRight is null))
      {
        sb.Append(" and ");
      }
      if (!(verticalRight is null))
      {
        MDataSource.FindRecordSpeedAndStartTime(verticalRight.GetRecordChannelIndex
        , out Speed
        , out dt
        , out mUnitsVerticalRight);

        sb.Append("Channel " + newSelectionA.VChannelFirstSelected.DisplayValue.ToString() + "(X) vs " +
          verticalRight.VChannelFirstSelected.DisplayValue.ToString() + "(Y)");
      }
      // Text is the form caption.
      Text = sb.ToString();

      ChartArea chart = GetChartArea();


      //.....................................................
      if (!(newSelectionA is null) && !(mUnitsHorizontal is null))
      {
        chart.AxisX.Title = mUnitsHorizontal.UnitsVName + " (Channel " + newSelectionA.VChannelFirstSelected.DisplayValue.ToString() + ")";
      }
      else
      {
        chart.AxisX.Title = "";
      }
      if (!(mUnitsVerticalLeft is null) && !(verticalLeft is null))
      {
        chart.AxisY.Title = mUnitsVerticalLeft.UnitsVName + " (Channel " + verticalLeft.VChannelFirstSelected.DisplayValue.ToString() + ")";
      }
      else
      {
        chart.AxisY.Title = "";
      }
      if (!(verticalRight is null) && !(mUnitsVerticalRight is null))
      {
        chart.AxisY2.Title = mUnitsVerticalRight.UnitsVName + " (Channel " + verticalRight.VChannelFirstSelected.DisplayValue.ToString() + ")";
      }
      else
      {
        chart.AxisY2.Title = "";
      }

      //..............................................
      StartTime = newSelectionA.SelectionStart.Seconds;
      // Shared by both FillData calls through ref, so the X axis finally spans the points of both
      // curves.
      float minX = float.MaxValue;
      float maxX = float.MinValue;
      if (!(verticalLeft is null))
      {
        // Left is filled before right. The X limits are set after each call, and the second call
        // widens them using the shared minX and maxX.
        FillData(SeriesLeft, AxisE.leftAxisE, newSelectionA, verticalLeft, ref minX, ref maxX);
      }
      if (!(verticalRight is null))
      {
        FillData(SeriesRight, AxisE.rightAxisE, newSelectionA, verticalRight, ref minX, ref maxX);
      }
      // Set again after filling because the series may have been built by SetUpChart for a
      // different set of axes.
      chart.AxisY.Enabled = verticalLeft is null ? AxisEnabled.False : AxisEnabled.True;
      chart.AxisY2.Enabled = verticalRight is null ? AxisEnabled.False : AxisEnabled.True;
      chart.AxisY.LabelStyle.Enabled = verticalLeft is object;
      chart.AxisY2.LabelStyle.Enabled = verticalRight is object;
      // Clears the cursor readout until the next mouse move.
      GetChart().Titles[0].Text = "";
    }

    /// <summary>
    /// Adds one point per X value, pairing X and Y values by position. Values are rounded to each
    /// channel's decimal places for plotting, while the axis limits use the unrounded values. The
    /// DecimalPlace stored on each selection here is also what the mouse readout rounds to.
    /// </summary>
    private void FillData(string series, AxisE axisE, SelectionV2C xSelection, SelectionV2C ySelection, ref float minX, ref float maxX)
    {
      float minY = float.MaxValue;
      float maxY = float.MinValue;
      ChartArea chart = GetChartArea();

      // GridValues supplies the values of one channel. X and Y are fetched separately and paired
      // by order in the loop below.
      IEnumerable<float> xValues = MDataSource.GridValues(xSelection);
      // The decimal place count comes from the channel's units, and is stored on the selection for
      // chart1_MouseMove to reuse.
      xSelection.DecimalPlace = (int)MDataSource.VChan_UNits(xSelection.GetRecordChannelIndex).DecimalPlaces;
      IEnumerable<float> yValues = MDataSource.GridValues(ySelection);
      ySelection.DecimalPlace = (int)MDataSource.VChan_UNits(ySelection.GetRecordChannelIndex).DecimalPlaces;
      // Uses the Speed read last in DrawGraph to build the X label format. This replaces the fixed
      // format set by SetUpChart.
      FindDecPlace(Speed.SampleIntervalInSeconds, out string decNumber);
      chart.AxisX.LabelStyle.Format = decNumber;
      //..............................................
      var yEnumeragor = yValues.GetEnumerator();
      // The Y enumerator advances in step with X, so both channels must yield the same number of
      // values for the points to pair up.
      foreach (float xValue in xValues)
      {
        yEnumeragor.MoveNext();
        // Each float is widened to double before Math.Round. Example: 1.23456 with 2 decimal
        // places is plotted as 1.23.
        GetChart().Series[series].Points.AddXY(Math.Round(xValue, xSelection.DecimalPlace), Math.Round(yEnumeragor.Current, ySelection.DecimalPlace));
        minX = Math.Min(minX, xValue);
        maxX = Math.Max(maxX, xValue);
        minY = Math.Min(minY, yEnumeragor.Current);
        maxY = Math.Max(maxY, yEnumeragor.Current);
      }
      //...............................................
      if (axisE == AxisE.leftAxisE)
      {
        // Only the axis of this series gets Y limits, so the left and right curves scale
        // independently.
        SetAxisLimits(chart.AxisY, minY, maxY);
      }
      if (axisE == AxisE.rightAxisE)
      {
        SetAxisLimits(chart.AxisY2, minY, maxY);
      }
      SetAxisLimits(chart.AxisX, minX, maxX);
    }

    /// <summary>
    /// Pads the range by 2% at each end and rounds to 4 decimals. Example: min 10, max 20 gives
    /// range 10 and limits 9.8 to 20.2. With a tiny range the rounding can collapse both ends: min
    /// 1.00001 and max 1.00002 both round to 1.0, so the upper limit becomes max + 0.0001 =
    /// 1.00012. When max is not above min, the axis keeps whatever limits it had. That covers flat
    /// data, and no points at all, where min is still float.MaxValue.
    /// </summary>
    private void SetAxisLimits(Axis axis, double min, double max)
    {
      if (max > min)
      {
        double range = max - min;
        axis.Minimum = Math.Round(min - (range * 0.02), 4);
        double upperLimit = Math.Round(max + (range * 0.02), 4);
        if (axis.Minimum >= upperLimit)
        {
          upperLimit = max + 0.0001;
        }

        axis.Maximum = upperLimit;
      }
    }

    //---------------------------------------------------------
    private bool FindNearestPoint2Value(double valueX, double valueY, AxisE follow, out int index)
    {
      double minVal = double.MaxValue;
      Series series = null;
      if (follow == AxisE.leftAxisE)
      {
        // The Series name indexer throws if the series is missing. The only caller runs this
        // inside its try.
        series = GetChart().Series[SeriesLeft];
      }
      else
      {
        series = GetChart().Series[SeriesRight];
      }
      index = -1;
      for (int i = 0; i < series.Points.Count; i++)
      {
        double xVal = series.Points[i].XValue;
        double yVal = series.Points[i].YValues[0];
        double dist = Math.Sqrt(Math.Pow(xVal - valueX, 2) + Math.Pow(yVal - valueY, 2));
        if (dist < minVal)
        {
          minVal = dist;
          index = i;
        }
      }
      if (index == -1)
      {
        return false; //we didn't find something 
      }

      return true;
    }

    /// <summary>
    /// Follows the series of the axis picked by the radio buttons. Does nothing if X or that axis
    /// has no channel. Where a channel has a marker enabled, its value is shown as a Δ from the
    /// marker value.
    /// </summary>
    private void chart1_MouseMove(object sender, MouseEventArgs e)
    {
      // The left axis is followed unless the Right Axis radio button is checked.
      AxisE follow = AxisE.leftAxisE;
      if (rightRadioButton.Checked)
      {
        follow = AxisE.rightAxisE;
      }
      if (mHorizontalSelection2 is null || (mVerticalLeftSelection2 is null && follow == AxisE.leftAxisE) || (mVerticalRightSelection2 is null && follow == AxisE.rightAxisE))
      {
        return;
      }
      //-----------------------------
      ChannelMarkerInfo cmiH = null;
      ChannelMarkerInfo cmiVL = null;
      ChannelMarkerInfo cmiVR = null;
      if (!(mVerticalLeftSelection2 is null))
      {
        // Built for each mouse move. Only MarkerEnabled is read from these objects.
        cmiVL = new ChannelMarkerInfo(mVerticalLeftSelection2.GetRecordChannelIndex.Channel);
      }
      if (!(mVerticalRightSelection2 is null))
      {
        cmiVR = new ChannelMarkerInfo(mVerticalRightSelection2.GetRecordChannelIndex.Channel);
      }
      if (!(mHorizontalSelection2 is null))
      {
        cmiH = new ChannelMarkerInfo(mHorizontalSelection2.GetRecordChannelIndex.Channel);
      }
      //------------------------------
      float horValMarker = 0;
      float yValMarkerLeft = 0;
      float yValMarkerRight = 0;
      double yPixelPositionValue = 0;
      string deltaString = "";
      if (cmiH is object && cmiH.MarkerEnabled)
      {
        deltaString = "Δ";
        // The X marker value is subtracted from the snapped X value in the readout.
        MDataSource.GetMarkerValue(mHorizontalSelection2.GetRecordChannelIndex
          , out horValMarker, out yPixelPositionValue);
      }

      string deltaStringLeft = "";
      string xtitle = "Channel " + mHorizontalSelection2.VChannelFirstSelected.DisplayValue.ToString() + ":";
      string yTitle = "";
      if (follow == AxisE.leftAxisE)
      {
        if (!(mVerticalLeftSelection2 is null))
        {
          yTitle = "Channel " + mVerticalLeftSelection2.VChannelFirstSelected.DisplayValue.ToString() + ":";
          if (cmiVL is object && cmiVL.MarkerEnabled)
          {
            deltaStringLeft = "Δ";
            MDataSource.GetMarkerValue(mVerticalLeftSelection2.GetRecordChannelIndex
             , out yValMarkerLeft
             , out yPixelPositionValue);
          }
        }
      }
      else
      {
        if (!(mVerticalRightSelection2 is null))
        {
          yTitle = "Channel " + mVerticalRightSelection2.VChannelFirstSelected.DisplayValue.ToString() + ":";
          if (cmiVR is object && cmiVR.MarkerEnabled)
          {
            deltaStringLeft = "Δ";
            MDataSource.GetMarkerValue(mVerticalRightSelection2.GetRecordChannelIndex
            , out yValMarkerRight
            , out yPixelPositionValue);
          }
        }
      }



      // Any exception while converting positions or building the readout is swallowed, leaving the
      // cursors and title as they were.
      try
      {
        //-- convert to chart values -------------
        double xPixelPostionValue = GetChartArea().AxisX.PixelPositionToValue(e.X);
        double yValue = 0;
        if (follow == AxisE.leftAxisE)
        {
          yValue = GetChartArea().AxisY.PixelPositionToValue(e.Y);
        }
        else
        {
          yValue = GetChartArea().AxisY2.PixelPositionToValue(e.Y);
        }
        int index;
        if (FindNearestPoint2Value(xPixelPostionValue, yValue, follow, out index))
        {
          string followSeries = SeriesLeft;
          if (follow == AxisE.rightAxisE)
          {
            followSeries = SeriesRight;
          }


          //-- determine x and y in pixels---------------------
          double xData = GetChart().Series[followSeries].Points[index].XValue;
          double yData = GetChart().Series[followSeries].Points[index].YValues[0];
          float xPixel = (float)GetChartArea().AxisX.ValueToPixelPosition(xData);
          float yPixel = 0;
          if (follow == AxisE.leftAxisE)
          {
            yPixel = (float)GetChartArea().AxisY.ValueToPixelPosition(yData);
          }
          else
          {
            yPixel = (float)GetChartArea().AxisY2.ValueToPixelPosition(yData);
          }

          //---- Set Cursors -------------------
          GetChartArea().CursorX.SetCursorPixelPosition(new PointF(xPixel, yPixel),
            true);
          GetChartArea().CursorY.SetCursorPixelPosition(new PointF(xPixel, yPixel),
            true);

          //-------------------------------------------
          string yAxistitle;
          // Example readout: "Channel 1:Δ0.5 s, Channel 2:3.2 V". Each value is rounded to the
          // DecimalPlace that FillData stored on its selection.
          if (follow == AxisE.rightAxisE)
          {
            yAxistitle = mUnitsVerticalRight.UnitsVName;
          }
          else
          {
            yAxistitle = mUnitsVerticalLeft.UnitsVName;
          }

          //--------------------------------------------------
          if (follow == AxisE.leftAxisE)
          {
            // Example: a point at 5.25 with the left marker at 5.00 reads as Δ0.25.
            yData -= yValMarkerLeft;
          }
          else
          {
            yData -= yValMarkerRight;
          }

          // InvariantCulture gives a '.' decimal separator whatever the user's locale.
          GetChart().Titles[0].Text = xtitle + deltaString + Math.Round(xData - horValMarker, mHorizontalSelection2.DecimalPlace).ToString(CultureInfo.InvariantCulture) + " " + mUnitsHorizontal.UnitsVName + ", " +
            yTitle + deltaStringLeft + Math.Round(yData, (follow == AxisE.leftAxisE ? mVerticalLeftSelection2.DecimalPlace : mVerticalRightSelection2.DecimalPlace)).ToString(CultureInfo.InvariantCulture) + " " + yAxistitle;
        }
      }
      catch
      {
      }

    }
    #endregion

    #region Actions
    private void XY_WIndows_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (e.Cancel)
      {
        return;
      }
      // The close is cancelled and the form hidden, so the same instance can be shown again.
      // OnFormClosing raises FormClosing again, which reaches this handler a second time; the
      // Cancel check above then returns at once.
      e.Cancel = true;
      OnFormClosing(e);
      Hide();
    }

    /// <summary>
    /// Saves without setupInit guarding it, then redraws with the current picks. DrawGraph reads
    /// Checked to set MarkerStyle.
    /// </summary>
    private void showPointsCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      (XYWindowSettings as QuickSetBaseClass<QuickSetCode<QS_XYWindowKey>, QS_XYWindowKey>).SetParameters(QS_XYWindowKey.ZoomWindow_PointsOn, showPointsCheckBox.Checked, QuickFlags.kQuickNotSetOptionFlag);
      // Saves the choice and redraws with the current channels.
      UpdateChannelSelection(null, null, AxisE.NoneE);
    }

    /// <summary>
    /// Casts the list index straight to the enum, relying on the item order set in InitWindow.
    /// </summary>
    private void lineTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!setupInit)
      {

        (XYWindowSettings as QuickSetBaseClass<QuickSetCode<QS_XYWindowKey>, QS_XYWindowKey>).SetParameters(QS_XYWindowKey.ZoomWindow_LineType, (XYWindow_Settings.ChartLineTypeE)lineTypeComboBox.SelectedIndex, QuickFlags.kQuickNotSetOptionFlag);
        UpdateChannelSelection(null, null, AxisE.NoneE);
      }
    }

    /// <summary>
    /// Both toolbar actions pass chart1 to helpers in the base class.
    /// </summary>
    private void printToolStripButton_Click(object sender, EventArgs e)
    {
      printDoc(true, GetChart());
    }

    private void copyToolStripButton_Click(object sender, EventArgs e)
    {
      CopyChartToClipboard(GetChart());
    }

    #endregion
    /// <summary>
    /// Each renderer only chooses the fill brush that MyRenderer paints behind a checked button.
    /// </summary>
    protected class MyRendererLeft : MyRenderer
    {
      protected override Brush GetBrush() => LeftBrush();
    }
    protected class MyRendererRight : MyRenderer
    {
      protected override Brush GetBrush() => RightBrush();

    }
    protected class MyRendererXAxis : MyRenderer
    {
      protected override Brush GetBrush() => XAixsBrush();
    }
    /// <summary>
    /// Fills a checked button with its axis colour before the normal background is drawn, so the
    /// picked channel matches its curve: blue left, red right, green for X.
    /// </summary>
    protected abstract class MyRenderer : ToolStripProfessionalRenderer
    {
      protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
      {
        // Only checked ToolStripButtons get the axis colour. Separators and unchecked buttons are
        // drawn normally.
        if (e.Item is ToolStripButton && ((ToolStripButton)e.Item).Checked)
        {
          var fillRectangle = new Rectangle(Point.Empty, e.Item.Size);
          e.Graphics.FillRectangle(this.GetBrush(), fillRectangle);
        }
        // Called after the fill, so the normal button background and borders are drawn over the
        // colour.
        base.OnRenderButtonBackground(e);
      }
      protected abstract Brush GetBrush();
    }

    #region Designer

    /// <summary>
    /// Disposes the designer container only on an explicit dispose, then lets the base form release
    /// its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a three-column table: a 40-pixel left strip column, the chart column and a 40-pixel
    /// right strip column, with the print and copy toolbar above. Titles[0] made here is the cursor
    /// readout. Series1 and the three numbered left strip buttons are placeholders that SetUpChart
    /// and the strip rebuilds replace. chart1.MouseMove is hooked here.
    /// </summary>
    private void InitializeComponent()
    {
      ChartArea chartArea1 = new ChartArea();
      Legend legend1 = new Legend();
      Series series1 = new Series();
      Title title1 = new Title();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(XY_WIndows));
      tableLayoutPanel1 = new TableLayoutPanel();
      tableLayoutPanel2 = new TableLayoutPanel();
      chart1 = new Chart();
      horizontalToolStrip1 = new ToolStrip();
      panel1 = new Panel();
      label2 = new Label();
      lineTypeComboBox = new ComboBox();
      showPointsCheckBox = new CheckBox();
      label1 = new Label();
      rightRadioButton = new RadioButton();
      leftRadioButton = new RadioButton();
      tableLayoutPanel3 = new TableLayoutPanel();
      verticalToolStripLeft = new ToolStrip();
      toolStripButton1 = new ToolStripButton();
      toolStripButton2 = new ToolStripButton();
      toolStripButton3 = new ToolStripButton();
      verticalLayOutRight = new TableLayoutPanel();
      verticalToolStripRight = new ToolStrip();
      toolStrip1 = new ToolStrip();
      printToolStripButton = new ToolStripButton();
      toolStripSeparator = new ToolStripSeparator();
      copyToolStripButton = new ToolStripButton();
      tableLayoutPanel1.SuspendLayout();
      tableLayoutPanel2.SuspendLayout();
      ((ISupportInitialize)chart1).BeginInit();
      panel1.SuspendLayout();
      tableLayoutPanel3.SuspendLayout();
      verticalToolStripLeft.SuspendLayout();
      verticalLayOutRight.SuspendLayout();
      toolStrip1.SuspendLayout();
      SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      tableLayoutPanel1.BackColor = SystemColors.Window;
      tableLayoutPanel1.ColumnCount = 3;
      tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
      tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40F));
      tableLayoutPanel1.Controls.Add(tableLayoutPanel2, 1, 1);
      tableLayoutPanel1.Controls.Add(tableLayoutPanel3, 0, 1);
      tableLayoutPanel1.Controls.Add(verticalLayOutRight, 2, 1);
      tableLayoutPanel1.Dock = DockStyle.Fill;
      tableLayoutPanel1.Location = new Point(0, 0);
      tableLayoutPanel1.Name = "tableLayoutPanel1";
      tableLayoutPanel1.RowCount = 2;
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
      tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      tableLayoutPanel1.Size = new Size(695, 467);
      tableLayoutPanel1.TabIndex = 0;
      // 
      // tableLayoutPanel2
      // 
      tableLayoutPanel2.BackColor = Color.White;
      tableLayoutPanel2.ColumnCount = 1;
      tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
      tableLayoutPanel2.Controls.Add(chart1, 0, 1);
      tableLayoutPanel2.Controls.Add(horizontalToolStrip1, 0, 2);
      tableLayoutPanel2.Controls.Add(panel1, 0, 0);
      tableLayoutPanel2.Dock = DockStyle.Fill;
      tableLayoutPanel2.Location = new Point(43, 29);
      tableLayoutPanel2.Name = "tableLayoutPanel2";
      tableLayoutPanel2.RowCount = 3;
      tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel2.Size = new Size(609, 435);
      tableLayoutPanel2.TabIndex = 0;
      // 
      // chart1
      // 
      chart1.BorderlineColor = Color.Black;
      chart1.BorderlineDashStyle = ChartDashStyle.Solid;
      chartArea1.Name = "ChartArea1";
      chart1.ChartAreas.Add(chartArea1);
      chart1.Dock = DockStyle.Fill;
      legend1.Name = "Legend1";
      chart1.Legends.Add(legend1);
      chart1.Location = new Point(3, 33);
      chart1.Name = "chart1";
      series1.ChartArea = "ChartArea1";
      series1.Legend = "Legend1";
      series1.Name = "Series1";
      chart1.Series.Add(series1);
      chart1.Size = new Size(603, 369);
      chart1.TabIndex = 0;
      chart1.Text = "chart1";
      title1.BackColor = Color.FromArgb(192, 255, 192);
      title1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
      title1.Name = "Title1";
      chart1.Titles.Add(title1);
      chart1.MouseMove += chart1_MouseMove;
      // 
      // horizontalToolStrip1
      // 
      horizontalToolStrip1.BackColor = SystemColors.Window;
      horizontalToolStrip1.Dock = DockStyle.Fill;
      horizontalToolStrip1.GripStyle = ToolStripGripStyle.Hidden;
      horizontalToolStrip1.Location = new Point(0, 405);
      horizontalToolStrip1.Name = "horizontalToolStrip1";
      horizontalToolStrip1.Size = new Size(609, 30);
      horizontalToolStrip1.TabIndex = 1;
      horizontalToolStrip1.Text = "toolStrip1";
      // 
      // panel1
      // 
      panel1.BackColor = Color.White;
      panel1.Controls.Add(label2);
      panel1.Controls.Add(lineTypeComboBox);
      panel1.Controls.Add(showPointsCheckBox);
      panel1.Controls.Add(label1);
      panel1.Controls.Add(rightRadioButton);
      panel1.Controls.Add(leftRadioButton);
      panel1.Dock = DockStyle.Fill;
      panel1.Location = new Point(3, 3);
      panel1.Name = "panel1";
      panel1.Size = new Size(603, 24);
      panel1.TabIndex = 2;
      // 
      // label2
      // 
      label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      label2.AutoSize = true;
      label2.Location = new Point(330, 6);
      label2.Name = "label2";
      label2.Size = new Size(57, 13);
      label2.TabIndex = 4;
      label2.Text = "Line Type:";
      // 
      // lineTypeComboBox
      // 
      lineTypeComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      lineTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      lineTypeComboBox.FormattingEnabled = true;
      lineTypeComboBox.Location = new Point(393, 3);
      lineTypeComboBox.Name = "lineTypeComboBox";
      lineTypeComboBox.Size = new Size(121, 21);
      lineTypeComboBox.TabIndex = 3;
      lineTypeComboBox.SelectedIndexChanged += lineTypeComboBox_SelectedIndexChanged;
      // 
      // showPointsCheckBox
      // 
      showPointsCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      showPointsCheckBox.AutoSize = true;
      showPointsCheckBox.Location = new Point(520, 5);
      showPointsCheckBox.Name = "showPointsCheckBox";
      showPointsCheckBox.Size = new Size(85, 17);
      showPointsCheckBox.TabIndex = 2;
      showPointsCheckBox.Text = "Show Points";
      showPointsCheckBox.UseVisualStyleBackColor = true;
      showPointsCheckBox.CheckedChanged += showPointsCheckBox_CheckedChanged;
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new Point(3, 6);
      label1.Name = "label1";
      label1.Size = new Size(40, 13);
      label1.TabIndex = 1;
      label1.Text = "Cursor:";
      // 
      // rightRadioButton
      // 
      rightRadioButton.AutoSize = true;
      rightRadioButton.Location = new Point(120, 4);
      rightRadioButton.Name = "rightRadioButton";
      rightRadioButton.Size = new Size(72, 17);
      rightRadioButton.TabIndex = 1;
      rightRadioButton.Text = "Right Axis";
      rightRadioButton.UseVisualStyleBackColor = true;
      // 
      // leftRadioButton
      // 
      leftRadioButton.AutoSize = true;
      leftRadioButton.Checked = true;
      leftRadioButton.Location = new Point(49, 4);
      leftRadioButton.Name = "leftRadioButton";
      leftRadioButton.Size = new Size(65, 17);
      leftRadioButton.TabIndex = 0;
      leftRadioButton.TabStop = true;
      leftRadioButton.Text = "Left Axis";
      leftRadioButton.UseVisualStyleBackColor = true;
      // 
      // tableLayoutPanel3
      // 
      tableLayoutPanel3.BackColor = Color.White;
      tableLayoutPanel3.ColumnCount = 1;
      tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
      tableLayoutPanel3.Controls.Add(verticalToolStripLeft, 0, 1);
      tableLayoutPanel3.Dock = DockStyle.Fill;
      tableLayoutPanel3.Location = new Point(3, 29);
      tableLayoutPanel3.Name = "tableLayoutPanel3";
      tableLayoutPanel3.RowCount = 3;
      tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      tableLayoutPanel3.Size = new Size(34, 435);
      tableLayoutPanel3.TabIndex = 1;
      // 
      // verticalToolStripLeft
      // 
      verticalToolStripLeft.BackColor = SystemColors.Window;
      verticalToolStripLeft.Dock = DockStyle.Fill;
      verticalToolStripLeft.GripStyle = ToolStripGripStyle.Hidden;
      verticalToolStripLeft.Items.AddRange(new ToolStripItem[] { toolStripButton1, toolStripButton2, toolStripButton3 });
      verticalToolStripLeft.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
      verticalToolStripLeft.Location = new Point(0, 30);
      verticalToolStripLeft.Name = "verticalToolStripLeft";
      verticalToolStripLeft.ShowItemToolTips = false;
      verticalToolStripLeft.Size = new Size(34, 375);
      verticalToolStripLeft.TabIndex = 0;
      // 
      // toolStripButton1
      // 
      toolStripButton1.BackColor = Color.White;
      toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
      toolStripButton1.Image = (Image)resources.GetObject("toolStripButton1.Image");
      toolStripButton1.ImageTransparentColor = Color.Magenta;
      toolStripButton1.Name = "toolStripButton1";
      toolStripButton1.Size = new Size(32, 19);
      toolStripButton1.Text = "1";
      // 
      // toolStripButton2
      // 
      toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Text;
      toolStripButton2.Image = (Image)resources.GetObject("toolStripButton2.Image");
      toolStripButton2.ImageTransparentColor = Color.Magenta;
      toolStripButton2.Name = "toolStripButton2";
      toolStripButton2.Size = new Size(32, 19);
      toolStripButton2.Text = "1";
      // 
      // toolStripButton3
      // 
      toolStripButton3.BackColor = Color.White;
      toolStripButton3.DisplayStyle = ToolStripItemDisplayStyle.Text;
      toolStripButton3.ForeColor = SystemColors.ControlDarkDark;
      toolStripButton3.Image = (Image)resources.GetObject("toolStripButton3.Image");
      toolStripButton3.ImageScaling = ToolStripItemImageScaling.None;
      toolStripButton3.ImageTransparentColor = Color.Black;
      toolStripButton3.Name = "toolStripButton3";
      toolStripButton3.Size = new Size(32, 19);
      toolStripButton3.Text = "2";
      // 
      // verticalLayOutRight
      // 
      verticalLayOutRight.BackColor = Color.White;
      verticalLayOutRight.ColumnCount = 1;
      verticalLayOutRight.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
      verticalLayOutRight.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
      verticalLayOutRight.Controls.Add(verticalToolStripRight, 0, 1);
      verticalLayOutRight.Dock = DockStyle.Fill;
      verticalLayOutRight.Location = new Point(658, 29);
      verticalLayOutRight.Name = "verticalLayOutRight";
      verticalLayOutRight.RowCount = 3;
      verticalLayOutRight.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      verticalLayOutRight.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
      verticalLayOutRight.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
      verticalLayOutRight.Size = new Size(34, 435);
      verticalLayOutRight.TabIndex = 2;
      // 
      // verticalToolStripRight
      // 
      verticalToolStripRight.BackColor = Color.White;
      verticalToolStripRight.Dock = DockStyle.Fill;
      verticalToolStripRight.GripStyle = ToolStripGripStyle.Hidden;
      verticalToolStripRight.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
      verticalToolStripRight.Location = new Point(0, 30);
      verticalToolStripRight.Name = "verticalToolStripRight";
      verticalToolStripRight.ShowItemToolTips = false;
      verticalToolStripRight.Size = new Size(34, 375);
      verticalToolStripRight.TabIndex = 0;
      verticalToolStripRight.Text = "toolStrip1";
      // 
      // toolStrip1
      // 
      toolStrip1.Items.AddRange(new ToolStripItem[] { printToolStripButton, toolStripSeparator, copyToolStripButton });
      toolStrip1.Location = new Point(0, 0);
      toolStrip1.Name = "toolStrip1";
      toolStrip1.Size = new Size(695, 25);
      toolStrip1.TabIndex = 1;
      toolStrip1.Text = "toolStrip1";
      // 
      // printToolStripButton
      // 
      printToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      printToolStripButton.Image = (Image)resources.GetObject("printToolStripButton.Image");
      printToolStripButton.ImageTransparentColor = Color.Magenta;
      printToolStripButton.Name = "printToolStripButton";
      printToolStripButton.Size = new Size(23, 22);
      printToolStripButton.Text = "&Print";
      printToolStripButton.Click += printToolStripButton_Click;
      // 
      // toolStripSeparator
      // 
      toolStripSeparator.Name = "toolStripSeparator";
      toolStripSeparator.Size = new Size(6, 25);
      // 
      // copyToolStripButton
      // 
      copyToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      copyToolStripButton.Image = (Image)resources.GetObject("copyToolStripButton.Image");
      copyToolStripButton.ImageTransparentColor = Color.Magenta;
      copyToolStripButton.Name = "copyToolStripButton";
      copyToolStripButton.Size = new Size(23, 22);
      copyToolStripButton.Text = "&Copy";
      copyToolStripButton.Click += copyToolStripButton_Click;
      // 
      // XY_WIndows
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(695, 467);
      Controls.Add(toolStrip1);
      Controls.Add(tableLayoutPanel1);
      Name = "XY_WIndows";
      Text = "XY Window";
      FormClosing += XY_WIndows_FormClosing;
      tableLayoutPanel1.ResumeLayout(false);
      tableLayoutPanel2.ResumeLayout(false);
      tableLayoutPanel2.PerformLayout();
      ((ISupportInitialize)chart1).EndInit();
      panel1.ResumeLayout(false);
      panel1.PerformLayout();
      tableLayoutPanel3.ResumeLayout(false);
      tableLayoutPanel3.PerformLayout();
      verticalToolStripLeft.ResumeLayout(false);
      verticalToolStripLeft.PerformLayout();
      verticalLayOutRight.ResumeLayout(false);
      verticalLayOutRight.PerformLayout();
      toolStrip1.ResumeLayout(false);
      toolStrip1.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }

    /// <summary>
    /// Keys of the two series in chart1.Series.
    /// </summary>
    public const string SeriesLeft = "left";
    public const string SeriesRight = "right";
    private IContainer components;
    private TableLayoutPanel tableLayoutPanel1;
    private TableLayoutPanel tableLayoutPanel2;
    /// <summary>
    /// The only chart. GetChart and GetChartArea return it and its first area.
    /// </summary>
    private Chart chart1;
    /// <summary>
    /// X channel buttons, one per selected channel, with no Off button.
    /// </summary>
    private ToolStrip horizontalToolStrip1;
    private TableLayoutPanel tableLayoutPanel3;
    /// <summary>
    /// Left Y channel buttons, with an Off button first.
    /// </summary>
    private ToolStrip verticalToolStripLeft;
    /// <summary>
    /// Design-time placeholders. SelectionHasChanged and NoSelection clear them from the strip.
    /// </summary>
    private ToolStripButton toolStripButton1;
    private ToolStripButton toolStripButton2;
    private ToolStripButton toolStripButton3;
    private TableLayoutPanel verticalLayOutRight;
    private ToolStrip verticalToolStripRight;
    private Panel panel1;
    private RadioButton leftRadioButton;
    private Label label1;
    /// <summary>
    /// Only rightRadioButton.Checked is read, in chart1_MouseMove. Left is checked by default.
    /// </summary>
    private RadioButton rightRadioButton;
    /// <summary>
    /// Read by DrawGraph for marker style, and saved as ZoomWindow_PointsOn.
    /// </summary>
    private CheckBox showPointsCheckBox;
    private Label label2;
    /// <summary>
    /// Its SelectedIndex is the line type. GetLineType maps it to a chart type, and it is saved as
    /// ZoomWindow_LineType.
    /// </summary>
    private ComboBox lineTypeComboBox;
    private ToolStrip toolStrip1;
    private ToolStripButton printToolStripButton;
    private ToolStripSeparator toolStripSeparator;
    private ToolStripButton copyToolStripButton;
    #endregion
  }
}
