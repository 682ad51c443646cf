/*
 * Event arguments that carry one value of type T, set at construction and read-only to outside
 * code.
 */
using System;

namespace ManagementLayerNS
{
    public class MyEvtArgs<T> : EventArgs
    {
      public T Value { get; private set; }

      public MyEvtArgs(T value)
      {
        Value = value;
      }
    }


}
