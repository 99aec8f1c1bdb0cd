/// <summary>
/// Water quality levels, from Low at 0 up to High at 2.
/// </summary>
public enum WaterQuality
{
		High = 2,
		Medium = 1,
		Low = 0
}
