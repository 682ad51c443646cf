/*
 * Plots the sample values of one channel from the current selection as a single chart series. The
 * window has controls for the channel, the line style and whether points are shown, and it reports
 * the value under the mouse in the chart title. SelectionHasChanged rebuilds the channel list, and
 * setting its index fires channelComboBox_SelectedIndexChanged, which reorders mCurrentSelections
 * and calls DrawGraph. DrawGraph reads the speed, start time, units and grid values from
 * MDataSource, fills the series, pads the Y range and highlights the channel marker sample. The
 * line type and the points option are held in ZoomSettings, written by the control handlers and
 * read back by ReLoadSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using RalvivoCommon;

using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.QuickSetSettings.NeedWork;
using QuickSetSettings = InterfaceFactoryNS.QuickSetSettings;

using ManagementLayerNS.UserInterface.ChannelPannel;

namespace ManagementLayerNS.UserInterface.Windows
{
    public class ZoomWindow : SingleChartWindowSettings
    {
        /// <summary>
        /// Settings object created through ObjectFactoryBank under the zoom-window GUID; holds the
        /// line-type and points-on parameters that the controls read and write.
        /// </summary>
        public QuickSetSettings.ZoomWindow_Settings ZoomSettings { get; set; }

        public ZoomWindow(InterfaceFactoryNS.Interfaces.IDataSource storagetLayer, SelectionV2C currentSelection)
			: base(storagetLayer, currentSelection)
        {
            // InitWindow performs the same lookup again, so the property is assigned a second time
            // there.
            ZoomSettings = (ObjectFactoryBank.CreateInstance(QuickSetSettings.ZoomWindow_Settings.Load(),
                QuickSetSettings.GUID_ID.Guid_ZoomWindowSettings)) as QuickSetSettings.ZoomWindow_Settings;
        }

        /// <summary>
        /// setupInit is raised before InitializeComponent and lowered only after ReLoadSettings, so
        /// line-type changes made while the controls are being built do not write the setting back
        /// or redraw.
        /// </summary>
        protected override void InitWindow()
        {   
            ZoomSettings = (ObjectFactoryBank.CreateInstance(QuickSetSettings.ZoomWindow_Settings.Load(),
                QuickSetSettings.GUID_ID.Guid_ZoomWindowSettings)) as QuickSetSettings.ZoomWindow_Settings;

            ZoomSettings.GetParameters(QuickSetSettings.QS_ZoomWindowKey.ZoomWindow_PointsOn).GetBool();
            setupInit = true;
            InitializeComponent();

            // The item order must match ChartLineTypeE and the switch in GetLineType, because both
            // convert directly between the enum value and the combo index.
            lineTypeComboBox.Items.Clear();
            lineTypeComboBox.Items.Add(Line_STRING);
            lineTypeComboBox.Items.Add(Point_STRING);
            lineTypeComboBox.Items.Add(Spline_STRING);
            lineTypeComboBox.Items.Add(StepLine_STRING);

            ReLoadSettings();
            setupInit = false;
        }

        /// <summary>
        /// The stored enum value is used as the combo index as it stands, e.g. a stored value of 2
        /// selects the third item, Spline; a value outside 0..3 would make the SelectedIndex setter
        /// throw.
        /// </summary>
        protected override void ReLoadSettings()
        {
            QuickSetSettings.XYWindow_Settings.ChartLineTypeE lineType
                = (QuickSetSettings.XYWindow_Settings.ChartLineTypeE)ZoomSettings.GetParameters(QuickSetSettings.QS_ZoomWindowKey.ZoomWindow_LineType).GetENUM();
            lineTypeComboBox.SelectedIndex = (int)lineType;
            // Setting Checked fires showPointsCheckBox_CheckedChanged, which has no setupInit
            // guard, so loading also writes the value back and redraws.
            showPointsCheckBox.Checked = ZoomSettings.GetParameters(QuickSetSettings.QS_ZoomWindowKey.ZoomWindow_PointsOn).GetBool();
        }

        private void showPointsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            ZoomSettings.SetParameters(QuickSetSettings.QS_ZoomWindowKey.ZoomWindow_PointsOn, showPointsCheckBox.Checked, QuickFlags.kQuickNotSetOptionFlag);
            ReLoadChart();
        }

        /// <summary>
        /// Outside initialisation, the index is stored as a ChartLineTypeE and the chart is redrawn
        /// so that DrawGraph applies the new type through GetLineType.
        /// </summary>
        private void lineTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!setupInit)
            {
                ZoomSettings.SetParameters(QuickSetSettings.QS_ZoomWindowKey.ZoomWindow_LineType, ((QuickSetSettings.XYWindow_Settings.ChartLineTypeE)lineTypeComboBox.SelectedIndex), QuickFlags.kQuickNotSetOptionFlag);
                ReLoadChart();
            }
        }

        /// <summary>
        /// Maps the combo index to a chart type; -1 (nothing selected) and any index above 3 fall
        /// back to Line.
        /// </summary>
        private SeriesChartType GetLineType()
        {
            int index = lineTypeComboBox.SelectedIndex;

            if (index < 0)
                return SeriesChartType.Line;

            switch (index)
            {
                case 0:
                    return SeriesChartType.Line;
                case 1:
                    return SeriesChartType.Point;
                case 2:
                    return SeriesChartType.Spline;
                case 3:
                    return SeriesChartType.StepLine;
            }

            return SeriesChartType.Line;
        }

        /// <summary>
        /// Keeps the MyClone result as mCurrentSelections, which the channel handler later reorders
        /// with SetFirstChannel.
        /// </summary>
        protected override void SelectionHasChanged(SelectionV2C newSelections)
        {
            mCurrentSelections = newSelections.MyClone();

            // Get current selection before clearing it.
            int index = channelComboBox.SelectedIndex;

            // Clearing drops the selection; the channel handler ignores a negative index, so
            // nothing is drawn here.
            channelComboBox.Items.Clear();
            // With nothing selected the plotted points are removed and the channel combo is
            // disabled.
            if (!mCurrentSelections.HasSelection)
            {
                ZoomChart.Series.Clear();

                channelComboBox.Enabled = false;
                return;
            }

            channelComboBox.Enabled = true;

            foreach (VirtualChannelIndex channel in mCurrentSelections.ChannelSelected)
            {
                channelComboBox.Items.Add("Channel " + channel.DisplayValue.ToString());
            }

            // Keeps the previous position if it still exists, e.g. index 2 stays with three
            // channels but becomes 0 with two; because the index was -1 after Clear, either
            // assignment fires the handler, and the handler draws.
            if (index >= 0 && index < mCurrentSelections.Count)
            {
                channelComboBox.SelectedIndex = index;
            }
            else
            {
                channelComboBox.SelectedIndex = 0;
            }
        }

        protected override void ReLoadChart()
        {
            DrawGraph(mCurrentSelections);
        }

        /// <summary>
        /// Passes the list position to SetFirstChannel; DrawGraph then reads GetRecordChannelIndex
        /// from the same selection object.
        /// </summary>
        private void channelComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = channelComboBox.SelectedIndex;

            if (mCurrentSelections == null || index < 0)
                return;

            mCurrentSelections.SetFirstChannel(index);

            DrawGraph(mCurrentSelections);
        }

        protected override System.Windows.Forms.DataVisualization.Charting.ChartArea GetChartArea()
        {
            return ZoomChart.ChartAreas[0];
        }

        protected override System.Windows.Forms.DataVisualization.Charting.Chart GetChart()
        {
            return this.ZoomChart;
        }

        /// <summary>
        /// Replaces the designer series with one named ZOOM_STRING and fixes the axis, cursor and
        /// zoom behaviour; the cursors are not user-driven because ZoomChart_MouseMove places them
        /// itself.
        /// </summary>
        protected override void SetUpChart()
        {
            ZoomChart.Series.Clear();
            Series series = ZoomChart.Series.Add(ZOOM_STRING);

            ChartArea ChartArea = GetChartArea();
            ChartArea.AxisY.Enabled = AxisEnabled.True;

            // Set the format of the data lables
            ChartArea.AxisY.LabelStyle.Format = "###,##0.000";
            ChartArea.AxisX.LabelStyle.Format = "###,##0.000";

            ChartArea.AxisX.Enabled = AxisEnabled.True;
            ChartArea.AxisX.Enabled = AxisEnabled.True;
            ChartArea.AxisX.LabelStyle.Enabled = true;

            // Disable showing certain data.
            ChartArea.AxisY2.Enabled = AxisEnabled.False;
            ChartArea.AxisY2.LabelStyle.Enabled = false;

            ChartArea.AxisY.Title = string.Empty;
            ChartArea.AxisY2.Title = string.Empty;

            // Set up the data series
            series.ChartType = GetLineType();
            series.XValueType = ChartValueType.Double;
            series.YValueType = ChartValueType.Double;
            series.MarkerStyle = MarkerStyle.None;
            series.IsVisibleInLegend = false;

            // Selection.

            ChartArea.CursorX.IsUserEnabled = false;
            ChartArea.CursorY.IsUserEnabled = false;
            ChartArea.CursorX.IsUserSelectionEnabled = false;
            ChartArea.CursorY.IsUserSelectionEnabled = false;
            ChartArea.CursorX.LineColor = System.Drawing.Color.Navy;
            ChartArea.CursorX.LineWidth = 1;
            ChartArea.CursorX.LineDashStyle = ChartDashStyle.Dot;
            ChartArea.CursorX.Interval = 0.0;
            ChartArea.CursorY.LineColor = System.Drawing.Color.Navy;
            ChartArea.CursorY.LineWidth = 1;
            ChartArea.CursorY.LineDashStyle = ChartDashStyle.Dot;
            ChartArea.CursorY.Interval = 0.0;

            // Disable zooming.
            ChartArea.AxisX.ScaleView.Zoomable = false;
            ChartArea.AxisY.ScaleView.Zoomable = false;
            ChartArea.AxisX.IsLogarithmic = false;

            ApplyGlobalSettings(ChartArea, true, false);
        }

        /// <summary>
        /// Rebuilds the chart only when no series exists and clears the old points on every call;
        /// it stops early, leaving the series empty, when the selection is null or no speed is
        /// found.
        /// </summary>
        private void DrawGraph(SelectionV2C newSelection)
        {
            if (ZoomChart.Series.Count < 1)
                SetUpChart();

            ZoomChart.Series[0].Points.Clear();

            if (newSelection == null)
                return;

            float minValue = float.MaxValue;
            float maxValue = float.MinValue;

            ECorderSpeed Speed_Local = null;
            DateTime StartTime_Local;
            IVirtualUnits mUnits_Local = null;
            // Fetches the sample speed, the start time and the units for the selected record and
            // channel; Speed and mUnitsVerticalLeft are kept for ZoomChart_MouseMove.
            MDataSource.FindRecordSpeedAndStartTime(newSelection.GetRecordChannelIndex, out Speed_Local, out StartTime_Local,out mUnits_Local);
            Speed = Speed_Local;
            mUnitsVerticalLeft = mUnits_Local;

            if (Speed == null)
                return;


            this.Text = ZOOM_WINDOWS_TITLE_STRING + newSelection.GetRecordChannelIndex.Channel.DisplayValue.ToString();

            ChartArea ChartArea = GetChartArea();
            ChartArea.AxisX.Title = SECONDS_STRING;
            if (mUnitsVerticalLeft != null)
            {
                ChartArea.AxisY.Title = mUnitsVerticalLeft.UnitsVName;
            }

            DateTime tempDateTime = DataTimes.GetMin;
            // Real-time data has a start time other than DataTimes.GetMin; its points get X values
            // in seconds that step by the sample interval, while other data uses AddY, so X is
            // left to the chart.
            bool isRealTime = Speed != null && StartTime_Local != tempDateTime;

            if (isRealTime)
            {
                StartTime_Local.AddSeconds(newSelection.SelectionStart.Seconds);
            }

            double start = newSelection.SelectionStart.Seconds;
            // StartTime lets ZoomChart_MouseMove turn an X value back into a point index.
            StartTime = start;

            IEnumerable<float> values = MDataSource.GridValues(newSelection);

            string format;
            // The label format and the rounding precision for the X axis are both derived from the
            // sample interval.
            int  axisXDecPlaceTest = FindDecPlace(Speed.SampleIntervalInSeconds, out format);
            ChartArea.AxisX.LabelStyle.Format = format;

            // Start is incremented one less because the time is alway moved forward one sample after adding.
            ChartArea.AxisX.Minimum = Math.Round(start-(start*0.0001), axisXDecPlaceTest);

            IVirtualUnits vunits = MDataSource.VChan_UNits(newSelection.RecordVChannelIndexSelected);

            // The channel's decimal places round each plotted value and the Y readout in
            // ZoomChart_MouseMove.
            newSelection.DecimalPlace = (int)vunits.DecimalPlaces;

            foreach (float value1 in values)
            {
                double newValue = Math.Round(value1, newSelection.DecimalPlace);

                if (isRealTime)
                {
                    ZoomChart.Series[0].Points.AddXY(start, newValue);
                    start = start + Speed.SampleIntervalInSeconds;
                }
                else
                {
                    ZoomChart.Series[0].Points.AddY(newValue);
                }

                // The range is tracked on the raw values, not on the rounded ones.
                minValue = Math.Min(minValue, value1);
                maxValue = Math.Max(maxValue, value1);
            }

            // Widen the vertical range a little beyond the data.
            int decimalPlacesY = 3;

            // Skipped when there are no values, because min stays at float.MaxValue, above max.
            // e.g. data 2..4: span 2, padding 0.2, axis 1.8..4.2; flat data at 5: span becomes
            // 0.1, axis 4.99..5.01.
            if (maxValue >= minValue)
            {
                double low = maxValue - minValue;
                if (low == 0.0)
                    low = 0.1;

                ChartArea.AxisY.Minimum = Math.Round(minValue - (low * 0.1), decimalPlacesY, MidpointRounding.AwayFromZero);
                double Maximum = Math.Round(maxValue + (low * 0.1), decimalPlacesY, MidpointRounding.AwayFromZero);
                // If rounding to three places leaves no span, the maximum is set just above the
                // largest value instead.
                if (ChartArea.AxisY.Minimum >= Maximum)
					Maximum = maxValue + 0.0001;

                ChartArea.AxisY.Maximum = Maximum;
            }

            // Mark the marker point.
            long startsample, endsample, currentsample;
            // Gets the sample numbers covered by the selection, capped by MaxSamples; the marker
            // is drawn only when its sample lies between start and end.
            bool validArea = MDataSource.GetStartStopPointsFromSelection(newSelection, out currentsample, out startsample, out endsample, MaxSamples);


            ChannelMarkerInfo markerInfo = new ChannelMarkerInfo(newSelection.GetRecordChannelIndex.Channel);
            // Series-wide marker style from the checkbox; the marker sample overrides it per point
            // below.
            ZoomChart.Series[0].MarkerStyle = (showPointsCheckBox.Checked) ? MarkerStyle.Circle : MarkerStyle.None;

            if (validArea && markerInfo.MarkerEnabled
                     && markerInfo.MarkerSample >= startsample && markerInfo.MarkerSample <= endsample)
            {
                Chart chart = GetChart();
                // Converts the absolute marker sample to a point index, e.g. start 1000 and marker
                // 1005 give point 5.
                int zoomIndex = (int)(markerInfo.MarkerSample - startsample);

                // An index outside the plotted points is logged as a warning and the method
                // returns before the chart type is applied on this pass.
                if (zoomIndex < 0 || zoomIndex >= chart.Series[0].Points.Count)
                {
                    RalvivoCommon.DebugAssertError.LogEvent(EventE.AssertOnly16, IssueLevelE.Warning, "Bad index for marker on zoom windows:" + zoomIndex.ToString());
                    return;
                }

                DataPoint point = chart.Series[0].Points[zoomIndex];

                point.MarkerStyle = MarkerStyle.Diamond;
                point.MarkerSize = 10;
                point.MarkerColor = Color.Magenta;
                point.MarkerBorderColor = Color.Red;
                point.MarkerBorderWidth = 1;
                chart.Series[0].Points[zoomIndex] = point;
                point.MarkerStyle = MarkerStyle.Diamond;

            }

            // Applied last on each redraw, so a line-type change takes effect on the next
            // DrawGraph.
            ZoomChart.Series[0].ChartType = GetLineType();
        }

        /// <summary>
        /// Finds the nearest sample to the mouse X, snaps both cursors to it and shows its X and Y
        /// in the chart title; any exception is ignored and the title is left unchanged.
        /// </summary>
        private void ZoomChart_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                ChannelMarkerInfo markerInfo = ChannelMarkerInfo.GetChannelMarkerInfo;
                double xValue = GetChartArea().AxisX.PixelPositionToValue(e.X);
                GetChartArea().AxisY.PixelPositionToValue(e.Y);

                if (Speed != null && mUnitsVerticalLeft != null)
                {
                    double interval = Speed.SampleIntervalInSeconds;
                    // e.g. StartTime 10, interval 0.01 and mouse X 10.053 give round(5.3) = point
                    // 5.
                    int index = (int)Math.Round((xValue - StartTime) / interval);

                    if (GetChart().Series[0].Points.Count > index && index>=0)
                    {
                        double x = GetChart().Series[0].Points[index].XValue;
                        double y = GetChart().Series[0].Points[index].YValues[0];

                        float x1 = (float)GetChartArea().AxisX.ValueToPixelPosition(x);
                        float y1 = (float)GetChartArea().AxisY.ValueToPixelPosition(y);
                        GetChartArea().CursorX.SetCursorPixelPosition(new PointF(x1, y1), true);
                        GetChartArea().CursorY.SetCursorPixelPosition(new PointF(x1, y1), true);

                        string xDeltaValue = string.Empty;
                        string yDeltaValue = string.Empty;
                        float markerY = 0f;
                        double markerX = 0;

                        // With a marker set, both readouts become differences from the marker; the
                        // Y difference is shown only when the marker belongs to the plotted
                        // channel, otherwise the plain Y value is shown.
                        if (markerInfo.MarkerEnabled)
                        {
                            xDeltaValue = "Δ";
                            yDeltaValue = "Δ";
                            MDataSource.GetMarkerValue(new RecordVChannelIndex(mCurrentSelections.GetRecordChannelIndex.Record,
                                                       markerInfo.VChannel, 0), out markerY, out markerX);

                            if (mCurrentSelections.GetRecordChannelIndex.Channel != markerInfo.VChannel)
                            {
                                markerY = 0;
                                yDeltaValue = string.Empty;
                            }
                        }

                        // The X readout is rounded to a whole number of sample intervals, e.g. X
                        // 10.053, marker 10 and interval 0.01 give 5 intervals, shown as about
                        // 0.05.
                        double xround = (int)Math.Round((xValue - markerX) / interval) * interval;
                        GetChart().Titles[0].Text = "X: " + xDeltaValue + xround.ToString(System.Globalization.CultureInfo.InvariantCulture)
                                                  + " (s),  Y: " + yDeltaValue + Math.Round((y - markerY), mCurrentSelections.DecimalPlace).ToString(System.Globalization.CultureInfo.InvariantCulture)
                                                  + " " + mUnitsVerticalLeft.UnitsVName;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Cancels the close and hides the window so this instance can be shown again.
        /// </summary>
        private void ZoomWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Hide the window so it can be shown again
            if (e.Cancel)
                return;

            e.Cancel = true;

            // OnFormClosing raises FormClosing again, which re-enters this handler; the e.Cancel
            // check at the top makes that second call return at once.
            OnFormClosing(e);

            this.Hide();
        }

        private void printToolStripButton_Click(object sender, EventArgs e)
        {
            printDoc(true, ZoomChart);
        }

        private void copyToolStripButton_Click(object sender, EventArgs e)
        {
            CopyChartToClipboard(ZoomChart);
        }

        /// <summary>
        /// Builds a right-click menu over the chart; the menu's Tag holds the mouse event so
        /// AddMarker can recover the clicked pixel position.
        /// </summary>
        private void RightMouseActions(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            System.Windows.Forms.ContextMenu menu = new System.Windows.Forms.ContextMenu();

            // Add marker.
            menu.Tag = e;

            ChannelMarkerInfo markerInfo = new ChannelMarkerInfo(this.mCurrentSelections.GetRecordChannelIndex.Channel);

            System.Windows.Forms.MenuItem item1 = new System.Windows.Forms.MenuItem(ManagementLayerNS.UserInterface.ChannelPannel.Panel_LanguageSupport.GetString("Channel_GraphPannelView_Marker_Add", "Add Marker"),
                                                                new EventHandler(AddMarker));
            item1.Tag = System.Windows.Forms.Cursor.Position;
            menu.MenuItems.Add(item1);
            

            // Clear Marker is offered only when the plotted channel already has a marker.
            if (markerInfo.MarkerEnabled)
            {
                menu.MenuItems.Add(new System.Windows.Forms.MenuItem(ManagementLayerNS.UserInterface.ChannelPannel.Panel_LanguageSupport.GetString("Channel_GraphPannelView_Marker_Clear", "Clear Marker"),
                                               new EventHandler(ClearMarker)));
            }


            menu.Show(this, new System.Drawing.Point(e.X, e.Y));
 
        }

        private void ClearMarker(Object sender, EventArgs e)
        {
            ChannelMarkerInfo.SetMarker();
        }

        /// <summary>
        /// Picks the plotted point nearest the clicked X and stores it as an absolute sample
        /// number, the reverse of the zoomIndex calculation in DrawGraph.
        /// </summary>
        private void AddMarker(Object sender, EventArgs e)
        {
            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            if (item == null || item.Parent.Tag == null)
            {
                return;
            }

            System.Windows.Forms.MouseEventArgs mouseEvent = ((System.Windows.Forms.MouseEventArgs)item.Parent.Tag);
            double xValue = GetChartArea().AxisX.PixelPositionToValue(mouseEvent.X);
            RecordVChannelIndex indexrec = this.mCurrentSelections.GetRecordChannelIndex;

            Series series = GetChart().Series[0];
            int findzoomindex = -1;
            for (int i = 0; i < series.Points.Count; i++)
            {
                // Takes the first point at or beyond the click; e.g. points at 1.00 and 1.01 with
                // a click at 1.004 give distances 0.004 and 0.006, so the earlier point wins, and
                // on a tie the later point is chosen.
                if (series.Points[i].XValue >= xValue)
                {
                    // The first point has no predecessor to compare against, and the last point is
                    // taken without comparison.
                    if (series.Points.Count == (i + 1) || i == 0)
                    {
                        findzoomindex = i;
                        break;

                    }
                    double a1 = (xValue - series.Points[i - 1].XValue);
                    double a2 = series.Points[i].XValue - xValue;
                    if (a1 < a2)
                    {
                        findzoomindex = i - 1;
                        break;
                    }
                    else
                    {
                        findzoomindex = i;
                        break;
                    }

                }

            }
            // Selection area valid?
            long startsample, endsample, currentsample;
            bool validArea = MDataSource.GetStartStopPointsFromSelection(mCurrentSelections, out currentsample, out startsample, out endsample, MaxSamples);
            if (!validArea)
                return;


            // Marker sample = selection start sample + point index.
            ChannelMarkerInfo.SetMarker(indexrec.Channel, (int)startsample + findzoomindex);
        }

        /// <summary>
        /// Disposes the component container, if one exists, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a one-column table with a 20-pixel top row, the chart filling the middle row
        /// and a 40-pixel bottom row for the control panel; the tool strip sits directly on the
        /// form. The chart's single title is the Titles[0] that ZoomChart_MouseMove writes to, and
        /// the designer series is replaced in SetUpChart.
        /// </summary>
        private void InitializeComponent()
        {
            ChartArea chartArea3 = new ChartArea();
            Legend legend3 = new Legend();
            Series series3 = new Series();
            Title title3 = new Title();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ZoomWindow));
            panel1 = new System.Windows.Forms.Panel();
            label2 = new System.Windows.Forms.Label();
            lineTypeComboBox = new System.Windows.Forms.ComboBox();
            showPointsCheckBox = new System.Windows.Forms.CheckBox();
            channelComboBox = new System.Windows.Forms.ComboBox();
            label1 = new System.Windows.Forms.Label();
            ZoomChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            toolStrip1 = new System.Windows.Forms.ToolStrip();
            printToolStripButton = new System.Windows.Forms.ToolStripButton();
            toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            copyToolStripButton = new System.Windows.Forms.ToolStripButton();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomChart)).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            toolStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(label2);
            panel1.Controls.Add(lineTypeComboBox);
            panel1.Controls.Add(showPointsCheckBox);
            panel1.Controls.Add(channelComboBox);
            panel1.Controls.Add(label1);
            panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(3, 375);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(641, 34);
            panel1.TabIndex = 1;
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(363, 9);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(57, 13);
            label2.TabIndex = 9;
            label2.Text = "Line Type:";
            // 
            // lineTypeComboBox
            // 
            lineTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            lineTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            lineTypeComboBox.FormattingEnabled = true;
            lineTypeComboBox.Location = new System.Drawing.Point(426, 6);
            lineTypeComboBox.Name = "lineTypeComboBox";
            lineTypeComboBox.Size = new System.Drawing.Size(121, 21);
            lineTypeComboBox.TabIndex = 8;
            lineTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.lineTypeComboBox_SelectedIndexChanged);
            // 
            // showPointsCheckBox
            // 
            showPointsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            showPointsCheckBox.AutoSize = true;
            showPointsCheckBox.Location = new System.Drawing.Point(553, 10);
            showPointsCheckBox.Name = "showPointsCheckBox";
            showPointsCheckBox.Size = new System.Drawing.Size(85, 17);
            showPointsCheckBox.TabIndex = 7;
            showPointsCheckBox.Text = "Show Points";
            showPointsCheckBox.UseVisualStyleBackColor = true;
            showPointsCheckBox.CheckedChanged += new System.EventHandler(this.showPointsCheckBox_CheckedChanged);
            // 
            // channelComboBox
            // 
            channelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            channelComboBox.FormattingEnabled = true;
            channelComboBox.Location = new System.Drawing.Point(64, 8);
            channelComboBox.Name = "channelComboBox";
            channelComboBox.Size = new System.Drawing.Size(121, 21);
            channelComboBox.TabIndex = 6;
            channelComboBox.SelectedIndexChanged += new System.EventHandler(this.channelComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(9, 11);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(49, 13);
            label1.TabIndex = 5;
            label1.Text = "Channel:";
            // 
            // ZoomChart
            // 
            chartArea3.Name = "ChartArea1";
            this.ZoomChart.ChartAreas.Add(chartArea3);
            this.ZoomChart.Cursor = System.Windows.Forms.Cursors.Default;
            this.ZoomChart.Dock = System.Windows.Forms.DockStyle.Fill;
            legend3.Name = "Legend1";
            this.ZoomChart.Legends.Add(legend3);
            this.ZoomChart.Location = new System.Drawing.Point(3, 23);
            this.ZoomChart.Name = "ZoomChart";
            series3.ChartArea = "ChartArea1";
            series3.Legend = "Legend1";
            series3.Name = "Series1";
            this.ZoomChart.Series.Add(series3);
            this.ZoomChart.Size = new System.Drawing.Size(641, 346);
            this.ZoomChart.TabIndex = 0;
            this.ZoomChart.Text = "chart1";
            title3.BackColor = Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            title3.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            title3.Name = "Title1";
            this.ZoomChart.Titles.Add(title3);
            this.ZoomChart.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RightMouseActions);
            this.ZoomChart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZoomChart_MouseMove);
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(this.ZoomChart, 0, 1);
            tableLayoutPanel1.Controls.Add(panel1, 0, 2);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tableLayoutPanel1.Size = new System.Drawing.Size(647, 412);
            tableLayoutPanel1.TabIndex = 1;
            // 
            // toolStrip1
            // 
            toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            printToolStripButton,
            toolStripSeparator,
            copyToolStripButton});
            toolStrip1.Location = new System.Drawing.Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new System.Drawing.Size(647, 25);
            toolStrip1.TabIndex = 2;
            toolStrip1.Text = "toolStrip1";
            // 
            // printToolStripButton
            // 
            printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            printToolStripButton.Image = (Image)resources.GetObject("printToolStripButton.Image");
            printToolStripButton.ImageTransparentColor = Color.Magenta;
            printToolStripButton.Name = "printToolStripButton";
            printToolStripButton.Size = new System.Drawing.Size(23, 22);
            printToolStripButton.Text = "&Print";
            printToolStripButton.Click += new System.EventHandler(this.printToolStripButton_Click);
            // 
            // toolStripSeparator
            // 
            toolStripSeparator.Name = "toolStripSeparator";
            toolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // copyToolStripButton
            // 
            copyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            copyToolStripButton.Image = (Image)resources.GetObject("copyToolStripButton.Image");
            copyToolStripButton.ImageTransparentColor = Color.Magenta;
            copyToolStripButton.Name = "copyToolStripButton";
            copyToolStripButton.Size = new System.Drawing.Size(23, 22);
            copyToolStripButton.Text = "&Copy image to clipboard";
            copyToolStripButton.Click += new System.EventHandler(this.copyToolStripButton_Click);
            // 
            // ZoomWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(647, 412);
            Controls.Add(toolStrip1);
            Controls.Add(tableLayoutPanel1);
            this.Name = "ZoomWindow";
            this.Text = "Zoom Window";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ZoomWindow_FormClosing);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomChart)).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        /// <summary>
        /// True while InitWindow builds and loads the controls; the line-type handler checks it
        /// before writing settings.
        /// </summary>
        private bool setupInit;
        private IContainer components;
        private Panel panel1;
        private ComboBox channelComboBox;
        private Label label1;
        private Chart ZoomChart;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStrip toolStrip1;
        private ToolStripButton printToolStripButton;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripButton copyToolStripButton;
        private CheckBox showPointsCheckBox;
        private Label label2;
        private ComboBox lineTypeComboBox;
    }
}
