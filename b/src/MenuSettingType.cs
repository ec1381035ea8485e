/// <summary>
/// Kinds of setting row, stored as int when a row's type is Setting; values are sparse.
/// </summary>
public enum MenuSettingType
{
    Slider = 0,
    Toggle = 1,
    AimMode = 3,
    GamepadLayout = 4,
    LowMedHi = 5,
    AudioOutput = 8,
    FadeRadio = 10,
    SelfRadioMode = 11,
    OffOnBlips = 13,
    SimpleComplex = 14,
    Language = 15,
    LowHi = 16
}
