/*
 * Pauses the calling thread for the given number of milliseconds through Thread.Sleep.
 */
namespace ConsoleLibrary
{
    using System.Threading;

    public class Process
    {
        public static void Sleep(int milliseconds)
        {
            Thread.Sleep(milliseconds);
        }
    }
}
