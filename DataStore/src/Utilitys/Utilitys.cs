/*
 * Two list-backed channel collections. VirtualChannelArray keeps virtual channel numbers as shorts
 * in insertion order, allows duplicates, and returns index -1 for an empty list or a bad position.
 * HardWareChannelArray keeps one HardWareChannelInfo per hardware channel, each with its own
 * VirtualChannelArray, so AddHardWareChannel groups virtual channels under the hardware channel
 * that feeds them. Its navigation methods move by list position, not by channel number.
 */
using RalvivoCommon;
using InterfaceFactoryNS;
using CommonTypes = InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace DataStore.Utilitys
{
    public class VirtualChannelArray : IVirtualChannelArray
    {
        private List<short> mChannelList = null;
        public VirtualChannelArray()
        {
            mChannelList = new List<short>();
        }

        /// <summary>
        /// Only the numeric value is stored, not the index object.
        /// </summary>
        public void AddChannel(CommonTypes.VirtualChannelIndex chan)
        {
            AddChannel(chan.Value);
        }
        public void AddChannel(System.Int16 chan)
        {
            mChannelList.Add(chan);
        }

        /// <summary>
        /// Linear scan over raw values; the first match returns true.
        /// </summary>
        public bool VirtualChannelExists(CommonTypes.VirtualChannelIndex chan)
        {
            if (mChannelList == null)
                return false;
            foreach (System.Int16 chanPtr in mChannelList)
            {
                if (chanPtr == chan.Value)
                    return true;
            }

            return false;
        }
        public int VirtualChannelCount()
        {
            if (mChannelList == null)
                return 0;
            return mChannelList.Count;
        }

        public CommonTypes.VirtualChannelIndex LastVirtualChannel()
        {
            // An empty list yields channel -1 instead of throwing.
            if (mChannelList.Count == 0)
                return new CommonTypes.VirtualChannelIndex(-1);

            return new CommonTypes.VirtualChannelIndex(mChannelList.Last());
        }


        /// <summary>
        /// Get the channel at a position in the list
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public CommonTypes.VirtualChannelIndex GetChanAtIndex(int index)
        {
            // A null list, negative index or index past the end is reported with the requested
            // index and list size, and channel -1 is returned.
            if (mChannelList == null || index < 0 || index >= mChannelList.Count)
            {
                DebugAssertError.Assert0EventMessage(EventE.EventOtherOne, IssueLevelE.IssueLevel,
                    "Error, VirtualChannelArray::GetChanAtIndex, wanted index: " + index
                    + " Total: " +
                    (mChannelList == null ? "null" : mChannelList.Count.ToString()));
                return new CommonTypes.VirtualChannelIndex(-1);
            }
            return new CommonTypes.VirtualChannelIndex(mChannelList[index]);
        }
    }

    public class HardWareChannelInfo
    {
        public IVirtualChannelArray ChannelArray { get; set; }
        public CommonTypes.HardwareClientChannelIndex HardWareChannel { get; set; }
        public HardWareChannelInfo(CommonTypes.HardwareClientChannelIndex hardWareChannelIndex)
        {
            HardWareChannel = hardWareChannelIndex;
            ChannelArray = new VirtualChannelArray();
        }
    }

    public class HardWareChannelArray : IHardWareChannelArray
    {
        private List<HardWareChannelInfo> mChardWareChannelInfo = null;

        public HardWareChannelArray()
        {
            mChardWareChannelInfo = new List<HardWareChannelInfo>();
        }
        /// <summary>
        /// Add a Hardware Device
        /// </summary>
        /// <param name="chan"></param>
        public int AddChannel(CommonTypes.HardwareClientChannelIndex chan)
        {
            // No duplicate check here; the new entry's position is returned. AddHardWareChannel
            // checks for an existing entry before calling this.
            mChardWareChannelInfo.Add(new HardWareChannelInfo(chan));

            return mChardWareChannelInfo.Count - 1;
        }

        public void AddHardWareChannel(CommonTypes.HardwareClientChannelIndex chanHw, CommonTypes.VirtualChannelIndex chan)
        {
            int index = -1;
            // Example: adding virtual 0 then 1 on hardware 2 creates one entry for hardware 2 on
            // the first call and appends 1 to its list on the second.
            if (!ChannelExists(chanHw, out index))
            {
                index = AddChannel(chanHw);
            }
            mChardWareChannelInfo[index].ChannelArray.AddChannel(chan);
        }
        public bool ChannelExists(CommonTypes.HardwareClientChannelIndex chan, out int index)
        {
            // On a miss the loop leaves index equal to the list count, not -1, so the returned
            // bool must be checked before the index is used.
            index = -1;
            if (mChardWareChannelInfo == null)
                return false;

            index = 0;
            foreach (HardWareChannelInfo chanPtr in mChardWareChannelInfo)
            {
                if (chanPtr.HardWareChannel == chan)
                    return true;
                index++;
            }

            return false;
        }
        public bool FirstHardWareChannel(CommonTypes.HardwareClientChannelIndex chan)
        {

            // True only when the channel sits at list position 0.
            DebugAssertError.Assert(ChannelExists(chan, out int index) && index >= 0, "Assert()");

            if (index == 0)
                return true;

            return false;

        }

        public bool LastHardWareChannel(CommonTypes.HardwareClientChannelIndex chan)
        {

            DebugAssertError.Assert(ChannelExists(chan, out int index) && index >= 0, "Assert()");

            if (index == (mChardWareChannelInfo.Count - 1))
                return true;

            return false;
        }

        public CommonTypes.HardwareClientChannelIndex GoBackOne(CommonTypes.HardwareClientChannelIndex chan)
        {
            DebugAssertError.Assert(ChannelExists(chan, out int index) && index >= 0, "Assert()");

            // At position 0 there is no earlier entry, so this asserts and returns the same
            // channel.
            if (index > 0)
            {
                return mChardWareChannelInfo[index - 1].HardWareChannel;
            }

            DebugAssertError.Assert0("Assert0()");
            return mChardWareChannelInfo[index].HardWareChannel;
        }

        public CommonTypes.HardwareClientChannelIndex GoForwardOne(CommonTypes.HardwareClientChannelIndex chan)
        {
            DebugAssertError.Assert(ChannelExists(chan, out int index) && index >= 0, "Assert()");

            // At the last position this asserts and returns the same channel and does not wrap
            // around.
            if (index < mChardWareChannelInfo.Count - 1)
            {
                return mChardWareChannelInfo[index + 1].HardWareChannel;
            }

            DebugAssertError.Assert0("Assert0()");
            return mChardWareChannelInfo[index].HardWareChannel;
        }
        /// <summary>
        /// Gets the Total number of channels
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            if (mChardWareChannelInfo == null)
                return 0;
            return mChardWareChannelInfo.Count;
        }

        public HardWareChannelInfo LastChannel()
        {
            // An empty list returns null.
            if (mChardWareChannelInfo.Count == 0)
                return null;
            return mChardWareChannelInfo.Last();
        }

        /// <summary>
        /// Get the information of a hardware channel
        /// </summary>
        /// <param name="chan"></param>
        /// <returns></returns>
        public HardWareChannelInfo GetHardWareChan(CommonTypes.HardwareClientChannelIndex chan)
        {

            // A missing channel asserts and returns null without indexing the list.
            bool exists = ChannelExists(chan, out int index);
            DebugAssertError.Assert(exists && index >= 0, "Assert()");
            if (!exists)
                return null;

            return mChardWareChannelInfo[index];
        }

    }
}
