using UnityEngine;

public class QuitAPP : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Back quits only while no interstitial is on screen.
			if (!CrossPromotion.cp.InterstitialShowing())
			{
				Application.Quit();
			}
		}
	}
}
