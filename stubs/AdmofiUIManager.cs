// Stand-in for the Admofi ad SDK's AdmofiUIManager: it shows no ads. Each call prints one line
// saying what was asked.
using UnityEngine;

public class AdmofiUIManager : MonoBehaviour
{
	public void RequestFullScreen()
	{
		Debug.Log("Ads: a full-screen ad was requested (none is loaded)");
	}

	public void ShowFullScreen()
	{
		Debug.Log("Ads: a full-screen ad was asked to show (none is shown)");
	}
}
