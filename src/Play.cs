/*
 * Drives a menu screen. On start it shows a full-screen ad, loops a random standing animation and
 * hides the quit panel. Clicking the object requests an ad and loads scene 1. Escape swaps the
 * object for the quit panel, which Offquit reverses.
 */
using UnityEngine;
using System.Collections;

public class play : MonoBehaviour
{
	public Animator anim;
	public GameObject quitroot;
    public static play play_Ref;
    public AdmofiUIManager adscript;
    
    // Use this for initialization
    void Start ()
    {
       Debug.Log("start");
       adscript.ShowFullScreen();

        StartCoroutine(playanim());
        
        
        Offquit();
        // Stores this instance in a static field so other scripts can reach it.
        play_Ref = this;

    }
    IEnumerator WaitAdds()
    {
        yield return new WaitForSeconds(2f);
        adscript.ShowFullScreen();
    }

	void OnMouseDown()
	{
        Debug.Log("level 1 loaded");
        adscript.RequestFullScreen();
        Application.LoadLevel(1);

	}
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            adscript.ShowFullScreen();
            adscript.RequestFullScreen();
            Onquit();
        }
    }

	IEnumerator playanim()
	{
		// Integer ranges, so Stand gets -2 to 1 and the wait is 3 or 4 seconds.
		anim.SetInteger("Stand",Random.Range(-2,2));
		yield return new WaitForSeconds(Random.Range(3,5));
		StartCoroutine(playanim());
	}

	void Onquit()
	{
		quitroot.SetActive(true);
		gameObject.GetComponent<Renderer>().enabled =false;
		gameObject.GetComponent<Collider>().enabled =false;
	}
	public void Offquit()
	{
		quitroot.SetActive(false);
		gameObject.GetComponent<Renderer>().enabled =true;
		gameObject.GetComponent<Collider>().enabled =true;
	}

	public void QUit()
	{
		Application.Quit();
	}


}
