/*
 * Turns Console.ReadKey results into the integer codes the programs compare against. F1 to F10
 * give 1059 to 1068, F11 and F12 give 2133 and 2134, the cursor and editing keys give their
 * 2000-range VK values, Backspace gives 8, and other keys give their character. GetKey polls
 * without waiting and hands over to Getch only when a key is pending. FlushKeys drains pending
 * input so that earlier keystrokes are not read later.
 */
namespace ConsoleLibrary
{
    using System;

    /// <summary>
    /// Reads keys with the PC keyboard's codes: a character key gives its character, the other
    /// keys 1000 + scan code after a 0 byte or 2000 + scan code after a 0xE0 byte.
    /// </summary>
    public class Keyboard
    {
        public enum VK
        {
            Backspace = 8,
            Tabulator = 9,
            Enter = 13,
            Escape = 27,

            Pos1 = 2071,
            CrUp = 2072,
            PgUp = 2073,
            CrLeft = 2075,
            CrRight = 2077,
            End = 2079,
            CrDown = 2080,
            PgDown = 2081,
            Insert = 2082,
            Delete = 2083,

            NumPos1 = 1071,
            NumCrUp = 1072,
            NumPgUp = 1073,
            NumCrLeft = 1075,
            NumCrRight = 1077,
            NumEnd = 1079,
            NumCrDown = 1080,
            NumPgDown = 1081,
            NumInsert = 1082,
            NumDelete = 1083
        }

        /// <summary>
        /// Returns the next key's code, or -1 at once when no key waits.
        /// </summary>
        public static int GetKey()
        {
            if (!Console.KeyAvailable)
            {
                return -1;
            }
            // A key is known to be waiting, so Getch returns without blocking here.
            return Getch();
        }

        public static int Getch()
        {
            // Passing true keeps the key from being echoed onto the screen.
            ConsoleKeyInfo info = Console.ReadKey(true);
            // F1 to F10 are consecutive in ConsoleKey, so the offset from F1 gives the code: F5 is
            // 4 past F1 and yields 1059 + 4 = 1063.
            if (info.Key >= ConsoleKey.F1 && info.Key <= ConsoleKey.F10)
            {
                return 1059 + (info.Key - ConsoleKey.F1);
            }
            // Named keys are matched before KeyChar is used, because arrows, Home and the like
            // carry a zero KeyChar that would otherwise be returned.
            switch (info.Key)
            {
                case ConsoleKey.Backspace:
                    return (int)VK.Backspace;
                case ConsoleKey.F11:
                    return 2133;
                case ConsoleKey.F12:
                    return 2134;
                case ConsoleKey.Home:
                    return (int)VK.Pos1;
                case ConsoleKey.UpArrow:
                    return (int)VK.CrUp;
                case ConsoleKey.PageUp:
                    return (int)VK.PgUp;
                case ConsoleKey.LeftArrow:
                    return (int)VK.CrLeft;
                case ConsoleKey.RightArrow:
                    return (int)VK.CrRight;
                case ConsoleKey.End:
                    return (int)VK.End;
                case ConsoleKey.DownArrow:
                    return (int)VK.CrDown;
                case ConsoleKey.PageDown:
                    return (int)VK.PgDown;
                case ConsoleKey.Insert:
                    return (int)VK.Insert;
                case ConsoleKey.Delete:
                    return (int)VK.Delete;
            }
            // Any other key yields its character code: 'a' gives 97, Enter gives 13 and Escape
            // gives 27.
            return info.KeyChar;
        }

        public static void FlushKeys()
        {
            // Reads and discards until nothing waits, and returns at once if the buffer is already
            // empty.
            while (Console.KeyAvailable)
            {
                Console.ReadKey(true);
            }
        }
    }
}
