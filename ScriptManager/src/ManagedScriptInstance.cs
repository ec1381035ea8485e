using GTA;
using System.Collections.Generic;
using System.Linq;

namespace ScriptManager
{
    /// <summary>
    /// Associates a script filename with a collection of <see cref="Script"/> instances
    /// <para>For use with <see cref="ScriptMain"/></para>
    /// </summary>
    public class ManagedScriptInstance
    {
        public string Filename { get; }
        public List<GTA.Script> NestedScripts { get; }

        /// <summary>
        /// Copies the array into a new list, which the menu handler shrinks as scripts are stopped.
        /// The array passed in stays unchanged.
        /// </summary>
        public ManagedScriptInstance(string fileName, GTA.Script[] nestedScripts)
        {
            this.Filename = fileName;
            this.NestedScripts = nestedScripts.ToList();
        }
    }
}
