/*
 * Runs a console loop that reads the keyboard, prints a name and four-digit code for each key
 * pressed, and scrolls the title text as a ticker while no key is waiting. Control codes below 32,
 * extended codes above 256 and the remaining codes are each named in their own branch. The loop
 * ends once Escape has been shown. Before exiting it switches the colours to light gray on black,
 * and after the loop it shows the cursor again.
 */
using System;

using ConsoleLibrary;

namespace ConsoleDemo1
{
	class CKeyboardTest
	{
		[STAThread]
		static void Main( string[] args )
		{
			// Variablen:
			int KeyCode;
			String ConsoleTitle = "KeyboardTest v1.00 (c)2004 by Jane Example. All rights reserved.";
			// Twenty spaces on each side match the twenty-column ticker window, so the text
			// scrolls in from blank and out to blank.
			String BLinkandTicker = "                    " 
								  + ConsoleTitle
								  + "                    ";
			int BLinkandTicker_pos = 0;
			int BLinkandTicker_width = 20;
			int BLinkandTicker_length = BLinkandTicker.Length;
			String KeyName;
			Display.GetConsoleTitleA();
			Display.SetConsoleTitleA( ConsoleTitle );
			Display.Cls();
			Display.SetForeColor( Color.Yellow );
			Display.SetBackColor( Color.Red );
			Display.HideCursor();
			Display.SetCursorPosition( 0, 1 ); 
			Console.WriteLine( "Press any key please, [ESCAPE] to break." );
			// Main loop:
			do
			{
				// A result of -1 means no key, which sends this pass into the ticker branch.
				KeyCode = Keyboard.GetKey();
				if( KeyCode!=-1 )
				{
					Display.SetCursorPosition( 5, 5 );
					// Clears 30 columns of the previous output first, so a shorter new line leaves
					// no leftover characters.
					Console.WriteLine( "                              " );
					Display.SetCursorPosition( 5, 5 );
					if( KeyCode<32 )
					{
						// VK-Codes
						KeyName="?";
						switch( KeyCode )
						{
							case (int)Keyboard.VK.Backspace :
								KeyName="Backspace"; break;
							case (int)Keyboard.VK.Tabulator :
								KeyName="Tabulator"; break;
							case (int)Keyboard.VK.Enter :
								KeyName="Enter"; break;
							case (int)Keyboard.VK.Escape :
								KeyName="Escape"; break;
						}
						Console.WriteLine( " Key=[{0}] Keycode={1:0000} ", KeyName, KeyCode );
					}
					else
					{
						// Extended Keycodes
						if( KeyCode>256 )
						{
							KeyName="?";
							// Maps codes 1059 to 1068 onto F1 to F10 by offset, for example 1063
							// gives F(1063-1059+1) = F5. F11 and F12 use separate codes below.
							if( KeyCode>=1059 && KeyCode<=1068 )
							{
								KeyName="F"+(KeyCode-1059+1);
							}
							else	switch( KeyCode )
							{
								case 2133 :
									KeyName="F11"; break;
								case 2134 :
									KeyName="F12"; break;
								case (int)Keyboard.VK.CrUp :
									KeyName="CrUp"; break;
								case (int)Keyboard.VK.CrDown :
									KeyName="CrDown"; break;
								case (int)Keyboard.VK.CrLeft :
									KeyName="CrLeft"; break;
								case (int)Keyboard.VK.CrRight :
									KeyName="CrRight"; break;
								case (int)Keyboard.VK.Insert :
									KeyName="Insert"; break;
								case (int)Keyboard.VK.Delete :
									KeyName="Delete"; break;
								case (int)Keyboard.VK.Pos1 :
									KeyName="Pos1"; break;
								case (int)Keyboard.VK.End :
									KeyName="End"; break;
								case (int)Keyboard.VK.PgUp :
									KeyName="PgUp"; break;
								case (int)Keyboard.VK.PgDown :
									KeyName="PgDown"; break;
								case (int)Keyboard.VK.NumPos1 :
									KeyName="NumPos1"; break;
								case (int)Keyboard.VK.NumCrUp :
									KeyName="NumCrUp"; break;
								case (int)Keyboard.VK.NumPgUp :
									KeyName="NumPgUp"; break;
								case (int)Keyboard.VK.NumCrLeft :
									KeyName="NumCrLeft"; break;
								case (int)Keyboard.VK.NumCrRight :
									KeyName="NumCrRight"; break;
								case (int)Keyboard.VK.NumEnd :
									KeyName="NumEnd"; break;
								case (int)Keyboard.VK.NumCrDown :
									KeyName="NumCrDown"; break;
								case (int)Keyboard.VK.NumPgDown :
									KeyName="NumPgDown"; break;
								case (int)Keyboard.VK.NumInsert :
									KeyName="NumInsert"; break;
								case (int)Keyboard.VK.NumDelete :
									KeyName="NumDelete"; break;
							}
							Console.WriteLine( " Key=[{0}] Keycode={1:0000} ", KeyName, KeyCode );
						}
						else
						{
							// Ansi Keycodes
							char ch = Convert.ToChar( KeyCode );
							Console.WriteLine( " Key=[{0}] \t Keycode={1:0000} ", ch, KeyCode );
						}
					}
					// Escape has already been named above. This only adds the closing message, and
					// the loop condition then ends the loop.
					if( KeyCode==(int)Keyboard.VK.Escape )
					{
						Display.SetForeColor( Color.LightGray );
						Display.SetBackColor( Color.Black );
						Console.WriteLine( "\nBreak by user!" );
					}
				}
				else
				{
					// Timedependend
					Display.SetCursorPosition( 10, 10 );
					Console.Write( BLinkandTicker.Substring( BLinkandTicker_pos, BLinkandTicker_width ) );
					// Keeps pos between 0 and length minus width, so Substring never runs past the
					// end. With length 100, the last window starts at 80 and then pos wraps to 0.
					if( ++BLinkandTicker_pos>BLinkandTicker_length-BLinkandTicker_width )
					{
						BLinkandTicker_pos = 0;
					}
					// Paces the ticker at one step per 80 ms, and only while no key is pending.
					Process.Sleep( 80 );
				}
			}
			while( KeyCode!=(int)Keyboard.VK.Escape );
			Display.ShowCursor();
		}
	}
}
