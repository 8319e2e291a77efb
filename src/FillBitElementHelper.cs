/// <summary>
/// Reads and writes single bits of an int used as a set of flags (bit 0 is the lowest).
/// </summary>
public static class FillBitElementHelper
{
    public static bool CheckInt32Element(int data, int index)
    {
        return (data & (1 << index)) != 0;
    }

    public static int SetInt32Element(int data, int index, bool value)
    {
        if (value)
        {
            return data | (1 << index);
        }
        return data & ~(1 << index);
    }
}
