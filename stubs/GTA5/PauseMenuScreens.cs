// Stand-in for the game's pause menu: its screens by id, each a list of rows, which the
// pause-menu library b writes.
using System;
using System.Collections.Generic;

namespace GTA5
{
    public class MenuRow
    {
        public string Text;
        public int ItemType;
        public int SettingType;
        public int Value;
        public int LinkedMenuId = -1;
        // Reaches the item that made the row when the player changes its value.
        public Action<int> Changed;
    }

    public static class PauseMenuScreens
    {
        public static readonly SortedDictionary<int, List<MenuRow>> Screens = new SortedDictionary<int, List<MenuRow>>();
    }
}
