// Stand-in for the game's script host: the domain that loads the scripts of a folder, starts them,
// ticks them each frame and takes their key presses.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;

namespace GTA
{
    public class ScriptDomain
    {
        // Internal, not private: a script lists itself here when it starts.
        internal List<Script> _runningScripts = new List<Script>();
        // A file's full path with a script type found in it.
        private List<Tuple<string, Type>> _scriptTypes = new List<Tuple<string, Type>>();
        private readonly HashSet<Keys> _pressedKeys = new HashSet<Keys>();

        public static ScriptDomain CurrentDomain { get; private set; }

        /// <summary>
        /// Reads only .dll and .cs files into the calling application domain, whereas the script
        /// host makes a new domain and also compiles .vb files.
        /// </summary>
        public static ScriptDomain Load(string folder)
        {
            var domain = new ScriptDomain();
            CurrentDomain = domain;
            foreach (string file in Directory.GetFiles(folder, "*.dll").OrderBy(x => x))
                domain.LoadAssembly(file);
            foreach (string file in Directory.GetFiles(folder, "*.cs").OrderBy(x => x))
                domain.CompileScript(file);
            return domain;
        }

        public static void Unload(ScriptDomain domain) => domain.Abort();

        public static void AbortScript(Script script) => script.Abort();

        private void LoadAssembly(string filename) => RecordScriptTypes(filename, Assembly.LoadFrom(filename));

        private void CompileScript(string filename)
        {
            var parameters = new CompilerParameters { GenerateInMemory = true };
            parameters.ReferencedAssemblies.AddRange(new[] { "System.dll", "System.Core.dll", "System.Windows.Forms.dll", typeof(Script).Assembly.Location });
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromFile(parameters, filename);
            foreach (CompilerError error in results.Errors)
                Console.WriteLine(error);
            if (!results.Errors.HasErrors)
                RecordScriptTypes(filename, results.CompiledAssembly);
        }

        private void RecordScriptTypes(string filename, Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes().Where(x => x.IsSubclassOf(typeof(Script)) && !x.IsAbstract))
                _scriptTypes.Add(Tuple.Create(Path.GetFullPath(filename), type));
        }

        private Script InstantiateScript(Type scriptType)
        {
            var script = (Script)Activator.CreateInstance(scriptType);
            script._filename = _scriptTypes.First(x => x.Item2 == scriptType).Item1;
            script._scriptdomain = this;
            return script;
        }

        public void Start()
        {
            foreach (Tuple<string, Type> scriptType in _scriptTypes)
                InstantiateScript(scriptType.Item2).Start();
        }

        public void Abort()
        {
            foreach (Script script in _runningScripts)
            {
                script.Abort();
                script.Dispose();
            }
            _runningScripts.Clear();
        }

        // One frame of the game: raises Tick of each running script.
        public void DoTick()
        {
            // Ticks the scripts on the calling thread and ignores Interval, whereas the script
            // host runs each script on its own thread.
            foreach (Script script in _runningScripts.ToArray().Where(x => x._running))
                script.DoTick();
        }

        /// <summary>
        /// Ignores the Ctrl, Shift and Alt flags and raises no key events on the scripts, unlike
        /// the script host.
        /// </summary>
        public void DoKeyboardMessage(Keys key, bool status, bool statusCtrl, bool statusShift, bool statusAlt)
        {
            if (status)
                _pressedKeys.Add(key);
            else
                _pressedKeys.Remove(key);
        }

        public bool IsKeyPressed(Keys key) => _pressedKeys.Contains(key);
    }
}
