/// <summary>
/// Callback receiving which button, YES or NO, the player pressed.
/// </summary>
public delegate void ButtonPressed(PressedButtonType buttontype);
