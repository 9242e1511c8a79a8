namespace ExitGames.Client.GUI
{
	/// <summary>Options for debug drawing of raycasts as Gizmos in the Unity Editor.</summary>
	public enum GizmoType
	{
		/// <summary>
		/// WireSphere is 0, the default gizmo shape.
		/// </summary>
		WireSphere,
		Sphere,
		WireCube,
		Cube
	}
}
