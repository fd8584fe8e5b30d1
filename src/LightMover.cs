using UnityEngine;

/// <summary>
/// Drifts a light up and sideways each frame and sends it back to its start height when it climbs
/// too high.
/// </summary>
public class LightMover : MonoBehaviour {

	public Direction dir = Direction.None;

	private Vector3 OffSetPos = Vector3.zero;

	private Vector3 CurPos = Vector3.zero;
	public int MaxYPos = 15;
	// Use this for initialization
	void Start () 
	{
		OffSetPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(dir)
		{
		case Direction.None:
			break;
		case Direction.Left:
			CurPos = transform.position;
			// Moves per second, so the speed is the same at any frame rate.
			CurPos.y += 1.5f * Time.deltaTime;
			CurPos.x += 2f * Time.deltaTime;
			transform.position = CurPos;
			break;
		case Direction.Right:
			CurPos = transform.position;
			CurPos.y += 1.5f * Time.deltaTime;
			CurPos.x -= 2f * Time.deltaTime;
			transform.position = CurPos;
			break;
		}

		// CurPos holds the last moved position; with None it never changes, so no reset happens.
		if(CurPos.y > MaxYPos)
		{
			// Keeps the current z so only x and y go back to the start.
			OffSetPos.z = transform.position.z;
			transform.position = OffSetPos;
		}
	}

	public enum Direction
	{
		None,
		Left,
		Right
	}
}
