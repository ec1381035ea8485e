/*
 * Builds display labels for script files and collects the running scripts for each file.
 * GetScriptInstances takes each distinct file name from ScriptDomain.ScriptTypes and pairs it with
 * the running scripts whose Filename matches.
 */
using GTA;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ScriptManager
{
    public static class ScriptHelpers
    {
        public static string GetScriptDisplayText(string filePath)
        {
            string fileName = Path.GetFileName(filePath);

            if (fileName != null)
            {
                // Case-insensitive match, so "Foo.CS" becomes "Foo (.CS)".
                if (fileName.EndsWith(".cs", true, null) || fileName.EndsWith(".vb", true, null))
                    // source files can have their extensions shown
                    return Path.GetFileNameWithoutExtension(fileName) + " (" + Path.GetExtension(fileName) + ")";

                fileName = Path.GetFileNameWithoutExtension(fileName);

                // Any other file is read as an assembly; a file that is not one makes this call
                // throw.
                var version = AssemblyName.GetAssemblyName(filePath).Version;
                // A version of 1.0 or 0.0 adds no suffix, while 1.2 gives "Name 1.2".
                if (version.Major > 1 || version.Minor > 0)
                {
                    fileName += string.Format(" {0}.{1}", version.Major, version.Minor);
                }
            }

            return fileName;
        }

        public static IEnumerable<Script> FindScriptsForFilename(string filename)
        {
            return from script in ScriptDomain.RunningScripts where filename == script.Filename select script;
        }

        public static ManagedScriptInstance[] GetScriptInstances()
        {
            // Grouping leaves one entry per file even when that file defines several script types.
            return
                ScriptDomain.ScriptTypes.GroupBy(x => x.Item1)
                            .Select(group => group.ElementAt(0).Item1)
                            .Select(s => new ManagedScriptInstance(s, FindScriptsForFilename(s).ToArray())).ToArray();
        }
    }
}
