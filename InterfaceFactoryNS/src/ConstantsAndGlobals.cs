namespace InterfaceFactoryNS
{
  public class StringFormats
  {
    /// <summary>
    /// FFF leaves out trailing zero fractions, so 12:00:00.500 is shown as 12:00:00.5.
    /// </summary>
    public static string DateTimeSecond = "dd/MM/yy H:mm:ss.FFF";

    public static short NumberOfDecimalPlaces = 6; // default Max Num of DP

    public static short DefaultMouseCursorSignificantDigits = 4;
  }

  /// <summary>
  /// Settings for sending debug output over UDP or TCP to the local machine.
  /// </summary>
  public class DebugGlobals
  {
    //============  UDP ==========

    public static bool UdpEnabled = true;

    public static string UdpIpAddress = "127.0.0.1"; // Loop back Address

    public static int UdpIpPort = 8001;

    // ============  TCP ==========

    public static bool TcpEnabled = false;

    public static string TcpIpAddress = "127.0.0.1"; // Loop back Address

    public static int TcpIpPort = 8001;
  }
}
