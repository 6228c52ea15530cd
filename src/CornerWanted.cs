using UnityEngine;

/// <summary>
/// Corner prop that RoomShort places first; it keeps the angle of the corner it was given.
/// </summary>
public class CornerWanted : MonoBehaviour
{
	public int angle;

	public void Initialize(int angle)
	{
		this.angle = angle;
	}
}
