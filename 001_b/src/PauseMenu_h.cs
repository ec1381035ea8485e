/// <summary>
/// Native-side form of the callback. It takes a raw instance pointer, which is valid only during
/// the call.
/// </summary>
public unsafe delegate void NativeMenuValueChangedEvent(CPauseMenuInstance* A_0, int A_1, int A_2);
