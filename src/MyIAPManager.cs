/*
 * Routes store purchase callbacks to the MainController singleton, which must already exist when a
 * callback fires.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class MyIAPManager : MonoBehaviour {

    public GameObject productUITemplate;
    public RectTransform productUIParents;

    public void IAPSuccess(Product product)
    {
        if (product != null)
        {
            switch (product.definition.id)
            {
                // Only the "inapp_test" product id is forwarded. A null product or any other id is
                // ignored.
                case "inapp_test":
                    MainController.instance.IAPSuccess();
                    break;
                default:
                    break;
            }
        }
    }

    public void IAPFail(Product product, PurchaseFailureReason failReason)
    {
        // Forwards only the failure reason's name, so the product argument is not read.
        MainController.instance.IAPFail(failReason.ToString());
    }

}
