/*
 * Runs a console Snake game. Run reads the frame position and size from command-line switches,
 * clamps them to an 80x50 area, then repeats PlayGame until the player declines another round.
 * Each round moves the head one cell per tick in the last chosen direction, ends on a border or
 * self collision, and grows the snake when the head reaches the target. The snake is a singly
 * linked list rooted at m_Snake; MoveSnake, DrawSnake, CheckSnakePoint, AddSnakeElement and
 * NewSnakeTarget all walk it, so PlayGame must build m_Snake before calling any of them.
 */
using System;
using ConsoleLibrary;

namespace ConsoleDemo4
{
    public class CConsoleSnake
    {
        /// <summary>
        /// Characters drawn for the head, each body element and the target.
        /// </summary>
        const char SNAKE_HEAD = '\u263A';
        const char SNAKE_BODY = 'O';
        const char SNAKE_TARGET = '*';
        private string Copyright = "ConsoleSnake v1.00 (c)2004 by Sam Example. All rights reserved.";

        /// <summary>
        /// Score of the current round; reset at the start of each round and shown on the bottom
        /// border and in the game-over box.
        /// </summary>
        private int m_nPoints = 0;

        /// <summary>
        /// Head of the snake list: this element holds the head cell and its succ chain leads
        /// towards the tail; stays null until PlayGame creates it.
        /// </summary>
        private SnakeElement m_Snake = null;
        /// <summary>
        /// Top-left corner and outer size of the frame in console cells; the border takes the
        /// outermost row and column, so the playable interior runs from XPos+1 to XPos+Width-2.
        /// </summary>
        private int m_nFrameXPos;
        private int m_nFrameYPos;
        private int m_nFrameWidth;
        private int m_nFrameHeight;
        private Color m_ColSnake;
        private Color m_ColFrame;
        private Color m_ColTarget;
        private Color m_ColBackground;

        /// <summary>
        /// Only single values are ever assigned; None means the snake has not started moving yet.
        /// </summary>
        [Flags]
        private enum Direction
        {
            None = 0,
            Right = 1,
            Down = 2,
            Left = 4,
            Up = 8
        }

        private struct SnakePoint
        {
            public int yPos;
            public int xPos;
        };

        /// <summary>
        /// One list node; succ is null for the tail.
        /// </summary>
        private class SnakeElement
        {
            public SnakeElement succ = null;
            public SnakePoint point;
            public SnakeElement(SnakePoint point)
            {
                succ = null;
                this.point = point;
            }
        }

        /// <summary>
        /// Clears the screen and hides the cursor before Run draws anything.
        /// </summary>
        public CConsoleSnake()
        {
            Display.Cls();
            Display.HideCursor();
        }

