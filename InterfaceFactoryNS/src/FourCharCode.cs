using System;
using System.Linq;

namespace InterfaceFactoryNS
{
  /// <summary>
  /// Packs four bytes or chars big-endian, with the first one ending up in the top byte.
  /// </summary>
  public class FourCharCode
  {
    /// <summary>
    /// Convert a 4 character string or byte array to a int32 (big endian)
    /// </summary>
    /// <param name="input"></param>
    public static int FourCharCode2Int32(byte[] input, int offset)
    {
      // Too short, or null, returns -1, which cannot be told apart from a real code whose bytes
      // are all 0xFF.
      if (input == null || input.Count() < offset + 4)
      {
        return -1; // errors fata l if run time 
      }

      var inputSliced = new byte[4];

      Array.Copy(input, offset, inputSliced, 0, 4);

      return FourCharCode2Int32(inputSliced);
    }

    /// <summary>
    /// Convert a 4 character string or byte array to a int32 (big endian)
    /// </summary>
    /// <param name="input"></param>
    public static int FourCharCode2Int32(byte[] input)
    {
      if (input == null || input.Count() != 4)
      {
        return -1;
      }

      int r = 0;
      // Get as an Int32
      foreach (var t in input)
      {
        int i = Convert.ToInt32(t);
        // For example bytes 0x41 0x42 0x43 0x44 give 0x41424344.
        r = (r << 8) + i;
      }

      return r;
    }



    /// <summary>
    /// Convert a 4 character string to a int32 (big endian) WORKS
    /// </summary>
    /// <param name="input"></param>
    public static int FourCharCode2Int32(string input)
    {
      // A null string throws here instead of returning -1.
      if (input.Length != 4)
      {
        return -1;
      }
      char[] ch = input.ToCharArray();
      int r = 0;
      // Get as an Int32
      foreach (var c in ch)
      {
        // Chars above 255 run into the neighbouring byte, so only 8-bit characters give a distinct
        // code.
        int i = Convert.ToInt32(c);
        r = (r << 8) + i;
      }

      return r;
    }
  }
}
