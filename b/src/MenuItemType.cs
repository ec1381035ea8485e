/// <summary>
/// Row kinds stored as int in a row; each nonzero value is a single bit.
/// </summary>
public enum MenuItemType
{
    Basic = 0,
    Default = 0x1,
    Setting = 0x2,
    TextBlock = 0x8
}
