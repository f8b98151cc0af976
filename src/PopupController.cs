/*
 * Opens, closes and slides the game's popups, each a child object of one of two canvases, looked
 * up by name. PopupControllerReady must run first: it builds parallel arrays of popups, open flags
 * and a layer flag that selects which dim mask (popupMask or popupMaskL2) sits behind each popup.
 * Entry points route a popup to an instant toggle, an Animator clip or a coroutine slide across
 * 1080 local units. Swipes move two popups together between title and another screen. Opening
 * Pause stops game time through MainController, and closing it resumes time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class PopupController : MonoBehaviour
{
    public SkinController skinController;
    public GameObject popupMask;
    public GameObject popupMaskL2;
    public GameObject popupCanvas;
    public GameObject popupL2Canvas;
    public Animator animataionCenter;

    GameObject[] popups;
    bool[] popupActive;
    /// <summary>
    /// True for popups shown over popupMask; false for popups shown over popupMaskL2.
    /// </summary>
    bool[] L1orL2Popup;
    /// <summary>
    /// Number of first-canvas children; every index from this value on belongs to the second
    /// canvas.
    /// </summary>
    int popupCount;

    public Button continueButton;
    public Text confirmText;
    public Button confirmYesButton;
    public Text messageText;
    public Text messageText2;
    public Text myToastMessage;

    /// <summary>
    /// Time.deltaTime sampled once in PopupControllerReady. The slide coroutines use it as both the
    /// step scale and the real-time wait.
    /// </summary>
    float defaultFPS;

    /// <summary>
    /// Must be called before anything else, since FindPopup and the open flags read the arrays
    /// built here.
    /// </summary>
    public void PopupControllerReady()
    {
        popupCount = popupCanvas.transform.childCount;
        // Room for the first canvas's popups and, after them, the second-layer canvas's.
        int allPopupCount = popupCount + popupL2Canvas.transform.childCount;
        popups = new GameObject[allPopupCount];
        popupActive = new bool[allPopupCount];
        L1orL2Popup = new bool[allPopupCount];

        for (int i = 0; i < popupCount; i++)
        {
            popups[i] = popupCanvas.transform.GetChild(i).gameObject;
            popupActive[i] = false;

            // The listed names use the first mask layer; any other first-canvas child uses
            // popupMaskL2.
            switch (popups[i].name)
            {
                case "title":
                case "GameOver":
                case "Pause":
                case "Config":
                case "IAPInfo":
                case "cash":
                case "skin":
                    L1orL2Popup[i] = true;
                    break;
                default:
                    L1orL2Popup[i] = false;
                    break;
            }
        }

        // popupL2Canvas children follow and always use popupMaskL2.
        for (int i = popupCount; i < allPopupCount; i++)
        {
            popups[i] = popupL2Canvas.transform.GetChild(i - popupCount).gameObject;
            popupActive[i] = false;
            L1orL2Popup[i] = false;
        }

        // The frame time at this call fixes the slide step and wait length for every later slide.
        defaultFPS = Time.deltaTime;
    }

    /// <summary>
    /// Acts on the last open popup in array order, so with several open the highest index wins.
    /// With none open the name stays empty and nothing happens.
    /// </summary>
    public void CallSmartPopupClose()
    {
        string currentPopupName = "";

        for (int i = 0; i < popupActive.Length; i++)
        {
            if (popupActive[i] == true)
            {
                currentPopupName = popups[i].name;
            }
        }

        // Title asks to quit, Pause closes, and Config and skin swipe back to title; GameOver,
        // IAPInfo and cash ignore the request.
        switch (currentPopupName)
        {
            case "title":
                CallPopupOpen("ApplicationQuit");
                break;
            case "GameOver":
                break;
            case "Pause":
                CallPopupClose(currentPopupName);
                break;
            case "Config":
                SwipeTitleToConfigPopups(true);
                break;
            case "IAPInfo":
                break;
            case "cash":
                break;
            case "skin":
                SwipeTitleToSkinPopups(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Goes through the two-argument overload with animation off, so the popup appears instantly
    /// with its mask.
    /// </summary>
    public void CallPopupOpen(string popupName)
    {
        int popupIndex = FindPopup(popupName);

        CallPopupOpen(popupName, false);
    }

    /// <summary>
    /// Shows the popup without touching any mask, and places myToast at y -670 first. The name must
    /// exist, because the index is used without a check.
    /// </summary>
    public void CallPopupOpen2(string popupName)
    {
        int popupIndex = FindPopup(popupName);

        if (popupName == "myToast")
        {
            popups[popupIndex].transform.localPosition = new Vector3(0f, -670f, 0f);
        }

        popups[popupIndex].SetActive(true);
        popupActive[popupIndex] = true;
    }


    /// <summary>
    /// Hides the popup and clears its flag only; masks and position are left unchanged.
    /// </summary>
    public void CallPopupClose2(string popupName)
    {
        int popupIndex = FindPopup(popupName);
        popups[popupIndex].SetActive(false);
        popupActive[popupIndex] = false;
    }

    /// <summary>
    /// Pause, GameOver and non-animated opens toggle the popup instantly with its mask (myToast
    /// without one); the rest slide in through PopupOpen. With an unknown name nothing opens, but
    /// Pause still stops time.
    /// </summary>
    public void CallPopupOpen(string popupName, bool useAnimation = true)
    {
        int popupIndex = FindPopup(popupName);

        if (popupIndex >= 0)
        {
            if (popupName == "Pause" || popupName == "GameOver" || useAnimation == false)
            {
                if (popupName == "myToast")
                {
                    PopupOpen2(popupIndex, false);
                }
                else
                {
                    PopupOpen2(popupIndex, true);
                }
            }
            else
            {
                PopupOpen(popupIndex);
            }

            if (popupName == "skin")
            {
                skinController.ResetSkinIcon();
            }

            popupActive[popupIndex] = true;
        }

        if (popupName == "Pause")
        {
            MainController.instance.TimeStop(true);
        }
    }

    /// <summary>
    /// Pause and GameOver close instantly with their mask and then run the after-action at once.
    /// myToast closes instantly with no mask and no action. Any other popup passes the action on to
    /// PopupClose.
    /// </summary>
    public void CallPopupClose(string popupName, popupCloseAfterAction popupCloseAfterAction)
    {
        int popupIndex = FindPopup(popupName);

        if (popupIndex >= 0)
        {
            if (popupName == "Pause" || popupName == "GameOver" || popupName == "myToast")
            {
                if (popupName == "myToast")
                {
                    PopupClose2(popupIndex, false);
                }
                else
                {
                    PopupClose2(popupIndex, true);
                    popupCloseAfterAction.Invoke();
                }
            }
            else
            {
                PopupClose(popupIndex, popupCloseAfterAction);
            }
        }
    }

    public void CallPopupClose(string popupName)
    {
        // The L1 mask is hidden first for All, a first-layer popup or a name that is not found; a
        // second-layer popup leaves it to the popup still open below.
        int closeIndex = FindPopup(popupName);
        if (closeIndex < 0 || L1orL2Popup[closeIndex])
        {
            popupMask.SetActive(false);
        }

        // All hides every popup instantly, clears each flag and both masks; a Pause among them
        // also resumes time through PopupClose2.
        if (popupName == "All")
        {
            for (int i = 0; i < popups.Length; i++)
            {
                PopupClose2(i, false);
                popupActive[i] = false;
            }

            popupMask.SetActive(false);
            popupMaskL2.SetActive(false);
        }
        else
        {
            int popupIndex = FindPopup(popupName);

            if (popupIndex >= 0)
            {
                // Pause, GameOver and both message popups close instantly with their mask; the
                // rest animate out.
                if (popupName == "Pause" || popupName == "GameOver" || popupName == "message" || popupName == "message2")
                {
                    PopupClose2(popupIndex, true);
                }
                else
                {
                    PopupClose(popupIndex);
                }
            }
        }
    }


    /// <summary>
    /// Swaps the message popup for Shop instantly, with no mask change on either side.
    /// </summary>
    public void CloseMessageAndOpenShop()
    {
        PopupClose2(FindPopup("message"), false);
        PopupOpen2(FindPopup("Shop"), false);
    }

    /// <summary>
    /// Does nothing if the popup is already flagged open. mission and myToast keep their current
    /// position; the others are snapped to the centre before their layer's mask is shown.
    /// </summary>
    void PopupOpen2(int popupIndex, bool usePopupMask)
    {
        if (popupActive[popupIndex] == false)
        {
            popups[popupIndex].SetActive(true);

            if (popups[popupIndex].name != "mission" && popups[popupIndex].name != "myToast")
            {
                popups[popupIndex].transform.localPosition = Vector3.zero;
            }

            if (usePopupMask)
            {
                if (L1orL2Popup[popupIndex])
                {
                    popupMask.SetActive(true);
                }
                else
                {
                    popupMaskL2.SetActive(true);
                }
            }

            popupActive[popupIndex] = true;
        }
    }

    // popup slide open animation
    void PopupOpen(int popupIdx)
    {
        // With an Animator, upDown false plus the isPlay trigger plays the open clip, and an
        // already-open popup is only reactivated. Without one, a closed popup slides from x -1080
        // to the centre with its mask.
        Animator animator = popups[popupIdx].GetComponent<Animator>();
        if (animator != null)
        {
            if (popupActive[popupIdx] == false)
            {
                animator.SetBool("upDown", false);
                animator.SetTrigger("isPlay");
                popupActive[popupIdx] = true;
            }
            else
            {
                popups[popupIdx].SetActive(true);
            }
        }
        else
        {
            if (popupActive[popupIdx] == false)
            {
                StartCoroutine(MoveToPosition(true, popupIdx,
                    new Vector3(-1080, 0, 0), Vector3.zero, true));
            }
        }
    }

    /// <summary>
    /// Instant close: hides the popup, recentres all but mission, hides the layer's mask if asked,
    /// clears the flag, and resumes game time when the popup is Pause.
    /// </summary>
    void PopupClose2(int popupIndex, bool usePopupMask)
    {
        popups[popupIndex].SetActive(false);

        if (popups[popupIndex].name != "mission")
        {
            popups[popupIndex].transform.localPosition = Vector3.zero;
        }

        if (usePopupMask)
        {
            if (L1orL2Popup[popupIndex])
            {
                popupMask.SetActive(false);
            }
            else
            {
                popupMaskL2.SetActive(false);
            }
        }

        popupActive[popupIndex] = false;

        if (popups[popupIndex].name == "Pause")
        {
            MainController.instance.TimeStop(false);
        }
    }

    // popup close animation
    void PopupClose(int popupIdx, popupCloseAfterAction PCAA = null)
    {
        // With an Animator, upDown true plus isPlay plays the close clip. Otherwise an open popup
        // slides from the centre to x 1080 and the coroutine hides it, receiving PCAA; a closed
        // one is just hidden.
        Animator animator = popups[popupIdx].GetComponent<Animator>();

        if (animator != null)
        {
            if (popupActive[popupIdx] == true)
            {
                animator.SetBool("upDown", true);
                animator.SetTrigger("isPlay");
                popupActive[popupIdx] = false;
            }
        }
        else
        {
            if (popupActive[popupIdx] == true)
            {
                StartCoroutine(MoveToPosition(false, popupIdx, Vector3.zero, new Vector3(1080, 0, 0), true, PCAA));
            }
            else
            {
                popups[popupIdx].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Linear search by object name across both canvases; returns the first match, or -1 when none
    /// matches.
    /// </summary>
    int FindPopup(string popupName)
    {
        for (int i = 0; i < popups.Length; i++)
        {
            if (popups[i].name == popupName)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Slides two popups by the same step until the incoming one passes the centre. isVertical
    /// picks the axis. URAndDL true moves both down or left, with the incoming popup entering from
    /// the top or right; false does the reverse. When the two popups sit on different mask layers
    /// the slide is skipped: the incoming one is only set to the centre and the outgoing one
    /// hidden.
    /// </summary>
    IEnumerator SwipePopupWindow(int closePopupIndex, int openPopupIndex, bool isVertical, bool URAndDL)
    {
        if (L1orL2Popup[closePopupIndex] == L1orL2Popup[openPopupIndex])
        {
            Vector3 startPosition = Vector3.zero;
            Vector3 endPosition = Vector3.zero;
            if (isVertical)
            {
                if (URAndDL)
                {
                    endPosition = new Vector3(0, Screen.height * -1, 0);
                    startPosition = new Vector3(0, Screen.height, 0);
                }
                else
                {
                    endPosition = new Vector3(0, Screen.height, 0);
                    startPosition = new Vector3(0, Screen.height * -1, 0);
                }
            }
            else
            {
                if (URAndDL)
                {
                    endPosition = new Vector3(Screen.width * -1, 0, 0);
                    startPosition = new Vector3(Screen.width, 0, 0);
                }
                else
                {
                    endPosition = new Vector3(Screen.width, 0, 0);
                    startPosition = new Vector3(Screen.width * -1, 0, 0);
                }
            }

            popupActive[openPopupIndex] = true;
            popups[openPopupIndex].SetActive(true);
            popups[openPopupIndex].transform.localPosition = startPosition;

            // The step is the outgoing popup's distance to its end. With that popup at the centre
            // and Screen.width 1080, each step is 1080 × deltaTime × 3, about 54 units at 60 fps,
            // so the swipe takes about 20 steps.
            Vector3 movePerFrame = endPosition - popups[closePopupIndex].transform.localPosition;
            bool equalY = movePerFrame.y == 0;
            bool equalX = movePerFrame.x == 0;

            bool isUp = movePerFrame.y > 0;
            // An x of exactly zero counts as rightward, but equalX then keeps the x test out of
            // CheckMoveEnd.
            bool isRight = movePerFrame.x >= 0;

            bool moveEndLogic = false;
            while (true)
            {
                popups[openPopupIndex].transform.localPosition += movePerFrame * defaultFPS * 3;
                popups[closePopupIndex].transform.localPosition += movePerFrame * defaultFPS * 3;

                // Ends once the incoming popup passes the centre; the line after the loop snaps it
                // exactly there.
                moveEndLogic = CheckMoveEnd(popups[openPopupIndex].transform.localPosition, Vector3.zero, equalX, equalY, isRight, isUp);
                if (moveEndLogic == true)
                {
                    break;
                }

                // A real-time wait, so the slide is not slowed or halted by Time.timeScale.
                yield return new WaitForSecondsRealtime(defaultFPS);
            }
        }

        popups[openPopupIndex].transform.localPosition = Vector3.zero;
        popups[closePopupIndex].SetActive(false);
        popupActive[closePopupIndex] = false;
    }

    /// <summary>
    /// True once the position is past endPoint on any axis that moves: strictly greater when
    /// heading right or up, strictly less when heading left or down. Landing exactly on the end
    /// does not count, so callers stop only after passing it and snap afterwards.
    /// </summary>
    bool CheckMoveEnd(Vector3 targetObject, Vector3 endPoint, bool equalX, bool equalY, bool isRight, bool isUp)
    {
        bool result = false;

        if (equalX == false)
        {
            if (isRight)
            {
                if (targetObject.x > endPoint.x)
                {
                    result = true;
                }
            }
            else
            {
                if (targetObject.x < endPoint.x)
                {
                    result = true;
                }
            }
        }

        if (equalY == false)
        {
            if (isUp)
            {
                if (targetObject.y > endPoint.y)
                {
                    result = true;
                }
            }
            else
            {
                if (targetObject.y < endPoint.y)
                {
                    result = true;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Slides one popup from moveStart to moveEnd in steps of the whole distance × stored frame
    /// time × 3. For example, -1080 to 0 at 60 fps is 54 units a step, about 20 steps. Opening
    /// shows the popup, its layer's mask and its flag first. Closing hides them at the end and then
    /// runs PCAA if given.
    /// </summary>
    IEnumerator MoveToPosition(bool openAndClose, int popupIndex, Vector3 moveStart, Vector3 moveEnd, bool usePopupMask, popupCloseAfterAction PCAA = null)
    {
        popups[popupIndex].transform.localPosition = moveStart;
        Vector3 movePerFrame = moveEnd - moveStart;
        bool equalY = movePerFrame.y == 0;
        bool equalX = movePerFrame.x == 0;
        bool isUp = movePerFrame.y > 0;
        bool isRight = movePerFrame.x >= 0;
        bool moveEndLogic = false;

        if (openAndClose)
        {
            popups[popupIndex].SetActive(true);
            if (usePopupMask)
            {
                if (L1orL2Popup[popupIndex])
                {
                    popupMask.SetActive(true);
                }
                else
                {
                    popupMaskL2.SetActive(true);
                }
            }
            popupActive[popupIndex] = true;
        }
        while (true)
        {
            popups[popupIndex].transform.localPosition += movePerFrame * defaultFPS * 3;
            moveEndLogic = CheckMoveEnd(popups[popupIndex].transform.localPosition, moveEnd, equalX, equalY, isRight, isUp);;

            if (moveEndLogic == true)
            {
                break;
            }
            yield return new WaitForSecondsRealtime(defaultFPS);
        }

        // Snaps to the exact end, since the loop stops only after overshooting.
        popups[popupIndex].transform.localPosition = moveEnd;
        if (openAndClose == false)
        {
            popups[popupIndex].SetActive(false);
            if (usePopupMask)
            {
                if (L1orL2Popup[popupIndex])
                {
                    popupMask.SetActive(false);
                }
                else
                {
                    popupMaskL2.SetActive(false);
                }
            }
            popupActive[popupIndex] = false;

            if (PCAA != null)
            {
                PCAA();
            }
        }
    }

    /// <summary>
    /// All answers whether any popup is flagged open; any other name answers whether that popup is,
    /// and an unknown name gives false.
    /// </summary>
    public bool GetOpenPopup(string popupName)
    {
        bool openPopup = false;

        if (popupName == "All")
        {
            for (int i = 0; i < popups.Length; i++)
            {
                if (popupActive[i] == true)
                {
                    openPopup = true;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < popups.Length; i++)
            {
                if (popups[i].name == popupName)
                {
                    if (popupActive[i] == true)
                    {
                        openPopup = true;
                        break;
                    }
                }
            }
        }

        return openPopup;
    }

    /// <summary>
    /// Both names must exist, because the indices go straight into the coroutine.
    /// </summary>
    public void SwipePopups(string popupName1, string popupName2, bool isVertical, bool URAndDL)
    {
        int popupIndex1 = FindPopup(popupName1);
        int popupIndex2 = FindPopup(popupName2);

        StartCoroutine(SwipePopupWindow(popupIndex1, popupIndex2, isVertical, URAndDL));
    }

    /// <summary>
    /// Forward moves title out to the left with Config entering from the right; reverse moves
    /// Config right with title entering from the left.
    /// </summary>
    public void SwipeTitleToConfigPopups(bool reverse)
    {
        if (reverse)
        {
            SwipePopups("Config", "title", false, false);
        }
        else
        {
            SwipePopups("title", "Config", false, !reverse);
        }
    }

    /// <summary>
    /// Forward moves title down with skin entering from above, then refreshes the skin icons;
    /// reverse moves skin up with title entering from below.
    /// </summary>
    public void SwipeTitleToSkinPopups(bool reverse)
    {
        if (reverse)
        {
            SwipePopups("skin", "title", true, false);
        }
        else
        {
            SwipePopups("title", "skin", true, !reverse);
            skinController.ResetSkinIcon();
        }
    }

    /// <summary>
    /// The same rightward horizontal swipe as the Config reverse, bringing title back from
    /// GameOver.
    /// </summary>
    public void SwipeGameoverToTitlePopups()
    {
        SwipePopups("GameOver", "title", false, false);
    }

    public void SwipePauseToTitlePopups()
    {
        SwipePopups("Pause", "title", false, false);
    }

    /// <summary>
    /// Sets the text, then opens the message popup through the instant, masked path.
    /// </summary>
    public void ShowMessage(int type, string message)
    {
        messageText.text = message;
        CallPopupOpen("message");
    }

    public void ShowMessage2(int type, string message)
    {
        messageText2.text = message;
        CallPopupOpen("message2");
    }

    /// <summary>
    /// Each yes press runs the action and then closes confirm; closing the popup any other way
    /// leaves the action unrun.
    /// </summary>
    public void ShowConfirmPopup(string confirmMessage, confirmYesAction yesAction)
    {
        confirmText.text = confirmMessage;
        // Only this call's yes action is kept on the button.
        confirmYesButton.onClick.RemoveAllListeners();
        confirmYesButton.onClick.AddListener(() => { yesAction(); CallPopupClose("confirm"); });
        CallPopupOpen("confirm");
    }

    /// <summary>
    /// Skipped when no continue button is assigned.
    /// </summary>
    public void ActiveContinueButton(bool active)
    {
        if (continueButton != null)
        {
            continueButton.interactable = active;
        }
    }
    public void SetToastMessage(string toastMessage)
    {
        myToastMessage.text = toastMessage;
    }

}
