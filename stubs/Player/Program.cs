// Stand-in for the Unity player's start: loads scene 0, then takes one command a line from
// standard input until it ends or the game quits.
using System;

namespace UnityPlayer
{
    public static class Program
    {
        public static void Main()
        {
            var session = new Session(Console.Out);
            string line;
            while (!session.Quit && (line = Console.ReadLine()) != null)
                session.Run(line);
        }
    }
}
