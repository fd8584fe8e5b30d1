/*
 * Bobs the object up and down in local space: each frame its height follows a cosine of time while
 * x and z stay as they are.
 */
using UnityEngine;
using System.Collections;

public class FloatingObj : MonoBehaviour
{
	
	// Use this for initialization
	public float floatspeed = 6f;
	float rotateangle = 2f;
	public float yamount = 0.3f;
	public float centerpoint = -0.05f;
	
	void Start () 
	{
		StartCoroutine(Randomrotation());
	}
	public void  Update ()
	{		
		Vector3 pos1 =transform.localPosition;
		// With the defaults the height swings between -0.25 and 0.35.
		pos1.y = Mathf.Cos(Time.time*floatspeed)*yamount-centerpoint;
		transform.localPosition = pos1;
	}
	
	IEnumerator Randomrotation()
	{
		yield return new WaitForSeconds(Random.Range(1,10));
		rotateangle = Random.Range(-5,5);
		StartCoroutine(Randomrotation());
	}

}
