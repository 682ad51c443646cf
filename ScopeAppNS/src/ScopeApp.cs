/*
 * Runs the main window of a scan recording program: start-up (beta age check, licence, hardware
 * detection, disk-buffer recovery, update check), the menus, status strip and scans grid, and file
 * commands sent as macro strings through MacroSupportManager.RunCommand with paths escaped by
 * EscapeForCommand. Management-layer notifications arrive in ManagementEvent, which refreshes the
 * UI through the deferred UpDateMainUI and reloads chart data. A static chain finds peaks in one
 * channel: Sgf smooths the samples, Diff takes first and second differences, FindPossibleStarts
 * picks runs of slope, ProcessPossibleStarts and Find1peak follow each run to its end, and
 * ExtractBaseline, BestFit and PeakArea fit a straight baseline and measure each peak for the
 * clipboard. The _UpdateGraph lock keeps the timer tick that adds data and RELoadData from running
 * together, and sweepsDataGridList maps grid rows to records after each grid rebuild.
 */
namespace ScopeAppNS
{
    using RalvivoCommon;
    using RalvivoCommon.PrintPreview;
    using RalvivoCommon.WindForms;
    using DataStore;
    using InterfaceFactoryNS;
    using InterfaceFactoryNS.CommonTypes;
    using InterfaceFactoryNS.HardWare;
    using InterfaceFactoryNS.Interfaces;
    using InterfaceFactoryNS.QuickSetSettings;
    using InterfaceFactoryNS.QuickSetSettings.Forms;
    using InterfaceFactoryNS.QuickSetSettings.NeedWork;
    using InterfaceFactoryNS.Settings;
    using ManagementLayerNS;
    using ManagementLayerNS.Channel_Management;
    using ManagementLayerNS.UserInterface.ChannelPannel;
    using ManagementLayerNS.UserInterface.Dialogs;
    using ManagementLayerNS.UserInterface.HardWareDialogs;
    using ManagementLayerNS.UserInterface.HelpMenu;
    using ManagementLayerNS.UserInterface.Trigger;
    using ManagementLayerNS.UserInterface.Windows;
    using Properties;
    using SoftwareUpdateLibrary;
    using System.Diagnostics;    
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    

    /// <summary>
    /// The main form. It overrides UpDateMainUI, RELoadData and MenuUpdate from its base chain, and
    /// holds both the peak-finding helpers and the form's handlers.
    /// </summary>
    public class ScopeApp : CloverAbstractForm
    {

        /// <summary>
        /// One detected peak of one channel; positions are sample indexes into the channel's array.
        /// MarkPeak fills the span, name and raw height, and PeakArea fills Area, TimeMin and Volts
        /// afterwards; Amount stays 0 and the clipboard rows print no value for it.
        /// </summary>
        public struct Peak_s
        {

            public int Start;           // position of start of peak  
            public int End;             // position of end of peak
            /// <summary>
            /// 1-based channel number: the copy handlers pass the channel loop index plus one.
            /// </summary>
            public int Channel;
            /// <summary>
            /// 1-based record number: the current record plus one.
            /// </summary>
            public int Run;
            /// <summary>
            /// A sample index, not seconds: MarkPeak sets it to the tallest smoothed point plus
            /// half the count of equal readings, and PeakArea turns it into minutes.
            /// </summary>
            public int Time;     		// time of peak center 
            public int TimeMidPoint;    // mid point of peak
            public double TimeMin;     	// time in minutes
            public string Name;         // peak name 
            public double RawVolts;    	// voltage of peak 
            public double Volts;       	// voltage of peak above baseline 
            public double Area;         // area under the peak 
            public double Amount;       // concentration 
        }

        /// <summary>
        /// Column headings for the peak clipboard text. Each peak row fills the first six columns
        /// and leaves Amount empty, ending with a tab before the newline.
        /// </summary>
        const string header_str = "Channel\tRun\tPeak Name\ttR(min)\tA (V.s)\tH (V)\tAmount\n";
        /// <summary>
        /// MarkPeak cuts a peak name longer than this to its first 32 characters.
        /// </summary>
        const int NameSize = 32;
        const int sequentNeeded = 7;            // number of sequent points needed to calculate slope
        const double deriv1Needed = 0.0003;     // min 1st derivative for start of peak
        const int segsize = 200;                // (points),  area to look for derivative
        const bool Release1 = true;             // release version (need for missing features)

        /// <summary>
        /// States of Find1peak's walk: first waiting for the slope to turn against the peak
        /// direction (past the top), then waiting for it to turn back (the end of the peak).
        /// </summary>
        public enum S : int { Wait1stGoNeg = 0, Wait1stGoPos };

        /// <summary>
        /// Least-squares straight line through the points: m = (mean of X·Y − mean X · mean Y) /
        /// (mean of X² − (mean X)²) and b = mean Y − m · mean X. Example: (0,1), (1,3), (2,5) give
        /// means 1 and 3, term1 = 5 and term2 = 13, so m = (13/3 − 3)/(5/3 − 1) = 2 and b = −(2 −
        /// 3) = 1. An empty list makes Average throw InvalidOperationException; points that all
        /// share one X make the denominator 0, so m is not a finite number.
        /// </summary>
        private static void BestFit(List<XY> points, out double m, out double b)
        {
            int n = points.Count;
            // calc averages
            double xa = points.Average(point => point.X);
            double ya = points.Average(point => point.Y);
            // calc the dev components
            double term1 = points.Sum(point => point.X * point.X);
            double term2 = points.Sum(point => point.X * point.Y);
            // calc the slope & y-intercept
            m = (term2 / n - xa * ya) / (term1 / n - xa * xa);
            // Same as ya − m·xa: the line passes through the mean point.
            b = -(m * xa - ya);
        }

        /// <summary>
        /// Equal-weight moving average of the first n values of src over a window of points
        /// samples. Before the start the window is padded with src[0] and past the end with
        /// src[n−1], so every output index gets a value. A running sum drops the oldest sample and
        /// adds the newest at each step, so the cost does not grow with the window. begin returns
        /// the first index whose window needs no left padding, end the last index whose window
        /// still lies inside src.
        /// </summary>
        public static double[] MoveAvg(long n, double[] src, int points, ref long begin, ref long end)
        {
            long i, j, k;           // misc index 
            double ipDiv = (double)points;
            double[] dest = new double[n];

            // Splits the window into i samples before the centre and j after it. Odd points split
            // evenly: 5 gives i = j = 2. Even points put the extra sample before the centre: 4
            // gives j = 1 and, after the round-up below, i = 2.
            j = i = (points - 1) / 2;
            if (i + j + 1 != points)    // ( i + j + 1) != points, then round up
                ++i;

            // Last index whose window lies inside src: for 5 points and n = 10, 10 − 2 − 1 = 7,
            // whose window is src[5..9].
            k = n - j - 1;

            begin = i;
            end = k;
            // The starting sum is the window centred on index 0: i copies of src[0] pad the part
            // before the array, and the loop below adds src[0..j]. For 5 points this is 2·src[0] +
            // src[0] + src[1] + src[2].
            double sum = i * src[0];

            for (k = 0; k <= j; ++k)
                sum += src[k];

            // From here j is the offset of the sample that enters the window as it moves one step
            // right.
            ++j;

            // Left edge: each step drops one src[0] padding copy and adds the next real sample;
            // after i steps the window holds only real samples.
            for (k = 0; k < i; sum -= src[0], sum += src[k + j], ++k)
                dest[k] = sum / ipDiv;

            // Middle: the window lies inside src; drop src[k−i], add src[k+j].
            for (k = i; k < end; sum -= src[k - i], sum += src[k + j], ++k)
                dest[k] = sum / ipDiv;

            // Right edge: each step drops the oldest sample and adds another copy of src[n−1] as
            // padding.
            for (k = end; k < n; sum -= src[k - i], sum += src[n - 1], ++k)
                dest[k] = sum / ipDiv;

            return dest;
        }

        /// <summary>
        /// Each output is the weighted sum of the mask-width window centred on that index, divided
        /// by the table's divisor sgd. tables below −1 go to MoveAvg with −tables points; a value
        /// with no case, such as −1, 0 or 1, uses the 5-weight default mask. begin and end return
        /// the first smoothed index and one past the last. The peak copy handlers pass tables = 3,
        /// a 9-weight mask.
        /// </summary>
        public static double[] Sgf(long n, double[] src, int tables, ref long begin, ref long end)
        {
            // savitsky-golay smoothing filter
            // tables selects the coefficient table used for smoothing. 

            double sum, sgd;
            double[] sgf0Mask;
            double[] dest = new double[n];

            if (tables < -1)    // if tables = -5,-7,-9 etc  use an equl wighting filter , 5pt,7pt,9pt
                return MoveAvg(n, src, -tables, ref begin, ref end);


            // For the default mask the weights −3 + 12 + 17 + 12 − 3 sum to 35, its divisor, so a
            // flat input passes through unchanged.
            switch (tables)     // if  tables = 13,12,11 etc
            {
                case 13: sgf0Mask = new double[] { 15, -55, 30, 135, 179, 135, 30, -55, 15 }; sgd = 429; break;
                case 12: sgf0Mask = new double[] { 5, -30, 75, 131, 75, -30, 5 }; sgd = 231; break;
                case 11: sgf0Mask = new double[] { -253, -138, -33, 62, 147, 222, 287, 343, 387, 422, 447, 462, 467, 462, 447, 422, 387, 343, 287, 222, 147, 62, -33, -138, -253 }; sgd = 5175; break;
                case 10: sgf0Mask = new double[] { -42, -21, -2, 15, 30, 43, 54, 63, 70, 75, 78, 79, 78, 75, 70, 63, 54, 43, 30, 15, -2, -21, -42 }; sgd = 805; break;
                case 9: sgf0Mask = new double[] { -171, -76, 9, 84, 149, 204, 249, 284, 309, 324, 329, 324, 309, 284, 249, 204, 149, 84, 9, -76, -171 }; sgd = 3059; break;
                case 8: sgf0Mask = new double[] { -136, -51, 24, 89, 144, 189, 224, 249, 264, 269, 264, 249, 224, 189, 144, 89, 24, -51, -136 }; sgd = 2261; break;
                case 7: sgf0Mask = new double[] { -21, -6, 7, 18, 27, 34, 39, 42, 43, 42, 39, 34, 27, 18, 7, -6, -21 }; sgd = 323; break;
                case 6: sgf0Mask = new double[] { -78, -13, 42, 87, 122, 147, 162, 167, 162, 147, 122, 87, 42, -13, -78 }; sgd = 1105; break;
                case 5: sgf0Mask = new double[] { -11, 0, 9, 16, 21, 24, 25, 24, 21, 16, 9, 0, -11 }; sgd = 143; break;
                case 4: sgf0Mask = new double[] { -36, 9, 44, 69, 84, 89, 84, 69, 44, 9, -36 }; sgd = 429; break;
                case 3: sgf0Mask = new double[] { -21, 14, 39, 54, 59, 54, 39, 14, -21 }; sgd = 231; break;
                case 2: sgf0Mask = new double[] { -2, 3, 6, 7, 6, 3, -2 }; sgd = 21; break;
                case -5: sgf0Mask = new double[] { 1, 1, 1, 1, 1 }; sgd = 5; break;       // equal wighting, implemented by MoveAvg.
                case -7: sgf0Mask = new double[] { 1, 1, 1, 1, 1, 1, 1 }; sgd = 7; break;       // -5, -7, -9  is caught one at a time. 
                case -9: sgf0Mask = new double[] { 1, 1, 1, 1, 1, 1, 1, 1, 1 }; sgd = 9; break;
                default: sgf0Mask = new double[] { -3, 12, 17, 12, -3 }; sgd = 35; break;
            }

            // Half the mask width, rounded down: 9 weights give begin 4, so the first full window,
            // centred on index 4, covers src[0..8].
            begin = (long)sgf0Mask.Count() >> 1;     // first point to use
            end = n - begin;                         // last +1 point to use

            // Masks of 11, 9, 7 and 5 weights (begin 5, 4, 3, 2) use unrolled sums; longer masks,
            // such as the 25-weight table 11, use the general loop. In every branch k = i − begin,
            // so the window src[k .. k + 2·begin] is centred on i.
            switch (begin)
            {
                case 5:
                    {
                        long k = 0;
                        double[] mask = sgf0Mask;
                        for (long i = begin; i < end; ++i, ++k)
                        {
                            sum = src[k] * mask[0] + src[k + 1] * mask[1] + src[k + 2] * mask[2]
                                + src[k + 3] * mask[3] + src[k + 4] * mask[4] + src[k + 5] * mask[5]
                                + src[k + 6] * mask[6] + src[k + 7] * mask[7] + src[k + 8] * mask[8]
                                + src[k + 9] * mask[9] + src[k + 10] * mask[10];
                            dest[i] = sum / sgd;
                        }
                    }
                    break;
                case 4:
                    {
                        long k = 0;
                        double[] mask = sgf0Mask;
                        for (long i = begin; i < end; ++i, ++k)
                        {
                            sum = src[k] * mask[0] + src[k + 1] * mask[1] + src[k + 2] * mask[2]
                                + src[k + 3] * mask[3] + src[k + 4] * mask[4] + src[k + 5] * mask[5]
                                + src[k + 6] * mask[6] + src[k + 7] * mask[7] + src[k + 8] * mask[8];
                            dest[i] = sum / sgd;
                        }
                    }
                    break;
                case 3:
                    {
                        long k = 0;
                        double[] mask = sgf0Mask;
                        for (long i = begin; i < end; ++i, ++k)
                        {
                            sum = src[k] * mask[0] + src[k + 1] * mask[1] + src[k + 2] * mask[2]
                                + src[k + 3] * mask[3] + src[k + 4] * mask[4] + src[k + 5] * mask[5]
                                + src[k + 6] * mask[6];
                            dest[i] = sum / sgd;
                        }
                    }
                    break;
                case 2:
                    {
                        long k = 0;
                        double[] mask = sgf0Mask;
                        for (long i = begin; i < end; ++i, ++k)
                        {
                            sum = src[k] * mask[0] + src[k + 1] * mask[1] + src[k + 2] * mask[2]
                                + src[k + 3] * mask[3] + src[k + 4] * mask[4];
                            dest[i] = sum / sgd;
                        }
                    }
                    break;
                // General case for any mask length: the same centred window, summed with an inner
                // loop.
                default:
                    {
                        long k = 0;
                        for (long i = begin; i < end; ++i, ++k)
                        {
                            sum = 0.0;
                            for (int j = 0; j < sgf0Mask.Count(); ++j) sum += src[k + j] * sgf0Mask[j];
                            dest[i] = sum / sgd;
                        }
                    }
                    break;
            }

            for (long i = 0; i < begin; ++i)  // reset "delta" at beging & end to where there is no spike. 
            {
                // With n = 100 and begin 4, end is 96, so indexes 0..3 and 96..99 keep the raw
                // samples.
                dest[i] = src[i];
                dest[end + i] = src[end + i];
            }
            return dest;
        }

        /// <summary>
        /// Returns the n − 1 forward differences of the first n values of src: data[i−1] = src[i] −
        /// src[i−1]. Example: {1, 3, 6} gives {2, 3}. The peak handlers call it twice, so the
        /// second-difference array is two shorter than the samples.
        /// </summary>
        private static double[] Diff(long n, double[] src)
        {
            double[] data = new double[n - 1];
            double last = src[0];

            for (int i = 1; i < n; ++i)
            {
                double d = src[i];
                data[i - 1] = d - last;
                last = d;
            }
            return data;
        }

        /// <summary>
        /// Scans the first difference in strides of merge and returns the index where each run of
        /// slope in the peak direction began, for runs that grew long and steep enough. A run grows
        /// while this stride's slope and the previous one both point the peak way; once its start
        /// is flagged, the start is added when the run breaks. A flagged run still going when the
        /// loop ends is not added. Runs do not overlap, so the starts come out in increasing order,
        /// the order ProcessPossibleStarts walks them in.
        /// </summary>
        private static List<int> FindPossibleStarts(long n, double[] deriv1, double[] deriv2, int merge, bool isPos)
        {
            bool fPossiblePeak = false;
            int possIdx = 0;
            int count = 0;                      // sequent - incrementing counter for points using postive/negative deriv1.

            double d1;
            double prevSlope = 0;
            List<int> starts = new List<int>();

            // extra code for the sweeps_pro, ignore very noisy signals. noisy signals give many false positive peaks
            int checkIdx = 0;                   // need to check for noisy signal, this index keeps track of correct segment to check. 
            int slopeChk;                       // index when to make a check. 
            ArraySegment<double> checkSegment;  // only checking a section of the signal, a segment. 
            bool passCkeck = true;              // noisy signals are excluded if this is false. 

            // Stops before n − 2 so the stride reads stay inside deriv1, which has n − 1 entries.
            for (int idx = 0; idx < n - 2; idx += merge)
            {
                // Noise gate: every 100·merge samples (segsize·merge shifted right once, as *
                // binds before >>) a window of up to 200·merge entries of deriv2 starting here is
                // checked, so consecutive windows overlap by half. The result in passCkeck holds
                // until the next check.
                if (checkIdx == idx)
                {
                    checkIdx = idx + (segsize * merge >> 1);
                    // Near the end the window is cut at deriv2's length; the idx <= slopeChk test
                    // keeps the segment length from going negative.
                    slopeChk = Math.Min(deriv2.Count(), idx + segsize * merge); // if the last  segment is to small, just use the smaller segment. 

                    if (idx <= slopeChk)
                    {
                        checkSegment = new ArraySegment<double>(deriv2, idx, slopeChk - idx);
                        // For positive peaks the window passes if its largest second difference is
                        // above deriv1Needed; for negative peaks if its smallest is below
                        // −deriv1Needed.
                        passCkeck = isPos ? (checkSegment.Max() > deriv1Needed) : (checkSegment.Min() < -deriv1Needed); // minimum derivtive needed for a a valid start 
                    }
                }

                d1 = deriv1[idx];                           // in case merge is set to skip some data points and speed up processing. 
                // With merge above 1, d1 becomes the mean of merge consecutive first differences;
                // the guard keeps the last strides, whose window would run past the array, on the
                // single value.
                if (merge != 1 && idx < n - 2 - merge)
                {
                    for (int i = 1; i < merge; ++i)
                        d1 += deriv1[idx + i];
                    d1 /= merge;
                }

                // Both this stride's slope and the previous stride's slope (held in prevSlope) must
                // point in the peak direction for the run to grow.
                if (isPos ? ((d1 > 0) && (prevSlope > 0)) : ((d1 < 0) && (prevSlope < 0))) // detecting a peak count all the points toward the peak , count. 
                    ++count;
                else
                {
                    if (fPossiblePeak)
                        starts.Add(possIdx);        // count ended, count = 0; flag = false, finish, add to array. 

                    count = 0;
                    fPossiblePeak = false;
                }

                if (!fPossiblePeak)
                {
                    // With a passing window a start needs more than sequentNeeded counted strides
                    // and a slope of at least deriv1Needed in the peak direction; with a noisy
                    // window only a run of more than 14 strides qualifies, whatever its slope.
                    if ((passCkeck ? ((count > sequentNeeded) && (isPos ? (d1 >= deriv1Needed) : (d1 <= -deriv1Needed))) : ((count > 14))))
                    {
                        // count is strting to be greater than sequentNeeded 7 ( counted points on peak ) and 1st derivative passed out test deriv1Needed (0.0003), true. 
                        fPossiblePeak = true;
                        // Steps back over the counted strides to where the run began. Example with
                        // merge 1: the slope turns positive at 10, counting starts at 11 once the
                        // previous slope is positive too, and at idx 18 count is 8, so the start
                        // is 18 − 8 = 10.
                        possIdx = idx - merge * count;          // 1st point of possible peak true. 
                    }
                }

                prevSlope = d1;                                // d1 may be deriv1[idx], or an avg of deriv1[idx] and some other points. 
            }

            return starts;
        }

        /// <summary>
        /// Appends a Peak_s for a finished peak, with End pulled back by three strides (3·merge
        /// samples). Time is the tallest point's index plus half of maxCount: tallest at 100 with 4
        /// equal readings gives 102. TimeMidPoint is (start + trimmed end) shifted right once,
        /// since + binds before &gt;&gt;: start 100, end 160 and merge 1 give (100 + 157) &gt;&gt;
        /// 1 = 128. peak is the start's place in the list, so run 2 with starts_idx 0 is named
        /// run_2_peak_1, and a start that yields no peak leaves a gap in the numbering.
        /// </summary>
        private static void MarkPeak(ref List<Peak_s> peaks, int start, int end, int merge, int channel, int run, int peak, int maxCount, int maxTime, double maxVolt)
        {

            string spk = string.Format("run_{0}_peak_{1}", run, (peak + 1));

            int len = spk.Count();

            if (len >= NameSize)
                len = NameSize;         // NameSize = 32

            Peak_s p = new Peak_s
            {
                Start = start,                      // begin of peak = start 
                End = end - 3 * merge,              // end = peak end , -3*merge	 
                Channel = channel,
                Run = run,
                Name = spk.Substring(0, len),       // (0, len)  index and length                      
                RawVolts = maxVolt,                 // tallest value of area under the curve  
                Time = maxTime + (maxCount >> 1),
                TimeMidPoint = start + (end - 3 * merge) >> 1,	// mid point in the array start to end				
                TimeMin = 0,
                Volts = 0,
                Area = 0,
                Amount = 0,
            };
            peaks.Add(p);
        }

