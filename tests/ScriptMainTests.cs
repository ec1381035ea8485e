/*
 * These tests run the whole game as a process and check ScriptMain only through what it prints.
 * The lines they send are mostly empty frames, plus "show", which prints the menu screens, and
 * "set SCREEN ROW VALUE", which changes a row. Several runs of one Game share its home, so
 * settings kept in the registry last from one run to the next.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace ScriptManager.Tests
{
    public class ScriptMainTests
    {
        [Fact]
        public void FirstRunDeletesTheGamesRegistryTreeOnce()
        {
            using (var game = new Game())
            {
                // This is the game's registry key as Mono stores it under the game's home.
                string oldKey = Path.Combine(game.Home, ".mono/registry/CurrentUser/software/rockstar games/grand theft auto v/old");
                Directory.CreateDirectory(oldKey);
                game.Run("");
                Assert.False(Directory.Exists(oldKey));

                Directory.CreateDirectory(oldKey);
                // The second run leaves the recreated key alone, so the tree is deleted only on
                // the first run.
                game.Run("");
                Assert.True(Directory.Exists(oldKey));
            }
        }

        [Fact]
        public void ScriptsScreenListsEachScriptFile()
        {
            using (var game = new Game())
            {
                game.AddSourceScript("Hello");
                Game.CompileScript(game.Scripts, "Plain", "1.0");
                Game.CompileScript(game.Scripts, "Versioned", "2.3");

                string output = game.Run("", "", "show");

                // Screen 6 links to screen 149. That screen lists one row per script file, each
                // with value 1 (on), and ends with a version row whose value is 0.
                Assert.Contains("Screen 6\n  0: Scripts (.NET) = 0 -> screen 149\nScreen 149\n" +
                    "  0: Plain = 1\n  1: Versioned 2.3 = 1\n  2: Hello (.cs) = 1\n" +
                    "  3: Game version 1.0.0.0  ScriptHookVDotNet v0.1.0 = 0\n", output);
            }
        }

        [Fact]
        public void TurningAScriptOffStopsOnlyItsTicks()
        {
            using (var game = new Game())
            {
                game.AddSourceScript("Hello");
                game.AddSourceScript("World");

                // Row 1 of screen 149 is World. Only the output after its stop message is checked.
                string output = game.Run("", "", "set 149 1 0", "set 149 1 0", "", "show");

                string after = output.Substring(output.IndexOf("Stopping Script\n~y~World.cs"));
                Assert.DoesNotContain("tick World", after);
                Assert.Contains("tick Hello", after);
                Assert.Contains("1: World (.cs) = 0", after);
            }
        }

        [Fact]
        public void TurningAScriptOnAgainReloadsIt()
        {
            using (var game = new Game())
            {
                game.AddSourceScript("Hello");
                game.AddSourceScript("World");

                // Hello is turned off and then on again. After it restarts, it ticks and shows as
                // on, and the Scripts entry appears once, not twice.
                string output = game.Run("", "", "set 149 0 0", "set 149 0 1", "", "", "show", "");

                string after = output.Substring(output.IndexOf("Started Script\n~y~Hello.cs"));
                Assert.Contains("tick Hello", after);
                Assert.Contains("0: Hello (.cs) = 1", after);
                Assert.Single(Regex.Matches(after, @"Scripts \(\.NET\)"));
            }
        }

        [Fact]
        public void ADisabledScriptIsStoppedWhenTheGameStartsAgain()
        {
            using (var game = new Game())
            {
                game.AddSourceScript("Hello");
                game.AddSourceScript("World");
                // The first run turns Hello off. The second run, with the same home, must start
                // with it off.
                game.Run("", "", "set 149 0 0");

                string output = game.Run("", "", "show", "");

                string after = output.Substring(output.IndexOf("Screen 6"));
                Assert.Contains("0: Hello (.cs) = 0", after);
                Assert.DoesNotContain("tick Hello", after);
                Assert.Contains("tick World", after);
            }
        }
    }
}
