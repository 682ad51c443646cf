/*
 * Provides the shared chart behaviour behind one channel strip in a chart table: building the
 * chart area, scaling axes, plotting samples, and handling selections and the cursor. GetChartView
 * and ScaleChartControl return null here, so the chart methods work only in subclasses that
 * override them. UpdateChannelState binds the panel to a document collection and record channel.
 * SetUpGraph or SetUpNewGraphForInputAmplifier then rebuild the chart area, and AddDataCommon,
 * AddTimePoints or AddDataRollingChart fill series while GraphProperties.TimeXInterval counts the
 * points plotted. Quick-set display settings decide colours, grid lines, cursor lines and whether
 * the X axis shows seconds from block start or clock time. Mouse and selection events go out
 * through the stored delegate or as notification-centre messages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ManagementLayerNS.Channel_Management;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.QuickSetSettings.NeedWork;
using ralviVoUsbEngine;
using ralviVoUsbEngine.Sampling;
using RalvivoCommon;
using ApplicationGlobals = InterfaceFactoryNS.ApplicationGlobals;
using ClassId = InterfaceFactoryNS.ClassId;
using DBug = RalvivoCommon.DebugAssertError;
using MessageId = InterfaceFactoryNS.MessageId;
using PayLoadType = InterfaceFactoryNS.PayLoadType;
using TimeSpan = System.TimeSpan;
using RalvivoThreadsV2 = InterfaceFactoryNS.RalvivoThreadsV2;
using EventE = RalvivoCommon.EventE;
using IssueLevelE = RalvivoCommon.IssueLevelE;
using System.Globalization;


namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    /// <summary>
    /// Base class for Channel Pannels 
    /// 
    /// Management Layer/View Interface 
    /// </summary>
    public class ChannelPannelBase : UserControl
    {

        /// <summary>
        /// Each member name is turned into a string by GetSeriesName and used as a lookup key. The
        /// key names the single chart area and the fixed series, so renaming a member changes the
        /// keys the chart is searched with.
        /// </summary>
        public enum SeriesNameE
        {
            BackGroundSeries,
            ResponseSeries,
            TimeSeries,
            /// <summary>
            /// SetUpNewGraph adds this series with a single zero point so the chart has something
            /// to draw before any data exists. AddDataCommon and AddTimePoints remove it when real
            /// points first arrive.
            /// </summary>
            PlaceHolderSeries,              //Needed for some reason
            ChartAreaSeries,
            ActiveResponseSeries
        }

        /// <summary>
        /// Returns the member's name, so ChartAreaSeries gives "ChartAreaSeries". The same string
        /// must be used wherever the area or series is created and wherever it is looked up.
        /// </summary>
        public string GetSeriesName(SeriesNameE pick)
        {
            return Enum.GetName(typeof(ChannelPannelBase.SeriesNameE), pick);
        }

        /// <summary>
        /// Gets the m parent table layout panel.
        /// </summary>
        protected ChartTableLayoutPanel mParentTableLayoutPanel;

        /// <summary>
        /// The number of samples currently shown on the rolling chart.
        /// </summary>
        private long NumberOfSamplesOnDisplay;

        /// <summary>
        /// The current size of the rolling chart window.
        /// </summary>
        private long CurrentWindowSize;

        /// <summary>
        /// Gets the management collection.
        /// </summary>
        /// <value>
        /// The management collection.
        /// </value>
        public IManagementObjectCollection ManagementObjectCollection { get; private set; }

        /// <summary>
        /// Gets the mouse moved call back delegate.
        /// </summary>
        /// <value>
        /// The mouse moved call back delegate.
        /// </value>
        protected MouseMovedDelegate MouseMovedCallBackDelegate { get; private set; }

        /// <summary>
        /// Gets or sets the channel table layout panel.
        /// </summary>
        /// <value>
        /// The channel table layout panel.
        /// </value>
        protected TableLayoutPanel ChannelTableLayoutPanel { get; set; }

        /// <summary>
        /// Allows the unit convertion dialog.
        /// </summary>
        /// <returns></returns>
        public virtual bool AllowUnitConvertionDialog()
        {
            // Subclasses return true to allow the unit conversion dialog; the base panel refuses
            // it.
            return false;
        }


        /// <summary>
        /// Gets the speed.
        /// </summary>
        /// <value>
        /// The speed.
        /// </value>
        protected ECorderSpeed ChannelSpeed { get; set; }

        /// <summary>
        /// Gets the chart.
        /// </summary>
        /// <returns></returns>
        public System.Windows.Forms.DataVisualization.Charting.Chart GetChart()
        {
            // Throws when GetChartView returns null, as it does in this base class. Every
            // chart-touching method below therefore depends on a subclass override.
            return GetChartView().GetChart;
        }

        /// <summary>
        /// Gets the chart view.
        /// </summary>
        /// <returns></returns>
        public virtual GraphPannelView GetChartView()
        {
            return null;
        }

        /// <summary>
        /// Gets the scale chart control.
        /// </summary>
        /// <returns></returns>
        public virtual ScaleChartControl ScaleChartControl()
        {
            return null;
        }

        /// <summary>
        /// Gets the graph properties.
        /// </summary>
        /// <value>
        /// The graph properties.
        /// </value>
        public GraphProperties GraphProperties { get; private set; }


        /// <summary>
        /// Gets the record channel.
        /// </summary>
        /// <value>
        /// The record channel.
        /// </value>
        public RecordVChannelIndex RChannel { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelPannelBase" /> class.
        /// </summary>
        public ChannelPannelBase()
        {
            // The parameterless constructor leaves the panel unbound: the record channel is the
            // default, and there is no mouse callback, speed or document collection. A null
            // ChannelSpeed is passed on unchanged to mouse callbacks until a subclass sets it.
            GraphProperties = new GraphProperties();
            RChannel = RecordVChannelIndex.Default;
            MouseMovedCallBackDelegate = null;
            ChannelSpeed = null;
        }

        #region Fields

        /// <summary>
        /// The Y chart sample mode
        /// </summary>
        private ChartSampleE mYChartSampleMode = ChartSampleE.GrowMode;

        /// <summary>
        /// The m date time
        /// </summary>
        private DateTime mDateTime = DataTimes.GetUTcTimeNow;

        /// <summary>
        /// Sets the graphs y axis min and max to the range values passed.
        /// </summary>
        /// <param name="area">The area.</param>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maxium.</param>
        private void SetYAxis(ref ChartArea area, double min, double max)
        {
            // Keeps the Y axis non-empty. When min is not below max, the axis becomes min ± 0.1.
            // For example, min = max = 3 gives a 2.9 to 3.1 axis. If min is greater than max, max
            // is ignored and the same ±0.1 band around min is used.
            if (min < max)
            {
                area.AxisY.Maximum = max;
                area.AxisY.Minimum = min;
            }
            else
            {
                area.AxisY.Maximum = (min + 0.1);
                area.AxisY.Minimum = (min - 0.1);
            }
        }
        #endregion

        #region Initializer

        /// <summary>
        /// Sets the state of the channel.
        /// </summary>
        /// <param name="mouseMovedDelegate">The mouse moved delegate.</param>
        /// <param name="storage">The storage.</param>
        /// <param name="unitsForCurrentChannel">The units for current channel.</param>
        /// <param name="rChan">The record channel.</param>
        /// <param name="diaplayMode">The diaplay mode.</param>
        /// <param name="parent">The parent.</param>
        public ChannelPannelBase(MouseMovedDelegate mouseMovedDelegate, IManagementObjectCollection storage, IVirtualUnits unitsForCurrentChannel, RecordVChannelIndex rChan, DisplayModeE diaplayMode, ChartTableLayoutPanel parent) : this()
        {
            // Chains to the parameterless constructor first, so GraphProperties exists before
            // UpdateChannelState writes the display mode and units into it.
            UpdateChannelState(mouseMovedDelegate, storage, unitsForCurrentChannel, rChan, parent, diaplayMode);
        }

        /// <summary>
        /// Sets the width of the channel table layout panel.
        /// </summary>
        /// <param name="scalePannel">The scale pannel.</param>
        /// <param name="ControlPannel">The controlPannel.</param>
        public void SetWidths(int scalePannel, int ControlPannel)
        {
            // Does nothing until a subclass has assigned the layout panel.
            if (ChannelTableLayoutPanel == null)
                return;

            // Only the outer scale and control columns are resized, and only in the three-column
            // layout. The middle chart column keeps its style, and other layouts are left
            // untouched.
            if ( ChannelTableLayoutPanel.ColumnStyles.Count == 3 )
            {
                ChannelTableLayoutPanel.ColumnStyles[0].Width = scalePannel;
                ChannelTableLayoutPanel.ColumnStyles[2].Width = ControlPannel;
            }
        }

        /// <summary>
        /// Gets the column widths.
        /// </summary>
        /// <returns></returns>
        public string OutputWidths()
        {
            if (ChannelTableLayoutPanel == null)
                return "";

            // For a three-column layout the result looks like " Coloum widths 40 - 100 - 60". Any
            // other column count gives an empty string.
            int numberOfColumns = ChannelTableLayoutPanel.ColumnStyles.Count;
            string widths = "";
            if ( numberOfColumns == 3 )
                widths = String.Format(" Coloum widths {0} - {1} - {2}", ChannelTableLayoutPanel.ColumnStyles[0].Width, ChannelTableLayoutPanel.ColumnStyles[1].Width, ChannelTableLayoutPanel.ColumnStyles[2].Width);

            return widths;
            
        }

        /// <summary>
        /// Updates the state of the channel.
        /// </summary>
        /// <param name="mouseMovedDelegate">The mouse moved delegate.</param>
        /// <param name="storage">The storage.</param>
        /// <param name="unitsForCurrentChannel">The units for current channel.</param>
        /// <param name="rChan">The record channel.</param>
        /// <param name="diaplayMode">The dipplayMode.</param>
        /// <param name="parent"> The ChartTableLayoutPanel reference</param>
        public void UpdateChannelState(MouseMovedDelegate mouseMovedDelegate, IManagementObjectCollection storage, IVirtualUnits unitsForCurrentChannel, RecordVChannelIndex rChan, ChartTableLayoutPanel parent, DisplayModeE diaplayMode)
        {
            // Rebinds an existing panel as well as initialising a new one. Each call replaces the
            // collection, channel, callback and parent, but not the chart contents.
            if (GraphProperties == null)
                GraphProperties = new GraphProperties();

            GraphProperties.DisplayMode = diaplayMode;
            ManagementObjectCollection = storage;
            RChannel = rChan;
            MouseMovedCallBackDelegate = mouseMovedDelegate;
            mParentTableLayoutPanel = parent;

            // Stores the result of CloneVMe rather than the caller's object. Later edits through
            // ChannelUnits in non-scope modes therefore change only this panel's units.
            GraphProperties.UnitsForChannel = unitsForCurrentChannel != null ? unitsForCurrentChannel.CloneVMe() : null;

        }
        #endregion

        #region Data

        /// <summary>
        /// Gets or sets the channel scale.
        /// </summary>
        /// <value>
        /// The channel scale.
        /// </value>
        public ChannelScaleValue ChannelScale
        {
            get
            {
                // Scale values live in the document quick set, keyed by this panel's record
                // channel. The getter returns null while no collection is bound.
                if (ManagementObjectCollection != null)
                {
                    return ManagementObjectCollection.GetDocumentQuickSet.GetScaleValuesForVirtualChannel(RChannel);

                }
                return null;
            }
            set
            {
                if (ManagementObjectCollection == null)
                    return;

                // Writes the scale back to the document before redrawing, so other views reading
                // the quick set see the new scale. In scope mode a GraphInvalid message for this
                // record channel is registered here, and UpdateGraphAfterScaleChanged registers
                // one again.
                ManagementObjectCollection.GetDocumentQuickSet.SetScaleValuesForVirtualChannel(RChannel, value);

                if ( GraphProperties.DisplayMode == DisplayModeE.ScopeModeE )
                {
                    EventMessageV2 message = new EventMessageV2(ClassId.ManagementLayerE,
                        ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread,
                        MessageId.GraphInvalidE, PayLoadType.RecordChannel, RChannel);
                    NotificationCenterV2.GetNc().RegisterEvent(message);

                }

                UpdateGraphAfterScaleChanged();
            }
        }

        /// <summary>
        /// Updates the graph.
        /// </summary>
        private void UpdateGraphAfterScaleChanged()
        {

            // Non-scope panels redraw themselves directly through UpdateGraph. Scope mode instead
            // posts GraphInvalid on the main thread so the scope display is rebuilt elsewhere.
            if (ManagementObjectCollection == null)
                return;
            if (GraphProperties.DisplayMode != DisplayModeE.ScopeModeE)
                UpdateGraph();
            else
            {
                EventMessageV2 message = new EventMessageV2(ClassId.ManagementLayerE,
                    ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread,
                    MessageId.GraphInvalidE, PayLoadType.RecordChannel, RChannel);
                NotificationCenterV2.GetNc().RegisterEvent(message);
            }
        }

        /// <summary>
        /// Gets or sets the channel units.
        /// </summary>
        /// <value>
        /// The channel units.
        /// </value>
        public IVirtualUnits ChannelUnits
        {
            get
            {
                // Outside scope mode the panel's own units take priority. If those are unset, the
                // getter falls back to the document's units for the channel. Scope mode always
                // reads the document and returns a CloneVMe result, so changes to the returned
                // object do not reach the document.
                if (GraphProperties.DisplayMode != DisplayModeE.ScopeModeE)
                {
                    if (GraphProperties != null && GraphProperties.UnitsForChannel != null)
                        return GraphProperties.UnitsForChannel;
                }
                if (ManagementObjectCollection != null)
                {
                    return ManagementObjectCollection.GetDocumentQuickSet.GetUnitsForVirtualChannel(RChannel).CloneVMe(); ;
                }
                return null;
            }
            set
            {
                // The write target mirrors the getter. Non-scope modes keep the units locally in
                // GraphProperties, while scope mode stores them in the document quick set for this
                // record channel. Both paths then redraw or post an invalidation.
                if (GraphProperties.DisplayMode != DisplayModeE.ScopeModeE)
                {
                    GraphProperties.UnitsForChannel = value;
                }
                else if (ManagementObjectCollection != null)
                {
                    ManagementObjectCollection.GetDocumentQuickSet.SetUnitsForVirtualChannel(RChannel, value);
                }
                UpdateGraphAfterScaleChanged();
            }
        }

        #endregion
        #region Graph

        /// <summary>
        /// Gets the graph X axis interval.
        /// </summary>
        /// <returns></returns>
        private DateTimeIntervalType GraphXAxisInterval()
        {
            // Picks the grid interval type from the Time_Format display setting: Seconds when time
            // counts from block start, Hours for any clock-time format.
            var displatSettings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_DisplaySettings) as QuickSet_DisplaySettings;
            var axisParam = displatSettings.GetParameters(QuickSetDisplaySettingsKey.Time_Format);
            if (axisParam.GetENUM() == (int)DataTimes.TimeFormat.FromStartOfBlockE)
                return DateTimeIntervalType.Seconds;
            return DateTimeIntervalType.Hours;
        }

        /// <summary>
        /// Gets the graph X axis chart value type.
        /// </summary>
        /// <returns></returns>
        private ChartValueType GraphXAxisChartValueType()
        {
            // Matches GraphXAxisInterval: X values are plain numbers (seconds since block start)
            // in FromStartOfBlock format and date-times otherwise. NewSeries and ScaleGraph apply
            // this to every series.
            var displatSettings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_DisplaySettings) as QuickSet_DisplaySettings;
            var axisParam = displatSettings.GetParameters(QuickSetDisplaySettingsKey.Time_Format);
            if (axisParam.GetENUM() == (int)DataTimes.TimeFormat.FromStartOfBlockE)
                return ChartValueType.Single;
            return ChartValueType.Time;
        }

        /// <summary>
        /// Gets the graph Y axis chart value type.
        /// </summary>
        /// <returns></returns>
        private ChartValueType GraphYAxisChartValueType()
        {
            return ChartValueType.Single;
        }

        /// <summary>
        /// Gets the graph Y axis interval.
        /// </summary>
        /// <returns></returns>
        private DateTimeIntervalType GraphYAxisInterval()
        {
            return DateTimeIntervalType.Number;
        }

        /// <summary>
        /// Channels the name.
        /// </summary>
        /// <returns></returns>
        public string ChannelName()
        {
            // Requires a bound collection; unlike ChannelScale there is no null check, so calling
            // this before UpdateChannelState throws.
            return ManagementObjectCollection.StoragetLayer.GetMasterDataStore().GlobalSettingForChannels.ChannelGlobalSetting(RChannel.Channel).ChannelNames;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is time pannel.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is time pannel; otherwise, <c>false</c>.
        /// </value>
        private bool AmITimePannel
        {
            get
            {
                // Compares the exact runtime type, so only TimePannel instances count; a class
                // derived from TimePannel would be treated as a data panel. Many methods branch on
                // this to hide Y values, change colours or skip unit scaling.
                return GetType() == typeof(TimePannel);
            }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Resets the time.
        /// </summary>
        public void ResetTime()
        {
            GraphProperties.ResetTime();
        }

        /// <summary>
        /// Resets the graph.
        /// </summary>
        public void ResetGraph()
        {
            // Forgets series names and the active page and resets time in GraphProperties. It does
            // not remove series from the chart itself.
            GraphProperties.SeriesNameList.Clear();
            GraphProperties.ActivePage = string.Empty;
            ResetTime();
        }

        /// <summary>
        /// Sets up graph.
        /// </summary>
        public void SetUpGraph()
        {
            // Same bookkeeping reset as ResetGraph, followed by a full chart rebuild through
            // SetUpNewGraph.
            GraphProperties.SeriesNameList.Clear();
            GraphProperties.ActivePage = string.Empty;
            ResetTime();
            SetUpNewGraph();
        }

        /// <summary>
        /// Sets the state of the sampling.
        /// </summary>
        /// <param name="sampling">if set to <c>true</c> [sampling].</param>
        public virtual void SetSamplingState(bool sampling, bool hardware_connected)
        {
        }

        /// <summary>
        /// Scales the graph.
        /// </summary>
        /// <param name="numberOfSamples">The number of samples.</param>
        /// <param name="totalSamplesPlaned">The total samples planed.</param>
        /// <param name="speed"></param>
        /// <param name="firstDate"></param>
        public void ScaleGraph(long numberOfSamples, long totalSamplesPlaned, ECorderSpeed speed, DataTimes firstDate = null)
        {
            // Throws if the chart has no area named ChartAreaSeries, so SetUpGraph or
            // SetUpNewGraphForInputAmplifier must have run first.
            Chart chart = GetChart();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];


            // Without a start date the X axis counts seconds from block start.
            if (firstDate == null)
                firstDate = new DataTimes(DataTimes.TimeFormat.FromStartOfBlockE, DataTimes.GetMin, false);

            // Data panels take their Y range from the channel units rounded to two significant
            // digits; the time panel has no Y scale. Missing units or base units abort the call
            // before the X axis is touched.
            if (!AmITimePannel)
            {
                var units = ChannelUnits;
                var vchan = ManagementObjectCollection.StoragetLayer.VirtualChannelData(RChannel);
                DBug.Assert(units != null, "Assert()");
                if (units == null || units.BaseUnits == null)
                    return;

                double minV = units.MinVScale;
                double maxV = units.MaxVScale;
                minV = RoundToSignificantDigits(minV, 2);
                maxV = RoundToSignificantDigits(maxV, 2);
                SetYAxis(ref area, minV, maxV); ;
            }

            int series = chart.Series.Count;


            // With no samples the X axis keeps its previous range and the series keep their X
            // value type.
            if (numberOfSamples > 0)
            {

                if (AmITimePannel)
                    if (area.AxisX.LabelStyle.Enabled == false)
                        area.AxisX.LabelStyle.Enabled = true;
                ChartValueType chartValueType = GraphXAxisChartValueType();
                if (firstDate.MyTimeFormat == DataTimes.TimeFormat.FromStartOfBlockE)
                {

                    area.AxisX.Minimum = 0;
                    // The full planned length is shown only in scope mode with a known total;
                    // otherwise the axis ends at the samples received. For example, 5000 samples
                    // at 1000 samples per second give a 0 to 5 second axis.
                    if ((totalSamplesPlaned == 0) || (mYChartSampleMode != ChartSampleE.ScopeMode))
                        area.AxisX.Maximum = ((double)numberOfSamples / speed.SamplesPerSecond);
                    else
                        area.AxisX.Maximum = (totalSamplesPlaned / speed.SamplesPerSecond);
                }
                else
                {
                    // Clock-time axes use OLE Automation dates. The range runs from the block
                    // start to start + samples × interval, so 1000 samples at 0.001 s add one
                    // second.
                    area.AxisX.Minimum = (firstDate.MyDataTime.ToOADate());
                    area.AxisX.LabelStyle.Format = @"HH:mm:ss.FFF tt";
                    area.AxisX.Maximum = (firstDate.MyDataTime.AddSeconds(numberOfSamples * speed.SampleIntervalInSeconds).ToOADate());
                }


                // Every series, the time series included, is switched to the X value type for the
                // current time format so points line up on the shared axis.
                foreach (Series serie in chart.Series)
                {
                    serie.XValueType = chartValueType;
                }
            }

        }

        /// <summary>
        /// News the series.
        /// </summary>
        /// <param name="seriesName">Name of the series.</param>
        /// <param name="activePage">if set to <c>true</c> [active page].</param>
        /// <param name="markerShown">if set to <c>true</c> [marker shown].</param>
        /// <returns></returns>
        private Series NewSeries(string seriesName, bool activePage, bool markerShown = true)
        {
            // Records the series name in GraphProperties. The first series created, or any created
            // as active, becomes ActivePage, which other code uses to choose the series to read
            // from.
            GraphProperties.SeriesNameList.Add(seriesName);
            if (activePage || GraphProperties.ActivePage == string.Empty)
                GraphProperties.ActivePage = seriesName;

            var series = GetChart().Series.Add(seriesName);
            // Line is used when a marker may be shown because AddDataCommon styles one data point
            // with a marker. FastLine is used otherwise, for example for the time response series.
            if (markerShown)
                series.ChartType = SeriesChartType.Line;
            else
                series.ChartType = SeriesChartType.FastLine;
            series.XValueType = GraphXAxisChartValueType();
            series.YValueType = GraphYAxisChartValueType();
            series.MarkerStyle = MarkerStyle.None;
            series.IsVisibleInLegend = false;

            // Colour and dash style depend on whether this is the active page; an invalid channel
            // leaves the chart defaults.
            ApplyGlobalSettings(RChannel.Channel, series, activePage);
            return series;
        }

        /// <summary>
        /// checks if the series already exist or not .
        /// </summary>
        /// <param name="chart">The chart.</param>
        /// <param name="newSeries">The new series.</param>
        /// <returns></returns>
        private bool SeriesAlreadyExist(Chart chart, string newSeries)
        {
            // An empty collection returns false before the name scan.
            if (chart.Series == null)
            {
                return false;
            }
            if (chart.Series.Count == 0)
            {
                return false;
            }
            // The collection is enumerated as Series and matched by exact, case-sensitive name.
            return ((System.Collections.IEnumerable)chart.Series).Cast<Series>().Any(t => t.Name == (newSeries));
        }

        /// <summary>
        /// Rounds to significant digits.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="digits">The digits.</param>
        /// <returns></returns>
        private static double RoundToSignificantDigits(double d, int digits)
        {
            // Zero would make Log10 return negative infinity, so it is returned directly.
            if (d == 0)
                return 0;

            // The scale is the power of ten just above |d|, so d / scale falls in [0.1, 1). For
            // example, d = 123.4 gives scale 1000, 0.1234 rounds to 0.12, and the result is 120.
            // For d = -0.0456 the scale is 0.1 and the result is -0.046.
            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(d))) + 1);
            return scale * Math.Round(d / scale, digits);
        }

        /// <summary>
        /// Updates the Y Axis scale.
        /// </summary>
        private void UpdateYAxisScale()
        {
            // Without units the axis falls back to -10 to 10, the same default StartSampling uses.
            var units = ChannelUnits;
            ChartArea area = GetChart().ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            if( units == null )
                SetYAxis(ref area, -10, 10);
            else
                SetYAxis(ref area, units.MinVScale, units.MaxVScale);

        }

        /// <summary>
        /// Starts the sampling.
        /// </summary>
        /// <param name="totalNumberOfSamples">The total number of samples.</param>
        public void StartSampling(int totalNumberOfSamples)
        {
            // Reads the chart scroll mode into mYChartSampleMode; ScaleGraph later checks it for
            // ScopeMode to decide whether the X axis spans the planned total.
            var displatSettings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_DisplaySettings) as QuickSet_DisplaySettings;
            var param = displatSettings.GetParameters(QuickSetDisplaySettingsKey.Sampling_ChartScrollMode);
            mYChartSampleMode = (ChartSampleE)param.GetENUM();            
            // Units are read before ResetGraph; the reset clears only series names, active page
            // and time, and leaves the units alone.
            IVirtualUnits units = ChannelUnits;            

            ResetGraph();

            Chart chart = GetChart();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];

            // Fixes the X start at zero and sets the Y range before samples arrive; the X maximum
            // is left for ScaleGraph.
            area.AxisX.Minimum = 0;
            if (units != null)
            {
                SetYAxis(ref area, units.MinVScale, units.MaxVScale);
            }
            else
            {
                SetYAxis(ref area, -10, 10); //if it approaches zero we get issues
            }
        }

        /// <summary>
        /// Sets up new graph common.
        /// </summary>
        /// <returns></returns>
        private Chart SetUpNewGraphCommon()
        {
            // Leaves layout suspended; each caller resumes it after finishing its own area setup.
            SuspendLayout();
            Chart chart = GetChart();

            // Removes every area and series, including the placeholder and any page series, so the
            // method always starts from an empty chart with one area named ChartAreaSeries.
            chart.ChartAreas.Clear();
            chart.Series.Clear();

            ChartArea area = new ChartArea(GetSeriesName(SeriesNameE.ChartAreaSeries));
            area.AxisX.Title = "";
            area.AxisY.Title = string.Empty;
            chart.ChartAreas.Add(area);
            area.CursorX.IsUserEnabled = false;
            area.CursorY.IsUserEnabled = false;
            area.CursorX.IsUserSelectionEnabled = false;
            area.CursorY.IsUserSelectionEnabled = false;
            area.AxisX.ScaleView.Zoomable = false;
            area.AxisY.ScaleView.Zoomable = false;
            area.AxisX.IsLogarithmic = false;
            

            area.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
            

            // The time panel tracks a single TimeSeries name in place of the names NewSeries would
            // record.
            if (AmITimePannel)
            {
                GraphProperties.SeriesNameList.Clear();
                GraphProperties.SeriesNameList.Add(GetSeriesName(SeriesNameE.TimeSeries));
            }
            return chart;

        }

        /// <summary>
        /// Converts the style.
        /// </summary>
        /// <param name="myStyle">My style.</param>
        /// <returns></returns>

        private ChartDashStyle ConvertStyle(ApplicationGlobals.MyChartDashStyle myStyle)
        {
            // Only NotSet and Dot are mapped specially: Dot draws as ChartDashStyle.Dash, and
            // every other value becomes Solid.
            if (myStyle == ApplicationGlobals.MyChartDashStyle.NotSet)
                return ChartDashStyle.NotSet;
            if (myStyle == ApplicationGlobals.MyChartDashStyle.Dot)
                return ChartDashStyle.Dash;
            return ChartDashStyle.Solid;
        }

        /// <summary>
        /// Applies the global settings.
        /// </summary>
        /// <param name="vChan">The v channel.</param>
        /// <param name="series">The series.</param>
        /// <param name="activePage">if set to <c>true</c> [active page].</param>
        private void ApplyGlobalSettings(VirtualChannelIndex vChan, Series series, bool activePage)
        {
            IGlobalSettings globalS = ManagementObjectCollection.StoragetLayer.GetMasterDataStore().GlobalSettingForChannels;
            // The global settings are fetched before this check, so a bound collection is required
            // even for an invalid channel.
            if(!vChan.Valid())
                return;

            IGlobalChannelSettings settings = globalS.ChannelGlobalSetting(vChan);
            // The nested if without braces means the else at the bottom belongs to the time-panel
            // test: data panels get page colours and the time panel gets LightCoral.
            if( !AmITimePannel )
                if (activePage)
                {
                    // The active page uses the channel's own colour and dash style from the global
                    // channel settings.
                    series.Color = ApplicationGlobals.GetColor(settings.ColorIndex);
                    series.BorderDashStyle = ConvertStyle(settings.StyleIndex);
                }
                else
                {
                    // Non-active pages are overlays: they share the overlay colour and style from
                    // the document display settings, whatever their channel.
                    IDisplaySettings displatSettings = ManagementObjectCollection.GetDocumentQuickSet.GetIDisplaySettings();
                    var colorIndex = (ApplicationGlobals.ColorListE) displatSettings.GetParameters(QuickSetDisplaySettingsKey.Overlay_Line_Color).GetENUM();
                    var dashStyle = (ApplicationGlobals.MyChartDashStyle)displatSettings.GetParameters(QuickSetDisplaySettingsKey.Overlay_Line_Style).GetENUM();
                    series.Color = ApplicationGlobals.GetColor(colorIndex);
                    series.BorderDashStyle = ConvertStyle(dashStyle);
                }
            else
            {
                // AddDataCommon later makes the time panel's series transparent, so this colour
                // shows only on series drawn by other paths.
                series.Color = Color.LightCoral;
            }
        }

        /// <summary>
        /// Sets up new graph for selected mode.
        /// </summary>
        private void SetUpNewGraph()
        {
            // SetUpNewGraphCommon calls SuspendLayout again, so this method resumes layout twice.
            SuspendLayout();

            // Builds a fresh area, then configures axes for either the time panel (X only, no grid
            // line style) or a data panel (user X cursor and selection). Sizing, unit labels and
            // display settings follow, with the placeholder added last.
            Chart chart = SetUpNewGraphCommon();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            // LabelStyle is disabled here for both panel kinds. DisplaySetting then enables the X
            // axis itself, and ScaleGraph turns time-panel labels back on once samples exist.
            area.AxisX.Enabled = AmITimePannel ? AxisEnabled.True : AxisEnabled.False;
            area.AxisX.LabelStyle.Enabled = false;
            area.AxisY2.Enabled = AxisEnabled.False;
            area.AxisY2.LabelStyle.Enabled = false;
            area.AxisY.Title = string.Empty;
            area.AxisY2.Title = string.Empty;

            if (AmITimePannel)
            {
                // Inside this branch AmITimePannel is true, so the Y axis is always disabled here.
                area.AxisY.Enabled = AmITimePannel ? AxisEnabled.False : AxisEnabled.True;
                area.AxisX.MajorGrid.Enabled = false;
                area.AxisX.LineDashStyle = ChartDashStyle.NotSet;

            }
            else
            {
                area.CursorX.IsUserEnabled = true;
                area.CursorX.IsUserSelectionEnabled = true;
                area.AxisX.Title = "";
            }
            // Runs after the area setup but before the placeholder is added, so the placeholder's
            // name is never put in SeriesNameList.
            ResetGraph();
            GraphSizeCheck(AmITimePannel);
            UnitsHaveChanged();          
            DisplaySetting(AmITimePannel);

            // The placeholder carries one point at Y = 0 and is removed by the first data or time
            // points.
            chart.Series.Add(GetSeriesName(SeriesNameE.PlaceHolderSeries));
            chart.Series[GetSeriesName(SeriesNameE.PlaceHolderSeries)].Points.AddY(0);

            
            // Data panels pull current channel information from a new coordinator for this record
            // and pass it to UpdateChannel, which does nothing in this class. The time panel skips
            // it.
            ChannelCoordinatorI channelCoordinator = new Channel_Management.ChannelCoordinator(ManagementObjectCollection, RChannel.Record);
            if (channelCoordinator != null && !AmITimePannel)
            {
                VirtualChannelInformation channe = channelCoordinator.GetChannelInfo(RChannel.Channel);
                if (channe != null)
                    UpdateChannel(channe);
            }
            ResumeLayout();
            ResumeLayout();
        }

        /// <summary>
        /// Displays the setting.
        /// </summary>
        /// <param name="timeAxis">if set to <c>true</c> [time axis].</param>
        public void DisplaySetting(bool timeAxis)
        {
            // Applies grid, grid colour and cursor line settings from the display settings to the
            // only chart area. It is called from both graph setup paths and requires that area to
            // exist.
            QuickSet_DisplaySettings displatSettings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_DisplaySettings) as QuickSet_DisplaySettings;
            bool majorGrid = (bool)displatSettings.GetParameters(QuickSetDisplaySettingsKey.Graticule_Show);
            bool dotOrDash = (bool)displatSettings.GetParameters(QuickSetDisplaySettingsKey.Graticule_LineGraticule);

            var colorIndex = (ApplicationGlobals.ColorListE)displatSettings.GetParameters(QuickSetDisplaySettingsKey.Graticule_Color).GetENUM();
            Color colorValue = ApplicationGlobals.GetColor(colorIndex);

            Chart chart = GetChart();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            area.CursorX.SelectionColor = ApplicationGlobals.ChartAreasSelectionColor;
            area.CursorY.SelectionColor = ApplicationGlobals.ChartAreasSelectionColor;

            area.AxisX.LineWidth = 1;
            area.AxisX.MajorGrid.LineColor = colorValue;


            // Input amplifier mode hides X labels and leaves the X major grid unchanged; the other
            // modes follow the Graticule_Show setting.
            if (GraphProperties.DisplayMode == DisplayModeE.InputAmplifierE)
            {
                area.AxisX.LabelStyle.Enabled = false;
            }
            else
            {
                area.AxisX.MajorGrid.Enabled = majorGrid;
            }
            // Enables the X axis after the mode-specific branch, overriding the Disabled state
            // SetUpNewGraph set for data panels.
            area.AxisX.Enabled = AxisEnabled.True;
            area.AxisX.MajorGrid.LineColor = colorValue;
            area.AxisX.MinorGrid.Enabled = majorGrid;
            area.AxisY.LineWidth = 1;
            area.AxisY.MajorGrid.Enabled = majorGrid;
            area.AxisY.MajorGrid.LineColor = colorValue;
            area.AxisY.MinorGrid.Enabled = false;
            area.AxisY2.Enabled = AxisEnabled.False;
            area.AxisY2.LabelStyle.Enabled = false;

            // The X grid offset type follows the time format (Seconds or Hours); the Y grid offset
            // is numeric.
            area.AxisX.MajorGrid.IntervalOffsetType = GraphXAxisInterval();
            area.AxisX.MinorGrid.LineColor = colorValue;
            if (dotOrDash)
            {
                area.AxisX.MinorGrid.LineDashStyle = ChartDashStyle.Solid;
            }
            else
            {
                area.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            }

            area.AxisY.MinorGrid.IntervalOffsetType = GraphYAxisInterval();

            if (dotOrDash)
            {
                area.AxisY.MinorGrid.LineDashStyle = ChartDashStyle.Solid;
            }
            else
            {
                area.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
            }

            area.AxisX.MajorGrid.LineColor = colorValue;

            bool showCursor = (bool)displatSettings.GetParameters(QuickSetDisplaySettingsKey.WaveformCursorLine_Enable);
            // Index 0 is the single area created by SetUpNewGraphCommon, the same area looked up
            // by name above.
            System.Windows.Forms.DataVisualization.Charting.Cursor yCursor = chart.ChartAreas[0].CursorY;
            System.Windows.Forms.DataVisualization.Charting.Cursor xCursor = chart.ChartAreas[0].CursorX;

            yCursor.SelectionColor = ApplicationGlobals.ChartAreasSelectionColor;

            // When the cursor line is enabled, both cursors take the configured colour and dash
            // style at width 1. When it is disabled, only their dash styles are cleared to NotSet.
            if (showCursor)
            {
                var cursorChart = (ApplicationGlobals.ColorListE)displatSettings.GetParameters(QuickSetDisplaySettingsKey.WaveformCursorLine_Color).GetENUM();
                var cusorStyle = (ApplicationGlobals.MyChartDashStyle)displatSettings.GetParameters(QuickSetDisplaySettingsKey.WaveformCursorLine_Style).GetENUM();
                Color chartColor = ApplicationGlobals.GetColor(cursorChart);
                xCursor.LineColor = chartColor;
                yCursor.LineColor = chartColor;
                xCursor.LineWidth = 1;
                xCursor.LineDashStyle = ConvertStyle(cusorStyle);
                xCursor.Interval = 0;
                yCursor.LineWidth = 1;
                yCursor.LineDashStyle = ConvertStyle(cusorStyle);
                yCursor.Interval = 0;
            }
            else
            {
                area.CursorY.LineDashStyle = ChartDashStyle.NotSet;
                area.CursorX.LineDashStyle = ChartDashStyle.NotSet;
            }


        }

        /// <summary>
        /// Sets up new graph for input amplifier.
        /// </summary>
        public void SetUpNewGraphForInputAmplifier()
        {
            // The display mode is set before the common setup so that GraphSizeCheck picks the
            // fixed input-amplifier plot position and DisplaySetting hides the X labels.
            GraphProperties.DisplayMode = DisplayModeE.InputAmplifierE;
            ResetGraph();

            // SetUpNewGraphCommon suspends layout once and this method resumes it once; unlike
            // SetUpNewGraph, no placeholder series is added.
            Chart chart = SetUpNewGraphCommon();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];


            Color gridColour = Color.LavenderBlush;
            // Grid and tick spacing of 0.1 are in the X unit chosen by GraphXAxisInterval.
            area.AxisX.MajorGrid.Interval = 0.1;
            area.AxisX.MajorTickMark.Interval = 0.1;
            area.AxisX.MajorTickMark.Enabled = false;
            area.AxisX.MajorGrid.IntervalType = GraphXAxisInterval();
            area.AxisX.LabelStyle.IntervalType = GraphXAxisInterval();
            area.AxisX.MajorTickMark.IntervalType = GraphXAxisInterval();
            area.AxisY.Title = string.Empty;
            area.AxisY2.Title = string.Empty;
            GraphSizeCheck(false);
            UnitsHaveChanged();
            DisplaySetting(true);

            ResumeLayout();
        }

        /// <summary>
        /// Numbers the of points added.
        /// </summary>
        /// <returns></returns>
        public int NumberOfPointsAdded()
        {
            // TimeXInterval is the running index of the next point, so this counts points plotted
            // since the last time reset, not the points now in the chart.
            return GraphProperties.TimeXInterval;
        }

        /// <summary>
        /// Gets the data point collection.
        /// </summary>
        /// <returns></returns>
        public DataPointCollection GetDataPointCollection(out double min, out double max)
        {
            // Returns the live point collection of the series chosen by
            // GetSingleSeriesName(false), together with the current X axis bounds as out values.
            // Changes to the returned collection change the chart.
            Chart chart = GetChart();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            min = area.AxisX.Minimum;
            max = area.AxisX.Maximum;
            return chart.Series[GraphProperties.GetSingleSeriesName(false)].Points;
        }

        /// <summary>
        /// Times the format.
        /// </summary>
        /// <param name="rChan"></param>
        /// <param name="speed">The speed.</param>
        /// <returns></returns>
        protected DataTimes TimeFormat(RecordVChannelIndex rChan, out ECorderSpeed speed)
        {
            // Builds the start time of a record channel in the display's time format and returns
            // the record's speed through the out parameter.
            DataTimes.TimeFormat format = DataTimes.TimeFormat.FromStartOfBlockE;
            IManagement management = ManagementObjectCollection.ManagementLayer;
            QuickSet_DisplaySettings displatSettings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_DisplaySettings) as QuickSet_DisplaySettings;

            // Without a management layer the speed falls back to the default, an informational
            // event is logged, and the time starts at DataTimes.GetMin from block start.
            if (management == null)
            {
                speed = ECorderSpeed.Default;
                DBug.LogEvent(EventE.AppWarning, IssueLevelE.Informational, "Could not find channel (" + rChan.Channel.Value + ") time or speed ! ");
                return new DataTimes(format, DataTimes.GetMin, false);
            }
            DateTime StartTime;
            IVirtualUnits actualUnits;
            
            management.FindRecordSpeedAndStartTime(rChan, out speed, out StartTime, out actualUnits);
            bool useUTCTime = false;
            DateTime date = StartTime;
            // The format comes from the Time_Format setting, replacing the FromStartOfBlock
            // default chosen above.
            format = (DataTimes.TimeFormat) displatSettings.GetParameters(QuickSetDisplaySettingsKey.Time_Format).GetENUM();
            if (format != DataTimes.TimeFormat.FromStartOfBlockE)
            {
                if (format == DataTimes.TimeFormat.TimeOfDayE)
                {
                    useUTCTime = (bool)displatSettings.GetParameters(QuickSetDisplaySettingsKey.Time_DisplayDateUTCE);

                    // Time of day is converted to local time unless UTC display is enabled; other
                    // clock formats keep the start time unchanged.
                    if (!useUTCTime)
                        date = StartTime.ToLocalTime();
                }
            }

            return new DataTimes(format, date, useUTCTime);

        }
        /// <summary>
        /// Adds the data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="speed">The speed.</param>
        /// <param name="channel">The channel position.</param>
        /// <param name="minMaxUsed"></param>
        /// <param name="myAverage"></param>
        /// <param name="decimation"></param>
        /// <param name="units"></param>
        /// <returns></returns>
        public int AddData(IDataEnumeratorTemplateV2<float> data, ECorderSpeed speed, int channel, bool minMaxUsed, AverageComponents myAverage, int decimation, IVirtualUnits units = null)
        {
            // Setting ChannelUnits also redraws: non-scope panels rescale Y before the new points
            // are plotted, and scope panels post an invalidation.
            if ( units != null)
                ChannelUnits = units.CloneVMe();


            // Used only for its MarkerEnabled flag, which decides whether AddDataCommon places the
            // marker point.
            ChannelMarkerInfo channelMarkerInfo = new ChannelMarkerInfo(new VirtualChannelIndex(channel));
                
            // The return value is the number of points this call plotted, measured as the change
            // in TimeXInterval. For example, 100 before and 250 after returns 150.
            int begin = GraphProperties.TimeXInterval;
            AddDataCommon(data, speed, 0, true, GetSeriesName(SeriesNameE.ActiveResponseSeries), minMaxUsed, myAverage, channelMarkerInfo.MarkerEnabled, units);
            return GraphProperties.TimeXInterval - begin;

        }

        /// <summary>
        /// Adds the data series.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="speed">The speed.</param>
        /// <param name="page">The page.</param>
        /// <param name="minMaxUsed"></param>
        /// <param name="average"></param>
        /// <param name="markerEnabled"></param>
        /// <param name="units"></param>
        /// <returns>
        /// The time used by the channel
        /// </returns>
        public double AddDataSeries(IMyEnumerator<float> data, ECorderSpeed speed, int page, bool activePage, bool minMaxUsed, AverageComponents average, bool markerEnabled, IVirtualUnits units = null)
        {
            // Non-active pages get their own series named, for example, "Page 3". The active page
            // always writes to ActiveResponseSeries, so its page number is not used. The page
            // argument passed on is always 0.
            string seriesName = @"Page " + page;
            if (activePage)
                seriesName = GetSeriesName(SeriesNameE.ActiveResponseSeries);
            return AddDataCommon(data, speed, 0, activePage, seriesName, minMaxUsed, average, markerEnabled, units);
        }

        /// <summary>
        /// Stops the graph updates.
        /// </summary>
        public void StopGraphUpdates()
        {
            StartGraphUpDates(false);
        }

        /// <summary>
        /// Starts the graph up dates.
        /// </summary>
        /// <param name="start">if set to <c>true</c> [start].</param>
        public void StartGraphUpDates(bool start = true)
        {
            // Suspending and resuming act on every series; calls should be paired so that the
            // chart redraws again once updates resume.
            Chart chart = GetChart();

            foreach (Series series in chart.Series)
            {
                if (series != null)
                {
                    if (start)
                        series.Points.ResumeUpdates();
                    else
                        series.Points.SuspendUpdates();
                }
            }

        }

        /// <summary>
        /// Changes the zoom.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="samplePerPoint">The sample per point.</param>
        public void ChangeZoom(bool enabled, ZoomRatesE samplePerPoint)
        {
            // The view is always zoomed to X 0 to 0.1 in axis units.
            Chart chart = GetChart();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            double start = 0;
            double length = .1;

            area.AxisX.ScaleView.Zoom(start, length);

            // Only the time panel shows a styled scroll bar and auto-scrolls with the zoom flag.
            // Data panels turn off auto-scroll and both scroll bars, so scrolling is driven from
            // the time panel through ZoomWindowMoved.
            if (AmITimePannel)
            {
                area.AxisX.ScrollBar.Size = 16;
                area.AxisX.ScaleView.SmallScrollMinSizeType = DateTimeIntervalType.Milliseconds;
                area.AxisX.ScrollBar.ButtonStyle = ScrollBarButtonStyles.All;
                area.AxisX.ScrollBar.BackColor = Color.FromName(KnownColor.Control.ToString());
                area.AxisX.ScrollBar.ButtonColor = Color.FromName(KnownColor.ControlLight.ToString());
                area.AxisX.ScrollBar.LineColor = Color.FromName(KnownColor.MenuText.ToString());
                area.CursorX.AutoScroll = enabled;
                area.AxisX.ScrollBar.IsPositionedInside = false;
            }
            else
            {
                area.CursorX.AutoScroll = false;
                area.AxisY.ScrollBar.Enabled = false;
                area.AxisX.ScrollBar.Enabled = false;
            }
        }

        /// <summary>
        /// Zooms the window moved.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="length">The length.</param>
        public void ZoomWindowMoved(double start, double length)
        {
            // Applies a zoom window chosen elsewhere, such as the time panel's scroll position, so
            // all panels show the same X range.
            Chart chart = GetChart();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            area.AxisX.ScaleView.Zoom(start, length);
        }

        /// <summary>
        /// Adds the data common.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="speed">The speed.</param>
        /// <param name="page">The page.</param>
        /// <param name="activePage">if set to <c>true</c> [active page].</param>        
        /// <param name="seriesName">Name of the series.</param>
        /// <param name="minMaxUsed"></param>
        /// <param name="myAverage"></param>
        /// <param name="markerShown"></param>
        /// <param name="units"></param>
        /// <returns>
        /// The time used by the channel
        /// </returns>
        public double AddDataCommon(IMyEnumerator<float> data, ECorderSpeed speed, int page, bool activePage, string seriesName, bool minMaxUsed, AverageComponents myAverage, bool markerShown, IVirtualUnits units = null)
        {
            // Appends or overwrites points in the named series, tracking the Y min and max in
            // GraphProperties and feeding an optional average. X values are seconds from block
            // start: TimeXInterval × Decimation / SamplesPerSecond. The return value is the X of
            // the last point handled.
            Chart chart = GetChart();
            if (AmITimePannel)
            {
                Visible = true;
            }
            var numberOfPoints = GraphProperties.TimeXInterval;
            // A missing series is created with the active-page, colour and line-type rules in
            // NewSeries.
            if (!SeriesAlreadyExist(chart, seriesName))
            {
                NewSeries(seriesName, activePage, markerShown);
            }
            // The time panel draws no visible line; its series is only there to carry X values and
            // labels.
            if (AmITimePannel)
            {
                chart.Series[seriesName].BorderDashStyle = ChartDashStyle.NotSet;
                chart.Series[seriesName].Color = Color.Transparent;
            }
            // A negative rate is replaced by the default speed before the time step is derived.
            if (speed.SamplesPerSecond < 0)
                speed = new ECorderSpeed(); //Default values
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];

            double totalTimeUsed = 0;
            // Both the series points and the series collection are suspended so that one batch
            // redraws once. They are resumed inside the try and again after it.
            chart.Series[seriesName].Points.SuspendUpdates();
            chart.Series.SuspendUpdates();
            var dt = 1 / (speed.SamplesPerSecond * 1.0);
            int p1 = 0;
            // In bench sampling mode a data panel rewrites its series from the start. p1 holds the
            // existing point count and the index returns to 0, so the first p1 values replace Y
            // values in place and any extra values are appended. For example, 500 old points and
            // 600 new values give 500 overwrites and 100 appends.
            if ((Trigger_Settings.Helper_SamplingMode == Trigger_Settings.SamplingMode.Bench) && !AmITimePannel)
            {
                p1 = chart.Series[seriesName].Points.Count;
                GraphProperties.TimeXInterval = 0;
            }
            try
            {
                float minY = GraphProperties.MinValue;
                float maxY = GraphProperties.MaxValue;

                foreach (float value in data)
                {

                    float y = 0;
                    y = (float)value;

                    if (AmITimePannel)
                    {
                        // The time panel's points all lie on Y = 0.
                        y = 0;
                    }

                    // The first value after a reset seeds min and max, fixes the X start at 0, and
                    // removes the placeholder if it still exists (IsUniqueName is false when a
                    // series of that name exists).
                    if (GraphProperties.TimeXInterval == 0)
                    {
                        minY = maxY = y;

                        area.AxisX.Minimum = 0;
                        if (chart.Series.IsUniqueName(GetSeriesName(SeriesNameE.PlaceHolderSeries)) == false)
                        {
                            chart.Series.Remove(chart.Series[GetSeriesName(SeriesNameE.PlaceHolderSeries)]);
                        }
                    }
                    // Min and max are tracked only when the caller asks. Otherwise the values
                    // stored in GraphProperties keep their previous values, or the first value
                    // when the index was zero.
                    if (minMaxUsed)
                    {
                        minY = Math.Min(minY, y);
                        maxY = Math.Max(maxY, y);
                    }

                    // The average is fed the point index and the Y value for every sample.
                    if (myAverage != null)
                        myAverage.addValue(GraphProperties.TimeXInterval, y);

                    // Example: at 1000 samples per second with decimation 10, point index 5 sits
                    // at 0.001 × 50 = 0.05 s. With decimation 0 every point sits at X = 0.
                    totalTimeUsed = dt * (GraphProperties.TimeXInterval * data.Decimation);

                    // New indexes are appended; indexes still inside the existing bench-mode
                    // points have their first Y value overwritten.
                    if (p1 <= GraphProperties.TimeXInterval)
                        chart.Series[seriesName].Points.AddXY(totalTimeUsed, (double)y);
                    else
                        chart.Series[seriesName].Points[GraphProperties.TimeXInterval].YValues[0] = y;
                    GraphProperties.TimeXInterval++;
                }

                // Stored only after the whole batch so ScaleGraphForInputAmplifier sees the final
                // range.
                GraphProperties.MinValue = minY;
                GraphProperties.MaxValue = maxY;

                chart.Series[seriesName].Points.ResumeUpdates();
                chart.Series.ResumeUpdates();

                // The marker is placed only when requested and when decimation is non-zero, which
                // the division below needs.
                if (markerShown && data.Decimation != 0)
                {
                    ChannelMarkerInfo channelMarkerInfo = ChannelMarkerInfo.GetChannelMarkerInfo;

                    var test = GetChart().Series[GetSeriesName(SeriesNameE.ActiveResponseSeries)].Points.Count;
                    // MarkerSample counts raw samples, so it is compared against points ×
                    // decimation. For example, with 40 points at decimation 10, samples 0 to 399
                    // can be marked.
                    if (channelMarkerInfo.MarkerSample < test * data.Decimation)
                    {
                        // Integer division maps the sample to its plotted point: sample 250 at
                        // decimation 10 becomes point 25.
                        var markerIndex = channelMarkerInfo.MarkerSample / data.Decimation;

                        var dataPoint = chart.Series[GetSeriesName(SeriesNameE.ActiveResponseSeries)].Points[markerIndex];
                        dataPoint.MarkerStyle = MarkerStyle.Diamond;
                        dataPoint.MarkerSize = 10;
                        dataPoint.MarkerColor = Color.Magenta;
                        dataPoint.MarkerBorderColor = Color.Red;
                        dataPoint.MarkerBorderWidth = 1;//2 sometimes dloesnt show up for whatever reason                          
                        // The styled point is written back into ActiveResponseSeries at the same
                        // index; the marker is always drawn on that series, whatever seriesName
                        // was.
                        chart.Series[GetSeriesName(SeriesNameE.ActiveResponseSeries)].Points[markerIndex] = dataPoint;
                        dataPoint.MarkerStyle = MarkerStyle.Diamond;
                    }
                }
            }
            catch (Exception except)
            {
                // Exceptions from the loop are reported and swallowed; totalTimeUsed keeps the
                // last X reached before the failure.
                DBug.AssertException(IssueLevelE.AssertException, except);
            }

            // These resumes also run when the loop threw and the in-try resume calls were skipped,
            // so neither the series nor the series collection is left suspended after an exception.
            chart.Series[seriesName].Points.ResumeUpdates();
            chart.Series.ResumeUpdates();
            return totalTimeUsed;
        }

        /// <summary>
        /// Adds the time points.
        /// </summary>
        /// <param name="numberOfPoints">The number of points.</param>
        /// <param name="speed2"></param>
        /// <param name="rChan"></param>
        /// <returns></returns>
        public DataTimes AddTimePoints(int numberOfPoints, ECorderSpeed speed2, RecordVChannelIndex rChan)
        {
            // Adds numberOfPoints zero-valued points to ResponseSeries so the time panel's X axis
            // spans the samples. The record's speed and start time come from TimeFormat, and the
            // DataTimes built there is returned.
            Chart chart = GetChart();
            if (chart.Series.IsUniqueName(GetSeriesName(SeriesNameE.PlaceHolderSeries)) == false)
            {
                chart.Series.Remove(chart.Series[GetSeriesName(SeriesNameE.PlaceHolderSeries)]);
            }

            IDisplaySettings displaySettings = ManagementObjectCollection.GetDocumentQuickSet.GetIDisplaySettings();

            ECorderSpeed speed;
            // The speed used below is the one TimeFormat looks up for rChan.
            DataTimes times = TimeFormat(rChan, out speed);
            DateTime date = times.MyDataTime;

            var oldSize = GraphProperties.TimeXInterval;
            Visible = true;
            string seriesName = GetSeriesName(SeriesNameE.ResponseSeries);

            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            if (!SeriesAlreadyExist(chart, seriesName))
            {
                // ResponseSeries is created as the active page without markers, so it draws as
                // FastLine.
                var x = NewSeries(seriesName, true, false);

            }
            float y = 0f;
            // Clock time continues from where earlier points ended. For example, start 10:00:00,
            // interval 0.001 s and TimeXInterval 2000 put the first new point at 10:00:02.
            date = date.AddSeconds(speed.SampleIntervalInSeconds * GraphProperties.TimeXInterval);

            chart.Series[seriesName].Points.SuspendUpdates();

            for (int t = 0; t < numberOfPoints; t++)
            {
                // Seconds from block start: index 2000 at 1000 samples per second is 2 s. This
                // value is used only in FromStartOfBlock format.
                double totalTimeUsed = (GraphProperties.TimeXInterval * 1.0) / (speed.SamplesPerSecond * 1.0);
                if (times.MyTimeFormat == DataTimes.TimeFormat.FromStartOfBlockE)
                {
                    chart.Series[seriesName].Points.AddXY(totalTimeUsed, (double)y);
                }
                else
                {
                    // In clock formats each point takes the running date, which then advances by
                    // one sample interval.
                    chart.Series[seriesName].Points.AddXY(date, y);
                    date = date.AddSeconds(speed.SampleIntervalInSeconds);
                }
                GraphProperties.TimeXInterval++;
            }
            chart.Series[seriesName].Points.ResumeUpdates();

            return times;
        }
        #endregion

        #region Rolling

        /// <summary>
        /// Rollings the graph size changed.
        /// </summary>
        /// <param name="oldSize">The old size.</param>
        /// <param name="newSize">The new size.</param>
        /// <returns></returns>
        private long RollingGraphSizeChanged(long oldSize, long newSize)
        {
            // Resizes the rolling window: it fills from empty, grows by inserting older empty
            // points at the front, or shrinks by removing the oldest points. It then sets the X
            // grid spacing and returns newSize for the caller to store.
            Chart chart = GetChart();

            if (!SeriesAlreadyExist(chart, GetSeriesName(SeriesNameE.ActiveResponseSeries)))
            {
                var x = NewSeries(GetSeriesName(SeriesNameE.ActiveResponseSeries), true, true);
            }

            // From an empty window, newSize empty points are appended, each one GetNextTime step
            // (10 ms) later than the one before. Empty NaN points hold X positions without drawing
            // a line.
            if (oldSize < newSize && oldSize == 0)
            {
                for (int t = 0; t < newSize - oldSize; t++)
                {
                    DataPoint datapoint = new DataPoint(GetNextTime().ToOADate(), Double.NaN) { IsEmpty = true };
                    chart.Series[GraphProperties.GetSingleSeriesName(false)].Points.Add(datapoint);
                }
            }
            else if (oldSize < newSize)
            {
                for (int t = 0; t < newSize - oldSize; t++)
                {
                    // Growing inserts at the front with earlier times. Going from 100 to 150
                    // points, the first insert is 500 ms before mDateTime and the last, which ends
                    // up frontmost, is 990 ms before it.
                    DataPoint datapoint = new DataPoint(GetOffSetTime((int)(newSize - (oldSize - t))).ToOADate(), Double.NaN) { IsEmpty = true };
                    chart.Series[GraphProperties.GetSingleSeriesName(false)].Points.Insert(0, datapoint);
                }
            }
            else if (oldSize > newSize)
            {
                // Shrinking removes the oldest points from the front so the newest samples stay
                // visible.
                for (int t = 0; t < oldSize - newSize; t++)
                {
                    chart.Series[GraphProperties.GetSingleSeriesName(false)].Points.RemoveAt(0);
                }
            }

            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            // Grid and tick spacing scale with the window: 1000 points give an interval of 1000 /
            // 100 / 5 = 2.
            var newTimeInterval = newSize / 100.0 / 5.0;

            area.AxisY.MinorGrid.Enabled = false;
            area.AxisY.MinorTickMark.Enabled = false;
            area.AxisX.MinorGrid.Enabled = false;
            area.AxisX.MinorTickMark.Enabled = false;

            area.AxisX.MajorGrid.Enabled = true;
            area.AxisX.MajorGrid.Interval = newTimeInterval;
            area.AxisX.MajorTickMark.Enabled = true;
            area.AxisX.MajorTickMark.Interval = newTimeInterval;
            
            return newSize;

        }

        /// <summary>
        /// Gets the next time.
        /// </summary>
        /// <returns></returns>
        private DateTime GetNextTime()
        {
            // Each call moves the shared clock on by 10 ms. The rolling chart therefore spaces
            // samples 10 ms apart whatever the real sample rate, and the clock keeps advancing
            // across calls.
            mDateTime = mDateTime.Add(new TimeSpan(0, 0, 0, 0, 10));

            return mDateTime;
        }

        /// <summary>
        /// Gets the time of a place in the past.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private DateTime GetOffSetTime(int index)
        {
            // Does not move the clock; index 50 is 500 ms before the current mDateTime.
            return mDateTime.Add(new TimeSpan(0, 0, 0, 0, -(index * 10)));

        }

        /// <summary>
        /// Adds the data rolling chart.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="MaxNumberOfPoints">The maximum number of points.</param>
        /// <param name="units"></param>
        /// <returns></returns>
        public int AddDataRollingChart(ThreadSafeQueue<double> data, long MaxNumberOfPoints, IVirtualUnits units = null)
        {

            // Drains the queue into the rolling series, scaling each value and trimming the oldest
            // points so the series never exceeds MaxNumberOfPoints. CurrentWindowSize starts at 0,
            // so the first call fills the window with empty points.
            if (CurrentWindowSize != MaxNumberOfPoints)
            {
                CurrentWindowSize = RollingGraphSizeChanged(CurrentWindowSize, MaxNumberOfPoints);
            }

            Chart chart = GetChart();
            if (!SeriesAlreadyExist(chart, GetSeriesName(SeriesNameE.ActiveResponseSeries)))
            {
                var x = NewSeries(GraphProperties.GetSingleSeriesName(false), true, true);
            }
            // Counting restarts from the series each call, so the field matches the chart even if
            // points were removed elsewhere.
            NumberOfSamplesOnDisplay = chart.Series[GraphProperties.GetSingleSeriesName(false)].Points.Count;

            float scale = 1;
            float offset = 0;
            // Without units the raw values are plotted unchanged. With scale 2 and offset 1, a raw
            // 0.5 is plotted as 2.0.
            if (units != null)
                units.GetScaleAndOffset(out scale, out offset);

            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];

            

            chart.Series[GraphProperties.GetSingleSeriesName(false)].Points.SuspendUpdates();
            while (!data.IsEmpty)
            {
                // Reads until the queue reports empty, so values enqueued during the loop are also
                // plotted in this call.
                float y = (float)data.Dequeue() * scale + offset;

                // At index 0 the first value seeds both limits and fixes the X start at 0.
                if (GraphProperties.TimeXInterval == 0)
                {
                    GraphProperties.MinValue = GraphProperties.MaxValue = y;
                    area.AxisX.Minimum = 0;
                }
                GraphProperties.MinValue = Math.Min(GraphProperties.MinValue, y);
                GraphProperties.MaxValue = Math.Max(GraphProperties.MaxValue, y);

                // Equal limits are pushed apart by 101 % of the magnitude: a constant 2 gives a
                // range of -0.02 to 4.02. A constant 0 leaves both at 0 because the buffer is
                // zero.
                if (GraphProperties.MinValue == GraphProperties.MaxValue)
                {
                    var buffer = Math.Abs(GraphProperties.MaxValue * 1.01f); //Force min and max to not be the same
                    GraphProperties.MinValue = GraphProperties.MinValue - buffer;
                    GraphProperties.MaxValue = GraphProperties.MaxValue + buffer;
                }

                chart.Series[GraphProperties.GetSingleSeriesName(false)].Points.AddXY(GetNextTime(), y);


                NumberOfSamplesOnDisplay++;
                // At most one point is removed per sample, which is enough because the window was
                // already resized to MaxNumberOfPoints above.
                if (chart.Series[GraphProperties.GetSingleSeriesName(false)].Points.Count() > MaxNumberOfPoints)
                {
                    chart.Series[GraphProperties.GetSingleSeriesName(false)].Points.RemoveAt(0);
                    NumberOfSamplesOnDisplay--;
                }
                GraphProperties.TimeXInterval += 1;
            }
            // Recomputes auto axis values so the chart follows the new X times.
            chart.ResetAutoValues();
            chart.Series[GraphProperties.GetSingleSeriesName(false)].Points.ResumeUpdates();

            // Returns the total samples added since the last reset, not the number added in this
            // call.
            return GraphProperties.TimeXInterval;
        }

        /// <summary>
        /// Finds the dec place.
        /// </summary>
        /// <param name="v">The v.</param>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        protected int FindDecPlace(double v, out string format)
        {
            // Returns the decimal places needed to show v and a matching format string. Values of
            // 10 or more get "0" and 0 places, values from 1 up to 10 get "0.0" and 1 place, and
            // smaller values gain one place per decade.
            format = "0.0";
            v = Math.Abs(v);
            if (v >= 10)
            {
                format = "0";
                return 0;
            }
            if (v >= 1)
            {
                return 1;
            }
            int t = 1;

            // Multiplies by ten until the integer part is non-zero, for at most six steps. For
            // example, 0.05 becomes 0.5 and then 5, returning 3 with "0.000". Zero runs all six
            // steps and returns 7 with "0.0000000".
            for (int x = 6, y = 0; y < x; y++)
            {
                if (Math.Floor(v) > 0)
                {
                    return t;
                }
                t++;
                format = format + "0";
                v = (v * 10);
            }
            return t;
        }
        #endregion

        #region User Interface

        /// <summary>
        /// Scales the graph for input amplifier.
        /// </summary>
        /// <param name="chart">The chart.</param>
        public void ScaleGraphForInputAmplifier(Chart chart, IVirtualUnits units = null)
        {
            // Sets the Y axis from the stored min and max (or from the given units) and the X axis
            // from the first and last points of the series chosen by GetSingleSeriesName(false).
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            // Widens the range outwards to hundredths: 0.123 to 0.456 becomes 0.12 to 0.46.
            double minY = Math.Floor(GraphProperties.MinValue * 100) / 100;
            double maxY = Math.Ceiling(GraphProperties.MaxValue * 100) / 100;
            // A range collapsed at zero becomes -0.5 to 0.5 so the axis keeps a height.
            if (minY == 0 && minY == maxY)
            {
                maxY = 0.5;
                minY = -0.5;
            }
            // Scaling stops when the stored min or max still sits at those extremes.
            if (minY == Single.MaxValue || maxY == Single.MinValue)
                return;


            if (units == null)
            {
                SetYAxis(ref area, RoundToSignificantDigits(minY, 2), RoundToSignificantDigits(maxY, 2));
            }
            else
            {
                string format;
                // The label format is chosen from the larger absolute limit. For example, a range
                // of -0.05 to 0.03 uses 0.05, giving "0.000".
                double max = Math.Max(Math.Abs(units.MinVScaleWithUnits), Math.Abs(units.MaxVScaleWithUnits));
                int val = FindDecPlace(max, out format);
                area.AxisY.LabelStyle.Format = format;

                SetYAxis(ref area, units.MinVScaleWithUnits, units.MaxVScaleWithUnits);
            }

            // Only logged; the axis keeps whatever SetYAxis produced.
            if (area.AxisY.Maximum <= area.AxisY.Minimum)
            {
                DBug.LogEvent(EventE.ChartDebug, IssueLevelE.Warning, "Issue with Y axis: Axis Min:" + area.AxisY.Minimum.ToString(CultureInfo.InvariantCulture) + " Axis Max: " + area.AxisY.Maximum.ToString(CultureInfo.InvariantCulture));
            }

            if (chart.Series[GraphProperties.GetSingleSeriesName(false)].Points.Count() > 0)
            {
                double firstTime = chart.Series[GraphProperties.GetSingleSeriesName(false)].Points[0].XValue;
                double lastTime = chart.Series[GraphProperties.GetSingleSeriesName(false)].Points.Last().XValue;
                // Equal or reversed X ends are widened by 1e-06 so the axis keeps a positive span.
                if (firstTime >= lastTime)
                {
                    DBug.LogEvent(EventE.ChartDebug, IssueLevelE.Warning, "Fixing time: Axis Min:" + firstTime.ToString(CultureInfo.InvariantCulture) + " Axis Max: " + lastTime.ToString(CultureInfo.InvariantCulture));
                    lastTime = firstTime + 1e-06;
                }
                area.AxisX.Minimum = firstTime;
                area.AxisX.Maximum = lastTime;
            }

        }

        /// <summary>
        /// Graphs the size check.
        /// </summary>
        /// <param name="timeChannel">if set to <c>true</c> [time channel].</param>
        public void GraphSizeCheck(bool timeChannel)
        {

            // Uses the chart view's pixel width to turn fixed pixel margins into the percentage
            // positions the chart expects.
            Size size = GetChartView().Size;
            Chart chart = GetChart();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            // The area fills the whole chart (0 to 100 %). Only the inner plot position differs by
            // mode.
            area.Position.Auto = false;
            area.Position.X = 0;
            area.Position.Y = 0;
            area.Position.Width = 100;
            area.Position.Height = 100;

            chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)].InnerPlotPosition.Auto = false;
            if (GraphProperties.DisplayMode == DisplayModeE.InputAmplifierE)
            {
                // Input amplifier mode uses a fixed inner plot rectangle, in percent of the chart.
                chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)].InnerPlotPosition = new ElementPosition(12, 10, 90, 80);
            }
            else
            {
                // 40 px on the left and 5 px on the right become percentages: at 800 px wide, x =
                // 5 %, right margin = 0.625 % and plot width = 94.375 %.
                float x = (40.0f / size.Width * 100.0f);
                float w = (5.0f / size.Width * 100.0f);
                float s = 100 - x - w;
                float y = 5;
                float height = 90;
                // The time panel's plot sits at the top and is 3 % high, which leaves most of the
                // strip for axis labels.
                if (timeChannel)
                {
                    y = 0;
                    height = 3;
                }
                ElementPosition current = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)].InnerPlotPosition;
                // Differences are truncated to whole percent before comparison, so changes under
                // one percent do not replace the inner plot position. This avoids a relayout on
                // every small resize.
                if ((Math.Abs((int)(current.X - x)) + Math.Abs((int)(current.Width - s)) + Math.Abs((int)(current.Y - y)) + Math.Abs((int)(height - current.Height))) != 0)
                    chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)].InnerPlotPosition = new ElementPosition(x, y, s, height);
            }

        }

        /// <summary>
        /// Resizing the graph.
        /// </summary>
        public void Resizing()
        {
            GraphSizeCheck(AmITimePannel);
        }

        /// <summary>
        /// Mouses the moved delegate.
        /// </summary>
        /// <param name="mouseAction">The mouse action.</param>
        /// <param name="newLocation">The new location.</param>
        public virtual void MouseMovedDelegate(MouseAction mouseAction, CallBackData newLocation)
        {
            // Nothing is forwarded while no callback is bound. Point events go to the callback
            // with this panel's speed attached; selection events are turned into a
            // SelectionChanged message.
            if (MouseMovedCallBackDelegate != null)
                if (newLocation.TypeOfInfo == CallBackData.TypeOfInfoE.PointsE)
                {
                    newLocation.Speed = ChannelSpeed;
                    MouseMovedCallBackDelegate(mouseAction, newLocation);
                }
                else if (newLocation.TypeOfInfo == CallBackData.TypeOfInfoE.SelectionE)
                {
                    SelectionChanged(newLocation.SelectionInfo);
                }
        }

        /// <summary>
        /// Sets the last known value
        /// </summary>
        protected double mLastValue = -1;


        /// <summary>
        /// Sets the cursor postion.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        public virtual bool SetCursorPostion(MyPoints point)
        {
            // Maps an X value to the nearest point of the series chosen by
            // GetSingleSeriesName(true) and moves the view's cursor to that point's Y. mLastValue
            // and mLastValueSelected record the result.
            try
            {
                mLastValueSelected = false;
                Chart chart = GetChart();
                // Fails when there are no series or names, or the named series is absent.
                if (chart.Series.Count == 0 || GraphProperties.SeriesNameList.Count == 0 || chart.Series[GraphProperties.GetSingleSeriesName(true)] == null)
                    return false;
                if (chart.Series[GraphProperties.GetSingleSeriesName(true)].Points.Count() < 2)
                    return false;
                // Assumes evenly spaced points and takes the spacing from the first two points;
                // fewer than two points or a zero step returns false.
                var step = chart.Series[GraphProperties.GetSingleSeriesName(true)].Points[1].XValue - chart.Series[GraphProperties.GetSingleSeriesName(true)].Points[0].XValue;
                if (step == 0)
                    return false;
                // Banker's rounding picks the index: with a step of 0.01, X 0.125 gives 12.5,
                // which rounds to 12.
                var loc = Convert.ToInt32(Math.Round(point.mValueX / step, MidpointRounding.ToEven));
                if (loc >= chart.Series[GraphProperties.GetSingleSeriesName(true)].Points.Count())
                    return false;
                var y = chart.Series[GraphProperties.GetSingleSeriesName(true)].Points[loc].YValues[0];
                PointF x = new PointF((float)point.mX, (float)y);
                GetChartView().SetCursorPostion(x);
                mLastValueSelected = true;
                // The cursor's Y comes from the series value, while its X keeps the screen
                // position passed in.
                mLastValue = y;
            }
            catch (Exception except)
            {
                DBug.AssertException(IssueLevelE.AssertException, except);
            }
            return true;
        }

        /// <summary>
        /// Selections the changed.
        /// </summary>
        /// <param name="selection">The selection.</param>
        public virtual void SelectionChanged(SelectionInfo selection)
        {
            // The message carries the parent table's combined selections rather than the argument,
            // so every panel's selection is reported together. No message is sent while no parent
            // is bound.
            if (mParentTableLayoutPanel != null)
            {
                EventMessageV2 message = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE,
                   RalvivoThreadsV2.MainThread, MessageId.SelectionChangedE, PayLoadType.Selection,
                   mParentTableLayoutPanel.GetSelections());
                NotificationCenterV2.GetNc().RegisterEvent(message);
            }


        }

        /// <summary>
        /// Gets the selection.
        /// </summary>
        /// <returns></returns>
        public SelectionV2C GetSelection()
        {
            Chart chart = GetChart();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            double start = area.CursorX.SelectionStart; ;
            double end = area.CursorX.SelectionEnd;
            // A NaN end means no selection is active, as after ClearSelection.
            if (Double.IsNaN(start) || Double.IsNaN(end))
                return null;
            // Dragging right to left gives start > end; the bounds are swapped so the selection
            // always runs forward in time.
            if (start > end)
            {
                double buffer = end;
                end = start;
                start = buffer;
            }
            return new SelectionV2C(RChannel, new TimeIndex(start), new TimeIndex(end));
        }

        /// <summary>
        /// Sets the selection.
        /// </summary>
        /// <param name="selection">The selection.</param>
        public void SetSelection(SelectionV2C selection)
        {
            Chart chart = GetChart();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            // The selection bounds are given in seconds and written straight to the cursor without
            // ordering them.
            area.CursorX.SelectionStart = selection.SelectionStart.Seconds;
            area.CursorX.SelectionEnd = selection.SelectionEnd.Seconds;
        }

        /// <summary>
        /// Sets the selection.
        /// </summary>
        /// <param name="start">The start.</param>
        /// <param name="end">The end.</param>
        public bool SetSelection(double start, double end)
        {
            // Returns whether either bound changed, so callers can skip redundant notifications.
            bool somethingChanged = false;
            Chart chart = GetChart();
            ChartArea area = chart.ChartAreas[GetSeriesName(SeriesNameE.ChartAreaSeries)];
            if (area.CursorX.SelectionStart != start)
            {
                area.CursorX.SelectionStart = start;
                somethingChanged = true;
            }
            if (area.CursorX.SelectionEnd != end)
            {
                area.CursorX.SelectionEnd = end;
                somethingChanged = true;
            }
            return somethingChanged;
        }

        /// <summary>
        /// Clears the selection.
        /// </summary>
        public bool ClearSelection()
        {
            Chart chart = GetChart();

            // NaN bounds clear the cursor selection. Because NaN never equals a value, the
            // comparisons above always report a change here.
            return SetSelection(Double.NaN, Double.NaN);
        }

        /// <summary>
        /// Hardwares the has changed update.
        /// </summary>
        /// <param name="info">The information.</param>
        public void HardwareHasChangedUpdate(VirtualChannelInformation info)
        {
            // Passes hardware changes to the same hook SetUpNewGraph uses; the hook does nothing
            // in this class.
            UpdateChannel(info);
        }

        /// <summary>
        /// Updates the graph and chart area.
        /// </summary>
        public virtual void UpdateGraph()
        {
            // Redraws the scale labels before resetting the Y range from the current units, or
            // from -10 to 10 when there are none.
            UnitsHaveChanged();
            UpdateYAxisScale();
        }

        /// <summary>
        /// Updates the channel.
        /// </summary>
        public virtual void UpdateChannel(VirtualChannelInformation info)
        {

        }

        /// <summary>
        /// True only after SetCursorPostion found a point; mLastValue holds that point's Y.
        /// </summary>
        protected bool mLastValueSelected;
        /// <summary>
        /// Units the chart.
        /// </summary>
        public void UnitsHaveChanged()
        {
            // The scale control is optional; in this class it is null and nothing is redrawn.
            if (ScaleChartControl() != null)
                ScaleChartControl().ReDrawLable();
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ChannelPannelBase
            // 
            this.Name = "ChannelPannelBase";
            this.Size = new System.Drawing.Size(150, 130);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
