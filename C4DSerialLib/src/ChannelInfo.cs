/*
 * Represents one detected channel: its number as reported by the device, its column order in the
 * channel line, and a head type set from a head-type name. GetChanBaseZero derives a zero-based
 * number by subtracting one, so channel 3 gives 2.
 */
using C4DInterface;

namespace C4DSerialLib
{
    public class ChannelInfo : C4DTools
    {
        private readonly int mChannelOneBase;
        public readonly int mChannelOrder;

        /// <summary>
        /// These defaults apply only through this private constructor: channel 1, no sysgain head
        /// and the Normal type.
        /// </summary>
        private ChannelInfo()
        {
            mChannelOneBase = 1;
            SysGainHeadExist = false;
            ChannelType = HeadType.Normal;
        }

        public bool SysGainHeadExist { get; set; }
        public HeadType ChannelType { get; set; }

        /// <summary>
        /// Sets only the channel number and the order; the two properties keep their default
        /// values.
        /// </summary>
        public ChannelInfo(int chan, int order)
        {
            mChannelOneBase = chan;
            mChannelOrder = order;
        }

        public int GetChanBaseOne { get { return mChannelOneBase; } }
        public int GetChanBaseZero { get { return mChannelOneBase - 1;} }

        /// <summary>
        /// Matches the name against the Head_ constants, ignoring case. Any other name, including
        /// an empty one, becomes Normal and is logged at high level.
        /// </summary>
        public void DetectHeadType(string headTypeName)
        {
            if (headTypeName.Equals(Head_ET128, System.StringComparison.CurrentCultureIgnoreCase))
            {
                ChannelType = HeadType.ET128;
            }
            else if (headTypeName.Equals(Head_EA010, System.StringComparison.CurrentCultureIgnoreCase))
            {
                ChannelType = HeadType.EA010;
            }
            else if (headTypeName.Equals(Head_EA025, System.StringComparison.CurrentCultureIgnoreCase))
            {
                ChannelType = HeadType.EA025;
            }
            else if (headTypeName.Equals(Head_Normal, System.StringComparison.CurrentCultureIgnoreCase))
            {
                ChannelType = HeadType.Normal;
            }
            else
            {
                ChannelType = HeadType.Normal;
                RalvivoCommon.DebugLogging.DebugWriteLine( RalvivoCommon.IssueLevelE.High, @"ChannelInfo::DetectHeadType, could not detect head" );
            }
        }
    }
}