        /// <summary>
        /// Walks the smoothed data in strides of merge, tracking the most extreme value in the peak
        /// direction and where it is. The averaged first difference drives the S states: more than
        /// 3 strides with slope against the peak switch to waiting, then more than 2 strides back
        /// in the peak direction mark the peak and return. If the data runs out while still in the
        /// first state, the peak is closed at the end of the data; if it runs out in the second
        /// state, no peak is added.
        /// </summary>
        private static void Find1peak(List<int> starts, ref List<Peak_s> peaks, int starts_idx, double[] deriv1, double[] smooth, int merge, int channel, int run, bool isPos)
        {
            // follow the smoothed data from a possible start, keeping track of the tallest point,
            // until the 1st derivative changes sign twice (peak top, then end of peak). 

            double dv, peakHeightVoltage;
            int counterGTheightVlotage = 0, time = 0;

            S state = S.Wait1stGoNeg;

            // Last index followed, two short of smooth's length; one less than this is the end
            // used when the data runs out.
            int endWhenErrorIteratorIncreases = smooth.Count() - 2;
            int endswithErrorCounter = 0;       // counts points where the slope has the sign being waited for. 

            int end = endWhenErrorIteratorIncreases;

            time = starts[starts_idx];
            peakHeightVoltage = smooth[starts[starts_idx]];

            // Begins sequentNeeded (7) samples after the start.
            for (int idx = starts[starts_idx] + sequentNeeded; idx < end; idx += merge)
            {
                dv = smooth[idx];

                // A strictly more extreme value resets the flat-top count to 1 and moves time to
                // it; an equal value only grows the count, which MarkPeak uses to centre Time on a
                // flat top.
                if (isPos ? dv > peakHeightVoltage : dv < peakHeightVoltage)        // if value bigger is found, higher voltage, reset counters, keep track of tallest voltage. 
                {
                    counterGTheightVlotage = 1;   // .1 pt gt
                    time = idx;               //  time (number of points not time (sec))
                    peakHeightVoltage = dv;   //  this is the tallest point so far. 
                }
                else if (dv == peakHeightVoltage)
                    ++counterGTheightVlotage;

                // Same stride averaging as FindPossibleStarts, guarded so the reads stay before
                // end.
                dv = deriv1[idx];

                if (merge != 1 && idx < end - merge)
                {
                    for (int i = 1; i < merge; ++i)
                        dv += deriv1[idx + i];
                    dv /= merge;
                }

                switch (state)          // state switch and count sequential points where slope is right ... 
                {

                    case S.Wait1stGoNeg:     // look for deriv change from + to -
                        if (isPos ? dv <= 0 : dv >= 0)
                        {
                            // The counter is not reset by a stride of the other sign, so the 4
                            // strides need not be in a row. Example for a positive peak: slopes +,
                            // −, +, −, −, − reach 4 at the sixth stride and switch state.
                            if (++endswithErrorCounter > 3)
                            {
                                endswithErrorCounter = 0;
                                state = S.Wait1stGoPos;
                            }
                        }
                        break;

                    case S.Wait1stGoPos:     // look for deriv change from - to +
                        if (isPos ? dv >= 0 : dv <= 0)
                        {
                            // The third stride with slope back in the peak direction ends the peak
                            // at idx; the return means each start adds at most one peak.
                            if (++endswithErrorCounter > 2)
                            {
                                MarkPeak(ref peaks, starts[starts_idx], idx, merge, channel, run, starts_idx, counterGTheightVlotage, time, peakHeightVoltage);
                                return;
                            }
                        }
                        break;
                }
            }

            // Data ran out before the slope turned back: the peak is closed at the last index
            // followed.
            if (state == S.Wait1stGoNeg)
                MarkPeak(ref peaks, starts[starts_idx], endWhenErrorIteratorIncreases - 1, merge, channel, run, starts_idx, counterGTheightVlotage,
                    time, peakHeightVoltage);
        }

        /// <summary>
        /// Hands each start, in order, to Find1peak, but for starts inside the last peak found. Peaks
        /// come out in the order of their starts.
        /// </summary>
        static List<Peak_s> ProcessPossibleStarts(List<int> starts, double[] deriv1, double[] smooth, int merge, int channel, int run, bool isPos)
        {

            List<Peak_s> peaks = new List<Peak_s>();
            int peak_start_marker = 0;

            for (int starts_idx = 0; starts_idx < starts.Count(); ++starts_idx)
            {
                // The first start is always followed. A later start is followed only if it lies at
                // or after the End of the last peak found, so starts inside a peak are skipped; a
                // start that yields no peak leaves the marker where it was. Example: with the last
                // peak ending at 150, a start at 140 is skipped and one at 150 is followed.
                if (starts[starts_idx] >= peak_start_marker || starts_idx == 0)
                {
                    Find1peak(starts, ref peaks, starts_idx, deriv1, smooth, merge, channel, run, isPos);
                    if (peaks.Count > 0)
                        peak_start_marker = peaks[peaks.Count - 1].End;
                }
            }
            return peaks;
        }

        /// <summary>
        /// Collects the samples that may form the baseline: those in the tenth of the data's range
        /// nearest the low side, taken in the peak direction, and outside every peak's Start..End
        /// span. Each point's X is its sample index and Y its value. For negative peaks Min and Max
        /// swap roles, so samples near the top are kept.
        /// </summary>
        static List<XY> ExtractBaseline(List<Peak_s> peaks, double[] data, bool isPos)
        {
            List<XY> temporaryPoints = new List<XY>();
            bool adj;

            double min = isPos ? data.Min() : data.Max();           // lowest value of data 
            // Example for positive peaks with data from 0.2 to 1.2: the threshold is (1.2 −
            // 0.2)/10 + 0.2 = 0.3, so samples below 0.3 outside the peaks are kept.
            double hgt = ((isPos ? data.Max() : data.Min()) - min) / 10 + min;  // 10% over lowest point

            for (int j = 0; j < data.Count(); ++j)
            {
                adj = isPos ? data[j] < hgt : data[j] > hgt;        // If value of data array element smaller adjust = true
                if (adj)
                    for (int i = 0; i < peaks.Count(); ++i)     // if the data is between a peak start & end, false 
                    {
                        // Inclusive at both ends, the same span PeakArea sums over.
                        if (j >= peaks[i].Start && j <= peaks[i].End)
                        {
                            adj = false;
                            break;
                        }
                    }

                if (adj)
                    temporaryPoints.Add(new XY { X = j, Y = data[j] });
            }
            return temporaryPoints;
        }

        /// <summary>
        /// For each peak, sums the raw samples above the fitted baseline m·i + b from Start to End
        /// inclusive and multiplies by the sample period to get volt-seconds. It also turns Time
        /// into minutes and subtracts the baseline at Time from the peak's height. Each struct is
        /// copied out, changed and written back, since a member of a struct in a List cannot be
        /// changed in place.
        /// </summary>
        static void PeakArea(ref List<Peak_s> peaks, double[] data, double m, double b, double period)
        {

            for (int j = 0; j < peaks.Count(); ++j)
            {
                double area = 0;

                for (int i = peaks[j].Start; i <= peaks[j].End; ++i)       
                    area += data[i] - (m * i + b);

                // Example: a sum of 50 V over samples taken every 0.01 s gives an area of 0.5 V·s.
                area *= period;

                Peak_s peak = peaks[j];
                peak.Area = area;
                // Example: index 3000 at 0.01 s per sample is 30 s, or 0.5 min.
                peak.TimeMin = (peak.Time / 60.0) * period;
                // RawVolts came from the smoothed data in Find1peak, while the baseline was fitted
                // to the raw samples.
                peak.Volts = peak.RawVolts - (peak.Time * m + b);
                peaks[j] = peak;
            }
        }

        /// <summary>
        /// Finds the peaks of every channel of the current record and puts them on the clipboard as
        /// tab-separated text, with the header once before the first peak row. Each channel's
        /// samples go through Sgf, two Diff passes, FindPossibleStarts and ProcessPossibleStarts,
        /// then ExtractBaseline, BestFit and PeakArea. The order matters: ExtractBaseline needs the
        /// peaks' spans, and PeakArea needs the fitted line.
        /// </summary>
        public void CopyPeaksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RecordIndex x = _mManagementObjectCollection.Graph.CurrentRecordIndex();
            RecordSLayoutI dataStore = _mManagementObjectCollection.StoragetLayer.GetMasterDataStore().GetExportList();
            // Stops with a message when the export list holds no records.
            if (dataStore.TotalRecords <= 0)
            {
                MessageBox.Show("There is no data available to copy.", "No data available.", MessageBoxButtons.OK);
                return;
            }
            // One enumerator per channel; each channel's speed comes back through the out array,
            // but only the first channel's speed is used below.
            int chanCount = dataStore.GetChanneCountForRecord(x);
            var dataEnumrators = new IDataEnumeratorTemplateV2<float>[chanCount];
            ECorderSpeed[] speeds = new ECorderSpeed[chanCount];

            for (int i = 0; i < chanCount; i++)
            {
                dataEnumrators[i] = dataStore.GetDataEnumerator(x, new VirtualChannelIndex(i), out speeds[i]);
            }
            StringBuilder builder = new StringBuilder();
            bool first = true;

            for (int chanIdx = 0; chanIdx < chanCount; chanIdx++)
            {
                var enumerator = dataEnumrators[chanIdx];
                if (enumerator != null)
                {
                    // Reads every sample into Volts and counts how many are above zero.
                    long samples = enumerator.TotalNumberOfSamples();
                    long tall = 0;
                    long small = 0;
                    double[] Volts = new double[samples];

                    // 1-based number of the current record, printed in the Run column and used in
                    // peak names; CurrentSweepsRecord returns the same record as x.
                    RecordIndex x1 = CurrentSweepsRecord();
                    x1 = x1.ForwardOne();
                    int run = x1.Value;
                    
                    for (long idx = 0; idx < samples; ++idx)
                    {
                        Volts[idx] = dataEnumrators[chanIdx].GetSampleAndMove();

                        if (Volts[idx] > 0)
                            ++tall;
                        else
                            ++small;
                    }

                    // Polarity by majority: if at least half the samples are above zero, peaks are
                    // looked for upward, otherwise downward. A tie counts as upward.
                    bool isPos = (tall >= small);
                    // Every channel uses the first channel's sample period and rate.
                    double period = speeds[0].SampleIntervalInSeconds;
                    int merge = 1, outageOfDataAllowed = 3;			 // merge - number of data points to ignore for speed setting 1.

                    // Stride by sample rate: 20 → 2, 40 → 4, 100 and 200 → 10, 400 → 20, 1000 →
                    // 50, 2000 → 100; any other rate keeps 1. A rate of 20 matches none of the
                    // later tests, so 2 stays.
                    if (speeds[0].SamplesPerSecond == 20) merge = 2;
                    if (speeds[0].SamplesPerSecond == 40) merge = 4;
                    else if (speeds[0].SamplesPerSecond == 100) merge = 10;
                    else if (speeds[0].SamplesPerSecond == 200) merge = 10;
                    else if (speeds[0].SamplesPerSecond == 400) merge = 20;
                    else if (speeds[0].SamplesPerSecond == 1000) merge = 50;
                    else if (speeds[0].SamplesPerSecond == 2000) merge = 100;

                    // Starting values only; Sgf sets both.
                    long begin = 0, end = samples - 1;
                    // tables = 3 picks the 9-weight mask, so the first and last 4 samples stay
                    // raw.
                    var smooth = ScopeApp.Sgf(samples, Volts, outageOfDataAllowed, ref begin, ref end);
                    var deriv1 = ScopeApp.Diff(samples, smooth);
                    // deriv1 has samples − 1 entries and deriv2 samples − 2; FindPossibleStarts
                    // reads deriv2 only for its noise gate.
                    var deriv2 = ScopeApp.Diff(samples - 1, deriv1);
                    var starts = ScopeApp.FindPossibleStarts(samples, deriv1, deriv2, merge, isPos);

                    // A channel with no starts adds nothing.
                    if (starts.Count() != 0)
                    {
                        var peaks = ScopeApp.ProcessPossibleStarts(starts, deriv1, smooth, merge, chanIdx + 1, run, isPos);   // (use the moving avg = smooth. )
                        double m, b;

                        // The baseline points come from the raw samples after the peaks are known,
                        // so samples inside any peak stay out of the fit.
                        ScopeApp.BestFit(ScopeApp.ExtractBaseline(peaks, Volts, isPos), out m, out b);
                        ScopeApp.PeakArea(ref peaks, Volts, m, b, period);
                        if (peaks.Count() > 0)
                        {
                            if (first)
                                builder.Append(header_str);

                            first = false;

                            for (int i = 0; i < peaks.Count(); ++i)
                            {
                               
                                // Channel without padding, run right-aligned in 3 characters, time
                                // to 2 decimals, area and height to 3; the row gives no Amount
                                // value.
                                builder.Append(
                                string.Format("{0:#}\t{1,3:#}\t{2}\t{3:0.00}\t{4:0.000}\t{5:0.000}\t\n",
                                        peaks[i].Channel, peaks[i].Run, peaks[i].Name, peaks[i].TimeMin, peaks[i].Area, peaks[i].Volts));
                            }

                        }
                    }
                }
            }
            // With no peak in any channel the text is a single line, so the clipboard never gets
            // an empty string, which Clipboard.SetText rejects.
            if (first)
                builder.Append("no peaks found\n");
            Clipboard.SetText(builder.ToString());
        }






        /// <summary>
        /// Runs the same steps on the same record as CopyPeaksToolStripMenuItem_Click, so both menu
        /// items put the same text on the clipboard.
        /// </summary>
        public void CopyAllPeaksToolStripMenuItem_Click(object sender, EventArgs e)
        {


            RecordIndex x = _mManagementObjectCollection.Graph.CurrentRecordIndex();
            RecordSLayoutI dataStore = _mManagementObjectCollection.StoragetLayer.GetMasterDataStore().GetExportList();
            if (dataStore.TotalRecords <= 0)
            {
                MessageBox.Show("There is no data available to copy.", "No data available.", MessageBoxButtons.OK);
                return;
            }
            int chanCount = dataStore.GetChanneCountForRecord(x);
            var dataEnumrators = new IDataEnumeratorTemplateV2<float>[chanCount];
            ECorderSpeed[] speeds = new ECorderSpeed[chanCount];

            for (int i = 0; i < chanCount; i++)
            {
                dataEnumrators[i] = dataStore.GetDataEnumerator(x, new VirtualChannelIndex(i), out speeds[i]);
            }
            StringBuilder builder = new StringBuilder();
            bool first = true;

            for (int chanIdx = 0; chanIdx < chanCount; chanIdx++)
            {
                var enumerator = dataEnumrators[chanIdx];
                if (enumerator != null)
                {
                    long samples = enumerator.TotalNumberOfSamples();
                    long tall = 0;
                    long small = 0;
                    double[] Volts = new double[samples];

                    RecordIndex x1 = CurrentSweepsRecord();
                    x1 = x1.ForwardOne();
                    int run = x1.Value;
                    
                    for (long idx = 0; idx < samples; ++idx)
                    {
                        Volts[idx] = dataEnumrators[chanIdx].GetSampleAndMove();

                        if (Volts[idx] > 0)
                            ++tall;
                        else
                            ++small;
                    }

                    bool isPos = (tall >= small);
                    double period = speeds[0].SampleIntervalInSeconds;
                    int merge = 1, outageOfDataAllowed = 3;			 // merge - number of data points to ignore for speed setting 1.

                    if (speeds[0].SamplesPerSecond == 20) merge = 2;
                    if (speeds[0].SamplesPerSecond == 40) merge = 4;
                    else if (speeds[0].SamplesPerSecond == 100) merge = 10;
                    else if (speeds[0].SamplesPerSecond == 200) merge = 10;
                    else if (speeds[0].SamplesPerSecond == 400) merge = 20;
                    else if (speeds[0].SamplesPerSecond == 1000) merge = 50;
                    else if (speeds[0].SamplesPerSecond == 2000) merge = 100;

                    long begin = 0, end = samples - 1;
                    var smooth = ScopeApp.Sgf(samples, Volts, outageOfDataAllowed, ref begin, ref end);
                    var deriv1 = ScopeApp.Diff(samples, smooth);
                    var deriv2 = ScopeApp.Diff(samples - 1, deriv1);
                    var starts = ScopeApp.FindPossibleStarts(samples, deriv1, deriv2, merge, isPos);

                    if (starts.Count() != 0)
                    {
                        var peaks = ScopeApp.ProcessPossibleStarts(starts, deriv1, smooth, merge, chanIdx + 1, run, isPos);   // (use the moving avg = smooth. )
                        double m, b;

                        ScopeApp.BestFit(ScopeApp.ExtractBaseline(peaks, Volts, isPos), out m, out b);
                        ScopeApp.PeakArea(ref peaks, Volts, m, b, period);
                        if (peaks.Count() > 0)
                        {
                            if (first)
                                builder.Append(header_str);

                            first = false;

                            for (int i = 0; i < peaks.Count(); ++i)
                            {                               
                                builder.Append(
                                string.Format("{0:#}\t{1,3:#}\t{2}\t{3:0.00}\t{4:0.000}\t{5:0.000}\t\n",
                                        peaks[i].Channel, peaks[i].Run, peaks[i].Name, peaks[i].TimeMin, peaks[i].Area, peaks[i].Volts));
                            }
                        }
                    }
                }
            }
            if (first)
                builder.Append("no peaks found\n");
            Clipboard.SetText(builder.ToString());
        }
        #region Application Variables

        const string DemoFolder = "Demo Files";
        const string Documentation = "Documentation";
        const string ManualName = "Manual.pdf";

        ManagementLayerNS.Channel_Management.ChannelCoordinatorI mChannelCoordinator;
        /// <summary>
        /// Entry point to the management layer's objects (graph, storage, device layer, macros,
        /// settings); set in the constructor and used by nearly every handler.
        /// </summary>
        private ManagementLayerNS.IManagementObjectCollection _mManagementObjectCollection;
        private ManagementLayerNS.UserInterface.HardWareDialogs.eCorderStartUp _startUpDialog;

        /// <summary>
        /// Mode chosen at start-up; stays AutoDetect unless a device or the demo is found.
        /// SetUpMenus_sampling treats both DeviceConnected and Demo as connected.
        /// </summary>
        HardWareDevicePortInfo.HardWareE _mHardWareMode = HardWareDevicePortInfo.HardWareE.AutoDetect;

        /// <summary>
        /// Set on DeviceReadyE; gates the stimulator menu items.
        /// </summary>
        bool _mStimulatorConnected = false;
        /// <summary>
        /// Cleared when a start button is clicked and set again on SamplingStartedE or
        /// SamplingStopedE, so the start buttons stay disabled while a start or stop request is
        /// pending.
        /// </summary>
        bool _enableStartStopButton = true;

        InterfaceFactoryNS.QuickSetSettings.NeedWork.IScopeQuickSetSettings mScopeQuickSetSettings;

        ManagementLayerNS.UserInterface.ChannelPannel.ChannelController mChannelController;

