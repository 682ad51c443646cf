/*
 * Holds the display settings for one graph and picks which series name applies when the graph has
 * one or several series.
 */
using System.Linq;
using System.Collections.Generic;
using InterfaceFactoryNS.CommonTypes;
using RalvivoCommon;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    public class GraphProperties
    {
        public float MinValue { get; set; }
        public float MaxValue { get; set; }
        public int TimeXInterval { get; set; }
        public DisplayModeE DisplayMode { get; set; }
        public List<string> SeriesNameList { get; set; }
        public string ActivePage { get; set; }
        public IVirtualUnits UnitsForChannel { get; set; }

        public GraphProperties()
        {
            DisplayMode = DisplayModeE.ScopeModeE;
            SeriesNameList = new List<string>();
            ActivePage = string.Empty;
            UnitsForChannel = null;
            ResetTime();
        }

        /// <summary>
        /// No series gives an empty string and one series gives its own name. With several series
        /// it returns ActivePage and calls Assert0 unless skipAssert is true and ActivePage is
        /// non-empty.
        /// </summary>
        public string GetSingleSeriesName(bool skipAssert = false) {
            int nCount = SeriesNameList.Count();
            if(nCount < 1) return string.Empty;
            if(nCount == 1) return SeriesNameList[0];
            if(!skipAssert || ActivePage == string.Empty) DebugAssertError.Assert0();
            return ActivePage;
        }

        public void ResetTime()
        {
            TimeXInterval = 0;
            // The extremes start inverted, with float.MinValue being the most negative float, so
            // the first value compared against them replaces both.
            MinValue = float.MaxValue;
            MaxValue = float.MinValue;
        }
    }
}
