namespace ConsoleLibrary
{
    /// <summary>
    /// The console's 16 text colours, in the order of the attribute nibble.
    /// </summary>
    public enum Color
    {
        Black = 0,
        Blue = 1,
        Red = 4,
        LightGray = 7,
        LightCyan = 11,
        LightRed = 12,
        Yellow = 14,
        White = 15
    }
}
