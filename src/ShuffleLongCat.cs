/*
 * Extends the long-cat enemy so that, once it has finished lengthening, it either shrinks back or
 * drops. ResetObsicle draws the choice, 1 or 2, and shows the cat and its collider again. Start
 * sets 2, so the first run drops. DropAction stops a running shrink before handing over to the
 * base drop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShuffleLongCat : EnemyLongcat
{
    int shuffleType;

    Coroutine shortenCatCorutine;

    private void Start()
    {
        base.Start();
        shuffleType = 2;
    }

    /// <summary>
    /// Uses new rather than override, so only calls made through a ShuffleLongCat reference reach
    /// this version.
    /// </summary>
    public new void ResetObsicle()
    {
        shuffleType = UnityEngine.Random.Range(1, 3);
        longCat.gameObject.SetActive(true);
        myCollider.enabled = true;
        base.ResetObsicle();
    }

    /// <summary>
    /// After a half-second pause, raises longCat by 1.5 units at 6 units a second, shifting the
    /// collider offset at half that rate. It then swaps the top sprite and lifts the bottom, hiding
    /// mid segments. About a second after they are gone, the cat and its collider are turned off.
    /// </summary>
    IEnumerator ShortenCatCorutine()
    {
        int MidCount = nowLength;
        float moveSpeed = 6;
        float firstYValue = 0;
        Vector2 tempValue = myCollider.offset;

        myAni.SetTrigger("Return");
        myAni.enabled = false;
        Vector3 nextPosition = myBottom.localPosition;

        yield return new WaitForSeconds(0.5f);

        nextPosition = longCat.position;
        firstYValue = longCat.position.y;
        while (true)
        {
            nextPosition.y += moveSpeed * Time.deltaTime;
            longCat.position = nextPosition;
            tempValue = myCollider.offset;
            tempValue.y += moveSpeed * Time.deltaTime * 0.5f;
            myCollider.offset = tempValue;
            if (firstYValue+1.5f < nextPosition.y)
            {
                nextPosition.y = firstYValue + 1.5f;
                longCat.position = nextPosition;
                break;
            }
            yield return null;
        }
        catTop.sprite = catTop2;
        nextPosition = myBottom.localPosition;
        firstYValue = 0;

        while (true)
        {
            nextPosition.y += moveSpeed * Time.deltaTime;
            // Segments are 0.8 apart, so each is hidden once the bottom passes its depth. For
            // example, with nowLength 2 the thresholds are -1.6, then -0.8, then 0. The loop ends
            // when MidCount goes below 0.
            if (nextPosition.y > MidCount * -0.8f)
            {
                myMids.GetChild(MidCount).gameObject.SetActive(false);
                MidCount--;
            }

            myBottom.localPosition = nextPosition;
            // The negative amount shrinks the collider at the same speed as the bottom moves.
            LengthenCollider(moveSpeed * Time.deltaTime * -1);

            if (MidCount < 0)
            {
                break;
            }

            yield return null;
        }
        myAni.SetBool("LastFlag", false);
        myAni.ResetTrigger("isLast");
        myAni.enabled = true;
        lengthenCatCorutine = null;

        yield return new WaitForSeconds(1f);
        longCat.gameObject.SetActive(false);
        myCollider.enabled = false;
    }

    protected override void LengthenAfterAction()
    {
        switch (shuffleType)
        {
            case 1:
                shortenCatCorutine = StartCoroutine(ShortenCatCorutine());
                break;
            case 2:
                DropAction(false);
                break;
        }
    }

    /// <summary>
    /// Stops the shrink coroutine first, so it can't keep moving the cat during the drop.
    /// </summary>
    protected override void DropAction(bool addForce = true)
    {
        myAni.SetBool("LastFlag", true);
        myAni.ResetTrigger("reset");
        if (shortenCatCorutine != null)
        {
            StopCoroutine(shortenCatCorutine);
            shortenCatCorutine = null;
        }
        base.DropAction(addForce);
    }
}
