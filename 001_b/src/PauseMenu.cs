/// <summary>
/// Managed callback raised when a menu setting changes. It carries the parent id, the item index
/// and the new value.
/// </summary>
public delegate void MenuValueChangedEvent(int parentId, int itemIndex, int value);
