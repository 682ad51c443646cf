/*
 * Abstract base for one hardware input channel: it stores the channel index and front-end type
 * that derived devices set through the constructors. Derived devices must supply PrepareToSample
 * and DeviceInitialization. Other hooks have simple defaults (no front end, no IsoPod, version 0,
 * volts) that a plain device can keep. Unit reporting reads the channel's stored settings and uses
 * UnitName.
 */
using System;
using InterfaceFactoryNS;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Settings;
using InterfaceFactoryNS.HardWare;
using RalvivoCommon;
namespace HardWareSettings
{
     abstract public class HardWareChannelBase 
    {
       
         public  HardwareClientChannelIndex  HardwareChannelNumber { get; set; }
       
        #region Stuff that the derived object must implement
        abstract public bool PrepareToSample();
        abstract public void DeviceInitialization();
        #endregion
        #region Stuff that the derived function is optionally able to use
        public virtual bool DoIHaveAFrontEnd()
        {
            return false;
        }
        public virtual void Frontend_Update(bool sampling)
        {
        }
        public virtual bool DoIHaveAIsoPod()
        {
            return false;
        }
        public virtual void InitializeNewDocument()
        {

        }
        #endregion


        public FrontEndType FrontEndType { get; protected set; }


        public virtual UInt16 DeviceVersion
        {
            get
            {
                return (UInt16)0;
            }
        }

        /// <summary>
        /// The derived device passes in both values, and they are kept for the life of the object.
        /// </summary>
        protected HardWareChannelBase(FrontEndType frontEndType, HardwareClientChannelIndex num)
        {
            HardwareChannelNumber = num;
            FrontEndType = frontEndType;

        }
        /// <summary>
        /// Copies only the two base properties, since the base holds no other state.
        /// </summary>
        protected HardWareChannelBase(HardWareChannelBase ch)
        {
            FrontEndType = ch.FrontEndType;
            HardwareChannelNumber = ch.HardwareChannelNumber;
        }
        #region virtual that need not be overridden for a simple device such as C-Tonic
        /// <summary>
        /// tester: other setup stuff(not on immediate list
        ///test pulse: scaling, duration,indent
        ///internalchanfor tester: gain, gain convert,unit type,physical unit,auto,autooffset,version
        ///internal chan for unit under test
        /// </summary>
        /// <returns></returns>
        virtual public object PrepareToSampleTester()
        {
            // The base has no tester behaviour, so it calls DebugAssertError.Assert0 and returns
            // null; any device that does tester setup must override this method.
            DebugAssertError.Assert0("Assert0()");
          

            return null;
        }
        /// <summary>
        /// If the device has no zero and no gain this function must return true
        /// </summary>
        /// <param name="channel"></param>
        virtual public bool FrontEnd_Zero_Device (HardwareClientChannelIndex channel, UpdateStatusD callBack)
        {

            // The base ignores both arguments and reports false.
            return false;
        }
        virtual public string UnitName
        {
            get
            {
                return "V";
            }
        }
        virtual public IHardwareUnits ChannelHardWareUnits()
        {
            // The stored settings for HardwareChannelNumber must be a HardWareChannelBaseSettings.
            // Otherwise the as-cast gives null and GetUIGain throws.
            GainNumInfo g= GainNumInfo.FindGainInfo((InterfaceFactoryNS.Settings.HardwareChannelManager.GetInputSettings(HardwareChannelNumber) as HardWareChannelBaseSettings).GetUIGain());
            // The gain info's unit type is replaced with UnitName, so overriding UnitName changes
            // the reported units.
            g.UnitType =UnitName;
            return new HardWareUnits(g);
        }
        virtual public string DeviceUnitsTypeString()
        {
            // Returns the same string as UnitName, which is "V" unless overridden.
            return UnitName;
        }
        virtual public bool Is_C4D_Device_EA010()
        {
            
            return false;
        }
        #endregion

    }
    public enum GainSelector{DefaultGainE,HardwareGainE,UIGain};
}
