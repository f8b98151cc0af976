/*
 * Checks whether a newer build of this app is listed on the Google Play store page and shows or
 * hides an update button to match. Start runs as a coroutine: it builds the listing URL, waits for
 * the page to download, then finds the text that follows the "softwareVersion" marker. It compares
 * that text with Application.version.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheckMakertVersion : MonoBehaviour {

    public Text testText;
    public GameObject updateButton;

    public string url = "https://play.google.com/store/apps/details?";

    IEnumerator Start()
    {
        // The hl=en parameter asks for the English page. Because url is a field, each run of Start
        // appends to it again.
        url = url + "id=" + Application.identifier + "&hl=en";
        WWW www = new WWW(url);
        yield return www;
        if (testText != null)
            testText.text = www.text;
        int softwareVersionPos = www.text.IndexOf("softwareVersion");
        // IndexOf returns -1 when the marker is absent, which is treated as no listing, and the
        // button is hidden.
        if (softwareVersionPos > 0)
        {
            // Both bounds are searched forward from the marker, so the slice comes from between
            // the first ">" and the first "<" after it.
            int startPos = www.text.IndexOf(">", softwareVersionPos) + 1;
            int endPos = www.text.IndexOf("<", softwareVersionPos) - 1;
            int length = endPos - startPos;
            string version = www.text.Substring(startPos, length);
            version = version.Trim();
            if (Application.version != version)
            {
                Debug.Log("버전이 다릅니다.");
                updateButton.SetActive(true);
            }
            else
                updateButton.SetActive(false);
        }
        else
        {
            Debug.Log("해당하는 앱이 없습니다");
            updateButton.SetActive(false);
        }
        www.Dispose();
    }
}
