/// <summary>
/// Swipe directions; None is zero, so it is the default value.
/// </summary>
public enum Swipe
{
	None,
	Up,
	Down,
	Left,
	Right
}
