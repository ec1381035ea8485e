/*
 * Stores string lists in the per-user application registry as one semicolon-terminated string,
 * such as "a.dll;b.dll;", and splits or rejoins that string on each read and write. Each method
 * swallows any exception, so a failed read returns null and a failed write changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ScriptManager
{
    public static class AppData
    {
        public static List<string> GetStringListData(string name)
        {
            try
            {
                string str;
                // A missing value or a non-string value gives null. Splitting "a;b;" yields a
                // trailing empty entry, so the list is ["a","b",""].
                if ((str = (string)Application.UserAppDataRegistry.GetValue(name)) != null)
                    return str.Split(';').ToList();
            }
            catch { }

            return null;
        }
        public static void AddStringListItem(string name, string item)
        {
            try
            {
                string str = (string)Application.UserAppDataRegistry.GetValue(name);

                if (str == null || !str.Split(';').Contains(item))
                {
                    // Concatenating onto null gives just "item;". An item that is already present
                    // leaves the string unchanged, but it is still written back.
                    str += item + ";";
                }
                Application.UserAppDataRegistry.SetValue(name, str);
            }
            catch { }
        }
        public static void RemoveStringListItem(string name, string item)
        {
            try
            {
                string str;
                if ((str = (string)Application.UserAppDataRegistry.GetValue(name)) != null)
                {
                    string[] strItems = str.Split(';');
                    if (strItems.Contains(item))
                        str = string.Concat(strItems.Where(x => x != item && x.Length > 0).Select(x => x + ";"));

                    Application.UserAppDataRegistry.SetValue(name, str);
                }
            }
            catch { }
        }
    }
}