        public int Run(string[] args)
        {
            bool PlayAgain = true;

            // Defaults used when no switch overrides them.
            m_nFrameXPos = 15;
            m_nFrameYPos = 5;
            m_nFrameWidth = 50;
            m_nFrameHeight = 15;
            m_ColSnake = Color.Yellow;
            m_ColFrame = Color.LightCyan;
            m_ColTarget = Color.LightRed;
            m_ColBackground = Color.Blue;
            if (args.Length > 0)
            {
                for (int nIndex = 0; nIndex < args.Length; nIndex++)
                {
                    short nValue;
                    // Three spaces are appended so Substring(0, 3) cannot throw on short
                    // arguments; "/w:30" becomes "/w:30   " and Int16.TryParse accepts the
                    // trailing whitespace, giving 30. Values outside the short range fail to parse
                    // and fall through to the later branches.
                    string Argument = args[nIndex].ToLower().Trim() + "   ";
                    if (Argument.Substring(0, 3) == "/x:" && Int16.TryParse(Argument.Substring(3), out nValue))
                    {
                        m_nFrameXPos = nValue;
                    }
                    else if (Argument.Substring(0, 3) == "/y:" && Int16.TryParse(Argument.Substring(3), out nValue))
                    {
                        m_nFrameYPos = nValue;
                    }
                    else if (Argument.Substring(0, 3) == "/w:" && Int16.TryParse(Argument.Substring(3), out nValue))
                    {
                        m_nFrameWidth = nValue;
                    }
                    else if (Argument.Substring(0, 3) == "/h:" && Int16.TryParse(Argument.Substring(3), out nValue))
                    {
                        m_nFrameHeight = nValue;
                    }
                    else if (Argument.Substring(0, 2) == "/?")
                    {
                        // "/?" prints usage and returns at once without playing.
                        Console.WriteLine("{0}", Copyright);
                        Console.WriteLine("");
                        Console.WriteLine("The game 'SNAKE' as a console demo, using the ConsoleLibrary.");
                        Console.WriteLine("");
                        Console.WriteLine("Usage: ConsoleSnake [/x:xPos][/y:yPos][/w:width][/h:height]");
                        Console.WriteLine("");
                        return 0;
                    }
                    else
                    {
                        // An unknown or unparsable argument is reported, and processing continues
                        // with the next one.
                        Console.WriteLine("Wrong argument {0}", Argument);
                    }
                }
            }

            // Width is clamped to 20..80 and height to 10..50; the position is only pulled back
            // when the frame would pass the right or bottom edge. For example, /x:70 /w:30 gives
            // 70+30=100>80, so XPos becomes 50.
            if (m_nFrameWidth > 80)
            {
                m_nFrameWidth = 80;
            }
            if (m_nFrameWidth < 20)
            {
                m_nFrameWidth = 20;
            }
            if (m_nFrameHeight > 50)
            {
                m_nFrameHeight = 50;
            }
            if (m_nFrameHeight < 10)
            {
                m_nFrameHeight = 10;
            }
            if (m_nFrameXPos + m_nFrameWidth > 80)
            {
                m_nFrameXPos = 80 - m_nFrameWidth;
            }
            if (m_nFrameYPos + m_nFrameHeight > 50)
            {
                m_nFrameYPos = 50 - m_nFrameHeight;
            }
            // PlayGame returns true only when the player chose to play again.
            do
            {
                PlayAgain = PlayGame();
            } while (PlayAgain);

            // Restores default colours and the cursor before returning to the shell.
            Display.SetBackColor(Color.Black);
            Display.SetForeColor(Color.LightGray);
            Display.SetCursorPosition(0, 24);
            Display.ShowCursor();

            return 0;
        }

