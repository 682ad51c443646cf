/*
 * A forward enumerator that converts raw samples to units as they are read. Current applies the
 * hardware scale and offset, then optionally a virtual-units scale and offset. If a marker has
 * been set, it also subtracts the marker's value converted the same way. Scale and offset are
 * fixed at construction; only the marker can change later. GetSampleV2 reuses Current by moving
 * the cursor for the read.
 */
using System;
using InterfaceFactoryNS.CommonTypes;

namespace InterfaceFactoryNS.Interfaces
{
    public class EnumeratorUnits<T> : DataEnumeratorTemplateV2<T>
    {
        private readonly float volts_scale;
        private readonly float units_offset;

        private readonly bool userUnitsSet;
        private readonly float volts_scaleUser;
        private readonly float units_offsetUser;

        private bool markerSet;
        private float markerValue;

        public EnumeratorUnits(IEnumData<T> data, IHardwareUnits units)
        {
            EnumData = data;
            userUnitsSet = false;
            markerSet = false;
            if (units != null)
            {
                // A null units object leaves the samples unscaled, with scale 1 and offset 0.
                units.GetScaleAndOffset(out volts_scale, out units_offset);
            }
            else
            {
                volts_scale = 1;
                units_offset = 0;
            }
        }

        public void SetMarker(float value)
        {
            markerValue = value;
            markerSet = true;
        }

        public EnumeratorUnits(IEnumData<T> data, IHardwareUnits hardWareUnits, IVirtualUnits virtualUnits)
        {
            EnumData = data;
            markerSet = false;

            if (hardWareUnits != null)
            {
                hardWareUnits.GetScaleAndOffset(out volts_scale, out units_offset);
            }
            else
            {
                volts_scale = 1;
                units_offset = 0;
            }


            // The virtual units are captured only if ConversionOn is true at construction;
            // switching it on later does not affect this instance.
            if (virtualUnits != null && virtualUnits.ConversionOn)
            {
                virtualUnits.GetScaleAndOffset(out volts_scaleUser, out units_offsetUser);
                userUnitsSet = true;
            }
            else
            {
                userUnitsSet = false;
            }
        }

        public override bool MoveNext()
        {
            position++;
            // Position equal to mLength is still accepted. With mLength 5, positions 0 to 5 (six
            // samples) succeed and 6 stops, while mLength 0 means only the sample count limits the
            // walk.
            return position < TotalNumberOfSamples() && (mLength == 0 || !(position > mLength));
        }

        public override T GetSampleV2(long index)
        { // the checking is done in the sub classes - using the '[]' will require checking to be here should not impact operation
            // Moves the cursor to index, reads Current there, then restores the cursor.
            var saved = position;
            position = index;
            try
            {
                // ChangeType turns the boxed float from Current into T, and the finally block
                // restores the cursor even if the read or conversion throws.
                return (T)Convert.ChangeType(Current, typeof(T));
            }
            finally
            {
                position = saved;
            }
        }

        public override Object Current
        {
            get
            {
                // The base sample must box a float exactly for this unboxing cast to succeed.
                Single current = (float)base.Current;
                if (userUnitsSet == false)
                {
                    if (markerSet == false)
                        return current * volts_scale + units_offset;
                    else // subtract out the marker level
                        return current * volts_scale + units_offset - (markerValue * volts_scale + units_offset);
                }
                // With a marker, both offsets cancel. For current 2, scale 3, offset 1, user scale
                // 2, user offset 0.5 and marker 1, the result is 14.5 - 8.5 = 6, which equals
                // (2-1)*3*2.
                if (markerSet == false)
                    return ((current * volts_scale) + units_offset) * volts_scaleUser + units_offsetUser;
                else //    if , subtract out the marker level
                    return ((current * volts_scale) + units_offset) * volts_scaleUser + units_offsetUser - (((markerValue * volts_scale) + units_offset) * volts_scaleUser + units_offsetUser);
            }
        }
    }
}