        bool _mDeviceReady;
        /// <summary>
        /// Passed to each WaitingForTrigger dialog; see ShownTriggerMessage.
        /// </summary>
        readonly object _triggerDialogLocker = new object();
        /// <summary>
        /// Every UpDateMainUI request goes through its CallMethod before running on the form's
        /// thread.
        /// </summary>
        private readonly DelayedMethodCaller mDelayedMethodCaller = new DelayedMethodCaller(35);
        bool showSaveWarning = true;
        /// <summary>
        /// Forces SweepsUpdateDataGrid to rebuild the scans grid; set by marker, selection, overlay
        /// and scan-visibility changes and cleared after a rebuild.
        /// </summary>
        bool needsUpdateSweepsDataGrid = true;
        /// <summary>
        /// True while SweepsUpdateDataGrid rebuilds the grid, so the SelectionChanged events the
        /// rebuild raises do not change the current record.
        /// </summary>
        bool settingUpdate;
        /// <summary>
        /// Maps each row of the scans grid to its record: visible scans in order, then
        /// DefaultSettingsRecord for the Next Scan row. Rebuilt by GetResultsTable.
        /// </summary>
        List<RecordIndex> sweepsDataGridList = new List<RecordIndex>();
        private SoftwareUpdateLibrary.SoftwareUpdateI SoftwareUpdateI;
        string _filePassedIn;
        /// <summary>
        /// Held while new data is added on a timer tick and while data is reloaded, so the two
        /// never run together. Neither waits long: the tick gives up at once and RELoadData after
        /// 100 ms.
        /// </summary>
        private static readonly object _UpdateGraph = new object();
        /// <summary>
        /// Lets only one auto-save thread run at a time; a save started while another holds it does
        /// nothing.
        /// </summary>
        private static object autoSave = new object();
        /// <summary>
        /// Set by SamplingStartedE and cleared by SamplingStopedE; disables most menus and toolbar
        /// buttons while true.
        /// </summary>
        bool _samplingStarted;
        /// <summary>
        /// Ticks since sampling stopped; the timer stops after the eleventh, about 550 ms at the 50
        /// ms interval set in InitializeComponent.
        /// </summary>
        int _stopCounter = 0;
        private InterfaceFactoryNS.QuickSetSettings.Forms.QuickSetBrowserForm test;
        private ManagementLayerNS.UserInterface.Windows.ZoomWindow _mZoomWindow;
        private ManagementLayerNS.UserInterface.Windows.XY_WIndows _mXyWIndows;
        private ManagementLayerNS.UserInterface.Windows.NoteBook _mNoteBook;
        private System.ComponentModel.IContainer components;

        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private RecentsToolStripMenuItem recentsToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem CopyToolStripMenuItem;
        private ToolStripMenuItem CopyPeaksToolStripMenuItem, CopyAllPeaksToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem MenuItem_Help_UserManual;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem MenuItem_Help_About;
        private StatusStrip statusStrip1;
        private ToolStripMenuItem MenuItem_Help_UpdatesOptions;
        private ToolStripMenuItem MenuItem_Help_CheckForUpdates;
        private ToolStripMenuItem MenuItem_Help_OpenHardWare;
        private ToolStripMenuItem MenuItem_Help_OpenDemonFolder;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripStatusLabel forwardScanLabel;
        private ToolStripStatusLabel backScanLabel;
        private SaveFileDialog saveFileDialogClover;
        private OpenFileDialog openFileDialogClover;
        private System.Windows.Forms.Timer GraphTimer;
        private ToolStripDropDownButton RunDropDownButton;
        private ToolStripMenuItem runSelectionToolStripMenuItem;
        private ToolStripMenuItem macrosToolStripMenuItem;
        private ToolStripMenuItem macroEditorToolStripMenuItem;
        private ToolStripMenuItem setUpToolStripMenuItem;
        private ToolStripMenuItem stimulatorToolStripMenuItem;
        private ToolStripMenuItem stimulatorConstantOutputToolStripMenuItem;
        private ToolStripMenuItem debugMenuToolStripMenuItem;
        private ToolStripMenuItem eCorderDebugToolStripMenuItem;
        private ToolStripMenuItem dataBlocksDebugToolStripMenuItem;
        private ToolStripMenuItem MenuItem_Help_ReportIssue;
        private ToolStripMenuItem MenuItem_Help_Welcome;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem displaySettingsToolStripMenuItem;
        private ToolStripMenuItem channelSetupToolStripMenuItem;
        private ToolStripButton newToolStripButton;
        private ToolStripButton openToolStripButton;
        private ToolStripButton saveToolStripButton;
        private ToolStripButton printToolStripButton;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton StartStripButton;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripSplitButton speedToolStripSplitButton;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripLabel TimeToolStripLabel;
        private ToolStrip toolStrip1;
        private ToolStripMenuItem DigitalControls_ToolStripMenuItem;
        private ImageList RunTreeImageList;
        private ToolStripMenuItem displayToolStripMenuItem;
        private ToolStripMenuItem hideOverlayToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem dontSubtractBackgroundToolStripMenuItem;
        private ToolStripMenuItem setBackgroundToolStripMenuItem;
        private ToolStripMenuItem clearBackgroundToolStripMenuItem;
        private ToolStripButton WelcometoolStripButton;
        private ToolStripMenuItem CopyImageStripMenuItem;
        private TableLayoutPanel MainTableLayoutPanel;
        private TableLayoutPanel tableLayoutPanel1;
        private TimeTableLayoutPanel TimeLayoutPanel;
        private ChartTableLayoutPanel ChartTableLayoutPanel;
        private ToolStripMenuItem windowsToolStripMenuItem;
        private ToolStripMenuItem settingsViewerToolStripMenuItem;
        private ToolStripButton add2DataPad;
        private ToolStripButton toolStripDataPad;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripButton zoomToolStripButton;
        private ToolStripButton XY_ToolStripButton;
        private ToolStripDropDownButton startToolStripDropDownButton;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripMenuItem showNoteBookToolStripMenuItem;
        private ToolStripMenuItem commandsToolStripMenuItem;
        private ToolStripMenuItem addCommentToolStripMenuItem;
        private ToolStripButton addCommentToolStripButton;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripButton showCommentsWindowToolStripButton;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem saveAsTextToolStripMenuItem;
        private DataGridView sweepsDataGridView;
        private TableLayoutPanel runsTableLayoutPanel;
        private TableLayoutPanel tableLayoutPanel3;
        private Button select_none_button;
        private Button select_all_button;
        private ToolStripMenuItem triggerToolStripMenuItem;
        private ToolStripStatusLabel ECorderSelectionDropDownButton;
        private ToolStripButton triggerToolStripButton;
        private ToolStripMenuItem dataPadToolStripMenuItem;



        private ToolStripMenuItem addToDataPadToolStripMenuItem;

        private ToolStripMenuItem welcomeCenterToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem averageMenuItem;
        private ToolStripMenuItem saveSettingsToolStripMenuItem;
        #endregion


        #region CONSTRUCTOR

        /// <summary>
        /// Builds the form and its management objects in order: controls first, then user settings
        /// (upgraded once after a new version), quick-set and window settings, the management
        /// layer, channel coordinator, the notification handler and the channel controller, which
        /// takes panels and the timer created by InitializeComponent. Hardware, licence and files
        /// wait for the Shown event.
        /// </summary>
        public ScopeApp(string file2Open)
        {
            // Shift modifier value for RegisterHotKey.
            const int MOD_SHIFT = 0x0004;

            _filePassedIn = file2Open;
            DebugAssertError.LogEvent(EventE.General, IssueLevelE.Info2UserImp, "File passed in: " + _filePassedIn);

            InitializeComponent();
            // Upgrade copies the previous version's user settings into this one; clearing the flag
            // and saving stops it from running again on later starts.
            if (Settings.Default.UpdateSettings)
            {
                Settings.Default.Upgrade();
                Settings.Default.UpdateSettings = false; // needed to keep User settings from afecting future Program upgrades.
                Settings.Default.Save();
            }
            ScopeQuickSetSettings.Load();
            ObjectFactoryBank.CreateInstance(ZoomWindow_Settings.Load(), GUID_ID.Guid_ZoomWindowSettings);
            ObjectFactoryBank.CreateInstance(XYWindow_Settings.Load(), GUID_ID.Guid_XYWindowSettings);
            Factory.FindAndloadMyConstructor(Assembly.GetExecutingAssembly());
            ManagementLayer ml = new ManagementLayer(this);
            _mManagementObjectCollection = ml.GetManagementObjectCollection();

            mChannelCoordinator = new ChannelCoordinator(_mManagementObjectCollection, RecordIndex.DefaultSettingsRecord);

            // From here management-layer events reach ManagementEvent.
            NotificationCenterV2.GetNc().Register(ManagementEvent, ClassId.ManagementLayerE);
            mScopeQuickSetSettings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings) as IScopeQuickSetSettings;

            mChannelController = new ChannelController(_mManagementObjectCollection.ManagementLayer.GetManagementObjectCollection(),
                                                       TimeLayoutPanel, TimeToolStripLabel, ChartTableLayoutPanel, this, GraphTimer);
            // The debug menu ends hidden and disabled and the macros menu hidden; holding Shift
            // while opening the Setup menu toggles them.
            debugMenuToolStripMenuItem.Visible = true;
            macrosToolStripMenuItem.Visible = false;
            debugMenuToolStripMenuItem.Visible = false;
            debugMenuToolStripMenuItem.Enabled = false;

