/*
 * Reports a completed purchase to a web server. PurchaseAfterAction starts a coroutine that posts
 * a form with the device id, the signed-in player's id and a work type, then waits for the reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

[RequireComponent(typeof(TitleEventHandler), typeof(TitlePopupController))]
public class IAPCheck : MonoBehaviour {

    public string severIP = "http://203.0.113.10";
    // Use this for initialization
    void Start () {
	}

    public void PurchaseAfterAction()
    {
        CheckIAPData();
    }

    void CheckIAPData()
    {
        string url = severIP + "/php_IAP.php";
        StartCoroutine(WebRequest(url, "couponUse"));
    }

    IEnumerator WebRequest(string url, string workType)
    {

        WWWForm form = new WWWForm();
        // The field names are the keys the server script reads, spelled exactly as it expects.
        form.AddField("diviceID", SystemInfo.deviceUniqueIdentifier);
        // Only Android and iPhone add a player id, each under its own key. Other platforms send
        // just the device id and type.
        if (Application.platform == RuntimePlatform.Android)
            form.AddField("googleGameID", Social.localUser.id);
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            form.AddField("AppleGameID", Social.localUser.id);

        form.AddField("type", workType);
        WWW www = new WWW(url, form);
        yield return www;
        string jsonString = www.text;
    }

}
