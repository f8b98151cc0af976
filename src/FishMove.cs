/*
 * A fish that patrols local x between two bounds at 10 units per second, facing its heading.
 * CallUseAction disables the collider and plays the Dead animation. Once CallDeadAction sets the
 * dead state, Update stops the patrol and moves the fish upward instead. MoveStop freezes it in
 * place, and ResetObsicle restores the patrol, the collider and the sprite colors.
 */
using UnityEngine;

public class FishMove : MonoBehaviour
{
	public float leftmaxPosition;
	public float rightMaxPosition;
	public bool moveRight;
	private float moveSpeed = 10f;
    private Vector3 tempPosition;
    public SpriteRenderer mySR1,mySR2;
	private bool deadAction;
	private BoxCollider2D myCollider;
	private Animator myAni;
	private bool moveAction = true;


	void Start()
    {
		myCollider = GetComponent<BoxCollider2D>();
		myAni = GetComponent<Animator>();
    }

    void Update()
    {
		if (moveAction) {
			// Worked case with bounds -3 and 3: at x = -3.1 heading left, the fish turns and moves
			// right by 10 * deltaTime this same frame. The right bound is tested only when heading
			// right.
			if (!moveRight) {
				if (transform.localPosition.x < leftmaxPosition) {
					moveRight = true;
				}
			}
			if (moveRight) {
				if (transform.localPosition.x > rightMaxPosition) {
					moveRight = false;
				}
			}
			mySR1.flipX = moveRight;

			tempPosition = transform.localPosition;
			if (moveRight)
			{
				tempPosition.x += moveSpeed * Time.deltaTime ;
			}
			else
			{
				tempPosition.x -= moveSpeed * Time.deltaTime ;
			}
			transform.localPosition = tempPosition;
		}
		else if (deadAction) {
			myCollider.enabled = false;
            tempPosition = transform.localPosition;
            tempPosition.y += moveSpeed * Time.deltaTime;
            transform.localPosition = tempPosition;
		}
    }

    public void SetMoveRight(bool _moveRight) {
        moveRight = _moveRight;
    }

    public void ResetObsicle() {
        myCollider.enabled = true;
        deadAction = false;
        moveAction = true;
        myAni.SetTrigger("Reset");
        myAni.enabled = false;
        mySR1.color = Color.white;
        mySR1.transform.localPosition = Vector3.zero;
        if (mySR2 != null) {
			mySR2.color = new Color(1f, 1f, 1f, 0f);
        }
        myAni.enabled = true;
    }

    public void CallUseAction() {
        mySR2.flipX = mySR1.flipX;
        myCollider.enabled = false;
        myAni.SetTrigger("Dead");
	}

    public void CallHitAction(){


    }
    void CallDeadAction() {
        deadAction = true;
        moveAction = false;
    }

	public void MoveStop() {
		moveAction = false;
	}
}
