/*
 * A narrow strip at the edge of a chart that shows the channel's unit name and offers buttons and
 * a menu to change the channel's vertical scale. SetUnits must run first to bind a
 * ChannelPannelBase. Every scale change reads that panel's ChannelUnits, computes a new minimum
 * and maximum, and writes the units back through the same property. After a confirmed unit
 * conversion the graph is redrawn, either through a callback given to
 * UseCallBackInsteadofNotificationCenter or, if none was given, by posting a graph-invalid message
 * to the notification center.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using ManagementLayerNS.UserInterface.HardWareDialogs;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
///<summary>
/// Displays the edge of the chart against which the samples are presented
///</summary>
public partial class ScaleChartControl : UserControl
{
    /// <summary>
    /// The ways SetMinMax can rework the current vertical range.
    /// </summary>
    private enum PolarE
    {
        UnipolarE,
        BipolarE,
        DoubleSizeE,
        HalfSizeE
    }

    public delegate void UpdateGraphDelegate();

    /// <summary>
    /// Localized menu captions, fetched once in the constructor with English defaults.
    /// </summary>
    private readonly string Unipolar;
    private readonly string Bipolar;
    private readonly string SetScale;
    private readonly string UnitConversion;

    private ChannelPannelBase mChannelPannelBase;
    /// <summary>
    /// When set, this callback takes the place of the notification center message after a unit
    /// conversion.
    /// </summary>
    private UpdateGraphDelegate mUpdateGraphDelegate;
    private DisplayModeE mGraphMode = DisplayModeE.ScopeModeE;
    private bool mInputAmpMode;
    ///<summary>
    /// Construct the object and initialize the localized strings
    ///</summary>
    public ScaleChartControl()
    {
        InitializeComponent();
        mInputAmpMode = false;
        Unipolar = Panel_LanguageSupport.GetString("Channel_ScaleControl_Unipolar", "&Unipolar");
        Bipolar = Panel_LanguageSupport.GetString("Channel_ScaleControl_Bipolar", "&Bipolar");
        SetScale = Panel_LanguageSupport.GetString("Channel_ScaleControl_Set_Scale", "&Set Scale");
        UnitConversion = Panel_LanguageSupport.GetString("Channel_ScaleControl_Unit_Conversion", "Unit &Conversion");
    }
    ///<summary>
    /// Each channel has different units and a different graph type 
    ///</summary>
    public void SetUnits(ChannelPannelBase pannelBase, DisplayModeE mode)
    {
        mChannelPannelBase = pannelBase;
        mGraphMode = mode;
        mInputAmpMode = mode == DisplayModeE.InputAmplifierE;
    }
    ///<summary>
    ///When the global settings change a call back is used instead of the  Notification Center  
    ///</summary>
    public void UseCallBackInsteadofNotificationCenter(UpdateGraphDelegate callBack)
    {
        mUpdateGraphDelegate = callBack;
    }
    /// <summary>
    /// when asked we redraw the graph units
    /// </summary>
    public void ReDrawLable()
    {
        // If SetUnits has not run yet or the panel has no units, the label is left unchanged.
        var theUnits = mChannelPannelBase?.ChannelUnits;
        if (theUnits == null)
        {
            return;
        }
        orientedTextLabel1.myText = theUnits.UnitsVName;
        orientedTextLabel1.Refresh();
    }

    /// <summary>
    /// Needs SetUnits to have run. For example, with min -2 and max 6 the range is 8 and the middle
    /// is 2: unipolar gives 0..8, bipolar -4..4, half size 0..4, double size -6..10.
    /// </summary>
    private void SetMinMax(PolarE polar)
    {
        var tUnits = mChannelPannelBase.ChannelUnits;
        if (tUnits == null)
        {
            return;
        }
        var tMin = tUnits.MinVScale;
        var tMax = tUnits.MaxVScale;
        var tRange = tMax - tMin;
        var tMiddle = tMin + tRange / 2;
        switch (polar)
        {
            case PolarE.UnipolarE:
                tMin = 0;
                tMax = tRange;
                break;
            case PolarE.BipolarE:
                tMin = -(tRange / 2);
                tMax = tRange / 2;
                break;
            case PolarE.HalfSizeE:
                tMin = tMiddle - tRange / 4;
                tMax = tMiddle + tRange / 4;
                break;
            case PolarE.DoubleSizeE:
                tMin = tMiddle - tRange;
                tMax = tMiddle + tRange;
                break;
        }
        // A zero range would give equal bounds, so nothing is written back.
        if (tMin == tMax)
            return;
        tUnits.MinVScale = tMin;
        tUnits.MaxVScale = tMax;
        // The units are written back through the property setter rather than left as changes made
        // in place.
        mChannelPannelBase.ChannelUnits = tUnits;
    }

    private void UnipolarPicked(object sender, EventArgs e)
    {
        SetMinMax(PolarE.UnipolarE);
    }

    private void BipolarPicked(object sender, EventArgs e)
    {
        SetMinMax(PolarE.BipolarE);
    }

    private void SetScalePicked(object sender, EventArgs e)
    {
        var tScale = new SetScale(mChannelPannelBase);
        tScale.ShowDialog();
    }

    private void SetUnitConversionPicked(object sender, EventArgs e)
    {
        var tConvert = new UnitConversion(mChannelPannelBase.ManagementObjectCollection, mChannelPannelBase.RChannel.Channel, null);
        // If the dialog is cancelled, the graph is not redrawn.
        if (tConvert.ShowDialog() != DialogResult.OK)
            return;
        if (mUpdateGraphDelegate == null)
        {
            // The graph-invalid message is posted for the main thread and carries no payload.
            var tMessage = new EventMessageV2(ClassId.ChartViewE, ClassId.ManagementLayerE,
                                             RalvivoThreadsV2.MainThread, MessageId.GraphInvalidE, PayLoadType.None, null);
            NotificationCenterV2.GetNc().RegisterEvent(tMessage);
        }
        else
        {
            mUpdateGraphDelegate();
        }
    }

    private void MenuButton_Click(object sender, EventArgs e)
    {
        var tControl = (Button) sender;
        var tPoint = new Point(0, tControl.Height);
        tPoint = tControl.PointToScreen(tPoint);
        var tCon = new ContextMenu();
        // Unipolar and Bipolar are always offered; the other items depend on the graph mode and on
        // the panel.
        tCon.MenuItems.Add(Unipolar, UnipolarPicked);
        tCon.MenuItems.Add(Bipolar, BipolarPicked);
        // Set Scale is offered only in scope mode and unit-conversion mode.
        if (mGraphMode == DisplayModeE.ScopeModeE || mGraphMode == DisplayModeE.UnitConvertionE)
        {
            tCon.MenuItems.Add(SetScale, SetScalePicked);
        }
        // Unit Conversion appears after a separator, and only when a panel is bound and it allows
        // the dialog.
        if (mChannelPannelBase != null && mChannelPannelBase.AllowUnitConvertionDialog())
        {
            tCon.MenuItems.Add("-");
            tCon.MenuItems.Add(UnitConversion, SetUnitConversionPicked);
        }
        
        // The menu opens just below the button, in the button's own coordinates.
        tCon.Show(sender as Control, new Point(0, tControl.Height));
    }

    private void DecreaseButton_Click(object sender, EventArgs e)
    {
        // Doubles the range around its middle, so the graph is zoomed out.
        SetMinMax(PolarE.DoubleSizeE);
    }

    private void IncreaseButton_Click_1(object sender, EventArgs e)
    {
        // Halves the range around its middle, so the graph is zoomed in.
        SetMinMax(PolarE.HalfSizeE);
    }


}
}
