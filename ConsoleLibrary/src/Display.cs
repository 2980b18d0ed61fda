/*
 * Thin static wrappers over System.Console that clear the screen, move and show or hide the
 * cursor, set colours and set the window title, each acting on the shared console at once. The
 * only state kept is the last title set through SetConsoleTitleA, which GetConsoleTitleA returns.
 */
namespace ConsoleLibrary
{
    using System;

    public class Display
    {
        // The terminal's title cannot be read back, so the last one set is kept here.
        private static string m_Title = "";

        public static void Cls()
        {
            Console.Clear();
        }

        public static void HideCursor()
        {
            Console.CursorVisible = false;
        }

        public static void ShowCursor()
        {
            Console.CursorVisible = true;
        }

        public static void SetCursorPosition(int x, int y)
        {
            Console.SetCursorPosition(x, y);
        }

        public static void SetForeColor(Color color)
        {
            // The cast relies on Color using ConsoleColor's numbering: Yellow = 14 becomes
            // ConsoleColor.Yellow, and Blue = 1 becomes ConsoleColor.DarkBlue.
            Console.ForegroundColor = (ConsoleColor)color;
        }

        public static void SetBackColor(Color color)
        {
            Console.BackgroundColor = (ConsoleColor)color;
        }

        public static void SetConsoleTitleA(string title)
        {
            Console.Title = title;
            // Stored only after the setter returns, so if setting Console.Title throws, the
            // previous title is still reported.
            m_Title = title;
        }

        public static string GetConsoleTitleA()
        {
            // Titles changed by other code or by the terminal are not seen here.
            return m_Title;
        }
    }
}
