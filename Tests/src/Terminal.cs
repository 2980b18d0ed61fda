/*
 * Gives each Terminal object a tmux server of its own, selected by the -L socket name, and runs a
 * built demo DLL under dotnet inside it. Every public call goes through Tmux, directly or via
 * Screen and Format, which runs one tmux command against this server and returns its standard
 * output. The constructor starts the server and the session, SendKeys, Screen, Format and the two
 * wait loops then act on that session's pane, and Dispose kills the server.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;
    using Xunit;

    /// <summary>
    /// Runs one of the programs in a detached 80x25 tmux session on a server of its own. The
    /// pane stays after the program ends, with nothing written over what it left.
    /// </summary>
    public class Terminal : IDisposable
    {
        /// <summary>
        /// Milliseconds that WaitFor and WaitForEnd keep polling, every 20 ms, before failing the
        /// test.
        /// </summary>
        private const int TIMEOUT = 15000;

        /// <summary>
        /// Shared by all instances and incremented atomically, so tests running in parallel within
        /// one process get distinct server names.
        /// </summary>
        private static int m_nCount = 0;
        private string m_Server;

        public Terminal(string program, params string[] args)
        {
            // The process id keeps names apart across test processes as well: the third Terminal
            // in process 4321 is named tests4321_3.
            m_Server = "tests" + Environment.ProcessId + "_" + Interlocked.Increment(ref m_nCount);
            List<string> command = new List<string>();
            // The ';' entries separate tmux commands, so starting the server, setting options and
            // creating the session happen in one tmux run; remain-on-exit is set before
            // new-session so the pane outlives the program.
            command.AddRange(new string[] { "start-server", ";", "set", "-g", "remain-on-exit", "on", ";" });
            command.AddRange(new string[] { "set", "-g", "remain-on-exit-format", "", ";" });
            command.AddRange(new string[] { "new-session", "-d", "-x", "80", "-y", "25", "dotnet" });
            // The program is loaded from the test's own output directory, so the demo DLLs must be
            // present there.
            command.Add(Path.Combine(AppContext.BaseDirectory, program + ".dll"));
            // Each argument reaches the program as a separate item after the DLL path.
            command.AddRange(args);
            Tmux(command.ToArray());
        }

        public void SendKeys(params string[] keys)
        {
            List<string> command = new List<string>();
            command.Add("send-keys");
            command.AddRange(keys);
            Tmux(command.ToArray());
        }

        public string[] Screen(bool colours)
        {
            // -p prints the capture to standard output instead of a paste buffer, and -e keeps the
            // colour escape sequences.
            string screen = colours ? Tmux("capture-pane", "-p", "-e") : Tmux("capture-pane", "-p");
            // Row indexes count from 0 at the top; the trailing newline leaves an empty last
            // element.
            return screen.Split('\n');
        }

        public string Format(string format)
        {
            // Trim drops the newline that tmux prints after the expanded format.
            return Tmux("display", "-p", format).Trim();
        }

        /// <summary>
        /// Waits until the screen's row holds the text, and returns the screen.
        /// </summary>
        public string[] WaitFor(int row, string text)
        {
            Stopwatch watch = Stopwatch.StartNew();
            string[] lines = Screen(false);
            // Indexing assumes the row lies within the captured rows; a row past them throws
            // instead of waiting.
            while (!lines[row].Contains(text))
            {
                if (watch.ElapsedMilliseconds > TIMEOUT)
                {
                    // Assert.Fail throws, which ends the loop and reports the last screen seen.
                    Assert.Fail("Row " + row + " never showed '" + text + "':\n" + string.Join("\n", lines));
                }
                Thread.Sleep(20);
                lines = Screen(false);
            }
            return lines;
        }

        /// <summary>
        /// Waits until the program has ended, and returns the screen it left.
        /// </summary>
        public string[] WaitForEnd()
        {
            Stopwatch watch = Stopwatch.StartNew();
            // #{pane_dead} turns to 1 once the program exits, which remain-on-exit lets the pane
            // report.
            while (Format("#{pane_dead}") != "1")
            {
                if (watch.ElapsedMilliseconds > TIMEOUT)
                {
                    Assert.Fail("The program did not end:\n" + string.Join("\n", Screen(false)));
                }
                Thread.Sleep(20);
            }
            return Screen(false);
        }

        public void Dispose()
        {
            // Killing the server also ends a program still running, so a test that fails midway
            // does not leave it behind.
            Tmux("kill-server");
        }

        private string Tmux(params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("tmux");
            info.ArgumentList.Add("-L");
            info.ArgumentList.Add(m_Server);
            foreach (string arg in args)
            {
                info.ArgumentList.Add(arg);
            }
            info.RedirectStandardOutput = true;
            // Output is read to the end before WaitForExit, so a full pipe cannot stall tmux while
            // this call waits for it to exit.
            using (Process tmux = Process.Start(info))
            {
                string output = tmux.StandardOutput.ReadToEnd();
                tmux.WaitForExit();
                return output;
            }
        }
    }
}
