/*
 * Plays the shop's rewarded ad through the AdController that Start takes from
 * titleEventHandler.undeadCode, so Start must run before any press.
 */
using UnityEngine;

public class ShoppingTabController : MonoBehaviour {
    public TitleEventHandler titleEventHandler;
    AdController adController;

    void Start()
    {
        adController = titleEventHandler.undeadCode.GetComponent<AdController>();
    }

    public void CallRewardedAd()
    {
        adController.ShopShowRewardedAd(0);
    }
}
