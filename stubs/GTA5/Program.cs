// Stand-in for the game: loads the scripts from scripts/ beside it and runs one frame for each
// line typed on standard input.
using System;
using System.IO;
using System.Windows.Forms;
using GTA;

namespace GTA5
{
    public static class Program
    {
        public static void Main()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scripts");
            ScriptDomain.Load(folder).Start();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 1 && words[0] == "show")
                    Show();
                else if (words.Length == 4 && words[0] == "set")
                    Set(int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3]));
                else if (words.Length > 0)
                    Console.WriteLine("Commands: show, set SCREEN ROW VALUE, or an empty line");

                // Runs one frame per input line, even an empty one, whereas the game runs its
                // frames continuously.
                ScriptDomain.CurrentDomain.DoTick();
                // The script host reloads its scripts when Insert is pressed.
                if (ScriptDomain.CurrentDomain.IsKeyPressed(Keys.Insert))
                {
                    ScriptDomain.Unload(ScriptDomain.CurrentDomain);
                    ScriptDomain.Load(folder).Start();
                }
            }
            ScriptDomain.Unload(ScriptDomain.CurrentDomain);
        }

        private static void Show()
        {
            foreach (var screen in PauseMenuScreens.Screens)
            {
                Console.WriteLine("Screen " + screen.Key);
                for (int i = 0; i < screen.Value.Count; i++)
                {
                    MenuRow row = screen.Value[i];
                    Console.WriteLine("  {0}: {1} = {2}{3}", i, row.Text, row.Value, row.LinkedMenuId < 0 ? "" : " -> screen " + row.LinkedMenuId);
                }
            }
        }

        // The player changes a row of a screen.
        private static void Set(int screen, int index, int value)
        {
            MenuRow row = PauseMenuScreens.Screens[screen][index];
            row.Value = value;
            row.Changed?.Invoke(value);
        }
    }
}
