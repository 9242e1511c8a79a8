/// <summary>
/// Five character movement states, from Idle up to Jumping.
/// </summary>
public enum CharacterState
{
	Idle,
	Walking,
	Trotting,
	Running,
	Jumping
}