        private bool PlayGame()
        {
            Random rnd = new Random();
            int PressedKey = 0;
            Direction Dir = Direction.None;
            bool SnakeOver = false;
            bool SnakeHit = false;
            SnakePoint currentPoint;
            SnakePoint oldPoint;
            // rnd.Next(Width-2) yields 0..Width-3, so adding 1 and XPos lands inside the border;
            // with Width 50 and XPos 15 the head starts in columns 16..63.
            currentPoint.xPos = rnd.Next(m_nFrameWidth - 2) + 1 + m_nFrameXPos;
            currentPoint.yPos = rnd.Next(m_nFrameHeight - 2) + 1 + m_nFrameYPos;
            // oldPoint holds the last cell moved to; a tick only moves the snake when currentPoint
            // differs from it.
            oldPoint = currentPoint;

            m_Snake = new SnakeElement(currentPoint);
            m_nPoints = 0;

            Display.SetBackColor(Color.Black);
            Display.SetForeColor(Color.LightGray);
            Display.Cls();
            DrawFrame(m_nFrameXPos, m_nFrameYPos, m_nFrameWidth, m_nFrameHeight, " ConsoleSnake v1.00 ", m_ColFrame, m_ColBackground);

            // With a one-element list this just draws the head at the start cell.
            MoveSnake(currentPoint);

            SnakePoint SnakeTarget = NewSnakeTarget();

            do
            {
                PressedKey = Keyboard.GetKey();
                // Keys other than Esc and the arrows leave Dir unchanged, so the snake keeps its
                // last direction.
                switch (PressedKey)
                {
                    case (int)Key.Esc:
                        // In a do-while, continue jumps to the loop condition, which is false for
                        // Esc, so the round ends without another step.
                        continue;
                    case (int)Key.Up:
                    case (int)Key.XUp:
                        Dir = Direction.Up;
                        break;
                    case (int)Key.Down:
                    case (int)Key.XDown:
                        Dir = Direction.Down;
                        break;
                    case (int)Key.Left:
                    case (int)Key.XLeft:
                        Dir = Direction.Left;
                        break;
                    case (int)Key.Right:
                    case (int)Key.XRight:
                        Dir = Direction.Right;
                        break;
                }

                // Each tick moves one cell; reaching a border row or column sets SnakeOver, and
                // the head is still drawn there before the loop exits.
                switch (Dir)
                {
                    case Direction.Right:
                        currentPoint.xPos++;
                        if (currentPoint.xPos >= m_nFrameXPos + m_nFrameWidth - 1)
                        {
                            SnakeOver = true;
                        }
                        break;
                    case Direction.Left:
                        currentPoint.xPos--;
                        if (currentPoint.xPos <= m_nFrameXPos)
                        {
                            SnakeOver = true;
                        }
                        break;
                    case Direction.Up:
                        currentPoint.yPos--;
                        if (currentPoint.yPos <= m_nFrameYPos)
                        {
                            SnakeOver = true;
                        }
                        break;
                    case Direction.Down:
                        currentPoint.yPos++;
                        if (currentPoint.yPos >= m_nFrameYPos + m_nFrameHeight - 1)
                        {
                            SnakeOver = true;
                        }
                        break;
                    case Direction.Right | Direction.Down:
                        break;
                }

                if (currentPoint.xPos != oldPoint.xPos || currentPoint.yPos != oldPoint.yPos)
                {
                    // Checked before MoveSnake against the current list, so moving onto the cell
                    // the tail is about to leave also counts as a hit, as does reversing into the
                    // first body element.
                    SnakeHit = CheckSnakePoint(currentPoint);

                    MoveSnake(currentPoint);

                    if (SnakeHit)
                    {
                        SnakeOver = true;
                        // Skips the target check; SnakeOver ends the loop at the condition.
                        continue;
                    }
                    else if (currentPoint.yPos == SnakeTarget.yPos && currentPoint.xPos == SnakeTarget.xPos)
                    {
                        // The score is written onto the bottom border two cells from its left
                        // corner.
                        AddSnakeElement();
                        SnakeTarget = NewSnakeTarget();
                        m_nPoints++;
                        Display.SetForeColor(m_ColFrame);
                        Display.SetCursorPosition(m_nFrameXPos + 2, m_nFrameYPos + m_nFrameHeight - 1);
                        Console.Write(" {0} Point(s) ", m_nPoints);
                    }
                    oldPoint = currentPoint;
                }

                // Vertical steps wait 80 ms, horizontal steps 50 ms.
                if (Dir == Direction.Up || Dir == Direction.Down)
                {
                    Process.Sleep(80);
                }
                else
                {
                    Process.Sleep(50);
                }
            } while (PressedKey != (int)Key.Esc && !SnakeOver);
            // The play-again question is asked only after a collision; leaving with Esc returns
            // false and ends Run.
            return (SnakeOver && GameOver());
        }

        /// <summary>
        /// Draws corners as '+', horizontal borders as Width-2 dashes and interior rows as spaces
        /// between '|', filling the interior with BackColor. The caption is centred over the top
        /// border: Width 50 and a 20-character caption give midPos 15; a caption wider than the
        /// frame starts at the corner.
        /// </summary>
        private void DrawFrame(int xPos, int yPos, int Width, int Height, string Caption, Color ForeColor, Color BackColor)
        {
            Display.SetForeColor(ForeColor);
            Display.SetBackColor(BackColor);

            string Line = "";

            Display.SetCursorPosition(xPos, yPos);
            Console.Write('+');
            Console.Write(Line.PadRight(Width - 2, '-'));
            Console.Write('+');
            for (int nLineIndex = 1; nLineIndex < Height - 1; nLineIndex++)
            {
                Display.SetCursorPosition(xPos, yPos + nLineIndex);
                Console.Write('|');
                Console.Write(Line.PadRight(Width - 2));
                Console.Write('|');
            }
            Display.SetCursorPosition(xPos, yPos + Height - 1);
            Console.Write('+');
            Console.Write(Line.PadRight(Width - 2, '-'));
            Console.Write('+');

            int midPos = (Width - Caption.Length) / 2;
            if (midPos < 0)
            {
                midPos = 0;
            }
            Display.SetCursorPosition(xPos + midPos, yPos);
            Console.Write(Caption);
        }

