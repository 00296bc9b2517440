// Stand-in for the cross-promotion ad service. No ad network can be reached here, so no
// interstitial is ever shown or on screen.
public class CrossPromotion
{
    public static CrossPromotion cp = new CrossPromotion();

    public bool InterstitialShowing() { return false; }

    public void ShowInterstitial() { UnityEngine.Debug.Log("No ad network: no interstitial shown"); }
}
