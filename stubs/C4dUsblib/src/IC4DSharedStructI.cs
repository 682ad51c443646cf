// Stand-in for the outside USB C4D library: only the interface the C4D serial code implements.
namespace C4dUsblib
{
    public interface IC4DSharedStructI
    {
        string Id();
        string Name();
        string ComPort();
    }
}
