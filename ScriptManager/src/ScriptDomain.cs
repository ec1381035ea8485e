/*
 * Reaches the scripting library's GTA.ScriptDomain type by name through reflection and exposes its
 * public and non-public members as static wrappers. Each method first looks up that type in the
 * assembly that defines Script. Most methods then fetch the current domain object through
 * GetCurrent and invoke a method, or read a field, chosen by name. The script lists returned here
 * are the domain's own list objects, so changing them changes the domain. When the type or member
 * is not found, most methods do nothing or return null.
 */
using GTA;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

namespace ScriptManager
{
    /// <summary>
    /// An external implementation of GTA.ScriptDomain
    /// <para>This allows for the use of certain un-exposed methods in the ScriptDomain class</para>
    /// <para>This is useful for loading and starting scripts from an external domain</para>
    /// </summary>
    public static class ScriptDomain
    {
        #region Script Types
        /// <summary>
        /// Returns a list of available Script types
        /// </summary>
        public static List<Tuple<string /*filename*/, Type>> ScriptTypes
        {
            get {
                // Each read repeats the reflection lookup and returns the domain's own list, or
                // null when it cannot be found.
                return GetScriptTypes();
            }
        }
        #endregion
        #region Loaded Scripts
        /// <summary>
        /// Returns a list of any running script instances in their current domain
        /// </summary>
        public static List<GTA.Script> RunningScripts
        {
            get {
                // Reads the running list from whatever GetCurrent returns at the time of the call,
                // so the result follows the current domain.
                return GetRunningScripts(GetCurrent());
            }
        }
        #endregion
        #region Start Script From File
        public static void StartScript(string fileName)
        {
            Assembly assembly = typeof(Script).GetTypeInfo().Assembly;
            Type currentDomainType = assembly.GetType("GTA.ScriptDomain");

            if(currentDomainType != null)
            {
                object currentDomain = GetCurrent();
                // Matches on name and on an exact single string parameter, so an overload with
                // other parameters is not chosen. If nothing matches, the call does nothing.
                MethodInfo method = currentDomainType.GetMethod("LoadAssembly", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string) }, null);
                if(method != null)
                {
                    method.Invoke(currentDomain, new object[] { fileName });
                }
            }

        }
        #endregion
        #region Get Running Scripts
        /// <summary>
        /// Reads the private field GTA.ScriptDomain._runningScripts
        /// </summary>
        /// <param name="domain"></param>
        /// <returns></returns>
        public static List<GTA.Script> GetRunningScripts(object domain)
        {
            Assembly assembly = typeof(Script).GetTypeInfo().Assembly;
            Type currentDomainType = assembly.GetType("GTA.ScriptDomain");

            if(currentDomainType != null)
            {
                // Searches only the non-public instance members declared on the domain type and
                // takes the first one with the exact name.
                MemberInfo field = currentDomainType.GetMembers(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => x.Name == "_runningScripts");
                if(field != null)
                {
                    // The `as` cast gives null if the field holds another list type. The returned
                    // reference is the domain's own list, so Remove on it affects the domain
                    // directly.
                    return (field as FieldInfo).GetValue(domain) as List<GTA.Script>;
                }
            }

            return null;
        }
        #endregion
        #region Get Script types
        private static List<Tuple<string, Type>> GetScriptTypes()
        {
            Assembly assembly = typeof(Script).GetTypeInfo().Assembly;
            Type currentDomainType = assembly.GetType("GTA.ScriptDomain");

            if (currentDomainType != null)
            {
                object currentDomain = GetCurrent();
                MemberInfo field = currentDomainType.GetMembers(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => x.Name == "_scriptTypes");

                if (field != null)
                {
                    // Each tuple pairs the source filename with one type loaded from it. That
                    // filename is the key ScriptMain groups on.
                    return (field as FieldInfo).GetValue(currentDomain) as List<Tuple<string, Type>>;
                }
            }

            return null;
        }
        #endregion
        #region Abort Script By Instance
        public static void AbortScript(GTA.Script script)
        {
            Assembly assembly = typeof(Script).GetTypeInfo().Assembly;
            Type currentDomainType = assembly.GetType("GTA.ScriptDomain");

            if (currentDomainType != null)
            {
                object currentDomain = GetCurrent();
                // Looks for a public static method. For a static method, Invoke ignores the target
                // object, so the script passed in is the only argument that matters.
                MethodInfo method = currentDomainType.GetMethods(BindingFlags.Static | BindingFlags.Public).FirstOrDefault(x => x.Name == "AbortScript");

                if (method != null)
                {
                    method.Invoke(currentDomain, new object[] { script });
                }
            }
        }
        #endregion
        #region Instantiate Script By Type
        public static GTA.Script InstantiateScript(Type scriptType)
        {
            return InstantiateScript(GetCurrent(), scriptType);
        }
        #endregion
        #region Instantiate Script By Type, from custom domain
        /// <summary>
        /// Invokes the private method InstantiateScript()
        /// </summary>
        /// <param name="domain"></param>
        /// <returns></returns>
        public static GTA.Script InstantiateScript(object domain, Type scriptType)
        {
            Assembly assembly = typeof(Script).GetTypeInfo().Assembly;
            Type currentDomainType = assembly.GetType("GTA.ScriptDomain");

            if (currentDomainType != null)
            {
                // Takes the first non-public instance method with this name, so if there are
                // several overloads, the order reflection lists them in decides which one runs.
                MethodInfo method = currentDomainType.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => x.Name == "InstantiateScript");

                if (method != null)
                {
                    UI.ShowSubtitle((domain == null).ToString(), 20000);
                    return (GTA.Script)method.Invoke(domain, new object[] { scriptType });
                }
            }

            return null;
        }
        #endregion
        #region Keyboard message
        public static void DoKeyboardMessage(System.Windows.Forms.Keys key, bool status, bool statusCtrl, bool statusShift, bool statusAlt)
        {
            Assembly assembly = typeof(Script).GetTypeInfo().Assembly;
            Type currentDomainType = assembly.GetType("GTA.ScriptDomain");

            if (currentDomainType != null)
            {
                // Arguments are passed positionally as key, pressed state, Ctrl, Shift and Alt, so
                // they must keep this order.
                MethodInfo method = currentDomainType.GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(x => x.Name == "DoKeyboardMessage");
                if (method != null)
                {
                    method.Invoke(GetCurrent(), new object[] { key, status, statusCtrl, statusShift, statusAlt });
                }
            }
        }
        #endregion
        #region Class instantiation with lambdas
        /// <summary>
        /// Wrapper for ScriptDomain.Load
        /// </summary>
        public static object Load(string path)
        {
            Assembly assembly = typeof(Script).GetTypeInfo().Assembly;
            Type currentDomainType = assembly.GetType("GTA.ScriptDomain");
            if (currentDomainType != null)
            {
                MethodInfo method = currentDomainType.GetMethods(BindingFlags.Static | BindingFlags.Public).FirstOrDefault(x => x.Name == "Load");
                if (method != null)
                {
                    // Load is static, so the target is null. The result is returned untyped, and
                    // null is returned when the method is absent.
                    return method.Invoke(null, new object[] { path });
                }
            }

            return null;
        }
        #endregion
        #region Wrappers
        /// <summary>
        /// Wrapper for ScriptDomain.CurrentDomain
        /// </summary>
        public static object GetCurrent()
        {
            Assembly assembly = typeof(Script).GetTypeInfo().Assembly;
            Type currentDomainType = assembly.GetType("GTA.ScriptDomain");
            if (currentDomainType != null)
            {
                PropertyInfo currentDomainProperty = currentDomainType.GetProperty("CurrentDomain");
                // Reads the static CurrentDomain property with a null target. The value changes
                // whenever the library switches domains, so callers fetch it again on every use.
                return currentDomainProperty.GetValue(null, null);
            }

            return null;
        }
        /// <summary>
        /// Wrapper for ScriptDomain.Unload
        /// </summary>
        public static void Unload()
        {
            Assembly assembly = typeof(Script).GetTypeInfo().Assembly;
            Type currentDomainType = assembly.GetType("GTA.ScriptDomain");
            if (currentDomainType != null)
            {
                object currentDomain = GetCurrent();

                MethodInfo unloadMethod = currentDomainType.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(x => x.Name == "Unload");
                if (unloadMethod != null)
                {
                    // Unload is static and receives the domain as its argument rather than as the
                    // target, unlike Start and Abort below.
                    unloadMethod.Invoke(null, new object[] { currentDomain });
                }
            }
        }
        /// <summary>
        /// Wrapper for ScriptDomain.Start
        /// </summary>
        public static void Start()
        {
            Assembly assembly = typeof(Script).GetTypeInfo().Assembly;
            Type currentDomainType = assembly.GetType("GTA.ScriptDomain");
            if (currentDomainType != null)
            {
                object currentDomain = GetCurrent();

                MethodInfo startMethod = currentDomainType.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == "Start");
                if (startMethod != null)
                {
                    // Start is a public instance method with no parameters, invoked on the current
                    // domain.
                    startMethod.Invoke(currentDomain, null);
                }
            }
        }
        /// <summary>
        /// Wrapper for ScriptDomain.Abort
        /// </summary>
        public static void Abort()
        {
            Assembly assembly = typeof(Script).GetTypeInfo().Assembly;
            Type currentDomainType = assembly.GetType("GTA.ScriptDomain");
            if (currentDomainType != null)
            {
                object currentDomain = GetCurrent();

                MethodInfo abortMethod = currentDomainType.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => x.Name == "Abort");
                if (abortMethod != null)
                {
                    // Abort works the same way as Start: a public, parameterless instance method
                    // invoked on the current domain.
                    abortMethod.Invoke(currentDomain, null);
                }
            }
        }
        #endregion
    }
}
