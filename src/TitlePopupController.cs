/*
 * Opens and closes popups that are direct children of popupCanvas, found by name, and drives a
 * shared mask behind them. The toast "myToast" never uses the mask and closes itself after 1 s.
 * "message" turns the mask on when opened but leaves it on when closed.
 */
using UnityEngine;
using UnityEngine.UI;
public class TitlePopupController : MonoBehaviour
{
    public GameObject popupMask;
    public Transform popupCanvas;
    public Text messageTextBox;
    private GameObject[] popups;
    private int popupCount;
    public Text myToastMessage;
    public Text restoreMessage;

    /// <summary>
    /// Returns false when no child has that name.
    /// </summary>
    public bool IsOpen(string popupName)
    {
        var result = false;
        var thisObj = popupCanvas.Find(popupName);
        if (thisObj != null)
        {
            result = thisObj.gameObject.activeSelf;
        }
        return result;
    }

    public void SetToastMessage(string toastMessage)
    {
        myToastMessage.text = toastMessage;
    }

    /// <summary>
    /// Does nothing for an unknown name. The toast schedules its own close instead of using the
    /// mask.
    /// </summary>
    public void CallPopupOpen(string name)
    {
        var thisObj = popupCanvas.Find(name);
        if (thisObj != null)
        {
            if (name != "myToast")
            {
                popupMask.SetActive(true);
            }
            else
            {
                Invoke("HideToast", 1.0f);
            }
            thisObj.gameObject.SetActive(true);
        }
    }

    void HideToast()
    {
        CallPopupClose("myToast");
    }

    public void CallPopupClose(string name)
    {
        var thisObj = popupCanvas.Find(name);
        if (thisObj != null)
        {
            // Closing "message" keeps the mask, so a popup still open beneath it stays masked.
            if (name != "message" && name != "myToast")
            {
                popupMask.SetActive(false);
            }
            thisObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Leaves popupMask as it is.
    /// </summary>
    public void CloseAllPopup()
    {
        for (int i = 0; i < popupCanvas.childCount; i++)
        {
            if (popupCanvas.GetChild(i).gameObject.activeSelf)
            {
                popupCanvas.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void ShowMessage(string message)
    {
        messageTextBox.text = message;

        CallPopupOpen("message");
    }

    /// <summary>
    /// Korean and Japanese get their own text, and every other language gets English.
    /// </summary>
    public void OpenRestoreMessage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                restoreMessage.text = "구매하신 '광고제거'를 복원합니다.\n캣푸드는 복원되지 않습니다.\n결제 내역을 복원하시겠습니까?";
                break;
            case SystemLanguage.Japanese:
                restoreMessage.text = "購入した「NoAD」を復元します。\nキャットフードは復元されません。\n支払い履歴を復元しますか？";
                break;
            default:
                restoreMessage.text = "Restore the \"NoAD\" you have purchased.\nCat food is not restored.\nAre you sure you want to restore your payment history?";
                break;
        }
        
        CallPopupOpen("RestoreMessage");
    }
}
