using UnityEngine;

/// <summary>
/// Where the table's things sit, in the chip layer's space: the six seats (0 the banker's, at the top) and each seat's
/// betting spot; chips land within betWidth/betHeight of the spot.
/// </summary>
public static class BJGameConfigs
{
	public static float betWidth = 20f, betHeight = 12f;
	static readonly Vector3[] seats = { new Vector3(0, 250, 0), new Vector3(-430, 20, 0), new Vector3(-260, -190, 0),
		new Vector3(0, -250, 0), new Vector3(260, -190, 0), new Vector3(430, 20, 0) };

	public static Vector3 getSeatPos(int pos) { return seats[pos]; }
	public static Vector3 getBetPos(int pos) { return pos == 0 ? new Vector3(0, 110, 0) : seats[pos] * 0.55f; }
}
