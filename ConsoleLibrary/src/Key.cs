namespace ConsoleLibrary
{
    /// <summary>
    /// Key codes as Keyboard returns them: Up to Right from the keypad, XUp to XRight from the
    /// cursor block.
    /// </summary>
    public enum Key
    {
        Esc = (int)Keyboard.VK.Escape,
        Up = (int)Keyboard.VK.NumCrUp,
        Down = (int)Keyboard.VK.NumCrDown,
        Left = (int)Keyboard.VK.NumCrLeft,
        Right = (int)Keyboard.VK.NumCrRight,
        XUp = (int)Keyboard.VK.CrUp,
        XDown = (int)Keyboard.VK.CrDown,
        XLeft = (int)Keyboard.VK.CrLeft,
        XRight = (int)Keyboard.VK.CrRight
    }
}
