/*
 * Compile-time defaults and limits for sample counts, sampling-speed indices and channel counts,
 * with separate serial-device variants. Callers compile these const values into themselves, so
 * changing one needs those callers rebuilt.
 */
namespace InterfaceFactoryNS
{
  public class ApplicationDefaults
  {
    public const short GlobalDefaultNumberOfSamplesToBeRecordedForSettings =  1400;
    public const short GlobalDefaultNumberOfSamplesToBeRecordedForSettingsSerialDevice =  1400;
    public const short GlobalDefaultSamplingSpeedIndex =  7;
    public const short GlobalDefaultSamplingSpeedIndexSerialDevice = 3;
    public const short GlobalMaxSamplingSpeedIndexSerialDevice = 5;

    public const short GlobalDefaultNumberOfChannels =  4;
    public const short GlobalDefaultFreqencyDefaultIndex = 9;
  
    public const short GlobalDefaultMaxNumberOfChannels = 9;  
    public const short GlobalDefaultMaxNumberOfHardWareChannels = 8;
    public const short GlobalDefaultMaxNumberOfOutPutHardWareChannels = 1;

    /// <summary>
    /// Bounds on samples per scan are int rather than short because the upper bound is above the
    /// short maximum of 32767.
    /// </summary>
    public const int GlobalSamplesMinPerScan = 1;
    public const int GlobalSamplesMaxPerScan = 1000000;
  }
}
