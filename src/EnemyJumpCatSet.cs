/*
 * A cat that leaps from one side wall to the other. When activeMarker reaches its height it jumps
 * inward; on crossing the far wall it clings, turns and jumps back, switching between rise, apex,
 * fall and cling sprites according to its velocity. OnEnable picks the side and jump direction,
 * then calls ResetObsicle, which rolls a sprite set different from the player's chosen cat. The
 * set ends once removeMarker passes below the cat, hiding it and stopping physics.
 */
using UnityEngine;

public class EnemyJumpCatSet : MonoBehaviour
{
    public Transform cat;
	public Rigidbody2D myRB2D;
	public BoxCollider2D myCollider;
    public SpriteRenderer catSR;

    private bool isEnd;
    private bool isReady;
    private bool isJump;
    private bool isRight;
    private int myIndex;
    public int passedCatIndex = 1;
    private bool isWallRide;
    public JumpCatSpritePicker jumpCatSpritePicker;
    public Transform activeMarker;
    public Transform removeMarker;
    private Vector2 jumpVector;
    private int catActionIndex;
    private Vector3 firstPosition;

    // Awake, so the authored position and the player's cat are read before the first OnEnable's
    // ResetObsicle uses them.
    void Awake()
    {
        firstPosition = cat.localPosition;
        if (!myCollider.enabled) {
            myCollider.enabled = true;
        }
        // Reads the stored choice under "SelectCatIndex", or 0 if none is stored, so ResetMyIndex
        // can skip that cat.
        passedCatIndex = PlayerPrefs.GetInt("SelectCatIndex", 0);
	}

    private int IndexConverter(int selectCatIndex)
    {
        if (selectCatIndex == 0 || selectCatIndex == 2)
        {
            return -1;
        }
        return selectCatIndex - 3;
    }

    void Update()
    {
        if (!isEnd)
        {
            // JumpCat clears isReady, so after the jump the else branch runs every frame until the
            // end check fires.
            if (isReady && activeMarker.position.y >= transform.position.y)
            {
                JumpCat();
            }
            else if (isJump)
            {
                UpdateCatAngle();
                CheckAndUpdateCatPosition();
                if (removeMarker.position.y >= cat.position.y)
                {
                    isEnd = true;
                    cat.gameObject.SetActive(false);
                    myRB2D.velocity = Vector2.zero;
                    myRB2D.simulated = false;
                    cat.localPosition = firstPosition;
                }
            }
        }
    }

    private void JumpCat()
    {
        isJump = true;
        isReady = false;
        cat.gameObject.SetActive(true);
        myRB2D.simulated = true;
        myRB2D.isKinematic = false;
        catActionIndex = 0;
        // From rest, as the wall jump: a set recycled in mid-flight keeps its cat's last velocity.
        myRB2D.velocity = Vector2.zero;
        myRB2D.AddForce(jumpVector * 9f, ForceMode2D.Impulse);
        // Invoked by name; ResetObsicle undoes this layer switch.
        Invoke("ChangeCatSortingLayer", 0.5f);
    }

    void ChangeCatSortingLayer()
    {
        catSR.sortingLayerName = "GameCharacter";
    }

    void OnEnable()
    {
        // A set to the right of its parent's origin jumps left and faces left: with jumpVector
        // (-1, 1.7), the 9x impulse is (-9, 15.3).
        isRight = transform.localPosition.x > 0f;
        catSR.flipX = !isRight;
        isReady = true;
        isJump = false;
        isEnd = false;
        cat.gameObject.SetActive(false);
        if (isRight)
        {
            jumpVector.x = -1f;
        }
        else
        {
            jumpVector.x = 1f;
        }
        jumpVector.y = 1.7f;
        ResetObsicle();
    }

    private int maxIndex = 10;
    void ResetMyIndex()
    {
        // Range excludes its max, so this draws indices 2 to 9. Otherwise one fewer value is
        // drawn, and draws at or above the player's cat shift up by one. For passedCatIndex 5, the
        // draws 2 to 8 map to 2, 3, 4, 6, 7, 8 and 9, never 5.
        if (passedCatIndex == 0 || passedCatIndex == 1)
        {
            myIndex = Random.Range(2, maxIndex);
        }
        else {
            myIndex = Random.Range(2, maxIndex - 1);
            if (myIndex >= passedCatIndex) {
                myIndex += 1;
            }
        }
    }

    public void ResetObsicle()
    {
        ResetMyIndex();
        cat.localPosition = firstPosition;
        catSR.sprite = jumpCatSpritePicker.GetCatSprite(myIndex, 0);
		cat.rotation = Quaternion.Euler(0f, 0f, 0f);
        catSR.sortingLayerName = "GameSprite";
    }

    private void UpdateCatAngle()
    {
        if (isWallRide)
        {
            catSR.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
        else {
            // Frames 0 to 2 are rise, apex and fall. The thresholds of plus and minus 0.2 on the
            // normalized vertical velocity leave a band between them, so the sprite does not
            // flicker near the apex.
            if (catActionIndex == 0)
            {
                if (myRB2D.velocity.normalized.y < 0.2f)
                {
                    catSR.sprite = jumpCatSpritePicker.GetCatSprite(myIndex, 1);
                    catActionIndex = 1;
                }
            }
            else if (catActionIndex == 1)
            {
                if (myRB2D.velocity.normalized.y < -0.2f)
                {
                    catSR.sprite = jumpCatSpritePicker.GetCatSprite(myIndex, 2);
                    catActionIndex = 2;
                }
            }
            else if (catActionIndex == 2)
            {
                if (myRB2D.velocity.normalized.y > 0.2f)
                {
                    catSR.sprite = jumpCatSpritePicker.GetCatSprite(myIndex, 0);
                    catActionIndex = 0;
                }
            }
        }
    }

    private void CheckAndUpdateCatPosition()
    {
        // Flipping isRight here moves the test to the opposite wall, so the cling does not
        // retrigger while the cat waits for CatWallJump.
        if (isRight && cat.position.x < -7.03f || ((!isRight) && cat.position.x > 7.03f))
        {
            catSR.sprite = jumpCatSpritePicker.GetCatSprite(myIndex, 3);
            catActionIndex = 3;
            myRB2D.velocity = Vector2.zero;
            myRB2D.isKinematic = true;
            isRight = !isRight;
            Invoke("CatWallJump", 0.5f);
        }
    }

    private void CatWallJump()
    {
        Debug.Log("callJump-asd");
        myRB2D.isKinematic = false;
        catSR.flipX = !catSR.flipX;
        // Reversing x sends the cat back across. The smaller 7x impulse gives (7, 11.9) from a
        // jumpVector of (1, 1.7).
        jumpVector.x = jumpVector.x * -1f;
        myRB2D.velocity = Vector2.zero;
        myRB2D.AddForce(jumpVector * 7f, ForceMode2D.Impulse);
        catActionIndex = 0;
        catSR.sprite = jumpCatSpritePicker.GetCatSprite(myIndex, 0);
    }
}
