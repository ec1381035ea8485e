using System;
using System.Collections.Generic;
using GTA5;

/// <summary>
/// Managed callback raised when a menu setting changes. It carries the parent id, the item index
/// and the new value.
/// </summary>
public delegate void MenuValueChangedEvent(int parentId, int itemIndex, int value);

/// <summary>
/// A screen of the game's pause menu and the rows this object added to it.
/// </summary>
public class PauseMenu : IDisposable
{
    private readonly List<PauseMenuItem> items = new List<PauseMenuItem>();
    private readonly bool ownsScreen;

    public int MenuID { get; }

    /// <summary>
    /// The number of rows this object added.
    /// </summary>
    public int ItemCount => items.Count;

    /// <summary>
    /// Makes a new screen with the next free id after the game's own, which end at 0x94.
    /// </summary>
    public PauseMenu()
    {
        int id = (int)MenuType.Menu_Unique_id_settings_fps + 1;
        while (PauseMenuScreens.Screens.ContainsKey(id))
            id++;
        MenuID = id;
        ownsScreen = true;
        PauseMenuScreens.Screens.Add(id, new List<MenuRow>());
    }

    /// <summary>
    /// The game's own screen of that id.
    /// </summary>
    public PauseMenu(MenuType type)
    {
        MenuID = (int)type;
        if (!PauseMenuScreens.Screens.ContainsKey(MenuID))
            PauseMenuScreens.Screens.Add(MenuID, new List<MenuRow>());
    }

    public PauseMenuItem AddItem(string text, MenuItemType type, int value, int linkedMenuId)
    {
        return AddItem(new MenuRow { Text = text, ItemType = (int)type, Value = value, LinkedMenuId = linkedMenuId });
    }

    public PauseMenuItem AddItem(string text, MenuSettingType settingType, int value)
    {
        return AddItem(new MenuRow { Text = text, ItemType = (int)MenuItemType.Setting, SettingType = (int)settingType, Value = value });
    }

    public PauseMenuItem AddItem(string text, MenuItemType type)
    {
        return AddItem(new MenuRow { Text = text, ItemType = (int)type });
    }

    private PauseMenuItem AddItem(MenuRow row)
    {
        var item = new PauseMenuItem(MenuID, items.Count, row);
        items.Add(item);
        PauseMenuScreens.Screens[MenuID].Add(row);
        return item;
    }

    /// <summary>
    /// Removes this object's rows from the screen.
    /// </summary>
    public void Clear()
    {
        foreach (PauseMenuItem item in items)
            PauseMenuScreens.Screens[MenuID].Remove(item.Row);
        items.Clear();
    }

    /// <summary>
    /// Removes this object's rows, and the screen when this object made it.
    /// </summary>
    public void Dispose()
    {
        Clear();
        if (ownsScreen)
            PauseMenuScreens.Screens.Remove(MenuID);
    }
}

/// <summary>
/// A row that a <see cref="PauseMenu"/> added. ValueChanged is raised with the menu's id and the
/// row's index in that menu when the player changes the row.
/// </summary>
public class PauseMenuItem
{
    internal readonly MenuRow Row;

    public event MenuValueChangedEvent ValueChanged;

    internal PauseMenuItem(int menuId, int index, MenuRow row)
    {
        Row = row;
        row.Changed = value => ValueChanged?.Invoke(menuId, index, value);
    }
}
