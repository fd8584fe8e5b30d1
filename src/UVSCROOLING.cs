using UnityEngine;

public class UVSCROOLING : MonoBehaviour
{
	public float UVSCROOLINGSPEED = 1;

	private float offset;

	// Update is called once per frame
	void Update () {
		 // Offset grows with total play time, so the scroll speed is UVSCROOLINGSPEED texture
		 // widths per second.
		 offset = Time.time * UVSCROOLINGSPEED;
		renderer.material.mainTextureOffset = new Vector2 (offset, 0);
	}
}
