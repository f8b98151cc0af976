/*
 * Redeems promotion coupons against a web server. A code comes from the on-screen keyboard or a
 * direct call and is posted as a "couponUse" request. An error reply is shown as a message. A JSON
 * reply is parsed into a reward, which is applied, and then the same code is posted again as
 * "couponUseSuccess". The firstRequest flag lets the same coroutine handle both requests while
 * only the first reply is acted on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(TitleEventHandler))]
public class PromotionCode : MonoBehaviour {

    public TitlePopupController titlePopupController;
    public GameData gameData;
    public string serverUrl = "http://promo-server.example/promotionCode.php";

    /// <summary>
    /// Set before the "couponUse" request and cleared when its reply arrives. The confirming
    /// request's reply therefore finds it false and is only disposed.
    /// </summary>
    private bool firstRequest;

    private void OnEnable()
    {
        // Falls back to the GameData on the UnDeadCode singleton when none is assigned in the
        // inspector.
        if(gameData == null)
            gameData = UnDeadCode.instance.gameObject.GetComponent<GameData>();
    }

    public void OpenCouponInputText()
    {
        // Opens a single-line default keyboard with no autocorrect, secure or alert options.
        TouchScreenKeyboard keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false);
        StartCoroutine(KeyboardDoneCheck(keyboard));
    }

    IEnumerator KeyboardDoneCheck(TouchScreenKeyboard keyboard)
    {
        if (keyboard != null)
        {
            while (true)
            {
                // Polls once per frame until the keyboard closes.
                if (keyboard.done || keyboard.wasCanceled)
                {
                    break;
                }
                yield return null;
            }

            // A cancelled keyboard submits nothing; only a finished one sends its text.
            if (keyboard.done)
            {
                ReadPromotionCode(keyboard.text);
            }
        }
    }

    public void PromotionCodeTest()
    {
        ReadPromotionCode("TEST_PROMOTION_CODE");
    }

    public void ReadPromotionCode(string couponText)
    {
        firstRequest = true;
        StartCoroutine(WebRequest(serverUrl, couponText, "couponUse"));
    }

    IEnumerator WebRequest(string url, string code, string workType)
    {

        WWWForm form = new WWWForm();
        form.AddField("diviceID", SystemInfo.deviceUniqueIdentifier);
        if (Application.platform == RuntimePlatform.Android)
            form.AddField("googleGameID", Social.localUser.id);
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
            form.AddField("AppleGameID", Social.localUser.id);

        form.AddField("type", workType);
        form.AddField("code", code);

        WWW www = new WWW(url, form);
        yield return www;

        // The reply is handled only while the flag is set. Clearing it first keeps the
        // "couponUseSuccess" reply from re-applying the reward.
        if (firstRequest)
        {
            Debug.Log(www.text);
            firstRequest = false;
            string responseText = www.text;

            // Any reply containing "Error:" counts as a failure, but the switch matches whole
            // strings. Known errors get fixed Korean messages, and any other error text is shown
            // as received.
            if (responseText.Equals(string.Empty) || responseText.Contains("Error:"))
            {
                switch (responseText)
                {
                    case "":
                        titlePopupController.ShowMessage("서버의 응답이 없습니다.");
                        break;
                    case "Error: coupon update fail":
                        titlePopupController.ShowMessage("쿠폰 적용이 실패하였습니다.");
                        break;
                    case "Error: userCode not find":
                        titlePopupController.ShowMessage("사용자 코드를 찾을 수 없습니다.");
                        break;
                    case "Error: user gameid undifinded":
                        titlePopupController.ShowMessage("구글 게임 센터에 로그인 하지 않으면, 쿠폰을 사용할 수 없습니다.");
                        break;
                    case "Error: Invalid hash value":
                        titlePopupController.ShowMessage("잘못 입력된 쿠폰입니다.");
                        break;
                    case "Error: undifinded code":
                        titlePopupController.ShowMessage("등록되지 않은 쿠폰입니다.");
                        break;
                    case "Error: already used code":
                        titlePopupController.ShowMessage("이미 사용된 쿠폰입니다.");
                        break;
                    default:
                        titlePopupController.ShowMessage(responseText);
                        break;
                }
            }
            else
            {
                // JsonUtility fills public fields by matching key names. Missing keys keep their
                // defaults (0, false, null), which decides the branch in UpdateCouponData.
                CouponData couponData = JsonUtility.FromJson<CouponData>(responseText);
                UpdateCouponData(couponData, code);
            }
        }
        www.Dispose();
    }

    /// <summary>
    /// Mirrors the server's JSON reply. Only money and NoAD are read in this class.
    /// </summary>
    private class CouponData
    {
        public int money;
        public bool NoAD;
        public List<string> character;
        public List<string> bg;
        public string message;
        public string etc;
    }

    void UpdateCouponData(CouponData couponData, string couponCode)
    {
        string contextText = string.Empty;
        // Ad removal applies only when money is 0 and NoAD is true. For example,
        // {"money":100,"NoAD":true} takes the else branch, adds 100 cat food and leaves ads on.
        if (couponData.money == 0 && couponData.NoAD)
        {
            // Clears the stored flag, the AdController state and the UnDeadCode flag so that ads
            // stay off after a restart.
            PlayerPrefs.SetInt("adView", 0);
            AdController.instance.ResetAdView(false);
            UnDeadCode.instance.adView = false;

            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    contextText = "광고가 제거되었습니다.";
                    break;
                case SystemLanguage.Japanese:
                    contextText = "広告が削除されました。";
                    break;
                default:
                    contextText = "Your ad has been removed.";
                    break;
            }
            titlePopupController.ShowMessage(contextText);
        }
        else
        {
            // This branch runs for any other combination, including money 0 with NoAD false.
            gameData.AddCatFood(couponData.money);
            
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    contextText = "캣푸드를 " + couponData.money + "개 받았습니다.";
                    break;
                case SystemLanguage.Japanese:
                    contextText = "キャットフードを" + couponData.money + "個獲得した。";
                    break;
                default:
                    contextText = "You got " + couponData.money + " cat food.";
                    break;
            }
            titlePopupController.ShowMessage(contextText);
        }
        

        // Confirms redemption to the server with the same code. Its reply arrives with
        // firstRequest already false.
        StartCoroutine(WebRequest(serverUrl, couponCode, "couponUseSuccess"));
    }

    private class UnlockData
    {
        public string name;
        public bool isUnlock;

        public UnlockData(string _name, bool _isUnlock)
        {
            name = _name;
            isUnlock = _isUnlock;
        }
    }

}
