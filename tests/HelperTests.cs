/*
 * These tests call ScriptManager's helpers in-process, without starting the game. AppData's name
 * list lives in the user's registry. ScriptDomain's static members wrap the host's current domain,
 * the Script extension methods reach the host's internal members, and ScriptHelpers groups running
 * scripts by file and builds their display text. Counter is the script they load; its Ticks field
 * shows whether a tick reached it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ScriptManager.Tests
{
    public class Counter : GTA.Script
    {
        public int Ticks;

        public Counter()
        {
            // A 1 ms interval makes MainLoop tick quickly, so the threaded test soon passes three
            // ticks.
            Interval = 1;
            Tick += (sender, e) => Ticks++;
        }
    }

    public class HelperTests
    {
        private static readonly string file = typeof(Counter).Assembly.Location;

        // A new current domain of the script host, from an empty folder, with this file's scripts.
        private static GTA.ScriptDomain LoadThisFile()
        {
            // The folder is empty, so the domain starts with no scripts, and StartScript then adds
            // only the scripts of this test assembly.
            var domain = (GTA.ScriptDomain)ScriptDomain.Load(Game.NewFolder());
            ScriptDomain.StartScript(file);
            return domain;
        }

        [Fact]
        public void AppDataKeepsAListOfNames()
        {
            const string name = "ScriptManager.Tests.List";
            // Passing false means a missing value does not throw, so the list starts absent and
            // reads as null.
            Application.UserAppDataRegistry.DeleteValue(name, false);
            Assert.Null(AppData.GetStringListData(name));

            AppData.AddStringListItem(name, "a.dll");
            AppData.AddStringListItem(name, "b.dll");
            AppData.AddStringListItem(name, "a.dll");
            // Adding a, b, a keeps one "a.dll", and the stored list ends with an empty string.
            Assert.Equal(new[] { "a.dll", "b.dll", "" }, AppData.GetStringListData(name));

            AppData.RemoveStringListItem(name, "a.dll");
            Assert.Equal(new[] { "b.dll", "" }, AppData.GetStringListData(name));
            Application.UserAppDataRegistry.DeleteValue(name);
        }

        [Fact]
        public void ScriptDomainLoadsStartsAndStopsScripts()
        {
            GTA.ScriptDomain domain = LoadThisFile();
            Assert.Same(domain, ScriptDomain.GetCurrent());
            Assert.Contains(Tuple.Create(file, typeof(Counter)), ScriptDomain.ScriptTypes);

            ScriptDomain.Start();
            Counter counter = ScriptDomain.RunningScripts.OfType<Counter>().Single();
            Assert.Same(ScriptDomain.RunningScripts, ScriptDomain.GetRunningScripts(domain));
            // One domain tick is expected to give exactly one Counter tick.
            domain.DoTick();
            Assert.Equal(1, counter.Ticks);

            GTA.Script made = ScriptDomain.InstantiateScript(typeof(Counter));
            Assert.IsType<Counter>(made);
            Assert.Equal(file, made.Filename);

            ScriptDomain.DoKeyboardMessage(Keys.Insert, true, false, false, false);
            Assert.True(domain.IsKeyPressed(Keys.Insert));

            ScriptDomain.AbortScript(counter);
            domain.DoTick();
            // The domain tick after AbortScript does not reach the counter, so Ticks stays at 1.
            Assert.Equal(1, counter.Ticks);
            Assert.False(counter.IsRunning());

            ScriptDomain.Unload();
            Assert.Empty(ScriptDomain.RunningScripts);
        }

        [Fact]
        public void ScriptExtensionsReachTheHostsMembers()
        {
            GTA.ScriptDomain domain = LoadThisFile();
            var counter = new Counter();
            counter.SetFilename(file);
            Assert.Equal(file, counter.Filename);
            counter.SetScriptDomain(domain);
            Assert.Same(domain, counter.GetScriptDomain());

            counter.Start();
            Assert.True(counter.IsRunning());
            domain.DoTick();
            Assert.Equal(1, counter.Ticks);

            counter.StartThread();
            // MainLoop now runs on its own thread. This waits up to 5 s for more than three ticks.
            Assert.True(SpinWait.SpinUntil(() => counter.Ticks > 3, 5000));
            // Clearing the running flag ends MainLoop's while loop, so the thread can finish. Join
            // then checks that it did within 5 s.
            counter.SetRunning(false);
            var thread = (Thread)typeof(GTA.Script).GetField("_thread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(counter);
            Assert.True(thread.Join(5000));
        }

        [Fact]
        public void ScriptHelpersGroupRunningScriptsByFile()
        {
            LoadThisFile();
            ScriptDomain.Start();

            // Only this file is loaded, so its scripts are all the running scripts.
            Assert.Equal(ScriptDomain.RunningScripts, ScriptHelpers.FindScriptsForFilename(file));
            ManagedScriptInstance instance = Assert.Single(ScriptHelpers.GetScriptInstances());
            Assert.Equal(file, instance.Filename);
            Assert.Equal(ScriptDomain.RunningScripts, instance.NestedScripts);
            ScriptDomain.Unload();
        }

        [Fact]
        public void DisplayTextShowsSourceExtensionOrVersionAboveOne()
        {
            string folder = Game.NewFolder();

            // A source file keeps its extension in brackets. An assembly shows its version only
            // when the version is above 1.0, so "2.3" appears and "1.0" does not.
            Assert.Equal("Hello (.cs)", ScriptHelpers.GetScriptDisplayText(Path.Combine(folder, "Hello.cs")));
            Assert.Equal("Versioned 2.3", ScriptHelpers.GetScriptDisplayText(Game.CompileScript(folder, "Versioned", "2.3")));
            Assert.Equal("Plain", ScriptHelpers.GetScriptDisplayText(Game.CompileScript(folder, "Plain", "1.0")));
            Directory.Delete(folder, true);
        }
    }
}
