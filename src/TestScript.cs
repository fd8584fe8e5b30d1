using UnityEngine;

public class TestScript : MonoBehaviour
{
    private bool tmpbool;
	
	// Use this for initialization
	void Start ()
	{
        tmpbool = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // This logs on every frame.
	    Debug.Log(tmpbool);
	}
}