        /// <summary>
        /// Shows a fixed box, waits one second and flushes the buffer so keys pressed during play
        /// do not answer the question; Esc, 'n' or 'N' return false, any other key returns true.
        /// </summary>
        private bool GameOver()
        {
            DrawFrame(20, 10, 40, 5, " Game Over! ", Color.White, Color.Red);
            Display.SetCursorPosition(25, 12);
            Console.Write(" {0} Points! Play again? [y/n] ", m_nPoints);
            Process.Sleep(1000);
            Keyboard.FlushKeys();
            switch (Keyboard.Getch())
            {
                case (int)Key.Esc:
                case 'n':
                case 'N':
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Positions are drawn from the same inner range as the start point. The draw is repeated
        /// while the point lies on any snake element.
        /// </summary>
        private SnakePoint NewSnakeTarget()
        {
            SnakePoint newSnakeTarget;
            Random rnd = new Random();
            bool onSnake = false;
            do
            {
                newSnakeTarget.xPos = rnd.Next(m_nFrameWidth - 2) + 1 + m_nFrameXPos;
                newSnakeTarget.yPos = rnd.Next(m_nFrameHeight - 2) + 1 + m_nFrameYPos;
                onSnake = CheckSnakePoint(newSnakeTarget);
            } while (onSnake);

            // The target is drawn immediately and stays until the head reaches it.
            Display.SetForeColor(m_ColTarget);
            Display.SetCursorPosition(newSnakeTarget.xPos, newSnakeTarget.yPos);
            Console.Write("{0}",SNAKE_TARGET);

           return newSnakeTarget;
        }

        /// <summary>
        /// Draws every body element, then the head last.
        /// </summary>
        private void DrawSnake()
        {
            Display.SetForeColor(m_ColSnake);
            for (SnakeElement el = m_Snake.succ; el != null; el = el.succ)
            {
                Display.SetCursorPosition(el.point.xPos, el.point.yPos);
                Console.Write("{0}", SNAKE_BODY);
            }
            Display.SetCursorPosition(m_Snake.point.xPos, m_Snake.point.yPos);
            Console.Write("{0}", SNAKE_HEAD);
        }

        /// <summary>
        /// Each element takes its predecessor's old cell, so after the loop oldPoint holds the
        /// former tail cell, which is blanked. Example: head (5,5), body (4,5),(3,5), move to (6,5)
        /// gives head (6,5), body (5,5),(4,5) and blanks (3,5). Blanking happens before DrawSnake,
        /// so when a freshly added element shared the tail's cell, the redraw restores it.
        /// </summary>
        private void MoveSnake(SnakePoint point)
        {
            SnakeElement el = m_Snake.succ;
            SnakePoint oldPoint = m_Snake.point;
            m_Snake.point = point;
            for (; el != null; el = el.succ)
            {
                SnakePoint ptTemp = el.point;
                el.point = oldPoint;
                oldPoint = ptTemp;
            }
            Display.SetCursorPosition(oldPoint.xPos, oldPoint.yPos);
            Console.Write(" ");
            DrawSnake();
        }

        /// <summary>
        /// Compares against every element including the head; NewSnakeTarget uses this to avoid
        /// placing a target on the snake.
        /// </summary>
        private bool CheckSnakePoint(SnakePoint point)
        {
            for (SnakeElement el = m_Snake; el != null; el = el.succ)
            {
                if (point.xPos == el.point.xPos && point.yPos == el.point.yPos)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Appends a copy of the tail's cell; the new element overlaps the tail until the next
        /// MoveSnake moves the old tail forward and leaves it behind.
        /// </summary>
        private bool AddSnakeElement()
        {
            SnakeElement el = m_Snake;
            while (el.succ != null)
            {
                el = el.succ;
            }
            SnakeElement n = new SnakeElement(el.point);
            if (n != null)
            {
                el.succ = n;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Entry point: creates the game, which clears the screen, and returns Run's exit code.
    /// </summary>
    internal class CMain
    {
        [STAThread]
        static int Main(string[] args)
        {
            CConsoleSnake Demo = new CConsoleSnake();

            return Demo.Run(args);
        }
    }
}
