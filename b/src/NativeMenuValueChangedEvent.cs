/// <summary>
/// Callback given a native menu instance pointer, the row index and the new value.
/// </summary>
public unsafe delegate void NativeMenuValueChangedEvent(CPauseMenuInstance* instance, int itemIndex, int value);
