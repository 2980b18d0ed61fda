/*
 * Draws a grid of every foreground and background color pair labelled with its code, then flashes
 * a banner in random colors every 100 ms until a key arrives, and finally restores white on black
 * and the cursor.
 */
using System;
using ConsoleLibrary;

namespace ConsoleDemo2
{
	internal class CDisplayTest
	{
		// --- main entry point ---
		[STAThread]
		static void Main(string[] args)
		{
			Random r = new Random();
			int i,j,ch;
			String s="    DisplayTest v1.00 (c)2004 by Jonas Weller. All rights reserved.    ";
			Display.Cls();
			Display.HideCursor();
			for(j=0;j<16;j++)
			{
				Display.SetCursorPosition(8,j+4);
				Display.SetForeColor((Color)j);
				for(i=0;i<16;i++)
				{
					Display.SetBackColor((Color)i);
					// The label puts the background in the high hex digit, so background 2 with
					// foreground 5 shows 25.
					Console.Write(" {0:x02} ",i*16+j);
				}
			}
			do
			{
				j=r.Next(16);
				i=r.Next(16);
				Display.SetCursorPosition(2,2);
				Display.SetForeColor((Color)j);
				Display.SetBackColor((Color)i);
				Console.Write(s);
				Process.Sleep(100);
				// The loop keeps going while GetKey returns -1, and the value is not otherwise
				// used.
				ch=Keyboard.GetKey();
			}
			while(ch==-1);
			Display.SetCursorPosition(0,20);
			Display.SetForeColor(Color.White);
			Display.SetBackColor(Color.Black);
			Display.ShowCursor();
			Console.WriteLine("ready...");
		}

	}
}
