/// <summary>
/// Which wheels receive drive: front, back or all.
/// </summary>
public enum JWheelDrive
{
		Front,
		Back,
		All
}
