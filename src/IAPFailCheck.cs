/*
 * Handles failed store purchases. It shows a localized toast only when the "noad" product fails as
 * a duplicate transaction.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPFailCheck : MonoBehaviour {

    public TitleEventHandler titleEventHandler;
    public TitlePopupController titlePopupController;

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        // The reason is compared by its enum name. Any other product or failure reason falls
        // through with no message.
        if (product.definition.id == "noad" && reason.ToString() == "DuplicateTransaction")
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    titlePopupController.SetToastMessage("이미 광고 제거를 구매하셨습니다.");
                    break;
                case SystemLanguage.Japanese:
                    titlePopupController.SetToastMessage("すでに広告削除を買った。");
                    break;
                default:
                    titlePopupController.SetToastMessage("You have already purchased an ad removal.");
                    break;
            }
            titlePopupController.CallPopupOpen("myToast");
            // Runs after the toast is opened, passing false to the title handler.
            titleEventHandler.CallNoAD(false);
        }
    }

}
