/*
 * Holds a light, an object and colour values; no behaviour.
 */
using UnityEngine;

public class TestTemp : MonoBehaviour {
	
	bool tmpBool = false;
	public Light mylight;
	public GameObject myGo;
	float rF = 0.0f;
	float gF = 0.0f;
	float bF = 0.0f;
}
