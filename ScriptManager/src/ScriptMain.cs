/*
 * Runs as a script that adds a "Scripts (.NET)" submenu to the settings pause menu, with one
 * toggle for each loaded script file. Every 100-unit tick, the menu frame builds the submenu once
 * and later rebuilds it whenever the number of script files changes. Disabled file names are saved
 * through AppData, and their running scripts are aborted. Switching a toggle off stops that file's
 * scripts at once. Switching it on clears the saved entry and sets a flag that makes each later
 * tick send an Insert key message to the domain.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTA;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Win32;
using System.Diagnostics;

namespace ScriptManager
{
    public class ScriptMain : Script
    {
        private PauseMenu scriptMenu;
        private ManagedScriptInstance[] _managedScripts;
        /// <summary>
        /// The parent is the settings pause menu; the submenu is attached to it on the first tick.
        /// </summary>
        private PauseMenu parentMenu = new PauseMenu(MenuType.Settings);
        /// <summary>
        /// Set only when a script is switched back on; read at the start of every tick.
        /// </summary>
        private bool bScriptDomainNeedsReload = false;

        public ScriptMain()
        {
            InitAppData();

            this.Tick += ScriptMain_Tick;
            base.Interval = 100;
        }
        private void InitAppData()
        {
            //Clean up Registry
            object FirstRunObj = Application.UserAppDataRegistry.GetValue("ScriptManager.FirstRun");
            // A missing value or the value 1 counts as a first run. Writing 0 afterwards makes
            // later loads skip the subtree deletion.
            if (FirstRunObj == null || (int)FirstRunObj == 1)
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\Rockstar Games\Grand Theft Auto V");
                Application.UserAppDataRegistry.SetValue("ScriptManager.FirstRun", 0);
            }
        }
        /// <summary>
        /// Groups the available script types by filename together with their running instances.
        /// </summary>
        /// <returns></returns>
        private ManagedScriptInstance[] GetScriptInstances()
        {
            List<GTA.Script> runningScripts = ScriptDomain.RunningScripts;
            // Leaves out this manager's own type and abstract types, then groups the rest by file.
            // For example, types A and B from "x.dll" and C from "y.cs" give two instances, each
            // holding the running scripts whose Filename matches.
            return ScriptDomain.ScriptTypes
                .Where(s => s.Item2 != GetType() && !s.Item2.IsAbstract)
                            .GroupBy(x => x.Item1)
                            .Select(y =>
                            {
                                string fileName = y.First().Item1;
                                return new ManagedScriptInstance(fileName, runningScripts.Where(x => x.Filename == fileName).ToArray());
                            }).ToArray();
        }
        private void ManagedScriptMenuFrame()
        {
            // The first call only creates the submenu and links it under the parent by its MenuID.
            // Items are filled in on later ticks.
            if (scriptMenu == null)
            {
                // This section declares the main "Scripts (.NET)" menu item.
                scriptMenu = new PauseMenu();
                parentMenu.AddItem("Scripts (.NET)", MenuItemType.Default, 0, scriptMenu.MenuID);
            }
            else
            {
                _managedScripts = GetScriptInstances();

                // The menu holds one toggle per file plus a trailing version line, hence the minus
                // one. With 3 files and 4 items, nothing is rebuilt; a new file makes 4 ≠ 3 and
                // triggers a rebuild.
                if (_managedScripts.Length != (scriptMenu.ItemCount - 1))
                {
                    scriptMenu.Clear();

                    List<string> disabledScripts = AppData.GetStringListData("ScriptManager.DisabledScripts");

                    foreach (var script in _managedScripts)
                    {
                        string fileName = Path.GetFileName(script.Filename);
                        // The comparison uses the bare file name, matching how
                        // MenuItem_ValueChanged stores names in the disabled list.
                        if (disabledScripts != null && disabledScripts.Contains(fileName))
                        {
                            for (int i = 0; i < script.NestedScripts.Count; i++)
                            {
                                GTA.Script nestedScript = script.NestedScripts[i];
                                if (nestedScript.IsRunning())
                                {
                                    try
                                    {
                                        nestedScript.Abort();
                                    }
                                    catch
                                    {
                                        GTA.UI.ShowSubtitle("Encountered an error while stopping script \"" + nestedScript.Name + "\"");
                                    }
                                }
                            }
                        }

                        string scriptTitle = (new Func<string>(() =>
                        {
                            // The extension test ignores case, so "Foo.CS" becomes "Foo (.CS)".
                            // Any other file is read as an assembly to get its version.
                            if (fileName.EndsWith(".cs", true, null) || fileName.EndsWith(".vb", true, null))
                                return string.Format("{0} ({1})", Path.GetFileNameWithoutExtension(fileName), Path.GetExtension(fileName));
                            else
                            {
                                string title = Path.GetFileNameWithoutExtension(fileName);
                                // Version number of the assembly.
                                Version version = System.Reflection.AssemblyName.GetAssemblyName(script.Filename).Version;
                                // The version is appended only when it is above 1.0. For example,
                                // 1.0 gives "Foo", 1.2 gives "Foo 1.2" and 2.0 gives "Foo 2.0".
                                if (version.Major > 1 || version.Minor > 0)
                                    title += string.Format(" {0}.{1}", version.Major, version.Minor);
                                return title;
                            }
                        }))();

                        // The toggle starts at 0 for a disabled file and 1 otherwise. Items are
                        // added in _managedScripts order, so an item's index equals its array
                        // index.
                        var item = scriptMenu.AddItem(scriptTitle, MenuSettingType.Toggle, (disabledScripts != null && disabledScripts.Contains(fileName)) ? 0 : 1);
                        item.ValueChanged += MenuItem_ValueChanged;
                    }

                    // Add version text.
                    Version scriptHookVersion = typeof(Script).Assembly.GetName().Version;
                    // Reads the game executable's file version from the current directory for the
                    // trailing text line.
                    FileVersionInfo exeInfo = FileVersionInfo.GetVersionInfo("GTA5.exe");
                    scriptMenu.AddItem(
                        string.Format("Game version {0}  ScriptHookVDotNet v{1}.{2}.{3}", exeInfo.FileVersion, scriptHookVersion.Major, scriptHookVersion.Minor, scriptHookVersion.Build), 
                        MenuItemType.TextBlock
                        );
                }
            }
        }
        private IEnumerable<Type> GetScriptTypesForFilename(string fileName)
        {
            foreach (var type in ScriptDomain.ScriptTypes)
            {
                // Matches the exact filename and yields only concrete Script subclasses, lazily as
                // the caller enumerates.
                if (type.Item1 == fileName && type.Item2.IsSubclassOf(typeof(GTA.Script)) && !type.Item2.IsAbstract)
                    yield return type.Item2;
            }
        }
        void ScriptMain_Tick(object sender, EventArgs e)
        {
            if (bScriptDomainNeedsReload)
            {
                // Once the flag is set, every tick sends an Insert key press with no modifiers
                // through the domain's keyboard handler, before the menu frame runs.
                ScriptDomain.DoKeyboardMessage(Keys.Insert, true, false, false, false);
            }

            ManagedScriptMenuFrame();
        }
        /// <summary>
        /// Finds compiled native scripts files.
        /// </summary>
        /// <returns></returns>
        private IEnumerable<string> FindNativeScriptFiles()
        {
            // Union removes duplicate paths, and enumeration is lazy, so any file system error
            // surfaces while the caller iterates.
            foreach (var file in Directory.EnumerateFiles(Directory.GetCurrentDirectory()).Union(Directory.EnumerateFiles(Directory.GetCurrentDirectory() + @"\asi")))
            {
                // The comparison is case-sensitive, so only the lowercase ".asi" extension
                // matches.
                if (Path.GetExtension(file) == ".asi")
                {
                    yield return file;
                }
            }
        }
        /// <summary>
        /// Handles the direct interaction between the toggle menu and ScriptManager's state.
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="itemIndex"></param>
        /// <param name="value"></param>
        void MenuItem_ValueChanged(int parentId, int itemIndex, int value)
        {
            if (parentId == scriptMenu.MenuID)
            {
                // Relies on the toggle order matching _managedScripts. That array is replaced on
                // every tick, so the index refers to the latest build.
                ManagedScriptInstance script = _managedScripts[itemIndex];
                if (value == 0)
                {
                    string fileName = Path.GetFileName(script.Filename);
                    AppData.AddStringListItem("ScriptManager.DisabledScripts", fileName);
                    UI.Notify("Stopping Script\n~y~" + fileName);

                    // Walks backwards because RemoveAt(i) shifts later entries. Going down keeps
                    // the indices not yet visited valid.
                    for (int i = script.NestedScripts.Count - 1; i > -1; i--)
                    {
                        GTA.Script nestedScript = script.NestedScripts[i];

                        if (nestedScript.IsRunning())
                        {
                            try
                            {
                                nestedScript.Abort();
                            }
                            catch
                            {
                                GTA.UI.ShowSubtitle("Encountered an error while stopping script \"" + nestedScript.Name + "\"");
                            }
                            // RunningScripts returns the domain's own list, so this removal takes
                            // the script out of the domain itself.
                            if (ScriptDomain.RunningScripts.Contains(nestedScript))
                            {
                                ScriptDomain.RunningScripts.Remove(nestedScript);
                            }
                            // Only running scripts are removed from NestedScripts; stopped ones
                            // stay in the list.
                            script.NestedScripts.RemoveAt(i);
                        }
                    }
                }
                else
                {
                    AppData.RemoveStringListItem("ScriptManager.DisabledScripts", Path.GetFileName(script.Filename));
                    GTA.UI.Notify("Started Script\n~y~" + Path.GetFileName(script.Filename));
                    // Enabling loads nothing directly; the work is left to the Tick handler
                    // through this flag.
                    bScriptDomainNeedsReload = true;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Both menus are disposed before base.Dispose, so they are released while the script
            // is still being torn down.
            if(scriptMenu != null)
            scriptMenu.Dispose();
            if(parentMenu != null)
            parentMenu.Dispose();

            base.Dispose(disposing);
        }
    }
}
