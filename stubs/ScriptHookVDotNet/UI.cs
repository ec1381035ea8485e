// Stand-in for the game's script host: the on-screen texts, printed on the console.
using System;

namespace GTA
{
    public static class UI
    {
        public static void Notify(string message) => Console.WriteLine(message);

        public static void ShowSubtitle(string message) => Console.WriteLine(message);

        public static void ShowSubtitle(string message, int duration) => Console.WriteLine(message);
    }
}
