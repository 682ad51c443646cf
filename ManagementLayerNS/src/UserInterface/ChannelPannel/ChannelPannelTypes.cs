/*
 * Shared types for the channel panel: display modes, zoom rates, mouse actions, and callbacks that
 * report mouse moves with position data and height changes per channel.
 */
using RalvivoCommon;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.QuickSetSettings;
using ManagementLayerNS.Channel_Management;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    public enum DisplayModeE { ScopeModeE, InputAmplifierE, UnitConvertionE };

    public enum ZoomRatesE { Zoom1_1, Zoom1_2 };

    public enum MouseAction { MouseMoveE, MouseDownE, MouseUpE, SelectionMade, Add2Selection, ReDrawSelection };

    public delegate void MouseMovedDelegate(MouseAction mouseAction, CallBackData newLocation);

    public delegate void UpdateHeights(int chanIndexA, float heightA);

}
