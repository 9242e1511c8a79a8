/// <summary>
/// Which transform parts to serialize: one alone, position with rotation, or all.
/// </summary>
public enum OnSerializeTransform
{
	OnlyPosition,
	OnlyRotation,
	OnlyScale,
	PositionAndRotation,
	All
}
