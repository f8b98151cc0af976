using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PEButtonScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
    /// <summary>
    /// Attach to a button (prefab) to track onPointEnter and onPointerExit event
    /// Handles both button description & hover tooltip
    /// </summary>

    private Button myButton; //This button

    public ButtonTypes ButtonType; // Button type. Choose from the list


    // Use this for initialization
    void Start() {        
            myButton = gameObject.GetComponent<Button>();
    }

    //Add all item you want to know when the touch enter or exit in canvas

    public void OnPointerEnter(PointerEventData eventData) {
        // Enter and exit keep the flag and the tooltip paired: true with an update on enter, false
        // with a clear on exit.
        UICanvasManager.GlobalAccess.MouseOverButton = true;           
        UICanvasManager.GlobalAccess.UpdateToolTip(ButtonType);
    }

    public void OnPointerExit(PointerEventData eventData) {
        UICanvasManager.GlobalAccess.MouseOverButton = false;
        UICanvasManager.GlobalAccess.ClearToolTip();
    }

    /// <summary>
    /// Not part of the pointer interfaces. It runs only when something outside calls it, such as a
    /// button's onClick list.
    /// </summary>
    public void OnButtonClicked() {
        UICanvasManager.GlobalAccess.UIButtonClick(ButtonType);
    }

}
