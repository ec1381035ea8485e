/*
 * Each Game builds a throwaway copy of the game in a fresh temporary folder and runs it as a
 * separate mono process, so the tests can drive ScriptManager from outside. The constructor puts
 * the assemblies of GTA5.Program and GTA.Script next to GTA5.exe and the assemblies of ScriptMain
 * and PauseMenu into scripts/. Run then feeds that process a list of input lines and returns
 * everything it printed. Dispose deletes the whole folder.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;
using Xunit;

// The tests share the registry and the script host's current domain.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScriptManager.Tests
{
    /// <summary>
    /// A folder of the stand-in game with ScriptManager in scripts/, and a home of its own, so that
    /// its registry starts empty.
    /// </summary>
    internal class Game : IDisposable
    {
        public readonly string Folder = NewFolder();
        public string Scripts => Path.Combine(Folder, "scripts");
        public string Home => Path.Combine(Folder, "home");

        public Game()
        {
            Directory.CreateDirectory(Scripts);
            Directory.CreateDirectory(Home);
            // These go in the game's own folder, the working directory that Run starts mono in.
            foreach (Type type in new[] { typeof(GTA5.Program), typeof(GTA.Script) })
                File.Copy(type.Assembly.Location, Path.Combine(Folder, Path.GetFileName(type.Assembly.Location)));
            // These go in scripts/, the folder that holds the scripts the game loads.
            foreach (Type type in new[] { typeof(ScriptMain), typeof(PauseMenu) })
                File.Copy(type.Assembly.Location, Path.Combine(Scripts, Path.GetFileName(type.Assembly.Location)));
        }

        public static string NewFolder()
        {
            // GetRandomFileName gives each call a new name, so tests never share a folder.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        // A script that prints "tick NAME" on each tick.
        private static string TickerSource(string name)
        {
            // The name is used both as the class name and in the printed text, so it must be a
            // valid C# identifier.
            return "public class " + name + " : GTA.Script { public " + name + "() { Tick += (s, e) => System.Console.WriteLine(\"tick " + name + "\"); } }";
        }

        public void AddSourceScript(string name)
        {
            File.WriteAllText(Path.Combine(Scripts, name + ".cs"), TickerSource(name));
        }

        public static string CompileScript(string folder, string name, string version)
        {
            var parameters = new CompilerParameters { OutputAssembly = Path.Combine(folder, name + ".dll") };
            parameters.ReferencedAssemblies.AddRange(new[] { "System.dll", typeof(GTA.Script).Assembly.Location });
            // The version attribute is what GetScriptDisplayText reads. For example, "2.3" shows
            // as "Versioned 2.3".
            string source = "[assembly: System.Reflection.AssemblyVersion(\"" + version + "\")] " + TickerSource(name);
            // A compile error fails the test here instead of leaving a missing dll behind.
            Assert.False(new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source).Errors.HasErrors);
            return parameters.OutputAssembly;
        }

        // Types the lines into the game, one frame each, and returns what it printed.
        public string Run(params string[] lines)
        {
            var start = new ProcessStartInfo("mono", "GTA5.exe")
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            // Mono keeps its registry under $HOME/.mono/registry, so each game's registry starts
            // empty and lasts across its runs.
            start.EnvironmentVariables["HOME"] = Home;
            using (Process process = Process.Start(start))
            {
                foreach (string line in lines)
                    process.StandardInput.WriteLine(line);
                // Closing stdin marks the end of input. Reading all output before WaitForExit
                // keeps a full output pipe from blocking the child.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public void Dispose() => Directory.Delete(Folder, true);
    }
}
