using UnityEngine;

/// <summary>
/// Maps a shop button to a store product ID by inappNumber and records the coin amount before the
/// purchase call is made.
/// </summary>
public class InAppPurchased : MonoBehaviour 
{
    public int inappNumber, coins;
    private Animator anim;

    // Use this for initialization
    void Start ()
    {
        anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () 
    {
            
    }

    public void Clicked()
    {
		// Cases 0 to 3 write AppController.inAppCoinsAdded and case 4 does not; any other value
		// does nothing.
		switch(inappNumber)
		{
			case 0:
			AppController.inAppCoinsAdded = coins;
           // Requires a scene object named "OpenIAB" carrying InAppBtn, or this throws a null
           // reference.
           GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall("buy_10000_coins");
				break;
			case 1:
			AppController.inAppCoinsAdded = coins;
           GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall("buy_50000_coins");
				break;
			case 2:
			AppController.inAppCoinsAdded = coins;
           GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall("buy_100000_coins");
				break;
			case 3:
			AppController.inAppCoinsAdded = coins;
			GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall("premium_pack");
				break;
			case 4:
			GameObject.Find("OpenIAB").GetComponent<InAppBtn>().PurchaseCall("buy_pro");
		        break; 	

		}
	}
}
