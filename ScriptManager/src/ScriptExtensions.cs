/*
 * Extension methods that read and write a script instance's private state by name through
 * reflection: its running flag, filename and domain fields, plus its Start and MainLoop methods.
 * Every lookup runs against the script's runtime type. The setters, GetScriptDomain, Start and
 * StartThread do nothing, or return null, when the member is not found. IsRunning reads the field
 * without that check.
 */
using GTA;
using System;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace ScriptManager
{
    public static class ScriptExtensions
    {
        public static void SetRunning(this GTA.Script script, bool value)
        {
            Type scriptType = script.GetType();
            // Looks only at non-public instance fields and matches the exact name "_running".
            // Other fields are left untouched.
            FieldInfo field = scriptType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == "_running");
            if (field != null)
            {
                field.SetValue(script, value);
            }
        }
        public static bool IsRunning(this GTA.Script script)
        {
            // The field value is unboxed straight to bool, so the field must hold a bool.
            return (bool)script.GetType().GetField("_running", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(script);
        }
        public static void SetFilename(this GTA.Script script, string filename)
        {
            Type scriptType = script.GetType();
            FieldInfo field = scriptType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == "_filename");
            if (field != null)
            {
                field.SetValue(script, filename);
            }
        }
        public static void SetScriptDomain(this GTA.Script script, object domain)
        {
            Type scriptType = script.GetType();
            // The value is stored as a plain object, so any object can be written. The script's
            // domain link depends entirely on the caller.
            FieldInfo field = scriptType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == "_scriptdomain");
            if (field != null)
            {
                field.SetValue(script, domain);
            }
        }
        public static object GetScriptDomain(this GTA.Script script)
        {
            Type scriptType = script.GetType();
            FieldInfo field = scriptType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == "_scriptdomain");
            if (field != null)
            {
                return field.GetValue(script);
            }

            return null;
        }
        public static void Start(this GTA.Script script)
        {
            Type scriptType = script.GetType();
            // Picks the first non-public instance method named Start and invokes it with no
            // arguments.
            MethodInfo startMethod = scriptType.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => x.Name == "Start");
            if (startMethod != null)
            {
                // invoke Start()
                startMethod.Invoke(script, null);
            }
        }
        public static void StartThread(this GTA.Script script)
        {
            Type scriptType = script.GetType();
            FieldInfo threadField = scriptType.GetFields(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => x.Name == "_thread");
            if(threadField != null)
            {
                // The thread is created only when both the _thread field and MainLoop exist, so a
                // half-found script gets no thread at all.
                var mainLoopMethod = scriptType.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == "MainLoop");
                if(mainLoopMethod != null)
                {
                    // The new thread is stored in _thread before it is started, so the script's
                    // own field already refers to the running thread. The thread body calls
                    // MainLoop through reflection.
                    threadField.SetValue(script, new Thread(() => mainLoopMethod.Invoke(script, null)));
                    ((Thread)threadField.GetValue(script)).Start();
                }
            }
        }
    }
}
