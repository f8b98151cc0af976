/*
 * Patrols the boss back and forth along local x between two bounds while moveAction is on, with
 * the sprite facing its heading. SetMoveAction starts and stops the patrol, and SetPhaseSecond
 * doubles its speed. Death plays the die trigger and sound and launches the body upward. ResetBoss
 * undoes all of these so the boss can be used again.
 */
using UnityEngine;

public class BossController : MonoBehaviour
{
	private BoxCollider2D myCollider;
	private Animator myAni;
	private SpriteRenderer mySR;
    public bool moveAction;
    public bool moveRight;
    public float leftmaxPosition;
    public float rightMaxPosition;
    private Vector3 tempPosition;
    public GameObject bossDieFX;
    private float defaultMoveSpeed = 5f;
    private int mixMoveSpeed = 1;



    private Rigidbody2D myRB2D;



    // Use this for initialization
    void Start() {
		mySR = GetComponent<SpriteRenderer>();
		myRB2D = GetComponent<Rigidbody2D>();
		myAni = GetComponent<Animator>();
    }



	// Update is called once per frame
	void Update () {
		if (moveAction) {
			// Each bound is tested only for the current heading, so after turning at one edge the
			// boss is not flipped back in the same frame while it is still past that edge.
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
			mySR.flipX = moveRight;

			tempPosition = transform.localPosition;
			if (moveRight) {
                // The speed is 5 units per second times the multiplier: 5 in the first phase and
                // 10 after SetPhaseSecond.
                tempPosition.x += defaultMoveSpeed * Time.deltaTime * mixMoveSpeed;
			}
			else {
                tempPosition.x -= defaultMoveSpeed * Time.deltaTime * mixMoveSpeed;
			}
			transform.localPosition = tempPosition;

		}
	}




	public void SetPhaseSecond() {
        mixMoveSpeed = 2;
	}
    /// <summary>
    /// Kinematic again and at rest so the boss stops falling after the Dynamic launch in Death.
    /// </summary>
    public void ResetBoss() {
        // Besides stopping the fall, this restores the speed multiplier, the start spot and the
        // idle state, so SetMoveAction(true) is needed before the boss patrols again.
        mixMoveSpeed = 1;
        transform.localPosition = new Vector3(0f, 1.8f, 0f);
        myRB2D.bodyType = RigidbodyType2D.Kinematic;
        myRB2D.velocity = Vector2.zero;
        moveAction = false;
	}

    public void SetMoveAction(bool value)
    {
		moveAction = value;
    }

    public void Death()
    {
        myAni.SetTrigger("Die");
        IngameSoundController.instance.PlayBossCatDieSE();
		myRB2D.bodyType = RigidbodyType2D.Dynamic;
		myRB2D.AddForce(Vector2.up * 5f, ForceMode2D.Impulse);
	}
}
