/// <summary>
/// Five pickup character states with the same names as CharacterState.
/// </summary>
public enum PickupCharacterState
{
	Idle,
	Walking,
	Trotting,
	Running,
	Jumping
}
