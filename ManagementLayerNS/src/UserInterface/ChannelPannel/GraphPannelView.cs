/*
 * Draws one channel's samples in a chart and turns mouse and keyboard input on it into Y-scale
 * changes, selections, markers and comments for the owning channel panel. The designer-wired mouse
 * handlers all pass into MouseMoved with a MouseAction tag. Pressing on the Y axis and dragging
 * shifts the channel's virtual scale. Pressing in the plot records where a selection starts, and
 * releasing ends it: FindMinMaxValues computes the minimum, maximum and average, and the result
 * goes out through MouseStatus.MouseMovedDelegate. SetCallBack must run before input arrives,
 * because ChannelControllerBase stays null until then and many paths dereference it. State carried
 * between events lives in MouseStatus, mMouseActions and the hit-test cache.
 */
using RalvivoCommon;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using ManagementLayerNS.Channel_Management;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.QuickSetSettings.NeedWork;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    public partial class GraphPannelView : UserControl
    {
        /// <summary>
        /// Two-state toggle for double-clicks on the Y axis. In Reset, the next double-click zooms
        /// the scale to the data's min/max; in MaxMin, the next one restores the default scale.
        /// </summary>
        private enum MouseActions
        {
            MaxMin = 0,
            Reset
        }
        /// <summary>
        /// Current state of the double-click toggle; the constructor starts it at Reset.
        /// </summary>
        MouseActions mMouseActions;
        /// <summary>
        /// Owning panel; supplies the channel index, units, series names, chart and storage layer.
        /// Null until SetCallBack is called.
        /// </summary>
        protected ChannelPannelBase ChannelControllerBase { get; private set; }

        /// <summary>
        /// True when the owner is a TimePannel. A time panel accepts a press anywhere, ignores
        /// shift-click selection adds and also posts its selection as a Macro message.
        /// </summary>
        protected bool AmITimeAxis { get; private set; }

        /// <summary>
        /// Shared across events: the mouse-down flags, the drag start point, the current
        /// SelectionInfo and the delegate that receives every report.
        /// </summary>
        protected MouseStatus MouseStatus { get; private set; }

       public  System.Windows.Forms.DataVisualization.Charting.Chart GetChart
        {
           get
            {
               return cloverChart;
           }
       }

       /// <summary>
       /// The designer adds exactly one chart area, so index 0 is the area used for every axis,
       /// cursor and strip-line operation.
       /// </summary>
       public  System.Windows.Forms.DataVisualization.Charting.ChartArea GetChartArea
        {
           get
            {
               return GetChart.ChartAreas[0];
            }
       }

        /// <summary>
        /// Single-entry cache of the last chart hit test. A query within 2 px of the cached point
        /// on both axes reuses the stored result: cached at (100,50), a query at (102,48) matches,
        /// while one at (103,50) does not. Until Update is first called, a query near (-1,-1), such
        /// as (0,0), matches and returns a null result.
        /// </summary>
        private class HitTestCache
        {
            private int _x = -1, _y = -1;
            private HitTestResult mResult;

            public bool Exist(int x, int y, out HitTestResult result)
            {
                if (System.Math.Abs(x - _x) < 3 && System.Math.Abs(y - _y) < 3)
                {
                    result = mResult;
                    return true;
                }
                result = null;
                return false;
            }

            /// <summary>
            /// Overwrites the only entry, so the cache always holds the most recent test.
            /// </summary>
            public void Update(int x, int y, HitTestResult result)
            {
                _x = x;
                _y = y;
                mResult = result;
            }
        }
        /// <summary>
        /// One cache shared by the double-click and MouseMoved paths, so either one can reuse a hit
        /// test the other computed.
        /// </summary>
        private readonly HitTestCache mHitTestCache = new HitTestCache();

        /// <summary>
        /// Starts true because InitializeComponent already attaches ChartPannel_MouseMove;
        /// EnabledCallBack keeps this flag in step with the subscription.
        /// </summary>
        private bool mSubscribed = true;

        public GraphPannelView()
        {
            this.InitializeComponent();
            // Double buffering reduces flicker while the chart redraws on each mouse move.
            this.DoubleBuffered = true;

            mMouseActions = MouseActions.Reset;

            MouseStatus =new MouseStatus();
            AmITimeAxis = false;
            ChannelControllerBase = null;
        }

        /// <summary>
        /// Connects this view to its owner. AmITimeAxis is derived from the owner's runtime type,
        /// so it only changes when this method is called again.
        /// </summary>
        public void SetCallBack(MouseMovedDelegate mouseMovedDelegate, ChannelPannelBase channelPannelBase)
            {
                MouseStatus.MouseMovedDelegate = mouseMovedDelegate;
                ChannelControllerBase = channelPannelBase;
                AmITimeAxis = ChannelControllerBase is TimePannel;
            }

        private void chartView1_Scroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Toggles between a zoom to the data's min/max and the default scale. It acts only when
        /// the preceding mouse-down landed on the Y axis and an owner is set.
        /// </summary>
        private void cloverChart_DoubleClick(object sender, EventArgs e)
        {

            HitTestResult result = new HitTestResult();
            // The event arrives as plain EventArgs; if it isn't mouse data, or the right button
            // was used, the click is ignored.
            MouseEventArgs me = e as MouseEventArgs;
            if (me == null || me.Button == MouseButtons.Right)
            {
                return;
            }

            try
            {

                // HitTest can throw, for example during a redraw. The click is then dropped
                // instead of letting the exception escape.
                if (!mHitTestCache.Exist(me.X, me.Y, out result))
                {
                    result = cloverChart.HitTest(me.X, me.Y);
                    mHitTestCache.Update(me.X, me.Y, result);
                }
            }
            catch
            {
                return;
            }
            // Double-clicks on the scroll bar thumb belong to scrolling and do not change the
            // scale.
            if (result.ChartElementType == ChartElementType.ScrollBarThumbTracker)
            {
                return;
            }
            

            if (MouseStatus.MouseDownInYAxis && ChannelControllerBase != null)
            {// Mouse Down in Y axis must be done prior to event for this to work, meaning mMouseDownInYAxis == true
                if (mMouseActions == MouseActions.Reset)
                {
                    mMouseActions = MouseActions.MaxMin;
                    // Passing false scans the whole series and ignores any selection, so the zoom
                    // covers all of the data.
                    FindMinMaxValues(false);

                    // The toggle has already moved to MaxMin, so even when there is no spread to
                    // zoom to, the next double-click performs a reset.
                    if ((MouseStatus.SelectionInfo.MaxValuePoint == 0 && MouseStatus.SelectionInfo.MinValuePoint == 0) || (MouseStatus.SelectionInfo.MaxValuePoint == MouseStatus.SelectionInfo.MinValuePoint))
                    {
                        return;
                    }

                    IVirtualUnits args;
                    args = ChannelControllerBase.ChannelUnits;

                    // Adds 10% headroom on each side. Example: max 4.2, min 1.7 gives range 2.5
                    // and findDecPoints(2.5)=0, so both sides are rounded to 1 place: 4.45
                    // truncates to 4.4 and 1.45 truncates to 1.4.
                    double range = MouseStatus.SelectionInfo.MaxValuePoint - MouseStatus.SelectionInfo.MinValuePoint;
                    int decMark = findDecPoints(range);
                    float max = roundFloat(MouseStatus.SelectionInfo.MaxValuePoint + (range * 0.1), decMark + 1);
                    float min = roundFloat(MouseStatus.SelectionInfo.MinValuePoint - (range * 0.1), decMark + 1);

                    args.MaxVScale = max;
                    args.MinVScale = min;

                    // Truncation can bring the two limits together; the new units are applied only
                    // while max stays above min.
                    if (args.MaxVScale > args.MinVScale)
                    {
                        ChannelControllerBase.ChannelUnits = args;
                    }
                }
                else
                {
                    // Second double-click: ResetVirtualMinMax restores the default scale, and
                    // assigning args back to ChannelUnits applies it.
                    mMouseActions = MouseActions.Reset;
                    IVirtualUnits args = ChannelControllerBase.ChannelUnits;
                    args.ResetVirtualMinMax();
                    ChannelControllerBase.ChannelUnits = args;
                }
            }
        }

        /// <summary>
        /// Returns the smallest i in 0..5 for which |diff|·10^i reaches 1, or 6 if none does.
        /// Examples: 2.5 gives 0, 0.03 gives 2 (0.3, then 3), and 0 gives 6.
        /// </summary>
        private int findDecPoints(double diff)
        {
            int maxPoints = 6;
            for (int i = 0; i < maxPoints; i++)
            {
                if ((int)(Math.Abs(diff) * Math.Pow(10, i)) >= 1)
                {
                    // Have a decimal point
                    return i;
                }
            }
            return maxPoints;
        }

        /// <summary>
        /// Cuts num to numDec decimals by truncating toward zero, not by rounding. If that gives 0,
        /// it tries once more with one extra decimal: 0.05 at 1 place gives (int)0.5 = 0, so at 2
        /// places it gives 5, which returns 0.05.
        /// </summary>
        private float roundFloat(double num, int numDec)
        {
            int testNum = (int)(num * System.Math.Pow(10, numDec));
            if (testNum == 0)
            {
                numDec++;
                testNum = (int)(num * System.Math.Pow(10, numDec));
            }
            return testNum / (float)Math.Pow(10, numDec);
        }

        /// <summary>
        /// Single handler for move, down and up. Each path bails out first when the series has
        /// fewer than two points, when the hit test fails or is null, or when the pointer is on the
        /// scroll bar thumb.
        /// </summary>
        private void MouseMoved(object sender, MouseEventArgs e, MouseAction ma)
        {
            if (!AreThereSamples())
            {
                return;
            }

            HitTestResult OialTest = new HitTestResult();
            try
            {
                if (!mHitTestCache.Exist(e.X, e.Y, out OialTest))
                {
                    OialTest = cloverChart.HitTest(e.X, e.Y);
                    mHitTestCache.Update(e.X, e.Y, OialTest);
                }
            }
            catch
            {
                return;
            }

            if (OialTest == null)
            {
                return;
            }
            if (OialTest.ChartElementType == ChartElementType.ScrollBarThumbTracker)
            {
                return;
            }
            if (ma == MouseAction.MouseMoveE)
            {
                if (MouseStatus.MouseDownInYAxis)
                {
                    // Y-axis drag. The pixel change divided by 5 is added to both limits as axis
                    // units, whatever the axis range. Example: start Y 100, now Y 112 gives diff
                    // 2.4, so both max and min rise by 2.4. Moves under 5 px return without
                    // resetting the start point, so small moves add up.
                    double diff = (e.Location.Y - MouseStatus.MouseDownStartPoint.Y);
                    diff /= 5;
                    if (Math.Abs(diff) < 1)
                    {
                        return;
                    }

                    double valRange = (GetChartArea.AxisY.Maximum - GetChartArea.AxisY.Minimum) / 10;

                    double maxP = GetChartArea.AxisY.Maximum + diff;
                    double minP = GetChartArea.AxisY.Minimum + diff;

                    if (ChannelControllerBase != null)
                    {
                        IVirtualUnits args;

                        args = ChannelControllerBase.ChannelUnits;
                        // The new limits are rounded to the channel's own decimal places, with
                        // midpoints away from zero, before being applied.
                        args.MaxVScale = (float)Math.Round(maxP, args.DecimalPlaces, MidpointRounding.AwayFromZero);
                        args.MinVScale = (float)Math.Round(minP, args.DecimalPlaces, MidpointRounding.AwayFromZero);
                        ChannelControllerBase.ChannelUnits = args;
                    }

                    // Moving the start point to the current position makes the next move measure
                    // only the new movement, so the shift does not compound.
                    MouseStatus.MouseDownStartPoint = e.Location;
                }
                else
                {
                    try
                    {
                        // Plain hover: converts the pointer's pixel X to an axis value; positions
                        // left of zero are ignored.
                        double xValue = GetChartArea.AxisX.PixelPositionToValue(e.X);
                        if (xValue < 0)
                        {
                            return;
                        }

                        // When a marker is enabled on this channel, its sample number is turned
                        // into a chart point index by dividing by the decimation. Example: sample
                        // 12000 with decimation 10 reads point 1200. The X value is used only if
                        // that point exists.
                        ChannelMarkerInfo markerInfo = ChannelMarkerInfo.GetChannelMarkerInfo;

                        double markerValue = 0;
                        bool markerExist = false;
                        try
                        {
                            if ((markerInfo.MarkerEnabled) && (ChannelControllerBase.RChannel.Channel == markerInfo.VChannel))
                            {
                                string key = ChannelControllerBase.GetSeriesName(ChannelPannelBase.SeriesNameE.ActiveResponseSeries);

                                int decimations = GetDecimation(ChannelControllerBase.RChannel);

                                int index = markerInfo.MarkerSample / decimations;

                                if (ChannelControllerBase.GetChart().Series[key].Points.Count > index)
                                {
                                    markerValue = ChannelControllerBase.GetChart().Series[key].Points[index].XValue;
                                    markerExist = true;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed marker lookup is logged as a warning, and the hover is
                            // still reported without a marker.
                            DebugAssertError.AssertException(IssueLevelE.Warning, ex);
                        }

                        // Sends the pixel position, the axis X value and any marker X value to the
                        // owner's delegate.
                        MouseStatus.MouseMovedDelegate(MouseAction.MouseMoveE, new CallBackData(new MyPoints(e,xValue,markerValue, markerExist)));

                    }
                    catch
                    {
                        // Any failure while reporting a hover only forces the chart to repaint.
                        cloverChart.Update();
                    }
                }
            }

            if (ma == MouseAction.MouseDownE)
            {
                // Left press: both mouse-down flags are cleared first, so exactly the target hit
                // here decides what a later move or release does.
                if (e.Button == MouseButtons.Left)
                {
                    System.Windows.Forms.DataVisualization.Charting.ChartArea y = GetChartArea;

                    MouseStatus.MouseDownInYAxis = false;
                    MouseStatus.MouseDownInGraph = false;
                    // A hit on the Y axis line, or on a custom label that belongs to the Y axis,
                    // starts a scale drag and skips the selection logic.
                    if ((OialTest.ChartElementType == ChartElementType.Axis && OialTest.Object == y.AxisY) ||
                        (OialTest.ChartElementType == ChartElementType.AxisLabels 
                            && OialTest.Object is CustomLabel 
                            && (OialTest.Object as CustomLabel).Axis == y.AxisY))
                    {
                        int pos = OialTest.PointIndex;
                        MouseStatus.MouseDownInYAxis = true;
                        MouseStatus.MouseDownStartPoint = e.Location;
                        return;
                    }
                    else if (OialTest.ChartElementType == ChartElementType.PlottingArea ||
                        OialTest.ChartElementType == ChartElementType.DataPoint ||
                        OialTest.ChartElementType == ChartElementType.Gridlines ||
                        AmITimeAxis)
                    {
                        // Selection start. A time panel accepts a press anywhere; other panels
                        // accept only the plot area, a data point or gridlines. The value is read
                        // one pixel left of the pointer, while DownXPoint keeps the raw pixel so
                        // the release can tell which way the drag went.
                        MouseStatus.MouseDownInGraph = true;
                        int tempX = e.X - 1;
                        double xValue = y.AxisX.PixelPositionToValue(tempX);
                        MouseStatus.SelectionInfo.DownXPoint = e.X;
                        MouseStatus.SelectionInfo.DownXPointValue = xValue;

                        // Y Axis
                        double yValueDown = y.AxisY.PixelPositionToValue(e.Y);
                        MouseStatus.SelectionInfo.DownYPoint = e.Y;
                        MouseStatus.SelectionInfo.DownYPointValue = yValueDown;

                        // With a non-positive X value nothing is reported, but MouseDownInGraph
                        // stays set, so the release still completes a selection.
                        if (xValue > 0)
                        {
                            // Shift-press on a non-time panel adds to the existing selection. It
                            // clears MouseDownInGraph so the release does not also start a new
                            // selection.
                            if ((Control.ModifierKeys.HasFlag(Keys.Shift)) && (AmITimeAxis == false))
                            {
                                MouseStatus.MouseDownInGraph = false;
                                MouseStatus.MouseMovedDelegate(MouseAction.Add2Selection, new CallBackData(new MyPoints(e, xValue, yValueDown)));
                                return;
                            } 
                            else
                            {
                                MouseStatus.MouseMovedDelegate(MouseAction.MouseDownE, new CallBackData(new MyPoints(e, xValue, yValueDown)));
                            }
                            return;
                        }
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // Shift with the right button opens the channel info popup at the screen
                    // cursor as a modal dialog; a plain right press opens the context menu.
                    if (Control.ModifierKeys.HasFlag(Keys.Shift))
                    {
                        RecordVChannelIndex vrChannel = ChannelControllerBase.RChannel;
                        Chart chart = sender as Chart;
                        if (ChannelControllerBase != null && chart != null)
                        {
                            if (vrChannel.Channel != VirtualChannelIndex.UnSetChannel)
                            {
                                // A clone of the channel index goes to the storage lookup and the
                                // popup. If there is no recorded info, nothing is shown.
                                RecordVChannelIndex index = (RecordVChannelIndex)vrChannel.Clone();
                                RecordedInformationFull recInfo = ChannelControllerBase.ManagementObjectCollection.StoragetLayer.GetHardwareRecordedInfo(index);

                                if (recInfo == null)
                                {
                                    return;
                                }
                                Point p = System.Windows.Forms.Cursor.Position;
                                PopUpWindow win = new PopUpWindow(index, recInfo, p);
                                win.ShowDialog();
                            }
                        }
                     
                    } 
                    else
                    {
                        RightMouseActions(Control.ModifierKeys, e);
                        return;
                    }
                }
            }
            else if (ma == MouseAction.MouseUpE)
            {
                // Releasing after a Y-axis drag only ends the drag; the scale was already applied
                // during the moves.
                if (MouseStatus.MouseDownInYAxis)
                {
                    MouseStatus.MouseDownInYAxis = false;
                    return;
                }
                // Finishes a selection. The flag is cleared first, so a failure further down
                // cannot leave the view stuck in selecting mode.
                if (MouseStatus.MouseDownInGraph)
                {
                    try
                    {
                        System.Windows.Forms.DataVisualization.Charting.ChartArea y = GetChartArea;

                        MouseStatus.MouseDownInGraph = false;

                        // X value
                        double xValueUp = double.NaN;
                        // The end X is read from the pixel only when the release is over data, the
                        // plot area or gridlines. Otherwise it snaps to an axis end based on
                        // direction: press at pixel 200, release off the right edge at 400, and
                        // the end becomes AxisX.Maximum.
                        try
                        {
                            if ((OialTest.ChartElementType == ChartElementType.DataPoint) ||
                                (OialTest.ChartElementType == ChartElementType.PlottingArea) ||
                                (OialTest.ChartElementType == ChartElementType.Gridlines))
                            {
                                xValueUp = y.AxisX.PixelPositionToValue(e.X);
                            }
                        }
                        catch
                        {
                        }
                        if (double.IsNaN(xValueUp))
                        {
                            xValueUp = (e.X > MouseStatus.SelectionInfo.DownXPoint) ? y.AxisX.Maximum : y.AxisX.Minimum;
                        }



                        // Y Axis
                        double yValueUp = double.NaN;
                        try
                        {
                            if ((OialTest.ChartElementType == ChartElementType.DataPoint) ||
                                (OialTest.ChartElementType == ChartElementType.PlottingArea) ||
                                (OialTest.ChartElementType == ChartElementType.Gridlines))
                            {
                                yValueUp = y.AxisY.PixelPositionToValue(e.Y);
                            }
                        }
                        catch
                        {
                        }
                        // Same rule for Y. Because pixel Y grows downward, a release below the
                        // press point (larger pixel Y) snaps to AxisY.Maximum.
                        if (double.IsNaN(yValueUp))
                        {
                            yValueUp = e.Y > MouseStatus.SelectionInfo.DownYPoint ? y.AxisY.Maximum : y.AxisY.Minimum;
                        }

                        MouseStatus.SelectionInfo.UpYPointValue = yValueUp;
                        MouseStatus.SelectionInfo.UpXPointValue = xValueUp;
                        // make sure DownXPoint is smaller then UpXPoint
                        // make sure DownYPoint is smaller then UpYPoint


                        MouseStatus.SelectionInfo.CheckXYOrder();

                        // Nothing is reported when FindMinMaxValues rejects the range, for example
                        // when fewer than three points lie inside it.
                        if (FindMinMaxValues())
                        {
                            if (!AmITimeAxis)
                            {// This we do NOT do for the Time Axis channel
                                MouseStatus.MouseMovedDelegate(MouseAction.SelectionMade, new CallBackData(MouseStatus.SelectionInfo));
                                return;
                            }
                            else
                            {
                                // Time panels also build a selection on the record's time channel
                                // from the down and up X values, and post it as a Macro event for
                                // the main thread.
                                SelectionV2C selection = new SelectionV2C(new SelectionV2C(new RecordVChannelIndex(ChannelControllerBase.RChannel.Record, VirtualChannelIndex.TimeChannel), MouseStatus.SelectionInfo.DownXPointValue, MouseStatus.SelectionInfo.UpXPointValue));

                                MouseStatus.MouseMovedDelegate(MouseAction.SelectionMade, new CallBackData(MouseStatus.SelectionInfo));

                                EventMessageV2 message = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.Macro, PayLoadType.Selection, selection);
                                NotificationCenterV2.GetNc().RegisterEvent(message);

                            }
                        }
                    }
                    catch (Exception ex2)
                    {
                        // Failures while finishing a selection are logged as warnings and do not
                        // propagate.
                        DebugAssertError.AssertException(IssueLevelE.Warning, ex2);
                    }
                    return;
                }
                // A release that ends neither a drag nor a selection asks the owner to redraw the
                // current selection.
                MouseStatus.MouseMovedDelegate(MouseAction.ReDrawSelection, new CallBackData(MouseStatus.SelectionInfo));
            }
        }

        /// <summary>
        /// Builds the right-click menu; in input-amplifier display mode there is none. The menu's
        /// Tag holds the click's MouseEventArgs for the item handlers, and the info item's Tag
        /// holds the screen cursor position for its popup.
        /// </summary>
        private void RightMouseActions(System.Windows.Forms.Keys keysDown, MouseEventArgs e)
        {
            if ((ChannelControllerBase != null) && (ChannelControllerBase.GraphProperties.DisplayMode == DisplayModeE.InputAmplifierE))
            {
                return;
            }

            ContextMenu menu = new ContextMenu();
            menu.Tag = e;
            menu.MenuItems.Add(new MenuItem(Panel_LanguageSupport.GetString("Channel_GraphPannelView_Marker_Add", "Add Marker"), new EventHandler(AddMarker)));
            menu.MenuItems.Add(new MenuItem(Panel_LanguageSupport.GetString("Channel_GraphPannelView_Select_Channel", "Select Channel"), new EventHandler(SelectChannel)));

            // Clear Marker appears only while the stored marker channel setting is zero or above.
            if (((QuickSetCode<ScopeSettings_QuickSetKey>)Settings.GetParameters(ScopeSettings_QuickSetKey.MarkerVChannel)).GetInt16() >= 0)
            {
                menu.MenuItems.Add(new MenuItem(Panel_LanguageSupport.GetString("Channel_GraphPannelView_Marker_Clear", "Clear Marker"), new EventHandler(ClearMarker)));
            }

            MenuItem infoMenuItem = new MenuItem(Panel_LanguageSupport.GetString("Channel_GraphPannelView_Marker_Info", "Show Channel info"), new EventHandler(ShowChannelInfo));
            infoMenuItem.Tag = System.Windows.Forms.Cursor.Position;
            // Add Comments appears only while the current selection has valid ranges.
            if (MouseStatus.SelectionInfo.ValidRanges())
            {
                menu.MenuItems.Add(new MenuItem(Panel_LanguageSupport.GetString("Channel_GraphPannelView_Add_Comment", "Add Comments…"), new EventHandler(AddComments)));
            }
            menu.MenuItems.Add(infoMenuItem);

            // The position is relative to this control, so the menu opens at the click point.
            menu.Show(this, new Point(e.X, e.Y));
        }

        /// <summary>
        /// Each access asks the factory again; the `as` cast yields null if the instance is not an
        /// IScopeQuickSetSettings.
        /// </summary>
        private InterfaceFactoryNS.QuickSetSettings.NeedWork.IScopeQuickSetSettings Settings
        {
            get
            {
                return ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings) as IScopeQuickSetSettings;
            }
        }

        private void ClearMarker(object sender, EventArgs e)
        {
                ChannelMarkerInfo.SetMarker();
        }

        /// <summary>
        /// Ratio of recorded samples to chart points, from the planned sample count with integer
        /// division. Examples: 50,000 samples gives 50; 3,000 gives 3, which is below 5 and so
        /// becomes 1; 150 gives 1. It is also 1 when the storage layer has no data for the channel.
        /// </summary>
        public int GetDecimation(RecordVChannelIndex index)
        {
            int decimation = 1;
            InterfaceFactoryNS.CommonTypes.ECorderSpeed speed;

            int numberOfSamples = ChannelControllerBase.ManagementObjectCollection.StoragetLayer.GetRecord(index.Record).ScanSettings.TotalSamplesPlaned2Sample;

            int startSample = 0;
            if (ChannelControllerBase.ManagementObjectCollection.StoragetLayer.GetDataForChannelFromPoint(index, out speed, startSample) != null)
            {
                if (numberOfSamples > 200)
                {
                    decimation = numberOfSamples / 1000;
                    if (decimation < 5)
                    {
                        decimation = 1;
                    }
                }
            }

            return decimation;

        }

        /// <summary>
        /// Puts the marker on the sample nearest the click. The scan stops at the first point whose
        /// X reaches the click value, picks the closer of it and the previous point, then
        /// multiplies by the decimation. Example: points at 0.0, 0.1, 0.2, decimation 10, click
        /// 0.13 gives i=2; 0.03 &lt; 0.07, so point 1 is chosen and the sample is 10.
        /// </summary>
        private void AddMarker(object sender, System.EventArgs e)
        {
            MenuItem item = (sender as MenuItem);

            if (item == null || item.Parent.Tag == null)
            {
                return;
            }

            MouseEventArgs me = (MouseEventArgs)item.Parent.Tag;

            var xValue = GetChartArea.AxisX.PixelPositionToValue(me.X);

            // find the sample closest to the pixel point me.X,me.Y
            RecordVChannelIndex index = ChannelControllerBase.RChannel;

            int decimation = GetDecimation(index);

            System.Windows.Forms.DataVisualization.Charting.Series points = ChannelControllerBase.GetChart().Series[ChannelControllerBase.GetSeriesName(ChannelPannelBase.SeriesNameE.ActiveResponseSeries)];


            int index2 = -1;
            for (int i = 0; i < points.Points.Count; i++)
            {
                if (points.Points[i].XValue >= xValue)
                {
                    // A match at the first or last point is used directly, because there is no
                    // neighbour on one side to compare with.
                    if ((points.Points.Count == i + 1) || (i == 0))
                    {
                        index2 = decimation * i;
                        break;
                    }

                    double diff2 = xValue - points.Points[i - 1].XValue;
                    double diff1 = (points.Points[i].XValue - xValue);
                    // Ties go to the later point. If no point reaches the click value, index2
                    // stays -1 and is passed on as is.
                    if (diff2 < diff1)
                    {
                        index2 = decimation * (i - 1);
                    }
                    else
                    {
                        index2 = decimation * i;
                    }
                    break;
                }
            }

            ChannelMarkerInfo.SetMarker(index.Channel,index2);
        }

        private void SelectChannel(object sender, System.EventArgs e)
        {
            MenuItem item = (sender as MenuItem);

            if (item == null || item.Parent.Tag == null)
            {
                return;
            }

            MouseEventArgs me = (MouseEventArgs)item.Parent.Tag;
            var xValue = GetChartArea.AxisX.PixelPositionToValue(me.X);

            RecordVChannelIndex channelIndex = ChannelControllerBase.RChannel;

            RecordedInformationFull recorded = ChannelControllerBase.ManagementObjectCollection.StoragetLayer.GetHardwareRecordedInfo(channelIndex);
            // Example: 10,000 samples at 0.001 s each give a 10 s scan. With no recorded info the
            // length is 0.
            double scanSeconds = recorded == null ? 0 : recorded.NumberOfSamples * recorded.SamplingSpeed.SampleIntervalInSeconds;
            // Selects the whole scan, from 0 s to its length in seconds. The time-axis panel asks
            // the channel coordinator for the selection instead.
            SelectionV2C selection = new SelectionV2C(new SelectionV2C(channelIndex, 0, scanSeconds));
            if (AmITimeAxis)
            {
                selection = ((ChannelCoordinatorI)new ChannelCoordinator(ChannelControllerBase.ManagementObjectCollection, ChannelControllerBase.RChannel.Record)).SelectAll(0, scanSeconds);
            }


            // The owner is notified with the current SelectionInfo, and the selection over the
            // whole scan is then posted separately as a Macro event.
            MouseStatus.MouseMovedDelegate(MouseAction.SelectionMade, new CallBackData(MouseStatus.SelectionInfo));

            EventMessageV2 message = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.Macro, PayLoadType.Selection, selection);
            NotificationCenterV2.GetNc().RegisterEvent(message);
        }

        /// <summary>
        /// True only when the active response series exists and holds more than one point; any
        /// exception counts as no samples.
        /// </summary>
        private bool AreThereSamples()
        {
            try
            {
                System.Windows.Forms.DataVisualization.Charting.SeriesCollection series = ChannelControllerBase.GetChart().Series;

                string key = ChannelControllerBase.GetSeriesName(ChannelPannelBase.SeriesNameE.ActiveResponseSeries);
                if (series.IndexOf(key) != -1)
                {
                    // This test needs to be done when we start the HW
                    return series[key].Points.Count > 1;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Posts an AddCommentE request with no payload, but only when there is data to comment on.
        /// </summary>
        private void AddComments(object sender, System.EventArgs e)
        {
            if (!AreThereSamples())
            {
                return;
            }

            EventMessageV2 message2 = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.AddCommentE, PayLoadType.None);

            NotificationCenterV2.GetNc().RegisterEvent(message2);

        }

        private void ShowChannelInfo(object sender, System.EventArgs e)
        {
            MenuItem item = (sender as MenuItem);

            if (item == null || item.Parent.Tag == null)
            {
                return;
            }

            MouseEventArgs me = (MouseEventArgs)item.Parent.Tag;


            RecordVChannelIndex vrChannel = ChannelControllerBase.RChannel;
            System.Windows.Forms.DataVisualization.Charting.Chart chart = GetChart;
            if (ChannelControllerBase != null && chart != null)
            {
                {
                    if (vrChannel.Channel != VirtualChannelIndex.UnSetChannel)
                    {
                        RecordVChannelIndex index = (RecordVChannelIndex)vrChannel.Clone();
                        RecordedInformationFull recInfo = ChannelControllerBase.ManagementObjectCollection.StoragetLayer.GetHardwareRecordedInfo(index);

                        if (recInfo == null)
                        {
                            return;
                        }
                        // Uses the cursor position captured when the menu was built, so the popup
                        // opens where the menu was opened.
                        Point p = (Point)((MenuItem)sender).Tag;
                        PopUpWindow win = new PopUpWindow(index, recInfo, p);
                        win.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// Attaches or detaches the hover handler. The mSubscribed check stops a second attachment,
        /// which would run MouseMoved twice per move, and stops detaching a handler that is not
        /// attached.
        /// </summary>
        public void EnabledCallBack(bool enable)
        {
            if (enable && !mSubscribed)
            {
                cloverChart.MouseMove += ChartPannel_MouseMove;
                mSubscribed = true;
                return;
            }
            if (!enable && mSubscribed)
            {
                cloverChart.MouseMove -= ChartPannel_MouseMove;
                mSubscribed = false;
            }
        }

        /// <summary>
        /// The three mouse handlers only tag the event with its MouseAction and forward it to
        /// MouseMoved; exceptions are rethrown.
        /// </summary>
        private void ChartPannel_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                MouseMoved(sender, e, MouseAction.MouseMoveE);
            }
            catch
            {
                throw;
            }
        }

        private void ChartPannel_MouseDown(object sender, MouseEventArgs e)
        {


            // Does its own uncached hit test, so presses on the scroll bar thumb never reach
            // MouseMoved.
            if (cloverChart.HitTest(e.X, e.Y).ChartElementType !=
                ChartElementType.ScrollBarThumbTracker)
            {
                try
                {
                    MouseMoved(sender, e, MouseAction.MouseDownE);
                }
                catch
                {
                    throw;
                }
            }
        }

        private void ChartPannel_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                MouseMoved(sender, e, MouseAction.MouseUpE);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// point.X is a pixel position for the X cursor, while point.Y is a Y-axis value that is
        /// converted to pixels for the Y cursor. Any failure only triggers a repaint.
        /// </summary>
        public void SetCursorPostion(PointF point)
        {
            try
            {
                GetChartArea.CursorX.SetCursorPixelPosition(point, true);

                if (GetChartArea.AxisY != null)
                {
                    PointF tPoint = new PointF(point.X, (float)GetChartArea.AxisY.ValueToPixelPosition(point.Y));
                    GetChartArea.CursorY.SetCursorPixelPosition(tPoint, true);
                }
            }
            catch
            {
                cloverChart.Update();
            }
        }

        /// <summary>
        /// Returns false with y = 0 only if reading the cursor throws.
        /// </summary>
        public bool GetCursorYValue(out double y)
        {
            try
            {
                y = GetChartArea.CursorY.Position;

                return true;
            }
            catch
            {
            }
            y = 0;
            return false;
        }

        /// <summary>
        /// Spread from the last FindMinMaxValues call. Since that method zeroes its results before
        /// any check, a failed call leaves this at 0, and the method returns true in every case.
        /// </summary>
        public bool GetDiffYValue(out double y)
        {
            y = MouseStatus.SelectionInfo.MaxValuePoint - MouseStatus.SelectionInfo.MinValuePoint; ;
            return true;
        }

        /// <summary>
        /// Converts the point's pixel X to an axis value; it logs a warning and returns 0 if the
        /// conversion fails.
        /// </summary>
        public double GetXValueAtPoint(MyPoints point)
        {
            double xValue = 0;
            try
            {
                xValue = GetChartArea.AxisX.PixelPositionToValue(point.mX);
            }
            catch (Exception ex2)
            {
                DebugAssertError.AssertException(IssueLevelE.Warning, ex2);
            }
            return xValue;
        }

        /// <summary>
        /// Fills the max, min and average values and their pixel positions for the selection (true)
        /// or the whole series (false), and returns whether it succeeded. The results are zeroed
        /// first, so on failure they read 0.
        /// </summary>
        bool FindMinMaxValues(bool selection=true)
        {
            MouseStatus.SelectionInfo.AverageValuePoint = 0;
            MouseStatus.SelectionInfo.MaxValuePoint = 0;
            MouseStatus.SelectionInfo.MinValuePoint = 0;
            // The `&` evaluates both sides; this returns false only when a selection is requested
            // and its ranges are invalid.
            if (!MouseStatus.SelectionInfo.ValidRanges()& selection)
            {
                return false;
            }
            if (cloverChart == null || cloverChart.Series == null || cloverChart.Series.Count() == 0)
            {
                return false;
            }
            // The active response series is looked up by name in this view's own chart.
            System.Windows.Forms.DataVisualization.Charting.Series series = cloverChart.Series[ChannelControllerBase.GetSeriesName(ChannelPannelBase.SeriesNameE.ActiveResponseSeries)];
            int numberSamples = series.Points.Count();
            if (numberSamples < 2)
            {
                return false;
            }
            // Find actual delta and order in x
            double d = series.Points[1].XValue - series.Points[0].XValue;
            if (d == 0)
            {// something wrong, get out
                return false;
            }


            int index1 = 0;
            int index2 = 0;
            if (selection)
            {
                // go from point 1 to point 2, index1 and index2 must be between 0 and number of samples
                index1 = Convert.ToInt32(Math.Round(MouseStatus.SelectionInfo.DownXPointValue / d, MidpointRounding.ToEven));
                // Example: spacing 0.01, down 0.104, up 0.257 gives round(10.4)=10 and
                // round(25.7)=26, so points 10 through 26 (17 values) are scanned.
                index2 = Convert.ToInt32(Math.Round(MouseStatus.SelectionInfo.UpXPointValue / d, MidpointRounding.ToEven));
            }
            else
            {
                // Entire channel, index1 MUST be 0 and index2 number of samples -1!!!
                index1 = 0;
                index2 = series.Points.Count()-1;
                if (index2 <= 0)
                {
                    // Too few points, get out
                    return false;
                }
            }

            // Swapping makes the result independent of drag direction.
            if (index1>index2)
            {
                int temp = index1;
                index1 = index2;
                index2 = temp;

            }
            // A negative start is clamped to 0, but an end past the last point is rejected below
            // rather than clamped.
            if (index1<0)
            {
                index1 = 0;
            }
            // Also rejects index2 equal to index1 or index1+1, so at least three points must lie
            // inside the range.
            if ((index2 >= numberSamples) || (index1 >= numberSamples) || (index2<=index1+1))
            {
                // there it is, not good, minimum need two points to do anything
                return false;
            }

            double min = double.MaxValue;
            double max = double.MinValue;
            double FullSum = 0;
            for (int i = index1; i <= index2; i++)
            {
                double y = series.Points[i].YValues[0];
                min = Math.Min(min, y);
                max = Math.Max(max, y);
                FullSum += y;
            }
            // Average over the inclusive range, so the divisor counts both end points.
            MouseStatus.SelectionInfo.AverageValuePoint = FullSum / (index2 - index1 + 1);
            MouseStatus.SelectionInfo.MaxValuePoint = max;
            MouseStatus.SelectionInfo.MinValuePoint = min;
            MouseStatus.SelectionInfo.MinPixelPoint = GetChartArea.AxisY.ValueToPixelPosition(min);
            MouseStatus.SelectionInfo.MaxPixelPoint = GetChartArea.AxisY.ValueToPixelPosition(max);
            MouseStatus.SelectionInfo.AveragePixelPoint = GetChartArea.AxisY.ValueToPixelPosition(MouseStatus.SelectionInfo.AverageValuePoint);
            return true;
        }

        /// <summary>
        /// Leaving the chart ends a Y-axis drag, so moves after re-entry do not keep shifting the
        /// scale.
        /// </summary>
        private void ChartPannel_MouseLeave(object sender, EventArgs e)
        {
            if (MouseStatus.MouseDownInYAxis)
            {
                MouseStatus.MouseDownInYAxis = false;
            }
        }

        private void ChartPannel_SelectionRangeChanging(object sender, System.Windows.Forms.DataVisualization.Charting.CursorEventArgs e)
        {
            double pos = e.NewPosition;
            double start = e.NewSelectionStart;
            double end = e.NewSelectionEnd;
        }

        /// <summary>
        /// Removes only the Y-axis strip lines (thresholds); comment strips live on the X axis and
        /// stay.
        /// </summary>
        public void ClearStripLines()
        {
            GetChartArea.AxisY.StripLines.Clear();
        }

        /// <summary>
        /// Adds a horizontal band starting at value and offset units tall. Interval 0 draws it once
        /// instead of repeating it along the axis.
        /// </summary>
        public void AddThresholdStripLine(float value, float offset)
        {
            StripLine nsl = new StripLine()
            {
                Interval = 0,
                IntervalOffset = value,
                BackColor = ApplicationGlobals.VoltageStripLineGroundColour,
                StripWidth = (double)offset,
                ForeColor = ApplicationGlobals.CommentsTextColour
            };

            GetChartArea.AxisY.StripLines.Add(nsl);
        }

        /// <summary>
        /// Adds a vertical strip at the comment's start time. A comment with an end after zero
        /// becomes a band: start 2.5 s, end 4.0 s gives width 1.5; otherwise it is a zero-width
        /// line.
        /// </summary>
        public void Comment(CommentsSettingsI item)
        {
            StripLine thePoint = new StripLine()
            {
                Interval = 0,
                BorderColor = 
                ApplicationGlobals.CommentsBorderColour,
                BackColor = 
                ApplicationGlobals.CommentsBackGroundColour,
                IntervalOffset = item.StartPoint.Seconds,
                StripWidth = 0,

            };

            // With comment lines turned off, the strip is still added, but transparent, so its
            // label can still show.
            if (!QuickSet_DisplaySettings.Helper_ShowComments_Line)
            {
                thePoint.BorderColor = System.Drawing.Color.Transparent;
                thePoint.BackColor = System.Drawing.Color.Transparent;
            }


            if (item.EndPoint.Seconds > 0)
            {
                thePoint.StripWidth = item.EndPoint.Seconds - item.StartPoint.Seconds;
            }

            if (QuickSet_DisplaySettings.Helper_ShowComments_Labels)
            {
                thePoint.Text = item.Comment;
            }

            GetChartArea.AxisX.StripLines.Add(thePoint);
            
            GetChart.AntiAliasing = AntiAliasingStyles.Graphics;
        }

        /// <summary>
        /// Redraws this channel's comments as X-axis strips. When comments are hidden or none
        /// exist, it returns before clearing, so existing strips stay.
        /// </summary>
        public void DrawComments()
        {
            if (!QuickSet_DisplaySettings.Helper_ShowComments)
            {
                return;
            }

            var list = ChannelControllerBase.ManagementObjectCollection.StoragetLayer.GetMasterDataStore().CommentsSettingsList;
            
            if (list.NumberOfCommentsForChannelRecord(ChannelControllerBase.RChannel) < 1)
            {
                return;
            }
            this.GetChart.ChartAreas[0].AxisX.StripLines.Clear();
            foreach (CommentsSettingsI comment in list.GetComments(ChannelControllerBase.RChannel))
            {
                this.Comment(comment);
            }

        }

        private void cloverChart_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Escape cancels a Y-axis drag, so later moves stop changing the scale.
            if (e.KeyChar == Convert.ToChar(Keys.Escape))
            {
                MouseStatus.MouseDownInYAxis = false;
            }
        }
    }
}
