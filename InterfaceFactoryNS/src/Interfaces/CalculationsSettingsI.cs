namespace InterfaceFactoryNS.Interfaces
{
    /// <summary>
    /// Base of the per-channel calculation settings (DataStore.CalculationsSettings).
    /// </summary>
    public class CalculationsSettingsI
    {
    }
}
