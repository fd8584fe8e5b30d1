/*
 * Clicking this object spawns the prefab at a fixed point. After a short random delay, the spawned
 * object is replaced by an effect that lasts one second. No new spawn can start until that delay
 * ends, so only one spawned object exists at a time. A prefab without a Rigidbody is flown forward
 * by Update. A prefab with a Rigidbody is thrown toward forcepoint with random spin and removed
 * sooner.
 */
using UnityEngine;
using System.Collections;

public class Button : MonoBehaviour 
{

	public GameObject prefab;
	public Transform createpos;
	public GameObject Effect;
	private GameObject tempobj;

	private GameObject myobject;
	public Transform forcepoint;
	public float speed = 2f;

	/// <summary>
	/// Cleared on each spawn and set again by either coroutine; OnMouseDown does nothing while it
	/// is false.
	/// </summary>
	bool Createobject = true;

	void OnMouseDown()
	{
		if(Createobject)
		{
			if(prefab.GetComponent<Rigidbody>()==null)
			{
				myobject =Instantiate(prefab,createpos.position,Quaternion.Euler(new Vector3(Random.Range(-90,-80),70,21)))as GameObject;
				Createobject =false;
				StartCoroutine(CreateEffect());
			}
			else
			{
				myobject =Instantiate(prefab,createpos.position,Quaternion.Euler(new Vector3(Random.Range(-30,-60),70,21)))as GameObject;
				myobject.GetComponent<Rigidbody>().AddForce((forcepoint.position-myobject.transform.position).normalized*600);
				myobject.GetComponent<Rigidbody>().AddTorque(new Vector3(Random.Range(50,150),Random.Range(50,150),Random.Range(50,150)));
				
				Createobject =false;
				StartCoroutine(TWOCreateEffect());

			}
		}	

	}
	
	void Update()
	{ 
		if(myobject != null && myobject.GetComponent<Rigidbody>()== null)
		{ 
			// Moves speed units per frame along the object's local forward axis, not scaled by
			// frame time.
			myobject.transform.Translate(Vector3.forward * speed);
		}
		
	}
	IEnumerator CreateEffect()
	{
		yield return new WaitForSeconds(Random.Range(1,1.3f));
		tempobj = Instantiate(Effect,myobject.transform.position,Quaternion.identity) as GameObject;
		Destroy(myobject, 0.01f);
		Destroy(tempobj, 1f);
		Createobject =true;
		
	}
	IEnumerator TWOCreateEffect()
	{
		yield return new WaitForSeconds(Random.Range(0.5f,0.9f));
		tempobj =Instantiate(Effect,myobject.transform.position,Quaternion.identity)as GameObject;
		Destroy(myobject, 0.01f);
		Destroy(tempobj, 1f);
		Createobject =true;
	}
	
}
