/*
 * Writes the characters with codes 0 through 255 as sixteen lines of sixteen, starting each line
 * with a Display.SetCursorPosition call, then repositions the cursor once the grid is done.
 */
namespace ConsoleDemo3
{
    using ConsoleLibrary;
    using System;

    internal class CAsciiTable
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Display.Cls();
            Display.HideCursor();
            for (int i = 0; i < 16; i++)
            {
                Display.SetCursorPosition(8, i + 4);
                for (int j = 0; j < 16; j++)
                {
                    // The code is row times 16 plus column, so i = 4, j = 1 gives 65.
                    Console.Write(" {0} ", Convert.ToChar((i * 16) + j));
                }
            }
            Display.SetCursorPosition(0, 22);
        }
    }
}
