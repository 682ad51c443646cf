/*
 * Event arguments carrying a time offset, one channel's value, and arrays of double and ushort
 * samples.
 */
using System;

namespace InterfaceFactoryNS
{
  public class DataReceivedEventArgs : EventArgs
  {
    public TimeSpan Time { get; set; }
    public int Chan { get; set; }
    public double Value { get; set; }

    public double[] Values { get; set; }

    public ushort[] DigatalValues { get; set; }
  }
}
