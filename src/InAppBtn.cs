using OnePF;
using UnityEngine;

/// <summary>
/// Sits on the scene object named "OpenIAB" and buys the shop's products from the billing store.
/// </summary>
public class InAppBtn : MonoBehaviour
{
    /// <summary>
    /// Only a paid purchase adds the coins that InAppPurchased recorded, and then clears them.
    /// </summary>
    public void PurchaseCall(string sku)
    {
        if (OpenIAB.purchaseProduct(sku))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + AppController.inAppCoinsAdded);
            AppController.inAppCoinsAdded = 0;
        }
    }
}