            // RegisterHotKey makes Shift+Left and Shift+Right system-wide hot keys for this
            // window, which WndProc turns into marker moves; both use the type's hash code as id.
            ralviVoUsbEngine.USB.NativeMethods.RegisterHotKey(this.Handle, GetType().GetHashCode(), MOD_SHIFT, (int)Keys.Left);
            ralviVoUsbEngine.USB.NativeMethods.RegisterHotKey(this.Handle, GetType().GetHashCode(), MOD_SHIFT, (int)Keys.Right);
        }
        #endregion CONSTRUCTOR
        /// <summary>
        /// ApendArgs: Open a file passed in from the command line.
        /// </summary>
        /// <param name="args">one string thats a file name.</param>
        public void ApendArgs(string[] args)
        {
            // Only a two-element array opens a file, its second element; null or any other length
            // is ignored.
            if (args == null)
                return;

            if (args.Length == 2)
            {
                OpenCommand(args[1]);
            }
        }

        #region Hard Ware stuff
        /// <summary>
        /// Intalizes the hardware interface.
        /// </summary>
        void SetUpHardWare()
        {
            // On success posts DeviceReadyE, which ManagementEvent handles by reading the
            // stimulator support and refreshing the UI. StartUpBehindTheLicence may run this on a
            // new thread.
            if (_mManagementObjectCollection.IeCorderLayer.Device_Initialize())
            {
                EventMessageV2 eventMessage = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.DeviceReadyE, PayLoadType.None);
                NotificationCenterV2.GetNc().RegisterEvent(eventMessage);
            }
        }
        #endregion

        #region Clover Code (Sub Application)

        /// <summary>
        /// Check if this is a beta version and if it has expired.
        /// </summary>
        void BetaWarning()
        {
            // Only builds that IsReleaseVersion rejects are checked. Age comes from the assembly
            // file's creation time: up to 30 days nothing is shown, 31 to 60 days show a warning
            // with the days left (45 days gives 15), and over 60 days the program exits.
            if (IsReleaseVersion(Assembly.GetExecutingAssembly().GetName().Version) == false)
            {
                DateTime time = File.GetCreationTime(Assembly.GetExecutingAssembly().Location);

                int daysLapsed = DateTime.Now.Subtract(time).Days;

                if (daysLapsed > 30)
                {
                    if (daysLapsed > 60)
                    {
                        MessageBox.Show(this, "This beta has expired, please update.", "Expired", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        Environment.Exit(0);
                        return;
                    }
                    else
                    {
                        MessageBox.Show(this, "This is a beta version, it will stop working in " +
                            (60 - daysLapsed).ToString() + " days.", "Beta version", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Assembly name with the formatted version in brackets; UpdateAppName starts the window
        /// title with it.
        /// </summary>
        public static string AppAndVersionString()
        {
            return Assembly.GetExecutingAssembly().GetName().Name + " (" + CommonFormHelpers.VersionString(Assembly.GetExecutingAssembly().GetName().Version) + ")";
        }

        public void UpdateAppName()
        {
            string current_filename = _mManagementObjectCollection.StoragetLayer.CurrentFileName();
            // The title is the name and version, followed by the current file name without its
            // folder when one is set.
            Text = (Text = ScopeApp.AppAndVersionString() + (current_filename == null ? "" : " " + Path.GetFileName(current_filename)));
        }

        /// <summary>
        /// Runs when the form is first shown: the beta age check, then the licence check, which
        /// exits the program on failure, then the rest of start-up.
        /// </summary>
        void CloverApp_Shown(object sender, EventArgs e)
        {
            BetaWarning();

            if (!License.LicenseController.CheckLicence(this.Icon))
            {
                Environment.Exit(0);
                return;
            }
            StartUpBehindTheLicence();
        }

        /// <summary>
        /// The start-up steps that follow the licence check: device, new file, updates, recovery.
        /// </summary>
        void StartUpBehindTheLicence()
        {
            UpdateAppName();

            string deviceInfo = "";
            // May ask the user; User_Exited quits at once.
            HardWareDevicePortInfo.HardWareE hardWareMode = _mManagementObjectCollection.IeCorderLayer.FindAttachedDevices(this, out deviceInfo);

            if (hardWareMode == HardWareDevicePortInfo.HardWareE.User_Exited)
            {
                Environment.Exit(0);
                return;
            }

            // With a device found, hardware is set up on a new thread while the modal start-up
            // dialog is shown, and the mode picked there replaces AutoDetect.
            if (hardWareMode == HardWareDevicePortInfo.HardWareE.DeviceConnected)
            {
                _startUpDialog = new eCorderStartUp(deviceInfo);

                new Thread(SetUpHardWare).Start();

                _startUpDialog.ShowDialog();
                // A User_Exited pick returns below, before a new file is made.
                _mHardWareMode = _startUpDialog.ModePicked;
            }
            else if (hardWareMode == HardWareDevicePortInfo.HardWareE.Demo)
            {
                _mHardWareMode = HardWareDevicePortInfo.HardWareE.Demo;
                SetUpHardWare();
            }
            else
            {
                // With neither a device nor the demo, hardware set-up still runs here and the mode
                // stays AutoDetect.
                SetUpHardWare();
            }

            if (_mHardWareMode == HardWareDevicePortInfo.HardWareE.User_Exited)
                return;

            // Starts an empty document without the previous settings before updates, recovery or a
            // passed-in file.
            _mManagementObjectCollection.StoragetLayer.NewFile(false);
            OnStartUpSoftwareUpdates();

            // When a recovered buffer was handled, the welcome center and the passed-in file are
            // both skipped.
            if (AUTOSAVE_CheckForTempFile_On_Saveup() == false)
            {
                if (_filePassedIn == string.Empty)
                {
                    if (Settings.Default.ShowWelcomeCenterOnStartUp)
                        MenuItem_Help_Welcome_Click(null, null);
                }
                else
                {
                    DebugAssertError.LogEvent(EventE.General, IssueLevelE.Info2UserImp, "OpenCommand: " + _filePassedIn);
                    OpenCommand(_filePassedIn);
                    _filePassedIn = "";
                }
            }
            MenuUpdate();
        }

        /// <summary>
        /// New data arrived.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void GraphTimer_Tick(object sender, EventArgs e)
        {
            // Takes the graph lock without waiting; if RELoadData holds it, this tick adds no data
            // and a later tick tries again.
            bool result = false;

            try
            {
                Monitor.TryEnter(_UpdateGraph, ref result);

                if (result)
                {
                    mChannelController.AddNewData(RecordVChannelIndex.Default);
                }
            }
            finally
            {
                // Only a lock that was taken is released.
                if (result)
                    Monitor.Exit(_UpdateGraph);
            }

            // After sampling stops the timer runs 11 more ticks, then disables itself;
            // SamplingStartedE resets the count and enables it again.
            if (this._samplingStarted == false)
            {
                this._stopCounter++;
                if (this._stopCounter > 10)
                    GraphTimer.Enabled = false;
            }
        }


        private void ManagementEvent(object sender, EventMessageV2 e)
        {

            switch (e.MessageId)
            {
                // The first sample turns on the timer that pulls new data into the charts.
                case MessageId.StartFirstSampleingE:
                    GraphTimer.Enabled = true;
                    UpdateStartStopButtons();
                    break;
                case MessageId.EndAllSamplingE:
                    UpDateMainUI();
                    break;
                // A loaded file or a new record needs both the UI refresh and a reload of the
                // charts.
                case MessageId.FileLoaded:
                case MessageId.NewRecordAddE:
                    UpDateMainUI();
                    RELoadData(RecordVChannelIndex.Default);
                    break;
                // Resets the stop counter so the timer keeps running, and lets the start buttons
                // work again.
                case MessageId.SamplingStartedE:
                    _samplingStarted = true;
                    _stopCounter = 0;
                    GraphTimer.Enabled = true;
                    _enableStartStopButton = true;
                    UpDateMainUI();
                    break;
                case MessageId.ChannelCountChangedE:
                    // Channel changes before the device is ready do not refresh the UI.
                    if (_mDeviceReady)
                        UpDateMainUI();
                    break;
                case MessageId.SamplingStopedE:
                    {
                        _samplingStarted = false;
                        _enableStartStopButton = true;
                        UpDateMainUI();
                        UpdateStartStopButtons();
                        // Each stop starts a background auto-save to the disk buffer.
                        AUTOSAVE_autoSave();
                        break;
                    }
                case MessageId.MarkerMovedE:
                case MessageId.SelectionChangedE:
                    {
                        // Selections are read before RELoadData and, for SelectionChangedE only,
                        // set again after it.
                        SelectionV2C selections = ChartTableLayoutPanel.GetSelections();
                        RecordVChannelIndex rChan = RecordVChannelIndex.Default;

                        // Without a record-channel payload the reload uses
                        // RecordVChannelIndex.Default.
                        if (e.PayLoadType == PayLoadType.RecordChannel)
                        {
                            rChan = e.MessageData as RecordVChannelIndex;
                        }

                        // Marker and selection changes force the scans grid to rebuild on the next
                        // UI refresh.
                        needsUpdateSweepsDataGrid = true;

                        if (MessageId.MarkerMovedE == e.MessageId)
                        {
                            UpDateMainUI();
                        }
                        RELoadData(rChan);

                        if (e.MessageId == MessageId.SelectionChangedE)
                        {
                            ChartTableLayoutPanel.SetSelections(selections);
                        }
                    }
                    break;
                case MessageId.DeviceReadyE:
                    {
                        _mDeviceReady = true;
                        // A device with an analog output interface counts as having a stimulator,
                        // unless its hardware details say analog output is not supported.
                        _mStimulatorConnected = (_mManagementObjectCollection.IeCorderLayer.DeviceInterfaceI().AnalogOutputInterface != null);

                        if (_mManagementObjectCollection.IeCorderLayer.DeviceInterfaceI().AnalogOutputInterface != null)
                        {
                            HardWareDetailsI hardWareDetails = ((ConnectedDeviceInfoI)_mManagementObjectCollection.IeCorderLayer.HardWareSelector.GetDeviceInterface()).DeviceHardwareDetails();
                            _mStimulatorConnected = hardWareDetails.SupportAnalogOutput;
                        }
                        UiDialogUpDates();
                        UpDateMainUI();
                        break;
                    }
                // Macro selections move the view to their record; ones sent by ClockClass are
                // ignored.
                case MessageId.Macro:
                    if (e.PayLoadType == PayLoadType.Selection && e.Sender != ClassId.ClockClass)
                    {
                        NewSelection(e.MessageData as SelectionV2C);
                    }
                    break;
                case MessageId.WaitingForTriggerE:
                    ShownTriggerMessage();
                    break;

                case MessageId.AddCommentE:
                    addCommentToolStripMenuItem_Click(null, null);
                    break;

                case MessageId.GraphInvalidE:
                    RELoadDataMain();
                    break;

                // An Int32 payload is passed on as the default channel height.
                case MessageId.SettingsChangedE:
                    if (e.PayLoadType == PayLoadType.Int32E)
                        mChannelController.UpdateDefaultChannelHeights((int)e.MessageData);

                    break;
            }
        }

        /// <summary>
        /// Opens the non-modal waiting-for-trigger dialog, centred on this form, only when TryEnter
        /// on _triggerDialogLocker succeeds; the lock is not released here and the object is handed
        /// to the dialog.
        /// </summary>
        void ShownTriggerMessage()
        {
            if (Monitor.TryEnter(_triggerDialogLocker))
            {
                Form test = new WaitingForTrigger(_triggerDialogLocker, this._mManagementObjectCollection) { StartPosition = FormStartPosition.CenterParent, Icon = this.Icon };
                test.Show(this);
            }
        }


        /// <summary>
        /// A Windows shutdown closes the device and returns without prompts; any other close may be
        /// cancelled by the user, first if sampling is running and then if data is unsaved.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // This path skips AUTOSAVE_cleanUp, so the disk buffer and its saved path remain, and
            // the next start offers recovery if the buffer holds data.
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                _mManagementObjectCollection.IeCorderLayer.DeviceShutdown();
                return;
            }

            if (_mManagementObjectCollection.RunningSettings.HardwareStateE == HardwareStateE.SamplingE)
            {

                if (MessageBox.Show(this, "Stop sampling ?", appName() + " is currently recording", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    // The state is read again after the question, and only a run still sampling is
                    // stopped through the controller's start/stop click.
                    if (_mManagementObjectCollection.RunningSettings.HardwareStateE == HardwareStateE.SamplingE)
                        mChannelController.StartStripButton_Click(null, e);

                }
                else
                {
                    e.Cancel = true;
                    return;
                }

            }

            // Cancel keeps the form open; Yes saves through the Save command, which shows Save As
            // when there is no file name; No closes without saving.
            if (_mManagementObjectCollection.ManagementLayer.HasAllDataBeenSaved() == false)
            {

                DialogResult result = MessageBox.Show(this, "Do you want to save your changes?", appName(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                else if (result == DialogResult.Yes)
                {
                    saveToolStripMenuItem_Click(null, null);
                }
            }
            // Any close that reaches here shuts the device down and deletes the disk buffer,
            // clearing its saved path.
            _mManagementObjectCollection.IeCorderLayer.DeviceShutdown();
            AUTOSAVE_cleanUp();
        }


        void ScanNumber_MenuItemClickHandler(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            // Tag holds the record's 0-based index, set by ScanNumber_BuildMenuItems.
            int recIdx = (int)tsmi.Tag;
            if(recIdx < 0)
            {
                return;
            }
            _mManagementObjectCollection.Graph.SetCurrentRecord(new RecordIndex(recIdx));
        }

        /// <summary>
        /// Rebuilds the scan list each time the drop-down opens: one item per record, labelled from
        /// 1, with the current one marked. Example: 3 records with record 1 current give Scan
        /// Number 1, Scan Number 2 (Active), Scan Number 3.
        /// </summary>
        void ScanNumber_BuildMenuItems()
        {
            // first clear the existing menu items

            RunDropDownButton.DropDownItems.Clear();
            // create a new menu item and add it to the dropdownbutton
            int count = _mManagementObjectCollection.Graph.TotalNumberOfRecords();
            ToolStripItem[] menuItems = new ToolStripItem[count];
            for (int idx = 0; idx < count; idx++)
            {
                menuItems[idx] = new ToolStripMenuItem()
                {
                    Name = "Scan Number " + (idx+1).ToString(),
                    Tag = idx,
                    Text = "Scan Number " + (idx+1).ToString() + (_mManagementObjectCollection.Graph.CurrentRecordIndex() == new RecordIndex(idx)? " (Active)" : ""),
                };
                menuItems[idx].Click += ScanNumber_MenuItemClickHandler;
            }

            RunDropDownButton.DropDownItems.AddRange(menuItems);
        }


        private void RunDropDownButton_DropDownOpened_1(object sender, EventArgs e)
        {
            ScanNumber_BuildMenuItems();
        }


        /// <summary>
        /// start true shows the Go image and false the Stop image on both start buttons; they are
        /// enabled only when enabled is true and no start or stop click is pending.
        /// </summary>
        void StartButtons(bool start, bool enabled)
        {
            Image Im1 = ManagementLayerNS.Properties.Resources.GoTransparent;
            if (start == false)
                Im1 = ManagementLayerNS.Properties.Resources.StopTransparent;

            StartStripButton.Image = Im1;
            startToolStripDropDownButton.Image = Im1;

            StartStripButton.Enabled = enabled && _enableStartStopButton;
            startToolStripDropDownButton.Enabled = enabled && _enableStartStopButton;
        }

        /// <summary>
        /// Ready and not sampling: Go, enabled. Sampling: Stop, enabled. Any other state: Stop,
        /// disabled.
        /// </summary>
        void UpdateStartStopButtons()
        {
            if (!_samplingStarted && _mManagementObjectCollection.RunningSettings.HardwareStateE == HardwareStateE.ReadyE)
            {
                StartButtons(true, true);
            }
            else if (_mManagementObjectCollection.RunningSettings.HardwareStateE == HardwareStateE.SamplingE)
            {
                StartButtons(false, true);
            }
            else
            {
                StartButtons(false, false);
            }
        }

        /// <summary>
        /// Defers the refresh through mDelayedMethodCaller, then runs UpDateMainUI2 on the form's
        /// thread with Invoke, since it changes controls; Invoke waits until it has run.
        /// </summary>
        protected override void UpDateMainUI()
        {
            mDelayedMethodCaller.CallMethod(() =>
            {
                Invoke(new Action(UpDateMainUI2));
            });
        }


        /// <summary>
        /// Refreshes the start buttons, scan arrows, speed label, scans grid and menus from the
        /// current record, the settings and the sampling state.
        /// </summary>
        private void UpDateMainUI2()
        {
            UpdateStartStopButtons();
            int count = _mManagementObjectCollection.Graph.TotalNumberOfRecords();
            RecordIndex currentSweepRecord = _mManagementObjectCollection.Graph.CurrentRecordIndex();

            // Back works from Next Scan or any record after the first, when there are records and
            // sampling is off.
            backScanLabel.Enabled = ((currentSweepRecord == RecordIndex.DefaultSettingsRecord) ||
                                      (currentSweepRecord > new RecordIndex(0))) && (count > 0) && !_samplingStarted;

            // Forward works from any record, including the last, which leads to Next Scan.
            forwardScanLabel.Enabled = currentSweepRecord != RecordIndex.DefaultSettingsRecord &&
                                      !_samplingStarted;

            ScopeTimeSettings sts = mChannelCoordinator.GetSpeedAndTimeForAllChannels();

            if (sts != null && sts.SpeedIndex >= 0)
            {
                ECorderSpeed speed = new ECorderSpeed(sts.SpeedIndex);

                // The speed text comes from SpeedHelper's table; if that lookup throws, the plain
                // samples-per-second number is shown.
                try
                {
                    SpeedHelper speedFormat = new SpeedHelper(_mManagementObjectCollection);
                    speedToolStripSplitButton.Text = speedFormat.SpeedString[(int)speed.CurrentValue];
                }
                catch 
                {
                    speedToolStripSplitButton.Text = speed.SamplesPerSecond.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                speedToolStripSplitButton.Visible = true;
            }
            else
            {
                speedToolStripSplitButton.Text = "";
                speedToolStripSplitButton.Visible = false;
            }

            SweepsUpdateDataGrid();
            SetupScopeMenus();
            SetUpMenus_sampling();
        }

        /// <summary>
        /// Applies a selection from a macro: a selection on another record first makes that record
        /// current and runs the FileLoaded branch of ManagementEvent directly, which refreshes the
        /// UI and reloads the data, before the selection is set on the charts.
        /// </summary>
        protected void NewSelection(SelectionV2C selections)
        {
            if (selections.HasSelection)
            {
                RecordIndex current = _mManagementObjectCollection.Graph.CurrentRecordIndex();
                RecordIndex recIdx = selections.Record;

                if (recIdx != current)
                {
                    _mManagementObjectCollection.Graph.SetCurrentRecord(recIdx, false);
                    ManagementEvent(null, new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.FileLoaded, PayLoadType.None));
                }

                ChartTableLayoutPanel.SetSelections(selections);
            }
        }

        /// <summary>
        /// Back from Next Scan jumps to the last record (with 3 records, index 2, shown as Scan 3);
        /// from any later record it steps back one; at record 0 it does nothing.
        /// </summary>
        private void backScanLabel_Click(object sender, EventArgs e)
        {
            RecordIndex currentRecordIdx = _mManagementObjectCollection.Graph.CurrentRecordIndex();

            if (currentRecordIdx == RecordIndex.DefaultSettingsRecord)
            {
                int count = _mManagementObjectCollection.Graph.TotalNumberOfRecords();
                _mManagementObjectCollection.Graph.SetCurrentRecord(new RecordIndex(count - 1));
            }
            else
            {
                if (currentRecordIdx > new RecordIndex(0)) // subtracting unsigned halts at zero
                {
                    _mManagementObjectCollection.Graph.SetCurrentRecord(currentRecordIdx.BackOne());
                }
                else if (currentRecordIdx == RecordIndex.DefaultSettingsRecord)
                {
                    _mManagementObjectCollection.Graph.SetCurrentRecord(new RecordIndex(0));
                }
            }
        }

        /// <summary>
        /// Forward steps one record on, and from the last record (count − 1) moves to Next Scan; at
        /// Next Scan it does nothing.
        /// </summary>
        private void forwardScanLabel_Click(object sender, EventArgs e)
        {

            int count = _mManagementObjectCollection.Graph.TotalNumberOfRecords();
            RecordIndex currentRecordIdx = _mManagementObjectCollection.Graph.CurrentRecordIndex();

            if (currentRecordIdx == RecordIndex.DefaultSettingsRecord) return;

            if (currentRecordIdx < new RecordIndex(count - 1))
            {
                _mManagementObjectCollection.Graph.SetCurrentRecord(currentRecordIdx.ForwardOne());
            }
            else if (currentRecordIdx == new RecordIndex(count - 1))
            {
                _mManagementObjectCollection.Graph.SetCurrentRecord(RecordIndex.DefaultSettingsRecord);
            }
        }

        private void ChannelSetupMenuItem_Click(object sender, EventArgs e)
        {
            ChannelSettings channelSettings = new ChannelSettings(_mManagementObjectCollection.RunningSettings, _mManagementObjectCollection, this.Icon);

            channelSettings.Show();
        }

        private void macroEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _mManagementObjectCollection.MacroSupportManager.ShowMacroWindows();
        }

        private void DebugWindowToolStripButton_Click(object sender, EventArgs e)
        {
            _mManagementObjectCollection.ManagementLayer.ShowDataBlockDebugWindow(this);
        }

        private void Stimulator_Clicked(object sender, EventArgs e)
        {
            Stimulator stimulator = new Stimulator(_mManagementObjectCollection.StoragetLayer, this.Icon);
            stimulator.Show();
        }

        private void stimulatorConstantOutputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ManagementLayerNS.UserInterface.HardWareDialogs.StimulatorConstantOutput bob = new ManagementLayerNS.UserInterface.HardWareDialogs.StimulatorConstantOutput(_mManagementObjectCollection.StoragetLayer.GetDefaultSettingsRecord(),
                                                                                                                                                                           _mManagementObjectCollection.IeCorderLayer);
            bob.ShowDialog();
        }

        private void eCorderDebugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _mManagementObjectCollection.ManagementLayer.ShowHardWareDebugWindow(this);
        }

        private void dataBlocksDebugToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _mManagementObjectCollection.ManagementLayer.ShowDataBlockDebugWindow(this);
        }

        private void DisplaySettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form cla = new DisplaySettings_Sweeps(_mManagementObjectCollection);
            cla.ShowDialog();
            if (cla.DialogResult == DialogResult.OK)
            {
                EventMessageV2 eventMessage = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.MarkerMovedE, PayLoadType.None);
                NotificationCenterV2.GetNc().RegisterEvent(eventMessage);
            }
        }

       
        private void DigitalControls_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DigitalControls digitalControl = new DigitalControls(_mManagementObjectCollection.IeCorderLayer);
            digitalControl.ShowDialog();
        }

        /// <summary>
        /// WS_EX_COMPOSITED makes Windows paint the form and all its child windows bottom to top in
        /// one double-buffered pass, which cuts flicker when many controls redraw.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var Params = base.CreateParams;
                Params.ExStyle |= 0x02000000;  // WS_EX_COMPOSITED
                return Params;
            }
        }

        void overlayDisplaySettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets the Display menu from the scope quick-set settings. The subtraction flag is stored
        /// in the menu item's Tag for its click handler. The background item shows the chosen
        /// record's number from 1, and clearing is only offered while a background is set.
        /// </summary>
        void SetupScopeMenus()
        {

            bool subtractionEnabled = ((QuickSetCode<ScopeSettings_QuickSetKey>)mScopeQuickSetSettings.GetParameters(ScopeSettings_QuickSetKey.SubtractionPageEnabled)).GetBool();

            dontSubtractBackgroundToolStripMenuItem.Text = subtractionEnabled ? "&Don't Subtract Background" : "&Subtract Background";
            dontSubtractBackgroundToolStripMenuItem.Tag = subtractionEnabled;

            // With no current record nothing can be chosen as background.
            if (CurrentSweepsRecord() == RecordIndex.UnSetRecord)
            {
                setBackgroundToolStripMenuItem.Enabled = false;
                setBackgroundToolStripMenuItem.Text = "Set &Background";
            }
            else
            {
                RecordIndex backgroundRecord = ((QuickSetCode<ScopeSettings_QuickSetKey>)mScopeQuickSetSettings.GetParameters(ScopeSettings_QuickSetKey.SubtractionPageValue)).GetRecordIndex();
                setBackgroundToolStripMenuItem.Enabled = true;

                if (backgroundRecord != (RecordIndex)RecordIndex.UnSetRecord.Value)
                {
                    setBackgroundToolStripMenuItem.Text = "Set &Background(Currently Scan " + (backgroundRecord.Value + 1).ToString() + ")";
                    clearBackgroundToolStripMenuItem.Enabled = true;
                }
                else
                {
                    setBackgroundToolStripMenuItem.Text = "Set &Background";
                    clearBackgroundToolStripMenuItem.Enabled = false;
                }
            }

            OverLayMode overLayMode = (OverLayMode)((QuickSetCode<ScopeSettings_QuickSetKey>)mScopeQuickSetSettings.GetParameters(ScopeSettings_QuickSetKey.OverLayMode)).GetENUM();

            hideOverlayToolStripMenuItem.Text = overLayMode == OverLayMode.OverLayOn ? "&Hide Overlay" : "&Enable Overlay";

            // Averaging is only offered while overlay is on.
            averageMenuItem.Enabled = (overLayMode == OverLayMode.OverLayOn);
            averageMenuItem.Text = ScopeQuickSetSettings.Helper_AverageEnabled ? "Hide Average" : "Show Average";

        }

        /// <summary>
        /// Flips subtraction from the value SetupScopeMenus stored in Tag, so SetupScopeMenus must
        /// have run first; unboxing a null Tag would throw. The menus and scans view are then
        /// refreshed.
        /// </summary>
        void dontSubtractBackgroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool subtractionEnabled = (bool)dontSubtractBackgroundToolStripMenuItem.Tag;
            mScopeQuickSetSettings.SetParameters(ScopeSettings_QuickSetKey.SubtractionPageEnabled, !subtractionEnabled, QuickFlags.kQuickNotSetOptionFlag);
            SetupScopeMenus();
            UpdateSweepsView();
        }

        /// <summary>
        /// Makes the current record the background for subtraction.
        /// </summary>
        void setBackgroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mScopeQuickSetSettings.SetParameters(ScopeSettings_QuickSetKey.SubtractionPageValue, CurrentSweepsRecord(), QuickFlags.kQuickNotSetOptionFlag);
            SetupScopeMenus();
            UpdateSweepsView();
        }

        void clearBackgroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            mScopeQuickSetSettings.SetParameters(ScopeSettings_QuickSetKey.SubtractionPageValue, RecordIndex.UnSetRecord, QuickFlags.kQuickNotSetOptionFlag);
            SetupScopeMenus();
            UpdateSweepsView();
        }

        void recentsToolStripMenuItem1_ItemClick(object sender, EventArgs e)
        {
            recentsToolStripMenuItem2_ItemClick(sender, e);
        }

        void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintChart(false);
        }

        void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PrintChart(true);
        }

        private void WelcometoolStripButton_Click(object sender, EventArgs e)
        {
            MenuItem_Help_Welcome_Click(null, null);
        }

        /// <summary>
        /// Copies the current record's samples as delimited text once the copy options dialog
        /// closes with OK. The options come from the menu quick-set settings: s adds a time column,
        /// k a scan-page column, u shows dates in UTC. Rows follow the first channel's sample count
        /// and speed, and each row takes the next sample of every channel, so the channel
        /// enumerators advance together.
        /// </summary>
        private void CopyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var f2 = new CopyTextDialog();

            f2.ShowDialog();
            char ch = ',';

            if (f2.DialogResult == DialogResult.OK)
            {
                IMenuSettings mMenuSettings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_MenuSettings) as IMenuSettings;

                bool s = (bool)(QuickSetCode<QuickSetMenuSettingsKey>)mMenuSettings.GetParameters(QuickSetMenuSettingsKey.Copy_CopyTimes);
                bool k = (bool)(QuickSetCode<QuickSetMenuSettingsKey>)mMenuSettings.GetParameters(QuickSetMenuSettingsKey.Copy_CopyPages);
                bool u = (bool)(QuickSetCode<QuickSetMenuSettingsKey>)mMenuSettings.GetParameters(QuickSetMenuSettingsKey.Copy_UTC_Time);

                TimeTextOption timeOption = (TimeTextOption)((QuickSetCode<QuickSetMenuSettingsKey>)mMenuSettings.GetParameters(QuickSetMenuSettingsKey.Copy_CopyTimesOption)).GetENUM();
                DelimitersOption delimitersOption = QuickSet_MenuSettings.Helper_DelimitersOption;
                // Tab, comma or point; any other option keeps the comma.
                if (delimitersOption == DelimitersOption.TabE)
                    ch = '\t';
                else if (delimitersOption == DelimitersOption.CommaE)
                    ch = ',';
                else if (delimitersOption == DelimitersOption.PointE)
                    ch = '.';

                RecordIndex x = _mManagementObjectCollection.Graph.CurrentRecordIndex();
                RecordSLayoutI dataStore = _mManagementObjectCollection.StoragetLayer.GetMasterDataStore().GetExportList();

                if (dataStore.TotalRecords <= 0)
                {
                    MessageBox.Show("There is no data available to copy.", "No data available.", MessageBoxButtons.OK);
                    return;
                }
                int chanCount = dataStore.GetChanneCountForRecord(x);

                StringBuilder str = new StringBuilder();

                // The header is optional; its columns follow the order of the rows: page, time,
                // then channels, the last one ending the line.
                if ((bool)(QuickSetCode<QuickSetMenuSettingsKey>)mMenuSettings.GetParameters(QuickSetMenuSettingsKey.Copy_Header))
                {
                    if (k)
                    {
                        str.Append("Scan Page" + ch);
                    }

                    if (s)
                    {
                        if (timeOption == TimeTextOption.SecondsTimeE)
                        {
                            str.Append("Time(s)" + ch);
                        }
                        else if (timeOption == TimeTextOption.hourTimeE)
                        {
                            str.Append("Time" + ch);
                        }
                        else if (timeOption == TimeTextOption.LongTimeE)
                        {
                            if (u)
                            {
                                str.Append("Date(Utc)" + ch);
                            }
                            else
                            {
                                str.Append("Date" + ch);
                            }
                        }
                    }

                    for (int j = 0; j < chanCount; j++)
                        if (j < chanCount - 1)
                            str.Append("Channel " + (j + 1) + ch);
                        else
                            str.AppendLine("Channel " + (j + 1));
                }

                var dataEnumrators = new IDataEnumeratorTemplateV2<float>[chanCount];
                ECorderSpeed[] speed = new ECorderSpeed[chanCount];

                for (int i = 0; i < chanCount; i++)
                {
                    dataEnumrators[i] = dataStore.GetDataEnumerator(x, new VirtualChannelIndex(i), out speed[i]);
                }

                int c = 0;
                // Only the header is copied when the first channel has no enumerator.
                var enumerator = dataEnumrators[0];
                if (enumerator != null)
                {
                    long samples = enumerator.TotalNumberOfSamples();
                    DateTime startTime = _mManagementObjectCollection.StoragetLayer.GetStartTime(new RecordVChannelIndex(x, new VirtualChannelIndex(0), 0));
                    for (long i = 0; i < samples; i++)
                    {
                        if (k)
                        {
                            // Every row carries the same page number, the current record plus one.
                            RecordIndex recordIdx = CurrentSweepsRecord();
                            recordIdx = recordIdx.ForwardOne();
                            str.Append(recordIdx.Value.ToString() + ch);
                        }

                        if (s)
                        {
                            // c counts rows, so row c is at the start time plus c sample
                            // intervals.
                            DateTime date = startTime.AddSeconds(speed[0].SampleIntervalInSeconds * c);
                            c++;

                            if (timeOption == TimeTextOption.hourTimeE)
                            {
                                str.Append(string.Format("{0:T}", date.ToLocalTime()) + ch);
                            }
                            else if (timeOption == TimeTextOption.LongTimeE)
                            {
                                if (u)
                                {
                                    str.Append(date.ToUniversalTime().ToString("d/M/yyyy HH:mm:ss:fff") + ch);
                                }
                                else
                                {
                                    str.Append(date.ToLocalTime().ToString("d/M/yyyy HH:mm:ss:fff") + ch);
                                }
                            }
                            else if (timeOption == TimeTextOption.SecondsTimeE)
                            {
                                // Decimal places follow the speed index. Example: dp = 3 gives
                                // {0:F3}, so row 250 at 0.001 s prints 0.250.
                                short dp = ECorderSpeed.SpeedIndexDecimalPlaces(speed[0].SpeedIndex());
                                string formatStr = "{0:F" + dp + "}";
                                str.Append(String.Format(CultureInfo.InvariantCulture, formatStr, speed[0].SampleIntervalInSeconds * (c - 1)) + ch);
                            }
                        }

                        // Numbers use the invariant culture, so the decimal mark is always a
                        // point.
                        for (int j = 0; j < chanCount; j++)
                            if (j < chanCount - 1)
                                str.Append(dataEnumrators[j].GetSampleAndMove().ToString(CultureInfo.InvariantCulture) + ch);
                            else
                                str.AppendLine(dataEnumrators[j].GetSampleAndMove().ToString(CultureInfo.InvariantCulture));
                    }
                }
                Clipboard.SetText(str.ToString());
            }
        }

        /// <summary>
        /// Renders the chart area and its children into a bitmap and puts a clone on the clipboard;
        /// the clone is needed because the bitmap is disposed when the using block ends.
        /// </summary>
        private void CopyImageStripMenuItem_Click(object sender, EventArgs e)
        {
            using (Bitmap bm = new Bitmap(ChartTableLayoutPanel.Width, ChartTableLayoutPanel.Height))
            {
                DrawToBitmapWithChildren(ChartTableLayoutPanel, bm);
                Clipboard.SetImage((Image)bm.Clone());
            }
        }

        private void settingsViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            test = new QuickSetBrowserForm();
            test.Show();
        }


        /// <summary>
        /// Shows the device's box name and type in the status strip, or Analysis Mode when there is
        /// no device or no hardware details.
        /// </summary>
        void UiDialogUpDates()
        {
            string s = "Analysis Mode";
            HardWareDetailsI hardWareDetails = null;

            DeviceInterfaceV2I device = _mManagementObjectCollection.IeCorderLayer.HardWareSelector.GetDeviceInterface();

            if (device != null)
            {
                hardWareDetails = device.DeviceHardwareDetails();
            }

            if (hardWareDetails == null)
            {
                ECorderSelectionDropDownButton.Text = s;
                return;
            }

            ECorderSelectionDropDownButton.Text = hardWareDetails.BoxName + " " + hardWareDetails.BoxType;
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void zoomToolStripButton_Click(object sender, EventArgs e)
        {
            // The zoom window is created once, with the selection current at that time; later
            // clicks only show it and bring it forward.
            if (_mZoomWindow == null)
            {
                SelectionV2C selected = ChartTableLayoutPanel.GetSelections();
                _mZoomWindow = new ZoomWindow(_mManagementObjectCollection.ManagementLayer.GetIDataSource(), selected);
            }

            _mZoomWindow.Show();
            _mZoomWindow.BringToFront();
        }

        /// <summary>
        /// Waits up to 100 ms for the graph lock shared with GraphTimer_Tick; if it is still held
        /// then, this reload is skipped.
        /// </summary>
        protected override void RELoadData(RecordVChannelIndex rChan)
        {
            if (Monitor.TryEnter(_UpdateGraph, 100))
            {
                try
                {
                    mChannelController.RELoadData(rChan);
                }
                finally
                {
                    Monitor.Exit(_UpdateGraph);
                }
            }
        }

        protected override void MenuUpdate()
        {
            UpDateUIMain();
        }

        /// <summary>
        /// Disables both start buttons and clears _enableStartStopButton before asking the
        /// controller to start or stop, so repeat clicks do nothing until SamplingStartedE or
        /// SamplingStopedE enables them again.
        /// </summary>
        private void StartStripButton_Click(object sender, EventArgs e)
        {
            StartStripButton.Enabled = false;
            startToolStripDropDownButton.Enabled = false;
            _enableStartStopButton = false;
            mChannelController.StartStripButton_Click(sender, e);
        }

        private void XY_ToolStripButton_Click(object sender, EventArgs e)
        {
            // Same pattern as the zoom window: created once, then only shown.
            if (_mXyWIndows == null)
            {
                SelectionV2C selected = ChartTableLayoutPanel.GetSelections();
                _mXyWIndows = new XY_WIndows(_mManagementObjectCollection.ManagementLayer.GetIDataSource(), selected);
            }

            _mXyWIndows.Show();
            _mXyWIndows.BringToFront();
        }

        /// <summary>
        /// A new notebook is created for each request and shown modally over this form.
        /// </summary>
        private void showNoteBookToolStripMenuItem_Click(object sender, EventArgs e)
        {


            _mNoteBook = new NoteBook(_mManagementObjectCollection.StoragetLayer.GetMasterDataStore());
            _mNoteBook.ShowDialog(this);
            _mNoteBook.BringToFront();

        }

        /// <summary>
        /// Needs a selection on a record; after OK, a MarkerMovedE refreshes the UI and reloads the
        /// charts.
        /// </summary>
        private void addCommentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectionV2C currentSelection = ChartTableLayoutPanel.GetSelections();

            if (currentSelection.Record == RecordIndex.UnSetRecord)
            {
                MessageBox.Show(this, "Please make a selection to add a comment.", "Unable to add comment!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Form cla = new AddComment(_mManagementObjectCollection, currentSelection);
            cla.ShowDialog();
            if (cla.DialogResult == DialogResult.OK)
            {
                EventMessageV2 eventMessage = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.MarkerMovedE, PayLoadType.None);
                NotificationCenterV2.GetNc().RegisterEvent(eventMessage);
            }
        }

        private void showCommentsWindowToolStripButton_Click(object sender, EventArgs e)
        {
            showNoteBookToolStripMenuItem_Click(this, null);
        }

        private void triggerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TriggerForm trigger = new TriggerForm(_mManagementObjectCollection);
            trigger.ShowDialog();
        }

        private void triggerToolStripButton_Click(object sender, EventArgs e)
        {
            triggerToolStripMenuItem_Click(sender, e);
        }

        private void setUpToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Holding Shift while opening Setup toggles the debug and macros menus and shows channel setup.
            bool test = ((ModifierKeys & Keys.Shift) == Keys.Shift);

            if (sender is ToolStripDropDownItem && test)
            {
                debugMenuToolStripMenuItem.Visible = !debugMenuToolStripMenuItem.Visible;
                debugMenuToolStripMenuItem.Enabled = debugMenuToolStripMenuItem.Visible;
                macrosToolStripMenuItem.Visible = !macrosToolStripMenuItem.Visible;
                // Channel setup is made visible here and is not hidden again by this handler.
                channelSetupToolStripMenuItem.Visible = true;
            }
        }

        private void stimulateDropDownButton_Click(object sender, EventArgs e)
        {
            _mManagementObjectCollection.IeCorderLayer.DeviceInterfaceI().SamplingInterface.Sampling_StartSampling(null);
        }

        /// <summary>
        /// GetTempFileName creates an empty file with a unique name and returns its path; the path
        /// is saved so a later start can find the buffer. Because it starts empty, the recovery
        /// check, which wants a file longer than 0 bytes, ignores it until an auto-save writes to
        /// it.
        /// </summary>
        void Setup_auto_save()
        {
            string file = System.IO.Path.GetTempFileName();
            Settings.Default.AutoSaveLocation = file;
            Settings.Default.Save();
        }

        /// <summary>
        /// Deletes the buffer file if it exists; a failed delete is only written to the console.
        /// The saved path is cleared either way.
        /// </summary>
        void AUTOSAVE_cleanUp()
        {
            string file = Settings.Default.AutoSaveLocation;
            try
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                    Console.WriteLine("TEMP file deleted.");
                }
            }
            catch (Exception e2)
            {
                Console.WriteLine("Error deleteing TEMP file: " + e2.Message);
            }
            Settings.Default.AutoSaveLocation = string.Empty;
            Settings.Default.Save();
        }

        /// <summary>
        /// Each call starts a new thread, so the UI does not wait for the save.
        /// </summary>
        void AUTOSAVE_autoSave()
        {
            ThreadStart threadStart = AUTOSAVE_autoSaveThread;
            var thread = new Thread(threadStart);
            thread.Start();
        }

        void AUTOSAVE_autoSaveThread()
        {
            bool result = false;

            try
            {
                // No wait: if an earlier auto-save still holds the lock, this one does nothing.
                Monitor.TryEnter(autoSave, ref result);
                if (result)
                {
                    string FileName = Settings.Default.AutoSaveLocation;

                    if (FileName != string.Empty)
                    {
                        string Result;
                        // The path is escaped so it can sit inside the quoted macro command.
                        string file = EscapeForCommand(FileName);
                        _mManagementObjectCollection.MacroSupportManager.RunCommand("result = Command.AutoSaveFile('" + file + "')", out Result);
                    }
                }
            }
            finally
            {
                if (result)
                    Monitor.Exit(autoSave);
            }

        }

        /// <summary>
        /// Offers recovery when the saved buffer path points to a non-empty file. It returns true
        /// once the user has gone through recovery, even if loading failed. It deletes the old
        /// buffer (unless the user keeps one that failed to load) and sets a new location.
        /// </summary>
        bool AUTOSAVE_CheckForTempFile_On_Saveup()
        {
            // called from shown event
            string fileName = Settings.Default.AutoSaveLocation;
            bool Done = false;
            bool deleteDisk_buf_file = true;

            if (fileName != string.Empty)
            {
                if (File.Exists(fileName))
                {
                    FileInfo info = new FileInfo(fileName);

                    // A zero-length buffer, such as one never written, is not offered.
                    if (info.Length > 0)
                    {
                        DialogResult dialogResult = MessageBox.Show(this, appName() + " has found a disk buffer file which may contain data from a previous session.\nDo you want " + appName() + " to attempt to recover this data?", appName() + " Data Recovery", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        switch (dialogResult)
                        {
                            case DialogResult.Yes:
                                {
                                    // The save dialog is shared, so its title is set for recovery
                                    // and put back on both paths.
                                    saveFileDialogClover.Filter = "Sweeps Data (*.edswp)|*.edswp|All Files (*.*)|*.*";
                                    saveFileDialogClover.FileName = "";

                                    string title = saveFileDialogClover.Title;
                                    saveFileDialogClover.Title = "Save Recovered Data File";

                                    // Declining to choose a target deletes the buffer and sets up
                                    // a new one below.
                                    if (saveFileDialogClover.ShowDialog() != DialogResult.OK)
                                    {
                                        saveFileDialogClover.Title = title;
                                        break;
                                    }

                                    saveFileDialogClover.Title = title;

                                    var file = saveFileDialogClover.FileName;

                                    // Loads the buffer as a file (true keeps it out of recents and
                                    // leaves the title alone), then saves it to the chosen target.
                                    // OpenCommand first asks about unsaved changes.
                                    if (OpenCommand(true, fileName) == false)
                                    {
                                        // /select makes Explorer open the buffer's folder with the
                                        // file highlighted.
                                        string path2File = "/select, \"" + fileName + "\"";

                                        if (MessageBox.Show(this, appName() + " could not load recovered data file.\nDo you want " + appName() + " to delete this data file ?", appName() + " Data Recovery failed to load", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                                        {
                                            deleteDisk_buf_file = false;
                                            System.Diagnostics.Process.Start("explorer.exe", path2File);
                                        }
                                    }
                                    else
                                    {
                                        save_file(file);
                                    }
                                    UpdateAppName();
                                    Done = true;
                                }
                                break;
                            case DialogResult.No: break;
                        }
                    }
                }
            }

            // Unless the user kept a buffer that failed to load, the old buffer is deleted. A new
            // buffer path is set in every case, so a kept buffer is no longer recorded in the
            // settings.
            if (deleteDisk_buf_file)
                AUTOSAVE_cleanUp();
            Setup_auto_save();
            return Done;

        }

        /// <summary>
        /// Flips averaging and posts MarkerMovedE so the charts and menus are refreshed.
        /// </summary>
        private void averageMenuItem_Click(object sender, EventArgs e)
        {
            ScopeQuickSetSettings.Helper_AverageEnabled = !ScopeQuickSetSettings.Helper_AverageEnabled;
            EventMessageV2 eventMessage = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.MarkerMovedE, PayLoadType.None);
            NotificationCenterV2.GetNc().RegisterEvent(eventMessage);
        }



        /// <summary>
        /// Handles the Shift+Left and Shift+Right hot keys registered in the constructor by moving
        /// the marker one sample on its channel. A negative marker index means no marker, and
        /// nothing moves.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            const int WM_HOTKEY = 0x0312;

            if (m.Msg == WM_HOTKEY)
            {
                // For WM_HOTKEY the high word of LParam holds the virtual key code.
                Keys key = (Keys)(((int)m.LParam >> 16) & 0xFFFF);
                int modifier = m.WParam.ToInt32();

                if (key == Keys.Left || key == Keys.Right)
                {
                    IScopeQuickSetSettings mScopeChanSettings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings) as IScopeQuickSetSettings;
                    int channelMarkerIndex = ((QuickSetCode<ScopeSettings_QuickSetKey>)mScopeChanSettings.GetParameters(ScopeSettings_QuickSetKey.MarkerSample)).GetInt32();
                    RecordVChannelIndex sel = new RecordVChannelIndex(RecordIndex.UnSetRecord, new VirtualChannelIndex(((QuickSetCode<ScopeSettings_QuickSetKey>)mScopeChanSettings.GetParameters(ScopeSettings_QuickSetKey.MarkerVChannel)).GetInt16()), 0);

                    bool markerIsOn = channelMarkerIndex >= 0;

                    // Left stops at sample 0.
                    if (key == Keys.Left && markerIsOn && channelMarkerIndex > 0)
                    {
                        ChannelMarkerInfo.SetMarker(sel.Channel, channelMarkerIndex - 1);
                    }
                    else if (key == Keys.Right && markerIsOn)
                    {
                        ScopeTimeSettings ts = mChannelCoordinator.GetSpeedAndTimeForAllChannels();

                        // Right stops at the last sample: with 1000 samples, index 999 does not
                        // move and the method returns without reaching base.WndProc.
                        if (channelMarkerIndex >= ts.NumberOfSamples - 1)
                        {
                            return;
                        }

                        ChannelMarkerInfo.SetMarker(sel.Channel, channelMarkerIndex + 1);
                    }
                }
            }
            base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, applies resources, fills the menus and toolbars, wires the
        /// handlers, sets the graph timer to 50 ms and hooks Shown to CloverApp_Shown, with layout
        /// suspended until everything is added.
        /// </summary>
        void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScopeApp));
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentsToolStripMenuItem1 = new RecentsToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyImageStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyPeaksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyAllPeaksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displaySettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.channelSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.stimulatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stimulatorConstantOutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.triggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commandsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addCommentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hideOverlayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.dontSubtractBackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setBackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearBackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.averageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.macrosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.macroEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showNoteBookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.welcomeCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugMenuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eCorderDebugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataBlocksDebugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DigitalControls_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToDataPadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataPadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Help_Welcome = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Help_UserManual = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItem_Help_OpenHardWare = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Help_OpenDemonFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItem_Help_CheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Help_UpdatesOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItem_Help_ReportIssue = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Help_About = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.ECorderSelectionDropDownButton = new System.Windows.Forms.ToolStripStatusLabel();
            this.backScanLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.RunDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.runSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.forwardScanLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.startToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.saveFileDialogClover = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogClover = new System.Windows.Forms.OpenFileDialog();
            this.GraphTimer = new System.Windows.Forms.Timer(this.components);
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.StartStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.speedToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.TimeToolStripLabel = new System.Windows.Forms.ToolStripLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.addCommentToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.showCommentsWindowToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.add2DataPad = new System.Windows.Forms.ToolStripButton();
            this.toolStripDataPad = new System.Windows.Forms.ToolStripButton();
            this.triggerToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.XY_ToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.WelcometoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.RunTreeImageList = new System.Windows.Forms.ImageList(this.components);
            this.MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.TimeLayoutPanel = new ManagementLayerNS.UserInterface.ChannelPannel.TimeTableLayoutPanel();
            this.ChartTableLayoutPanel = new ManagementLayerNS.UserInterface.ChannelPannel.ChartTableLayoutPanel();
            this.runsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.sweepsDataGridView = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.select_none_button = new System.Windows.Forms.Button();
            this.select_all_button = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.MainTableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.runsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sweepsDataGridView)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.setUpToolStripMenuItem,
            this.commandsToolStripMenuItem,
            this.displayToolStripMenuItem,
            this.macrosToolStripMenuItem,
            this.windowsToolStripMenuItem,
            this.debugMenuToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.recentsToolStripMenuItem1,
            this.toolStripSeparator,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.saveSettingsToolStripMenuItem,
            this.saveAsTextToolStripMenuItem,
            this.toolStripSeparator1,
            this.printToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // newToolStripMenuItem
            // 
            resources.ApplyResources(this.newToolStripMenuItem, "newToolStripMenuItem");
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // openToolStripMenuItem
            // 
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // recentsToolStripMenuItem1
            // 
            resources.ApplyResources(this.recentsToolStripMenuItem1, "recentsToolStripMenuItem1");
            this.recentsToolStripMenuItem1.Name = "recentsToolStripMenuItem1";
            this.recentsToolStripMenuItem1.ItemClick += new System.EventHandler(this.recentsToolStripMenuItem1_ItemClick);
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            resources.ApplyResources(this.toolStripSeparator, "toolStripSeparator");
            // 
            // saveToolStripMenuItem
            // 
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.SaveAsToolStripMenuItem_Click);
            // 
            // saveSettingsToolStripMenuItem
            // 
            this.saveSettingsToolStripMenuItem.Name = "saveSettingsToolStripMenuItem";
            resources.ApplyResources(this.saveSettingsToolStripMenuItem, "saveSettingsToolStripMenuItem");
            this.saveSettingsToolStripMenuItem.Click += new System.EventHandler(this.saveSettingsToolStripMenuItem_Click);
            // 
            // saveAsTextToolStripMenuItem
            // 
            this.saveAsTextToolStripMenuItem.Name = "saveAsTextToolStripMenuItem";
            resources.ApplyResources(this.saveAsTextToolStripMenuItem, "saveAsTextToolStripMenuItem");
            this.saveAsTextToolStripMenuItem.Click += new System.EventHandler(this.saveAsTextToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // printToolStripMenuItem
            // 
            resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            resources.ApplyResources(this.printPreviewToolStripMenuItem, "printPreviewToolStripMenuItem");
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CopyToolStripMenuItem,
            this.CopyImageStripMenuItem,
            this.CopyPeaksToolStripMenuItem,
            this.CopyAllPeaksToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            resources.ApplyResources(this.editToolStripMenuItem, "editToolStripMenuItem");
            // 
            // CopyToolStripMenuItem
            // 
            resources.ApplyResources(this.CopyToolStripMenuItem, "CopyToolStripMenuItem");
            this.CopyToolStripMenuItem.Name = "CopyToolStripMenuItem";
            this.CopyToolStripMenuItem.Click += new System.EventHandler(this.CopyToolStripMenuItem_Click);
            // 
            // CopyImageStripMenuItem
            // 
            this.CopyImageStripMenuItem.Name = "CopyImageStripMenuItem";
            resources.ApplyResources(this.CopyImageStripMenuItem, "CopyImageStripMenuItem");
            this.CopyImageStripMenuItem.Click += new System.EventHandler(this.CopyImageStripMenuItem_Click);
            // 
            // CopyPeaksToolStripMenuItem
            // 
            resources.ApplyResources(this.CopyPeaksToolStripMenuItem, "CopyPeaksToolStripMenuItem");
            this.CopyPeaksToolStripMenuItem.Name = "CopyPeaksToolStripMenuItem";
            this.CopyPeaksToolStripMenuItem.Click += new System.EventHandler(this.CopyPeaksToolStripMenuItem_Click);
            // 
            // CopyAllPeaksToolStripMenuItem
            // 
            resources.ApplyResources(this.CopyAllPeaksToolStripMenuItem, "CopyAllPeaksToolStripMenuItem");
            this.CopyAllPeaksToolStripMenuItem.Name = "CopyAllPeaksToolStripMenuItem";
            this.CopyAllPeaksToolStripMenuItem.Click += new System.EventHandler(this.CopyAllPeaksToolStripMenuItem_Click);
            // 
            // setUpToolStripMenuItem
            // 
            this.setUpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.displaySettingsToolStripMenuItem,
            this.channelSetupToolStripMenuItem,
            this.toolStripSeparator3,
            this.stimulatorToolStripMenuItem,
            this.stimulatorConstantOutputToolStripMenuItem,
            this.toolStripSeparator11,
            this.triggerToolStripMenuItem});
            this.setUpToolStripMenuItem.Name = "setUpToolStripMenuItem";
            resources.ApplyResources(this.setUpToolStripMenuItem, "setUpToolStripMenuItem");
            this.setUpToolStripMenuItem.DropDownOpening += new System.EventHandler(this.setUpToolStripMenuItem_DropDownOpening);
            // 
            // displaySettingsToolStripMenuItem
            // 
            this.displaySettingsToolStripMenuItem.Name = "displaySettingsToolStripMenuItem";
            resources.ApplyResources(this.displaySettingsToolStripMenuItem, "displaySettingsToolStripMenuItem");
            this.displaySettingsToolStripMenuItem.Click += new System.EventHandler(this.DisplaySettingToolStripMenuItem_Click);
            // 
            // channelSetupToolStripMenuItem
            // 
            this.channelSetupToolStripMenuItem.Name = "channelSetupToolStripMenuItem";
            resources.ApplyResources(this.channelSetupToolStripMenuItem, "channelSetupToolStripMenuItem");
            this.channelSetupToolStripMenuItem.Click += new System.EventHandler(this.ChannelSetupMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // stimulatorToolStripMenuItem
            // 
            this.stimulatorToolStripMenuItem.Name = "stimulatorToolStripMenuItem";
            resources.ApplyResources(this.stimulatorToolStripMenuItem, "stimulatorToolStripMenuItem");
            this.stimulatorToolStripMenuItem.Click += new System.EventHandler(this.Stimulator_Clicked);
            // 
            // stimulatorConstantOutputToolStripMenuItem
            // 
            this.stimulatorConstantOutputToolStripMenuItem.Name = "stimulatorConstantOutputToolStripMenuItem";
            resources.ApplyResources(this.stimulatorConstantOutputToolStripMenuItem, "stimulatorConstantOutputToolStripMenuItem");
            this.stimulatorConstantOutputToolStripMenuItem.Click += new System.EventHandler(this.stimulatorConstantOutputToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // triggerToolStripMenuItem
            // 
            this.triggerToolStripMenuItem.Name = "triggerToolStripMenuItem";
            resources.ApplyResources(this.triggerToolStripMenuItem, "triggerToolStripMenuItem");
            this.triggerToolStripMenuItem.Click += new System.EventHandler(this.triggerToolStripMenuItem_Click);
            // 
            // commandsToolStripMenuItem
            // 
            this.commandsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addCommentToolStripMenuItem});
            this.commandsToolStripMenuItem.Name = "commandsToolStripMenuItem";
            resources.ApplyResources(this.commandsToolStripMenuItem, "commandsToolStripMenuItem");
            // 
            // addCommentToolStripMenuItem
            // 
            this.addCommentToolStripMenuItem.Name = "addCommentToolStripMenuItem";
            resources.ApplyResources(this.addCommentToolStripMenuItem, "addCommentToolStripMenuItem");
            this.addCommentToolStripMenuItem.Click += new System.EventHandler(this.addCommentToolStripMenuItem_Click);
            // 
            // displayToolStripMenuItem
            // 
            this.displayToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hideOverlayToolStripMenuItem,
            this.toolStripSeparator10,
            this.dontSubtractBackgroundToolStripMenuItem,
            this.setBackgroundToolStripMenuItem,
            this.clearBackgroundToolStripMenuItem,
            this.averageMenuItem});
            this.displayToolStripMenuItem.Name = "displayToolStripMenuItem";
            resources.ApplyResources(this.displayToolStripMenuItem, "displayToolStripMenuItem");
            // 
            // hideOverlayToolStripMenuItem
            // 
            this.hideOverlayToolStripMenuItem.Name = "hideOverlayToolStripMenuItem";
            resources.ApplyResources(this.hideOverlayToolStripMenuItem, "hideOverlayToolStripMenuItem");
            this.hideOverlayToolStripMenuItem.Click += new System.EventHandler(this.changeOverLayModes);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // dontSubtractBackgroundToolStripMenuItem
            // 
            this.dontSubtractBackgroundToolStripMenuItem.Name = "dontSubtractBackgroundToolStripMenuItem";
            resources.ApplyResources(this.dontSubtractBackgroundToolStripMenuItem, "dontSubtractBackgroundToolStripMenuItem");
            this.dontSubtractBackgroundToolStripMenuItem.Click += new System.EventHandler(this.dontSubtractBackgroundToolStripMenuItem_Click);
            // 
            // setBackgroundToolStripMenuItem
            // 
            this.setBackgroundToolStripMenuItem.Name = "setBackgroundToolStripMenuItem";
            resources.ApplyResources(this.setBackgroundToolStripMenuItem, "setBackgroundToolStripMenuItem");
            this.setBackgroundToolStripMenuItem.Click += new System.EventHandler(this.setBackgroundToolStripMenuItem_Click);
            // 
            // clearBackgroundToolStripMenuItem
            // 
            this.clearBackgroundToolStripMenuItem.Name = "clearBackgroundToolStripMenuItem";
            resources.ApplyResources(this.clearBackgroundToolStripMenuItem, "clearBackgroundToolStripMenuItem");
            this.clearBackgroundToolStripMenuItem.Click += new System.EventHandler(this.clearBackgroundToolStripMenuItem_Click);
            // 
            // averageMenuItem
            // 
            this.averageMenuItem.Name = "averageMenuItem";
            resources.ApplyResources(this.averageMenuItem, "averageMenuItem");
            this.averageMenuItem.Click += new System.EventHandler(this.averageMenuItem_Click);
            // 
            // macrosToolStripMenuItem
            // 
            this.macrosToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.macroEditorToolStripMenuItem});
            this.macrosToolStripMenuItem.Name = "macrosToolStripMenuItem";
            resources.ApplyResources(this.macrosToolStripMenuItem, "macrosToolStripMenuItem");
            // 
            // macroEditorToolStripMenuItem
            // 
            this.macroEditorToolStripMenuItem.Name = "macroEditorToolStripMenuItem";
            resources.ApplyResources(this.macroEditorToolStripMenuItem, "macroEditorToolStripMenuItem");
            this.macroEditorToolStripMenuItem.Click += new System.EventHandler(this.macroEditorToolStripMenuItem_Click);
            // 
            // windowsToolStripMenuItem
            // 
            this.windowsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showNoteBookToolStripMenuItem,
            this.welcomeCenterToolStripMenuItem});
            this.windowsToolStripMenuItem.Name = "windowsToolStripMenuItem";
            resources.ApplyResources(this.windowsToolStripMenuItem, "windowsToolStripMenuItem");
            // 
            // showNoteBookToolStripMenuItem
            // 
            this.showNoteBookToolStripMenuItem.Name = "showNoteBookToolStripMenuItem";
            resources.ApplyResources(this.showNoteBookToolStripMenuItem, "showNoteBookToolStripMenuItem");
            this.showNoteBookToolStripMenuItem.Click += new System.EventHandler(this.showNoteBookToolStripMenuItem_Click);
            // 
            // welcomeCenterToolStripMenuItem
            // 
            this.welcomeCenterToolStripMenuItem.Name = "welcomeCenterToolStripMenuItem";
            resources.ApplyResources(this.welcomeCenterToolStripMenuItem, "welcomeCenterToolStripMenuItem");
            this.welcomeCenterToolStripMenuItem.Click += new System.EventHandler(this.WelcometoolStripButton_Click);
            // 
            // debugMenuToolStripMenuItem
            // 
            this.debugMenuToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eCorderDebugToolStripMenuItem,
            this.dataBlocksDebugToolStripMenuItem,
            this.DigitalControls_ToolStripMenuItem,
            this.addToDataPadToolStripMenuItem,
            this.dataPadToolStripMenuItem,
            this.settingsViewerToolStripMenuItem});
            resources.ApplyResources(this.debugMenuToolStripMenuItem, "debugMenuToolStripMenuItem");
            this.debugMenuToolStripMenuItem.Name = "debugMenuToolStripMenuItem";
            // 
            // eCorderDebugToolStripMenuItem
            // 
            this.eCorderDebugToolStripMenuItem.Name = "eCorderDebugToolStripMenuItem";
            resources.ApplyResources(this.eCorderDebugToolStripMenuItem, "eCorderDebugToolStripMenuItem");
            this.eCorderDebugToolStripMenuItem.Click += new System.EventHandler(this.eCorderDebugToolStripMenuItem_Click);
            // 
            // dataBlocksDebugToolStripMenuItem
            // 
            this.dataBlocksDebugToolStripMenuItem.Name = "dataBlocksDebugToolStripMenuItem";
            resources.ApplyResources(this.dataBlocksDebugToolStripMenuItem, "dataBlocksDebugToolStripMenuItem");
            this.dataBlocksDebugToolStripMenuItem.Click += new System.EventHandler(this.dataBlocksDebugToolStripMenuItem_Click);
            // 
            // DigitalControls_ToolStripMenuItem
            // 
            this.DigitalControls_ToolStripMenuItem.Name = "DigitalControls_ToolStripMenuItem";
            resources.ApplyResources(this.DigitalControls_ToolStripMenuItem, "DigitalControls_ToolStripMenuItem");
            this.DigitalControls_ToolStripMenuItem.Click += new System.EventHandler(this.DigitalControls_ToolStripMenuItem_Click);
            // 
            // addToDataPadToolStripMenuItem
            // 
            resources.ApplyResources(this.addToDataPadToolStripMenuItem, "addToDataPadToolStripMenuItem");
            this.addToDataPadToolStripMenuItem.Name = "addToDataPadToolStripMenuItem";
            this.addToDataPadToolStripMenuItem.Click += new System.EventHandler(this.addToDataPadToolStripMenuItem_Click);
            // 
            // dataPadToolStripMenuItem
            // 
            resources.ApplyResources(this.dataPadToolStripMenuItem, "dataPadToolStripMenuItem");
            this.dataPadToolStripMenuItem.Name = "dataPadToolStripMenuItem";
            this.dataPadToolStripMenuItem.Click += new System.EventHandler(this.dataPadToolStripMenuItem_Click);
            // 
            // settingsViewerToolStripMenuItem
            // 
            this.settingsViewerToolStripMenuItem.Name = "settingsViewerToolStripMenuItem";
            resources.ApplyResources(this.settingsViewerToolStripMenuItem, "settingsViewerToolStripMenuItem");
            this.settingsViewerToolStripMenuItem.Click += new System.EventHandler(this.settingsViewerToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_Help_Welcome,
            this.MenuItem_Help_UserManual,
            this.toolStripSeparator8,
            this.MenuItem_Help_OpenHardWare,
            this.MenuItem_Help_OpenDemonFolder,
            this.toolStripSeparator9,
            this.MenuItem_Help_CheckForUpdates,
            this.MenuItem_Help_UpdatesOptions,
            this.toolStripSeparator5,
            this.MenuItem_Help_ReportIssue,
            this.MenuItem_Help_About});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // MenuItem_Help_Welcome
            // 
            this.MenuItem_Help_Welcome.Name = "MenuItem_Help_Welcome";
            resources.ApplyResources(this.MenuItem_Help_Welcome, "MenuItem_Help_Welcome");
            this.MenuItem_Help_Welcome.Click += new System.EventHandler(this.MenuItem_Help_Welcome_Click);
            // 
            // MenuItem_Help_UserManual
            // 
            this.MenuItem_Help_UserManual.Name = "MenuItem_Help_UserManual";
            resources.ApplyResources(this.MenuItem_Help_UserManual, "MenuItem_Help_UserManual");
            this.MenuItem_Help_UserManual.Click += new System.EventHandler(this.MenuItem_Help_UserManual_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // MenuItem_Help_OpenHardWare
            // 
            this.MenuItem_Help_OpenHardWare.Name = "MenuItem_Help_OpenHardWare";
            resources.ApplyResources(this.MenuItem_Help_OpenHardWare, "MenuItem_Help_OpenHardWare");
            this.MenuItem_Help_OpenHardWare.Click += new System.EventHandler(this.MenuItem_Help_OpenHardWare_Click);
            // 
            // MenuItem_Help_OpenDemonFolder
            // 
            this.MenuItem_Help_OpenDemonFolder.Name = "MenuItem_Help_OpenDemonFolder";
            resources.ApplyResources(this.MenuItem_Help_OpenDemonFolder, "MenuItem_Help_OpenDemonFolder");
            this.MenuItem_Help_OpenDemonFolder.Click += new System.EventHandler(this.MenuItem_Help_OpenDemonFolder_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // MenuItem_Help_CheckForUpdates
            // 
            this.MenuItem_Help_CheckForUpdates.Name = "MenuItem_Help_CheckForUpdates";
            resources.ApplyResources(this.MenuItem_Help_CheckForUpdates, "MenuItem_Help_CheckForUpdates");
            this.MenuItem_Help_CheckForUpdates.Click += new System.EventHandler(this.MenuItem_Help_CheckForUpdates_Click);
            // 
            // MenuItem_Help_UpdatesOptions
            // 
            this.MenuItem_Help_UpdatesOptions.Name = "MenuItem_Help_UpdatesOptions";
            resources.ApplyResources(this.MenuItem_Help_UpdatesOptions, "MenuItem_Help_UpdatesOptions");
            this.MenuItem_Help_UpdatesOptions.Click += new System.EventHandler(this.MenuItem_Help_UpdatesOptions_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // MenuItem_Help_ReportIssue
            // 
            this.MenuItem_Help_ReportIssue.Name = "MenuItem_Help_ReportIssue";
            resources.ApplyResources(this.MenuItem_Help_ReportIssue, "MenuItem_Help_ReportIssue");
            this.MenuItem_Help_ReportIssue.Click += new System.EventHandler(this.MenuItem_Help_ReportIssue_Click);
            // 
            // MenuItem_Help_About
            // 
            this.MenuItem_Help_About.Name = "MenuItem_Help_About";
            resources.ApplyResources(this.MenuItem_Help_About, "MenuItem_Help_About");
            this.MenuItem_Help_About.Click += new System.EventHandler(this.MenuItem_Help_About_Click);
            // 
            // statusStrip1
            // 
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ECorderSelectionDropDownButton,
            this.backScanLabel,
            this.RunDropDownButton,
            this.forwardScanLabel,
            this.toolStripStatusLabel1,
            this.startToolStripDropDownButton});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // ECorderSelectionDropDownButton
            // 
            this.ECorderSelectionDropDownButton.Name = "ECorderSelectionDropDownButton";
            resources.ApplyResources(this.ECorderSelectionDropDownButton, "ECorderSelectionDropDownButton");
            // 
            // backScanLabel
            // 
            this.backScanLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.backScanLabel, "backScanLabel");
            this.backScanLabel.Name = "backScanLabel";
            this.backScanLabel.Click += new System.EventHandler(this.backScanLabel_Click);
            // 
            // RunDropDownButton
            // 
            this.RunDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.RunDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runSelectionToolStripMenuItem});
            resources.ApplyResources(this.RunDropDownButton, "RunDropDownButton");
            this.RunDropDownButton.Name = "RunDropDownButton";
            this.RunDropDownButton.DropDownOpened += new System.EventHandler(this.RunDropDownButton_DropDownOpened_1);
            // 
            // runSelectionToolStripMenuItem
            // 
            this.runSelectionToolStripMenuItem.Name = "runSelectionToolStripMenuItem";
            resources.ApplyResources(this.runSelectionToolStripMenuItem, "runSelectionToolStripMenuItem");
            // 
            // forwardScanLabel
            // 
            this.forwardScanLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.forwardScanLabel, "forwardScanLabel");
            this.forwardScanLabel.Name = "forwardScanLabel";
            this.forwardScanLabel.Click += new System.EventHandler(this.forwardScanLabel_Click);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // startToolStripDropDownButton
            // 
            this.startToolStripDropDownButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.startToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.startToolStripDropDownButton, "startToolStripDropDownButton");
            this.startToolStripDropDownButton.Name = "startToolStripDropDownButton";
            this.startToolStripDropDownButton.ShowDropDownArrow = false;
            this.startToolStripDropDownButton.Click += new System.EventHandler(this.StartStripButton_Click);
            // 
            // saveFileDialogClover
            // 
            resources.ApplyResources(this.saveFileDialogClover, "saveFileDialogClover");
            // 
            // openFileDialogClover
            // 
            resources.ApplyResources(this.openFileDialogClover, "openFileDialogClover");
            // 
            // GraphTimer
            // 
            this.GraphTimer.Interval = 50;
            this.GraphTimer.Tick += new System.EventHandler(this.GraphTimer_Tick);
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.newToolStripButton, "newToolStripButton");
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Click += new System.EventHandler(this.newToolStripButton_Click);
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.openToolStripButton, "openToolStripButton");
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Click += new System.EventHandler(this.openToolStripButton_Click);
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.saveToolStripButton, "saveToolStripButton");
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
            // 
            // printToolStripButton
            // 
            this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.printToolStripButton, "printToolStripButton");
            this.printToolStripButton.Name = "printToolStripButton";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // StartStripButton
            // 
            this.StartStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.StartStripButton.ForeColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.StartStripButton, "StartStripButton");
            this.StartStripButton.Name = "StartStripButton";
            this.StartStripButton.Click += new System.EventHandler(this.StartStripButton_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // speedToolStripSplitButton
            // 
            this.speedToolStripSplitButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.speedToolStripSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.speedToolStripSplitButton, "speedToolStripSplitButton");
            this.speedToolStripSplitButton.Name = "speedToolStripSplitButton";
            this.speedToolStripSplitButton.Click += new System.EventHandler(this.speedToolStripSplitButton_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // TimeToolStripLabel
            // 
            this.TimeToolStripLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            resources.ApplyResources(this.TimeToolStripLabel, "TimeToolStripLabel");
            this.TimeToolStripLabel.Name = "TimeToolStripLabel";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripButton,
            this.openToolStripButton,
            this.saveToolStripButton,
            this.printToolStripButton,
            this.toolStripSeparator6,
            this.StartStripButton,
            this.toolStripSeparator13,
            this.speedToolStripSplitButton,
            this.toolStripSeparator12,
            this.TimeToolStripLabel,
            this.addCommentToolStripButton,
            this.showCommentsWindowToolStripButton,
            this.toolStripSeparator18,
            this.add2DataPad,
            this.toolStripDataPad,
            this.triggerToolStripButton,
            this.toolStripSeparator17,
            this.zoomToolStripButton,
            this.XY_ToolStripButton,
            this.toolStripSeparator14,
            this.WelcometoolStripButton});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // addCommentToolStripButton
            // 
            this.addCommentToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.addCommentToolStripButton, "addCommentToolStripButton");
            this.addCommentToolStripButton.Name = "addCommentToolStripButton";
            this.addCommentToolStripButton.Click += new System.EventHandler(this.addCommentToolStripMenuItem_Click);
            // 
            // showCommentsWindowToolStripButton
            // 
            this.showCommentsWindowToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.showCommentsWindowToolStripButton, "showCommentsWindowToolStripButton");
            this.showCommentsWindowToolStripButton.Name = "showCommentsWindowToolStripButton";
            this.showCommentsWindowToolStripButton.Click += new System.EventHandler(this.showCommentsWindowToolStripButton_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            // 
            // add2DataPad
            // 
            this.add2DataPad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.add2DataPad, "add2DataPad");
            this.add2DataPad.Name = "add2DataPad";
            this.add2DataPad.Click += new System.EventHandler(this.add2DataPad_Click);
            // 
            // toolStripDataPad
            // 
            this.toolStripDataPad.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripDataPad, "toolStripDataPad");
            this.toolStripDataPad.Name = "toolStripDataPad";
            this.toolStripDataPad.Click += new System.EventHandler(this.toolStripDataPad_Click);
            // 
            // triggerToolStripButton
            // 
            this.triggerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.triggerToolStripButton, "triggerToolStripButton");
            this.triggerToolStripButton.Name = "triggerToolStripButton";
            this.triggerToolStripButton.Click += new System.EventHandler(this.triggerToolStripButton_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            // 
            // zoomToolStripButton
            // 
            this.zoomToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.zoomToolStripButton, "zoomToolStripButton");
            this.zoomToolStripButton.Name = "zoomToolStripButton";
            this.zoomToolStripButton.Click += new System.EventHandler(this.zoomToolStripButton_Click);
            // 
            // XY_ToolStripButton
            // 
            this.XY_ToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.XY_ToolStripButton, "XY_ToolStripButton");
            this.XY_ToolStripButton.Name = "XY_ToolStripButton";
            this.XY_ToolStripButton.Click += new System.EventHandler(this.XY_ToolStripButton_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // WelcometoolStripButton
            // 
            this.WelcometoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.WelcometoolStripButton, "WelcometoolStripButton");
            this.WelcometoolStripButton.Name = "WelcometoolStripButton";
            this.WelcometoolStripButton.Click += new System.EventHandler(this.WelcometoolStripButton_Click);
            // 
            // RunTreeImageList
            // 
            this.RunTreeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("RunTreeImageList.ImageStream")));
            this.RunTreeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.RunTreeImageList.Images.SetKeyName(0, "ChartView.bmp");
            this.RunTreeImageList.Images.SetKeyName(1, "compact.png");
            this.RunTreeImageList.Images.SetKeyName(2, "GoToNextHS.png");
            this.RunTreeImageList.Images.SetKeyName(3, "ErrProvError.png");
            this.RunTreeImageList.Images.SetKeyName(4, "Scope.bmp");
            this.RunTreeImageList.Images.SetKeyName(5, "scopeColour.bmp");
            this.RunTreeImageList.Images.SetKeyName(6, "Folder_Closed.png");
            this.RunTreeImageList.Images.SetKeyName(7, "Folder_Open.png");
            // 
            // MainTableLayoutPanel
            // 
            resources.ApplyResources(this.MainTableLayoutPanel, "MainTableLayoutPanel");
            this.MainTableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.MainTableLayoutPanel.Controls.Add(this.runsTableLayoutPanel, 0, 0);
            this.MainTableLayoutPanel.Name = "MainTableLayoutPanel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.TimeLayoutPanel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ChartTableLayoutPanel, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // TimeLayoutPanel
            // 
            resources.ApplyResources(this.TimeLayoutPanel, "TimeLayoutPanel");
            this.TimeLayoutPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.TimeLayoutPanel.Name = "TimeLayoutPanel";
            // 
            // ChartTableLayoutPanel
            // 
            resources.ApplyResources(this.ChartTableLayoutPanel, "ChartTableLayoutPanel");
            this.ChartTableLayoutPanel.Name = "ChartTableLayoutPanel";
            // 
            // runsTableLayoutPanel
            // 
            resources.ApplyResources(this.runsTableLayoutPanel, "runsTableLayoutPanel");
            this.runsTableLayoutPanel.Controls.Add(this.sweepsDataGridView, 0, 0);
            this.runsTableLayoutPanel.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.runsTableLayoutPanel.Name = "runsTableLayoutPanel";
            // 
            // sweepsDataGridView
            // 
            this.sweepsDataGridView.AllowUserToAddRows = false;
            this.sweepsDataGridView.AllowUserToDeleteRows = false;
            this.sweepsDataGridView.AllowUserToResizeColumns = false;
            this.sweepsDataGridView.AllowUserToResizeRows = false;
            this.sweepsDataGridView.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.sweepsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.sweepsDataGridView, "sweepsDataGridView");
            this.sweepsDataGridView.MultiSelect = false;
            this.sweepsDataGridView.Name = "sweepsDataGridView";
            this.sweepsDataGridView.ReadOnly = true;
            this.sweepsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sweepsDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.channelDataGridView_CellContentClick);
            this.sweepsDataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.sweepsDataGridView_CellValueChanged);
            this.sweepsDataGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.sweepsDataGridView_CurrentCellDirtyStateChanged);
            this.sweepsDataGridView.SelectionChanged += new System.EventHandler(this.sweepsDataGridView_SelectionChanged);
            this.sweepsDataGridView.BindingContextChanged += new System.EventHandler(this.sweepsDataGridView_BindingContextChanged);
            this.sweepsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.sweepsDataGridView_MouseClick);
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.select_none_button, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.select_all_button, 0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // select_none_button
            // 
            resources.ApplyResources(this.select_none_button, "select_none_button");
            this.select_none_button.Name = "select_none_button";
            this.select_none_button.UseVisualStyleBackColor = true;
            this.select_none_button.Click += new System.EventHandler(this.unSelectAllScans);
            // 
            // select_all_button
            // 
            resources.ApplyResources(this.select_all_button, "select_all_button");
            this.select_all_button.Name = "select_all_button";
            this.select_all_button.UseVisualStyleBackColor = true;
            this.select_all_button.Click += new System.EventHandler(this.selectAllScans);
            // 
            // ScopeApp
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MainTableLayoutPanel);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "ScopeApp";
            this.Shown += new System.EventHandler(this.CloverApp_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.MainTableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.runsTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sweepsDataGridView)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region AppFileIO

        private enum FileOp { OpeningFile, SavingFile };
        /// <summary>
        /// Shows an error box titled for opening or saving, with the command's message under the
        /// title when there is one.
        /// </summary>
        void FileError(string message, FileOp saving)
        {
            string title = "Error saving file";
            if (saving == FileOp.OpeningFile)
                title = "Error opening file";

            if (!String.IsNullOrEmpty(message))
            {
                message = title + ":\n" + message;
            }
            else
            {
                message = title;
            }
            MessageBox.Show(message, "Files Issue.", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The assembly name, used in dialog titles and messages.
        /// </summary>
        string appName()
        {
            return Assembly.GetExecutingAssembly().GetName().Name;
        }

        /// <summary>
        /// Example: "my file's (2).edswp" becomes "my%20file%27s%20%282%29.edswp". EscapeUriString leaves the
        /// apostrophe and parentheses, so they are replaced by hand.
        /// </summary>
        static string EscapeForCommand(string file)
        {
            // the file name is placed inside a quoted macro command in parentheses, so a quote or parenthesis must not end it
            return Uri.EscapeUriString(file).Replace("'", "%27").Replace("(", "%28").Replace(")", "%29");
        }

        /// <summary>
        /// Returns false on Cancel. Yes saves and returns whether the data is now saved, so a Save
        /// As cancelled or failed returns false; No discards the changes and returns true.
        /// </summary>
        bool CheckIfThereAreFileChanges()
        {
            if (_mManagementObjectCollection.ManagementLayer.HasAllDataBeenSaved() == false)
            {
                DialogResult result = MessageBox.Show(this, "Do you want to save your changes?", appName(), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                if (result != DialogResult.Cancel)
                {
                    if (result == DialogResult.Yes)
                    {
                        saveToolStripMenuItem_Click(null, null);
                        return _mManagementObjectCollection.ManagementLayer.HasAllDataBeenSaved();
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Asks for a text file, then lets ExportText choose what to export from the export list,
        /// stores that list back and runs the SaveFileText macro command. Nothing is saved if the
        /// export list is empty or either dialog is cancelled.
        /// </summary>
        void saveAsTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReleaseWarning();

            // Suggests the current file's name without its extension.
            saveFileDialogClover.FileName = Path.GetFileNameWithoutExtension(_mManagementObjectCollection.StoragetLayer.CurrentFileName());
            saveFileDialogClover.Filter = "Text File (*.txt)|*.txt|All Files (*.*)|*.*";

            if (saveFileDialogClover.ShowDialog() != DialogResult.OK)
                return;

            string file = saveFileDialogClover.FileName;
            file = EscapeForCommand(file);

            string Result;

            RecordSLayoutI dataStore = _mManagementObjectCollection.StoragetLayer.GetMasterDataStore().GetExportList();

            if (dataStore.TotalRecords <= 0)
            {
                MessageBox.Show("There is no data available to save as a text file.", "No data available.", MessageBoxButtons.OK);
                return;
            }

            ExportText cla = new ExportText(dataStore, _mManagementObjectCollection.Graph.CurrentRecordIndex(), this.Icon);

            if (cla.ShowDialog() != DialogResult.OK)
                return;

            _mManagementObjectCollection.StoragetLayer.GetMasterDataStore().SetExportList(dataStore);

            if (_mManagementObjectCollection.MacroSupportManager.RunCommand("result = Command.SaveFileText('" + file + "')", out Result) == false)
            {
                FileError(Result, FileOp.SavingFile);
            }

        }

        void ReleaseWarning()
        {
        }

        /// <summary>
        /// A document with no file name goes to Save As; otherwise it saves over its file. The
        /// title is refreshed either way.
        /// </summary>
        void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string file = _mManagementObjectCollection.StoragetLayer.CurrentFileName();
            if ((file == null) || (file.Length <= 0))
            {
                SaveAsToolStripMenuItem_Click(sender, e);
            }
            else
            {
                save_file(file);
            }
            UpdateAppName();
        }

        /// <summary>
        /// Saves through the SaveFile macro command and reports a failure with the command's
        /// message.
        /// </summary>
        void save_file(string filename)
        {
            filename = EscapeForCommand(filename);
            string Result;
            if (_mManagementObjectCollection.MacroSupportManager.RunCommand("result = Command.SaveFile('" + filename + "')", out Result) == false)
            {
                FileError(Result, FileOp.SavingFile);
            }
            else
            {
                RecentsToolStripMenuItem.AddRecentItem(filename);
            }
        }

        /// <summary>
        /// Offers the current file name, saves through SaveFile and adds the file to recents on
        /// success.
        /// </summary>
        void SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReleaseWarning();

            saveFileDialogClover.Filter = "Sweeps Data (*.edswp)|*.edswp|All Files (*.*)|*.*";

            saveFileDialogClover.FileName = Path.GetFileName(_mManagementObjectCollection.StoragetLayer.CurrentFileName());

            if (saveFileDialogClover.ShowDialog() != DialogResult.OK)
                return;

            string file = saveFileDialogClover.FileName;
            file = EscapeForCommand(file);

            string Result;

            if (_mManagementObjectCollection.MacroSupportManager.RunCommand("result = Command.SaveFile('" + file + "')", out Result) == false)
            {
                FileError(Result, FileOp.SavingFile);
            }
            else
            {
                RecentsToolStripMenuItem.AddRecentItem(file);
            }
            UpdateAppName();
        }

        /// <summary>
        /// Saves only the settings, through SaveSettings, to an .edswpset file.
        /// </summary>
        private void saveSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ReleaseWarning();

            saveFileDialogClover.Filter = "Sweeps Data (*.edswpset)|*.edswpset|All Files (*.*)|*.*";
            saveFileDialogClover.FileName = "";

            if (saveFileDialogClover.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string file = saveFileDialogClover.FileName;
            file = EscapeForCommand(file);

            string Result;

            if (_mManagementObjectCollection.MacroSupportManager.RunCommand("result = Command.SaveSettings('" + file + "')", out Result) == false)
            {
                FileError(Result, FileOp.SavingFile);
            }
            else
            {
                RecentsToolStripMenuItem.AddRecentItem(file);
            }
            UpdateAppName();
        }

        void OpenCommand(string loadFileName = "")
        {
            OpenCommand(false, loadFileName);
        }

        /// <summary>
        /// Opens a file through the OpenFile macro command. An empty name asks the user with a
        /// dialog. With autoSave_opend true, as in recovery, a successful open is not added to
        /// recents and the title is not changed. Returns whether the command passed; a cancel
        /// returns false.
        /// </summary>
        bool OpenCommand(bool autoSave_opend, string loadFileName)
        {
            // A Cancel, or a Yes whose save did not leave the data saved, stops the open here.
            if (!CheckIfThereAreFileChanges())
                return false;

            string file = loadFileName;

            if (loadFileName == "")
            {
                openFileDialogClover.FileName = "";
                openFileDialogClover.Filter = "Sweeps Data (*.edswp)|*.edswp|Sweeps Settings (*.edswpset)|*.edswpset|All Files (*.*)|*.*";

                if (openFileDialogClover.ShowDialog() != DialogResult.OK)
                    return false;

                file = openFileDialogClover.FileName;
            }

            // Typed and dialog-chosen paths alike are escaped before going into the quoted
            // command.
            file = EscapeForCommand(file);

            string Result;
            bool Passed = _mManagementObjectCollection.MacroSupportManager.RunCommand("result = Command.OpenFile('" + file + "')", out Result);
            if (Passed == false)
            {
                FileError(Result, FileOp.OpeningFile);
            }
            if ((Passed == true) && (autoSave_opend == false))
            {
                RecentsToolStripMenuItem.AddRecentItem(file);
            }
            if (autoSave_opend == false)
                UpdateAppName();

            return Passed;

        }

        /// <summary>
        /// The recent item's text is used as the path.
        /// </summary>
        void recentsToolStripMenuItem2_ItemClick(object sender, EventArgs e)
        {
            ToolStripDropDownItem tween = sender as ToolStripDropDownItem;
            if (tween != null)
                OpenCommand(tween.Text);
        }

        void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenCommand("");
        }
        #endregion
        void saveToolStripButton_Click(object sender, EventArgs e)
        {
            saveToolStripMenuItem_Click(null, null);
        }
        void openToolStripButton_Click(object sender, EventArgs e)
        {
            OpenCommand("");
        }

        /// <summary>
        /// After the unsaved-changes check, asks whether the new file keeps the current settings;
        /// Yes passes true to NewFile and No false.
        /// </summary>
        void newToolStripButton_Click(object sender, EventArgs e)
        {
            if (!CheckIfThereAreFileChanges())
                return;

            bool useLastSettings = false;

            switch (MessageBox.Show(this, "Do you want to keep the current settings for your new file ?", appName(), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    {
                        useLastSettings = true;
                        break;
                    }
                case DialogResult.No:
                    {
                        useLastSettings = false;
                        break;
                    }
                default:
                    break;
            }
            _mManagementObjectCollection.StoragetLayer.NewFile(useLastSettings);
            UpdateAppName();
        }

        void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Opens the speed dialog near the mouse: its top-left is placed so the pointer is
        /// three-quarters across and 10 px down. Example: width 200 and pointer at (500, 300) give
        /// location (350, 290). OK refreshes the main UI.
        /// </summary>
        void SpeedMenu()
        {
            Point mPos = Control.MousePosition;

            SpeedController testControl = new SpeedController(_mManagementObjectCollection) { StartPosition = FormStartPosition.Manual };
            int x2 = (int)(testControl.Width * 0.75f);
            testControl.Location = new Point(mPos.X - x2, mPos.Y - 10);

            if (testControl.ShowDialog() == DialogResult.OK)
                UpDateMainUI();
        }

        void speedToolStripSplitButton_Click(object sender, EventArgs e)
        {
            SpeedMenu();
        }

        /// <summary>
        /// The welcome-center choices are saved however the dialog closes. A blank-file action that
        /// names a file opens that file; New file starts a new file as File > New does.
        /// </summary>
        void MenuItem_Help_Welcome_Click(object sender, EventArgs e)
        {
            Icon tempIcon = Properties.Resources.SweepsDocument;
            var welcomeSettings = new WelComeCenterSettings(this.Icon, tempIcon, "edswp", Settings.Default.ShowWelcomeCenterOnStartUp, Settings.Default.WelcomeCenterProjectHome);
            WelcomeCenter wc_ = new WelcomeCenter(welcomeSettings);
            wc_.ShowDialog();

            Settings.Default.ShowWelcomeCenterOnStartUp = welcomeSettings.ShowWelcomeCenterOnStartUp;
            Settings.Default.WelcomeCenterProjectHome = welcomeSettings.WelcomeCenterProjectHome;

            Settings.Default.Save();

            // Tested in order: BlankFile with a name opens that file, OpenFile shows the open
            // dialog, and only then does an OK close start a new file.
            if (wc_.LoadFile == WelcomeCenter.ActionE.BlankFile && wc_.File2Open != string.Empty)
            {
                OpenCommand(wc_.File2Open);
            }
            else if (wc_.LoadFile == WelcomeCenter.ActionE.OpenFile)
            {
                openToolStripMenuItem_Click(this, null);
            }
            else if (wc_.DialogResult == DialogResult.OK)
            {
                newToolStripButton_Click(this, null);
            }
        }

        /// <summary>
        /// Opens Documentation\Manual.pdf under the start-up folder with its associated program; if
        /// the file is missing or cannot be started, a warning is shown and the path, tagged (Not
        /// found) when missing, is logged.
        /// </summary>
        void MenuItem_Help_UserManual_Click(object sender, EventArgs e)
        {
            string path = Application.StartupPath + "\\" + Documentation + "\\" + ManualName;

            if (File.Exists(path))
            {
                try
                {
                    Process.Start(path);
                    return;
                }
                catch { }
            }
            else
            {
                path += "(Not found)";
            }
            MessageBox.Show("User manual not found, please try reinstalling Sweeps.", "User manual is missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            DebugAssertError.LogEvent(EventE.HelpMenuClicked, IssueLevelE.Info2UserImp, "CloverApp::MenuItem_Help_UserManual_Click Failed to open path:" + path);
        }

        /// <summary>
        /// Opens the Documentation folder in Explorer from the Windows folder; does nothing if the
        /// folder is missing.
        /// </summary>
        void MenuItem_Help_OpenHardWare_Click(object sender, EventArgs e)
        {
            string Documentation_Folder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), Documentation);

            if (!Directory.Exists(Documentation_Folder))
                return;

            string explorer = Environment.GetEnvironmentVariable("WINDIR");

            Process Doc = new Process
            {
                StartInfo =
                {
                    FileName = explorer + "\\explorer.exe",
                    Arguments = Documentation_Folder
                }
            };

            Doc.Start();
        }


        /// <summary>
        /// Same as the documentation folder, for the demo files folder.
        /// </summary>
        void MenuItem_Help_OpenDemonFolder_Click(object sender, EventArgs e)
        {
            string Documentation_Folder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), DemoFolder);

            if (!Directory.Exists(Documentation_Folder))
                return;

            string explorer = Environment.GetEnvironmentVariable("WINDIR");

            Process Doc = new Process
            {
                StartInfo =
                {
                    FileName = explorer + "\\explorer.exe",
                    Arguments = Documentation_Folder
                }
            };

            Doc.Start();
        }

        /// <summary>
        /// Starts the reporting utility from the Utilities folder; a missing file or failed start
        /// shows a warning and logs the path.
        /// </summary>
        void MenuItem_Help_ReportIssue_Click(object sender, EventArgs e)
        {
            string path = Application.StartupPath + "\\Utilities\\ralviVo_Remote_Reporting_System.exe";

            if (File.Exists(path))
            {
                try
                {
                    Process.Start(path);
                    return;
                }
                catch { }
            }
            else
            {
                path += "(Not found)";
            }
            MessageBox.Show("Remote Reporting System utility is not found, please try reinstalling Sweeps.", "Utility manual is missing", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            DebugAssertError.LogEvent(EventE.HelpMenuClicked, IssueLevelE.Info2Error, "CloverApp::MenuItem_Help_ReportIssue_Click Failed to open path:" + path);
        }

        void MenuItem_Help_About_Click(object sender, EventArgs e)
        {
            About testCla = new About(this.Icon);
            testCla.ShowDialog();
        }

        /// <summary>
        /// Mono's DrawToBitmap paints the control alone, so the controls inside it are painted over it at their places;
        /// and Mono's new Bitmap has no resolution, so it gets the control's, as on .NET.
        /// </summary>
        static void DrawToBitmapWithChildren(Control control, Bitmap bmp)
        {
            // The bitmap gets the screen's resolution before drawing.
            using (Graphics screen = control.CreateGraphics())
                bmp.SetResolution(screen.DpiX, screen.DpiY);
            control.DrawToBitmap(bmp, new Rectangle(0, 0, control.Width, control.Height));
            // Children are drawn after the parent and each includes its own children; hidden or
            // zero-size children are skipped, since a Bitmap cannot have a zero size.
            using (Graphics g = Graphics.FromImage(bmp))
                foreach (Control child in control.Controls)
                    if (child.Visible && child.Width > 0 && child.Height > 0)
                        using (Bitmap picture = new Bitmap(child.Width, child.Height))
                        {
                            DrawToBitmapWithChildren(child, picture);
                            g.DrawImage(picture, new Rectangle(child.Location, child.Size));
                        }
        }

        /// <summary>
        /// Prints the chart and time panels at their screen size, shrunk to fit the margins when
        /// needed. Pixel size becomes hundredths of an inch, the unit of MarginBounds. Example:
        /// 1600 × 800 px at 96 dpi is about 1667 × 833; with margins 650 × 900 the factors are 2.56
        /// and 0.93, so both sides are divided by 2.56, giving 650 × 325.
        /// </summary>
        void Doc_PrintPage(object sender, PrintPageEventArgs ev)
        {
            using (Bitmap bmp = new Bitmap(tableLayoutPanel1.Width, tableLayoutPanel1.Height))
            {
                DrawToBitmapWithChildren(tableLayoutPanel1, bmp);
                float width = bmp.Width * 100 / (float)bmp.HorizontalResolution;
                float height = bmp.Height * 100 / (float)bmp.VerticalResolution;
                float scaleFactorX = width / (float)ev.MarginBounds.Width;
                float scaleFactorY = height / (float)ev.MarginBounds.Height;

                // Only shrinks, never enlarges, and uses the larger factor so both sides fit while
                // the ratio is kept.
                if (scaleFactorX > 1 | scaleFactorY > 1)
                {
                    if (scaleFactorX > scaleFactorY)
                    {
                        width /= scaleFactorX;
                        height /= scaleFactorX;
                    }
                    else
                    {
                        width /= scaleFactorY;
                        height /= scaleFactorY;
                    }
                }
                ev.Graphics.DrawImage(bmp, ev.MarginBounds.X, ev.MarginBounds.Y, (int)width, (int)height);
            }
        }

        /// <summary>
        /// Preview shows the page in a preview dialog; printing first asks for a printer and prints
        /// only on OK.
        /// </summary>
        void PrintChart(bool preview)
        {
            PrintDocument doc = new PrintDocument();
            PrinterSettings ps = new PrinterSettings();

            doc.PrintPage += Doc_PrintPage;

            if (preview)
            {
                using (AppPrintPreviewDialog printPreviewDialog1 = new AppPrintPreviewDialog())
                {
                    printPreviewDialog1.Document = doc;
                    printPreviewDialog1.ShowDialog();
                }
            }
            else
            {
                PrintDialog printDialog = new PrintDialog { Document = doc, PrinterSettings = ps };

                if (printDialog.ShowDialog() == DialogResult.OK)
                {
                    doc.Print();
                }
            }
        }

        /// <summary>
        /// Creates the updater once, from the running version and the check options saved in the
        /// user settings.
        /// </summary>
        void SetUpSoftwareUpdates()
        {
            if (SoftwareUpdateI == null)
            {
                string feedUrl = "http://updates.example/AppUpdates.plist";
                Icon testIcon = Resources.Scope;
                string v1 = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                string guid = "YOUR-APPLICATION-GUID";
                CheckForUpDatesParameters p = new CheckForUpDatesParameters(Settings.Default.CheckForUpdates, Settings.Default.LastCheckedDate, Settings.Default.FreqencyOfChecking);
                SoftwareUpdateI = new SoftwareUpdate(guid, v1, feedUrl, p, testIcon, "en");
            }
        }

        /// <summary>
        /// Copies the updater's check options back to the user settings and saves only if any of
        /// the three changed.
        /// </summary>
        void SaveSoftwareUpdatesSettings()
        {
            if (SoftwareUpdateI == null || SoftwareUpdateI.UpdateParameterI() == null)
                return;

            bool save = false;

            if (Settings.Default.CheckForUpdates != SoftwareUpdateI.UpdateParameterI().CheckForUpdates)
            {
                save = true;
                Settings.Default.CheckForUpdates = SoftwareUpdateI.UpdateParameterI().CheckForUpdates;
            }

            if (Settings.Default.LastCheckedDate != SoftwareUpdateI.UpdateParameterI().LastCheckedDate)
            {
                save = true;
                Settings.Default.LastCheckedDate = SoftwareUpdateI.UpdateParameterI().LastCheckedDate;
            }

            if (Settings.Default.FreqencyOfChecking != (int)SoftwareUpdateI.UpdateParameterI().Frequency2Check)
            {
                save = true;
                Settings.Default.FreqencyOfChecking = (int)SoftwareUpdateI.UpdateParameterI().Frequency2Check;
            }

            if (save)
                Settings.Default.Save();
        }

        void MenuItem_Help_UpdatesOptions_Click(object sender, EventArgs e)
        {
            SetUpSoftwareUpdates();

            if (SoftwareUpdateI != null)
            {
                SoftwareUpdateI.ShowPreferenceWindow(this);
                SaveSoftwareUpdatesSettings();
            }
        }

        void MenuItem_Help_CheckForUpdates_Click(object sender, EventArgs e)
        {
            SetUpSoftwareUpdates();

            if (SoftwareUpdateI != null)
            {
                SoftwareUpdateI.CheckForUpdate(this, true);
                SaveSoftwareUpdatesSettings();
            }
        }

        /// <summary>
        /// At start-up, checks for updates only when the updater says it is time, then stores its
        /// options.
        /// </summary>
        void OnStartUpSoftwareUpdates()
        {
            SetUpSoftwareUpdates();

            if (SoftwareUpdateI != null)
            {
                if (SoftwareUpdateI.TimeToCheckForUpdates(this))
                    SoftwareUpdateI.CheckForUpdate(this, false);

                SaveSoftwareUpdatesSettings();
            }
        }

        void dataPadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _mManagementObjectCollection.ManagementLayer.ShowDataPad();
        }

        void toolStripDataPad_Click(object sender, EventArgs e)
        {
            dataPadToolStripMenuItem_Click(sender, e);
        }

        void addToDataPadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectionV2C currentSelection = ChartTableLayoutPanel.GetSelections();
            _mManagementObjectCollection.ManagementLayer.AddSelectionToDataPad(currentSelection);
        }

        void add2DataPad_Click(object sender, EventArgs e)
        {
            addToDataPadToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// While sampling, the menu bar and most toolbar buttons are disabled. Channel setup and
        /// speed also need a connected device or the demo, and the stimulator items a stimulator as
        /// well. The channel controller is told the same state.
        /// </summary>
        void SetUpMenus_sampling()
        {
            bool deviceConnected = _mHardWareMode == HardWareDevicePortInfo.HardWareE.DeviceConnected || _mHardWareMode == HardWareDevicePortInfo.HardWareE.Demo;
            bool samplingStopped = !_samplingStarted;

            menuStrip1.Enabled = samplingStopped;
            newToolStripButton.Enabled = samplingStopped;
            openToolStripButton.Enabled = samplingStopped;
            saveToolStripButton.Enabled = samplingStopped;
            printToolStripButton.Enabled = samplingStopped;

            addCommentToolStripButton.Enabled = samplingStopped;
            showCommentsWindowToolStripButton.Enabled = samplingStopped;
            triggerToolStripButton.Enabled = samplingStopped;
            zoomToolStripButton.Enabled = samplingStopped;
            XY_ToolStripButton.Enabled = samplingStopped;
            WelcometoolStripButton.Enabled = samplingStopped;
            select_all_button.Enabled = samplingStopped;
            select_none_button.Enabled = samplingStopped;
            RunDropDownButton.Enabled = samplingStopped;

            channelSetupToolStripMenuItem.Enabled = samplingStopped && deviceConnected;
            stimulatorToolStripMenuItem.Enabled = samplingStopped && deviceConnected && _mStimulatorConnected;
            stimulatorConstantOutputToolStripMenuItem.Enabled = samplingStopped && deviceConnected && _mStimulatorConnected;

            speedToolStripSplitButton.Enabled = (samplingStopped && deviceConnected);

            mChannelController.Sampling_State(_samplingStarted, deviceConnected);


        }

        /// <summary>
        /// Toggles overlay and refreshes the scans view, which rebuilds the grid with or without
        /// the check column.
        /// </summary>
        void changeOverLayModes(object sender, EventArgs e)
        {
            OverLayMode overLayMode = (OverLayMode)((QuickSetCode<ScopeSettings_QuickSetKey>)mScopeQuickSetSettings.GetParameters(ScopeSettings_QuickSetKey.OverLayMode)).GetENUM();

            if (overLayMode == OverLayMode.OverLayOff)
            {
                mScopeQuickSetSettings.SetParameters(ScopeSettings_QuickSetKey.OverLayMode, OverLayMode.OverLayOn, QuickFlags.kQuickNotSetOptionFlag);
            }
            else
            {
                mScopeQuickSetSettings.SetParameters(ScopeSettings_QuickSetKey.OverLayMode, OverLayMode.OverLayOff, QuickFlags.kQuickNotSetOptionFlag);
            }
            UpdateSweepsView();
        }

        void selectAllScans(object sender, EventArgs e)
        {
            SelectAllSweeps(true);
        }

        void unSelectAllScans(object sender, EventArgs e)
        {
            SelectAllSweeps(false);
        }

        RecordIndex CurrentSweepsRecord()
        {
            return _mManagementObjectCollection.Graph.CurrentRecordIndex();
        }

        /// <summary>
        /// Reads the overlay mode fresh from the scope settings on each call.
        /// </summary>
        bool OverLayModeOn()
        {
            IScopeQuickSetSettings mScopeQuickSettings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings) as IScopeQuickSetSettings;
            return (OverLayMode)((QuickSetCode<ScopeSettings_QuickSetKey>)mScopeQuickSettings.GetParameters(ScopeSettings_QuickSetKey.OverLayMode)).GetENUM() == OverLayMode.OverLayOn;
        }



        /// <summary>
        /// Builds the scans grid table: a check column of IncludeInOverlay only while overlay is
        /// on, then one row per visible scan titled from 1, and a final Next Scan row;
        /// sweepsDataGridList is rebuilt alongside, one record per row. Example: 3 records with
        /// record 1 hidden give rows Scan 1, Scan 3, Next Scan and the list 0, 2,
        /// DefaultSettingsRecord.
        /// </summary>
        public DataTable GetResultsTable(string tableName)
        {
            int numberOfRecords = _mManagementObjectCollection.Graph.TotalNumberOfRecords();
            DataTable newTable = new DataTable();

            if (OverLayModeOn())
                newTable.Columns.Add(" ", typeof(System.Boolean));

            newTable.Columns.Add(tableName, typeof(System.String));

            this.sweepsDataGridList.Clear();
            IScopeQuickSetSettings mScopeQuickSettings = ObjectFactoryBank.CreateInstance(GUID_ID.Guid_ScopeSettings) as IScopeQuickSetSettings;
            bool subtractionEnabled = (bool)(QuickSetCode<ScopeSettings_QuickSetKey>)mScopeQuickSettings.GetParameters(ScopeSettings_QuickSetKey.SubtractionPageEnabled);
            RecordIndex bg = ((QuickSetCode<ScopeSettings_QuickSetKey>)mScopeQuickSettings.GetParameters(ScopeSettings_QuickSetKey.SubtractionPageValue)).GetRecordIndex();

            for (int idx = 0; idx < numberOfRecords; idx++)
            {
                RecordIndex currentRecordIdx = new RecordIndex(idx);
                IScanSettings scanSettings = _mManagementObjectCollection.StoragetLayer.GetRecord(currentRecordIdx).ScanSettings;

                if (scanSettings.ScanVisable == true)
                {
                    string title = "Scan " + (idx + 1).ToString();

                    if (OverLayModeOn())
                    {
                        // The background record is marked only while subtraction is on.
                        if (subtractionEnabled && currentRecordIdx == bg)
                        {
                            title += " (background)";
                        }
                        newTable.Rows.Add(scanSettings.IncludeInOverlay, title);
                    }
                    else
                    {
                        newTable.Rows.Add(title);
                    }

                    this.sweepsDataGridList.Add(new RecordIndex(idx));
                }
            }

            if (OverLayModeOn())
            {
                newTable.Rows.Add(false, "Next Scan");
            }
            else
            {
                newTable.Rows.Add("Next Scan");
            }
            this.sweepsDataGridList.Add(RecordIndex.DefaultSettingsRecord);

            return newTable;
        }
        /// <summary>
        /// Rebinds the grid to a fresh table from GetResultsTable and sets column behaviour; with
        /// index not negative, that row becomes current, which can raise SelectionChanged.
        /// </summary>
        private void RegenerateData(DataGridView myTable, bool refresh, int index = -1)
        {
            myTable.ClearSelection();
            myTable.CurrentCell = null;
            myTable.MultiSelect = false;
            myTable.ReadOnly = true;
            myTable.RowHeadersVisible = false;
            myTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

            string tableName = "Scans";

            int colIdx = 0;

            myTable.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            myTable.DataSource = null;
            myTable.DataSource = GetResultsTable(tableName);

            // Two columns means overlay is on: the first is the editable check column, the second
            // the fixed titles.
            if (myTable.Columns.Count == 2)
            {
                myTable.Columns[0].ReadOnly = false;
                myTable.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
                myTable.Columns[0].Width = 20;
                myTable.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                colIdx = 1;
            }
            myTable.Columns[colIdx].SortMode = DataGridViewColumnSortMode.NotSortable;
            myTable.Columns[colIdx].FillWeight = 100;
            myTable.Columns[colIdx].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            myTable.Columns[colIdx].ReadOnly = true;

            if (index >= 0)
            {
                myTable.CurrentCell = myTable.Rows[index].Cells[0];
            }

            if (refresh)
            {
                myTable.Refresh();
            }
        }

        /// <summary>
        /// Rebuilds the grid only when SweepsPanelNeeds2Update says so, keeping the current
        /// record's row selected.
        /// </summary>
        private void SweepsUpdateDataGrid()
        {
            if (!SweepsPanelNeeds2Update())
                return;

            // The second row holds the select all and select none buttons; height 0 hides them
            // when overlay is off.
            if (OverLayModeOn())
            {
                runsTableLayoutPanel.RowStyles[1].Height = 32;
            }
            else
            {
                runsTableLayoutPanel.RowStyles[1].Height = 0;
            }

            settingUpdate = true;

            // First pass rebuilds sweepsDataGridList so the current record's row can be found in
            // it.
            RegenerateData(sweepsDataGridView, false);
            RecordIndex currentRecordIdx = _mManagementObjectCollection.Graph.CurrentRecordIndex();

            int index = -1;

            for (int i = 0; i < this.sweepsDataGridList.Count; i++)
            {
                if (this.sweepsDataGridList[i] == currentRecordIdx)
                {
                    index = i;
                    break;
                }
            }

            bool setDefault = false;
            // The current record has no row, for example a hidden scan: the Next Scan row is
            // selected and the graph goes to DefaultSettingsRecord.
            if (index == -1)
            {
                index = sweepsDataGridView.RowCount - 1;
                _mManagementObjectCollection.Graph.SetCurrentRecord(RecordIndex.DefaultSettingsRecord);
                setDefault = true;
            }

            // Second pass selects the row found.
            RegenerateData(sweepsDataGridView, true, index);
            if (setDefault)
            {
                _mManagementObjectCollection.Graph.SetCurrentRecord(RecordIndex.DefaultSettingsRecord);
            }
            settingUpdate = false;
            needsUpdateSweepsDataGrid = false;
        }

        /// <summary>
        /// Returns true when the grid has no current cell or a rebuild was requested. Otherwise it
        /// returns false in the in-step cases tested below, such as no hidden scan (rows = records
        /// + 1) with the selected row equal to the current record's index, and true in any other
        /// case.
        /// </summary>
        private bool SweepsPanelNeeds2Update()
        {
            if (sweepsDataGridView.CurrentCell == null)
                return true;

            if (needsUpdateSweepsDataGrid == true)
                return true;

            int rowIdx = sweepsDataGridView.CurrentCell.RowIndex;
            RecordIndex currentRecordIdx = _mManagementObjectCollection.Graph.CurrentRecordIndex();
            int recordCount = _mManagementObjectCollection.Graph.TotalNumberOfRecords();

            // if the last row is selected and this is the current record then it is up to date
            // if last row is current row and current index is record index, then upto date
            if ((sweepsDataGridView.RowCount == recordCount + 1 && rowIdx == currentRecordIdx.Value) ||
                (rowIdx == sweepsDataGridView.RowCount && currentRecordIdx == RecordIndex.DefaultSettingsRecord))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A user's row selection makes its record current; changes raised during a rebuild, or
        /// while the grid is already in step, are ignored.
        /// </summary>
        private void sweepsDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (settingUpdate)
                return;

            if (!SweepsPanelNeeds2Update())
                return;

            RecordIndex recordIdx = CurrentTableRecord();
            _mManagementObjectCollection.Graph.SetCurrentRecord(recordIdx);
        }

        /// <summary>
        /// Hides the scan in the current row and rebuilds the grid; the Next Scan row cannot be
        /// hidden.
        /// </summary>
        private void MouseEventHandler_HideSweep(object sender, EventArgs e)
        {
            RecordIndex currentRecordIdx = CurrentTableRecord();
            if (currentRecordIdx == RecordIndex.DefaultSettingsRecord)
            {
                return;
            }

            _mManagementObjectCollection.StoragetLayer.GetRecord(currentRecordIdx).ScanSettings.ScanVisable = false;
            needsUpdateSweepsDataGrid = true;
            SweepsUpdateDataGrid();
            UpdateSweepsView();
        }

        /// <summary>
        /// Makes every record visible again and rebuilds the grid.
        /// </summary>
        private void MouseEventHandler_UnHideAllSweeps(object sender, EventArgs e)
        {
            int count = _mManagementObjectCollection.Graph.TotalNumberOfRecords();

            for (int i = 0; i < count; i++)
            {
                _mManagementObjectCollection.StoragetLayer.GetRecord(new RecordIndex(i)).ScanSettings.ScanVisable = true;
            }
            needsUpdateSweepsDataGrid = true;
            SweepsUpdateDataGrid();
            UpdateSweepsView();
        }

        /// <summary>
        /// Row-to-record lookup through sweepsDataGridList; a row outside it asserts and falls back
        /// to DefaultSettingsRecord. Needs a current cell.
        /// </summary>
        private RecordIndex CurrentTableRecord()
        {
            int rowIdx = sweepsDataGridView.CurrentCell.RowIndex;
            if (rowIdx < 0 || rowIdx >= this.sweepsDataGridList.Count)
            {
                DebugAssertError.Assert0();
                return RecordIndex.DefaultSettingsRecord;
            }

            return this.sweepsDataGridList[rowIdx];
        }

        /// <summary>
        /// On a right click, makes the row under the pointer current, then shows a menu with Hide
        /// Scan for scan rows and Show All Scans always.
        /// </summary>
        void sweepsDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            // build up a context menu, enable/disable items
            if (e.Button == MouseButtons.Right)
            {
                var hit = sweepsDataGridView.HitTest(e.X, e.Y);
                if (hit.RowIndex >= 0)
                {
                    // if the row under the cursor is not the current row, make it the current row
                    if (sweepsDataGridView.CurrentRow == null || sweepsDataGridView.CurrentRow.Index != hit.RowIndex)
                    {
                        sweepsDataGridView.ClearSelection();
                        sweepsDataGridView.Rows[hit.RowIndex].Selected = true;
                        sweepsDataGridView.CurrentCell = sweepsDataGridView.Rows[hit.RowIndex].Cells[0];
                    }
                }

                if (sweepsDataGridView.CurrentCell == null)
                {
                    return;
                }

                int rowIdx = sweepsDataGridView.CurrentCell.RowIndex;
                if (rowIdx < 0 || rowIdx >= this.sweepsDataGridList.Count)
                {
                    return;
                }

                int recordCount = _mManagementObjectCollection.Graph.TotalNumberOfRecords();
                bool enableHideSweepItem = true;
                // No Hide Scan for Next Scan or for a row index at or past the record count.
                if (sweepsDataGridView.CurrentCell == null ||
                    sweepsDataGridView.CurrentCell.RowIndex >= recordCount ||
                   this.sweepsDataGridList[rowIdx] == RecordIndex.DefaultSettingsRecord)
                {
                    enableHideSweepItem = false;
                }

                // The menu is shown at the pointer, converted to this form's coordinates.
                var cm = new ContextMenu();
                if (enableHideSweepItem)
                {
                    cm.MenuItems.Add(new MenuItem("Hide Scan", MouseEventHandler_HideSweep));
                }

                cm.MenuItems.Add(new MenuItem("Show All Scans", MouseEventHandler_UnHideAllSweeps));

                cm.Show(this, PointToClient(Cursor.Position));
            }
        }


        /// <summary>
        /// Toggles a scan's IncludeInOverlay when its check cell is clicked, and flips the cell
        /// value by hand to match.
        /// </summary>
        private void channelDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Commits a pending edit first so the cell's value is current.
            sweepsDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);

            // A single column means overlay is off and there is no check cell.
            if (sweepsDataGridView.ColumnCount < 2)
                return;

            if (e.ColumnIndex == 1) // don't respond to user clicking on this cell...
                return;

            RecordIndex currentRecordIdx = CurrentTableRecord();
            if (currentRecordIdx == RecordIndex.DefaultSettingsRecord)
            {
                return;
            }

            IScanSettings scanSettings = _mManagementObjectCollection.StoragetLayer.GetRecord(currentRecordIdx).ScanSettings;
            // Next Scan has no record, so it returned above.
            scanSettings.IncludeInOverlay = !scanSettings.IncludeInOverlay;
            DataGridViewCheckBoxCell checkCell = (DataGridViewCheckBoxCell)sweepsDataGridView[e.ColumnIndex, e.RowIndex];
            checkCell.Value = !(bool)checkCell.Value;  //toggle here not for general cell values that are not bools.
        }


        /// <summary>
        /// Any committed cell change posts MarkerMovedE, which refreshes the UI and reloads the
        /// charts.
        /// </summary>
        private void sweepsDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            EventMessageV2 eventMessage = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.MarkerMovedE, PayLoadType.None);
            NotificationCenterV2.GetNc().RegisterEvent(eventMessage);
        }


        private void sweepsDataGridView_BindingContextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A check box edit is not committed until the cell loses focus; committing on every dirty
        /// change raises CellValueChanged at once.
        /// </summary>
        private void sweepsDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            sweepsDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
        /// <summary>
        /// Requests a grid rebuild and posts MarkerMovedE; ManagementEvent answers it with a UI
        /// refresh and a data reload.
        /// </summary>
        private void UpdateSweepsView()
        {
            this.needsUpdateSweepsDataGrid = true;
            EventMessageV2 eventMessage = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.MainThread, MessageId.MarkerMovedE, PayLoadType.None);
            NotificationCenterV2.GetNc().RegisterEvent(eventMessage);
        }


        /// <summary>
        /// Sets IncludeInOverlay on every record, visible or not, then refreshes the scans view.
        /// </summary>
        private void SelectAllSweeps(bool selectAll)
        {
            int count = _mManagementObjectCollection.Graph.TotalNumberOfRecords();
            for (int i = 0; i < count; i++)
            {
                _mManagementObjectCollection.StoragetLayer.GetRecord(new RecordIndex(i)).ScanSettings.IncludeInOverlay = selectAll;
            }
            UpdateSweepsView();
        }


        #endregion Clover Code (Sub Application)

    }
}
