/*
 * A long cat that stretches downward in a coroutine once activeMarker reaches it. Its bottom
 * slides down while middle segments appear every 0.8 units; then the whole cat sinks 1.5 units and
 * the animator takes over. The box collider grows with it, and a player collision stops the
 * stretch and knocks the cat loose. ResetObsicle restores the short, static pose for reuse, while
 * LengthenAfterAction and DropAction are virtual hooks for subclasses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyLongcat : MonoBehaviour
{
	public BoxCollider2D myCollider;
	public Rigidbody2D myRb2d;
    public Transform myMids;
    public Transform myBottom;
    public Animator myAni;
    public Transform longCat;
    public Sprite catTop1;
    public Sprite catTop2;
    public SpriteRenderer catTop;
    protected Coroutine lengthenCatCorutine;
    protected int nowLength;
    protected int midCount;
    public Transform activeMarker;
    private bool isPlay;
	private bool startFlag;

	protected void Start()
	{
        isPlay = false;
        startFlag = true;
        // Cached once here; LengthenCat draws a length from it.
        midCount = myMids.childCount;
	}

	protected void Update()
	{
        if (!isPlay)
        {
            if (activeMarker.position.y >= transform.position.y)
            {
                LengthenCat();
                isPlay = true;
            }
        }
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.CompareTag("Player")) {
			DropAction(true);
		}
	}

    protected virtual void DropAction(bool addForce = true)
    {
        catTop.sprite = catTop1;
        myCollider.enabled = false;
        myRb2d.bodyType = RigidbodyType2D.Dynamic;
        if (addForce)
        {
            myRb2d.AddForce(Vector2.up * 10f, ForceMode2D.Impulse);
        }
        // Stopping the coroutine keeps it from moving the segments and collider of a cat that has
        // already been knocked loose.
        if (lengthenCatCorutine != null) {
            StopCoroutine(lengthenCatCorutine);
            lengthenCatCorutine = null;
        }
    }

    public void ResetObsicle()
    {
        // The reset is skipped until Start has run, as in a pool reset before the first
        // activation.
        if (startFlag) {
            isPlay = false;
            myCollider.enabled = true;
            myRb2d.bodyType = RigidbodyType2D.Static;
            catTop.sprite = catTop2;
            myAni.SetBool("LastFlag", false);
            myAni.SetTrigger("isLast");
            myAni.enabled = true;
            longCat.transform.localPosition = new Vector3(0f, 0.7f, 0f);
            for (int i = 0; i < myMids.childCount; i++)
            {
                myMids.GetChild(i).localPosition = Vector3.zero;
                myMids.GetChild(i).gameObject.SetActive(false);
            }
            myBottom.localPosition = Vector3.zero;
            ResetCollider();
        }
    }

	public void LengthenCat()
	{
      // Integer Range excludes its max, so the length is 2 to midCount - 1, which keeps every
      // GetChild(MidCount) in the loop within the children.
      lengthenCatCorutine =  StartCoroutine(LengthenCatCorutine(Random.Range(2, midCount)));
	}

    IEnumerator LengthenCatCorutine(int catLength) {
        int MidCount = 0;
        float moveSpeed = 6f;
        Vector2 tempValue = myCollider.offset;
        float firstYValue = 0f;
        myAni.enabled = false;
        Vector3 nextPosition = myBottom.localPosition;
        nowLength = catLength;
        
        while (true)
        {
            nextPosition.y -= moveSpeed * Time.deltaTime;
            // Segment n is placed at y = -0.8n as soon as the bottom passes that point, so segment
            // 0 shows on the first frame. With catLength 3, four segments appear, at 0, -0.8, -1.6
            // and -2.4, and the loop ends after the fourth.
            if (nextPosition.y < MidCount * -0.8f)
            {
                myMids.GetChild(MidCount).gameObject.SetActive(true);
                myMids.GetChild(MidCount).localPosition = new Vector3(0f, MidCount * -0.8f, 0f);
                MidCount++;
            }
            if (MidCount > catLength)
            {
                break;
            }
            myBottom.localPosition = nextPosition;
            LengthenCollider(moveSpeed * Time.deltaTime);
            yield return null;
        }
        catTop.sprite = catTop1;
        nextPosition = longCat.position;
        firstYValue = longCat.position.y;
        while (true) { 
            nextPosition.y -= moveSpeed * Time.deltaTime;
            longCat.position = nextPosition;

            tempValue = myCollider.offset;
            tempValue.y -= moveSpeed * Time.deltaTime * 0.5f;
            myCollider.offset = tempValue;
            // The last step usually overshoots, so the position is snapped to exactly 1.5 below
            // the start.
            if (firstYValue - longCat.position.y > 1.5f)
            {
                nextPosition.y = firstYValue - 1.5f;
                longCat.position = nextPosition;
                break;
            }
            yield return null;
        }

        catTop.sprite = catTop1;
        myAni.ResetTrigger("isLast");
        myAni.SetBool("LastFlag", true);
        myAni.SetTrigger("Return");
        myAni.enabled = true;
        lengthenCatCorutine = null;
        LengthenAfterAction();
    }

    protected virtual void LengthenAfterAction() {

    }

    private void ResetCollider()
    {
        Vector2 tempValue = myCollider.size;
        tempValue.y = 1f;
        myCollider.size = tempValue;
        myCollider.offset = Vector2.zero;
    }

    protected void LengthenCollider(float addValue)
    {
        Vector2 tempValue = myCollider.size;
        tempValue.y = tempValue.y + addValue;
        myCollider.size = tempValue;

        tempValue = myCollider.offset;
        // Lowering the offset by half the growth keeps the top edge fixed. Since top = offset +
        // size / 2, the new top is (o - a/2) + (s + a)/2 = o + s/2, so the box extends only
        // downward.
        tempValue.y = tempValue.y - (addValue * 0.5f) ;
        myCollider.offset = tempValue;
    }
}
