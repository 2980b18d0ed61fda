/*
 * Runs each demo through the Terminal helper and checks what it draws and how it reacts to keys
 * sent to it. Each test opens a Terminal in a using block, so its tmux server is killed even when
 * an assertion throws. Within the block, WaitFor polls until a row shows the expected text, then
 * keys are sent and later screens or tmux formats are checked. Where a test reaches its end, it
 * calls WaitForEnd to confirm the program actually exited.
 */
namespace Tests
{
    using System.Threading;
    using Xunit;

    /// <summary>
    /// Each program started as a user starts it, in a terminal, through its own Main.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void AsciiTablePrintsTheTableAndLeavesTheCursorOnRow22()
        {
            using (Terminal terminal = new Terminal("ConsoleDemo3"))
            {
                // The table program exits without input, so waiting for its end is enough, and the
                // rows returned are the screen it leaves.
                string[] lines = terminal.WaitForEnd();
                Assert.StartsWith("         @  A  B  C", lines[8]);
                // #{cursor_y} is tmux's zero-based cursor row within the pane.
                Assert.Equal("22", terminal.Format("#{cursor_y}"));
            }
        }

        [Fact]
        public void KeyboardTestNamesEachKeyUntilEscape()
        {
            using (Terminal terminal = new Terminal("ConsoleDemo1"))
            {
                terminal.WaitFor(1, "Press any key please, [ESCAPE] to break.");
                Assert.Equal("KeyboardTest v1.00 (c)2004 by Jane Example. All rights reserved.", terminal.Format("#{pane_title}"));
                terminal.WaitFor(10, "KeyboardTest");

                terminal.SendKeys("a");
                // WaitFor returns the screen it matched, so row 5 of it is checked for the
                // zero-padded code 97 of 'a'.
                Assert.Contains("Keycode=0097", terminal.WaitFor(5, "Key=[a]")[5]);
                // F5, Up and BSpace are tmux key names; the expected codes 1063, 2072 and 8 follow
                // the mapping in Keyboard.Getch.
                terminal.SendKeys("F5");
                terminal.WaitFor(5, "Key=[F5] Keycode=1063");
                terminal.SendKeys("Up");
                terminal.WaitFor(5, "Key=[CrUp] Keycode=2072");
                terminal.SendKeys("BSpace");
                terminal.WaitFor(5, "Key=[Backspace] Keycode=0008");

                // Escape should make the program report the break on row 7 and then exit.
                terminal.SendKeys("Escape");
                terminal.WaitFor(7, "Break by user!");
                terminal.WaitForEnd();
            }
        }

        [Fact]
        public void DisplayTestShowsEveryColourPairUntilAKey()
        {
            using (Terminal terminal = new Terminal("ConsoleDemo2"))
            {
                terminal.WaitFor(2, "DisplayTest v1.00");
                // Waiting for row 14 first makes sure the coloured capture below is taken after
                // that row is drawn.
                string[] lines = terminal.WaitFor(14, "2a");
                Assert.StartsWith("         0a  1a  2a", lines[14]);
                // Light green on black, blue and green.
                Assert.Contains("\u001b[92m\u001b[40m 0a \u001b[44m 1a \u001b[42m 2a ", terminal.Screen(true)[14]);

                // Any key ends the colour display; 'x' has no special meaning.
                terminal.SendKeys("x");
                terminal.WaitFor(20, "ready...");
                terminal.WaitForEnd();
            }
        }

        [Fact]
        public void ConsoleSnakeRunsIntoTheFrameAndAsksToPlayAgain()
        {
            // With '/?' the game prints its usage on row 4 and exits without playing.
            using (Terminal terminal = new Terminal("ConsoleDemo4", "/?"))
            {
                terminal.WaitFor(4, "Usage: ConsoleSnake [/x:xPos][/y:yPos][/w:width][/h:height]");
                terminal.WaitForEnd();
            }

            using (Terminal terminal = new Terminal("ConsoleDemo4"))
            {
                terminal.WaitFor(5, "+-------------- ConsoleSnake v1.00 --------------+");
                // Up steers the snake straight into the top border, which ends the game.
                terminal.SendKeys("Up");
                string[] lines = terminal.WaitFor(12, "Play again? [y/n]");
                Assert.Contains(" Game Over! ", lines[10]);
                // The head is drawn where it ran into the top border.
                Assert.Contains("\u263A", lines[5]);

                // Keys pressed in the prompt's first second are thrown away.
                Thread.Sleep(1500);
                // 'y' accepts the prompt and Escape then quits, so the final screen must not hold
                // the prompt again.
                terminal.SendKeys("y", "Escape");
                lines = terminal.WaitForEnd();
                Assert.DoesNotContain("Play again?", string.Join("\n", lines));
            }

            // A value that is no number is passed over, and the game still starts.
            using (Terminal terminal = new Terminal("ConsoleDemo4", "/x:0", "/y:0", "/w:10", "/h:5", "/y:abc"))
            {
                // The bottom border expected on row 9 shows that the position and size options
                // took effect.
                string[] lines = terminal.WaitFor(9, "+------------------+");
                Assert.Equal("+------------------+", lines[9]);
                terminal.SendKeys("Up");
                terminal.WaitFor(12, "Play again? [y/n]");
                // The same discard window applies before answering 'n', which should end the
                // program.
                Thread.Sleep(1500);
                terminal.SendKeys("n");
                terminal.WaitForEnd();
            }
        }
    }
}
