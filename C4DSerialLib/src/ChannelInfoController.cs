using System.Collections.Generic;

namespace C4DSerialLib
{
    /// <summary>
    /// Holds channels in the order the device listed them, so list index and channel order agree
    /// until an entry is deleted.
    /// </summary>
    public class ChannelInfoController : C4DTools
    {
        readonly List<ChannelInfo> mChannelInfo = new List<ChannelInfo>();

        public short SerialChannelCount { get { return (short)mChannelInfo.Count; } }

        private bool moreThanOneOverRide;
        public bool MoreThanOneChannel
        {
            get
            {
                // Once an entry is deleted from a list of two or more, this stays true even if one
                // channel remains, so commands keep the channel prefix.
                return moreThanOneOverRide ? moreThanOneOverRide : SerialChannelCount > 1;
            }
        }

        ///<summary>Add in channel order after ER825 finds the channels in order</summary>
        public void AddChan(ChannelInfo ch)
        {
            mChannelInfo.Add(ch);
        }

        ///<summary>Convert one based channel to zero based channel list index</summary>
        public ChannelInfo LookupChannel(int chan)
        {
            int index = GetChannelIndex(chan);
            if (index == InValid)
            {
                return null;
            }
            return mChannelInfo[index];
        }

        // Get by index not channel which can be not one base
        public ChannelInfo GetChanViaIndex(int index)
        {
            if (index < 0 || index >= mChannelInfo.Count) { return null; }
            return mChannelInfo[index];
        }

        // Delete by index not channel which can be not one base
        public void DeleteIndex(int index)
        {
            if (mChannelInfo.Count > 1)
            {
                moreThanOneOverRide = true;
            }
            if (index < 0 || index >= mChannelInfo.Count) {  return ; }
            mChannelInfo.RemoveAt(index);
        }

        /// Returns zero base position in channel info list
        public int GetChannelIndex(int chan)
        {
            int index = 0;
            foreach (ChannelInfo ch in mChannelInfo)
            {
                if(ch.GetChanBaseOne == chan)  { return index;}
                index++;
            }
            return C4DTools.InValid;
        }

        public int GetIndex2ChanBaseOne(int index)
        {
            if (index < 0 || index >= SerialChannelCount) { return InValid; }
            return mChannelInfo[index].GetChanBaseOne;
        }
        public int GetIndex2ChanBaseZero(int index)
        {
            if (index < 0 || index >= SerialChannelCount) { return C4DTools.InValid; }
            return mChannelInfo[index].GetChanBaseZero;
        }

    }

}
