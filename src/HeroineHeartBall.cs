/*
 * A heart ball that extends HairBall with a launch-then-patrol flight. Shoot marks the ball as
 * taken, and 0.4 seconds later ShootCall places it at ballStartMarker and launches it physically
 * in one of four directions. After it drops below its parent's origin, Update moves it sideways
 * between -6.9 and 6.9 at 5 units per second. Below -28 it removes itself, which hides it and
 * frees it for reuse.
 */
using UnityEngine;

public class HeroineHeartBall : HairBall
{
    private bool moveAction;
    public Transform ballStartMarker;
    private bool isActive;
    private float[] xPositionSet = new float[4];
    private int xPosIndex;

    private float leftmaxPosition = -6.9f;
    private float rightMaxPosition = 6.9f;
    private bool moveRight;
    private float xRange = 2.5f;
    private Vector3 tempPosition;
    private float moveSpeed = 5f;
    private void Update()
    {
        if (isActive)
        {
            if (moveAction)
            {
                if (!moveRight)
                {
                    if (transform.localPosition.x < leftmaxPosition)
                    {
                        moveRight = true;
                    }
                }
                if (moveRight)
                {
                    if (transform.localPosition.x > rightMaxPosition)
                    {
                        moveRight = false;
                    }
                }

                tempPosition = transform.localPosition;
                if (moveRight)
                {
                    tempPosition.x += moveSpeed * Time.deltaTime;
                }
                else
                {
                    tempPosition.x -= moveSpeed * Time.deltaTime;
                }
                transform.localPosition = tempPosition;
            }
            else
            {
                // The patrol starts only once localPosition.y falls below zero, so the launch arc
                // plays out under physics first.
                if (transform.localPosition.y < 0f)
                {
                    moveAction = true;
                    // A ball past a bound heads back inward; otherwise it keeps the direction of
                    // its horizontal velocity, going right only when the x velocity is positive.
                    if (transform.position.x > rightMaxPosition)
                    {
                        moveRight = false;
                    }
                    else if (transform.position.x < leftmaxPosition)
                    {
                        moveRight = true;
                    }
                    else {
                        moveRight = myRB2D.velocity.x > 0f ? true : false;
                    }
                }
            }

            if (transform.localPosition.y < -28f)
            {
                Remove();
            }
        }
    }

    public void ManulStart()
    {
        bornToTrigger = false;
        Start();
        xPositionSet[0] = -5.55f;
        xPositionSet[1] = -1.85f;
        xPositionSet[2] = 1.85f;
        xPositionSet[3] = 5.55f;
    }



    /// <summary>
    /// isActive and isShoot are set at once, so the ball is not picked again, but it only launches
    /// 0.4 s later, from ShootCall.
    /// </summary>
    public void Shoot() {
        Invoke("ShootCall", 0.4f);
        isActive = true;
        isShoot = true;
    }

    void ShootCall() {
        Vector2 selectVector = Vector2.zero;
        // Integer Range excludes 4, so cases 0 to 3 are equally likely.
        switch (Random.Range(0, 4)) {
            case 0:
				selectVector = new Vector2(-2f, 1f);
                break;
            case 1:
				selectVector = new Vector2(-1f, 2f);
                break;
            case 2:
				selectVector = new Vector2(1f, 2f);
                break;
            case 3:
				selectVector = new Vector2(2f, 1f);
                break;
        }
		transform.position = ballStartMarker.position;
        moveAction = false;
		// Each direction is normalized to length 1, so the impulse strength is the same for all
		// four; for example, (-2, 1) becomes about (-0.894, 0.447).
		Shoot(selectVector.normalized * 1f);
	}

    public void Remove()
    {
        transform.position = ballStartMarker.position;
        isActive = false;
		moveAction = false;
		myRB2D.velocity = Vector2.zero;
        myAni.SetTrigger("GoExit");
        myAni.ResetTrigger("GoExit");
        myRB2D.simulated = false;
        myCollider2D.isTrigger = false;
        mySR.enabled = false;
        // Clearing isShoot makes the ball eligible again in HeroineCatController.ShootHeartBall.
        isShoot = false;
    }

    private void Shoot(Vector2 shootVector) {
        myRB2D.simulated = true;
        mySR.enabled = true;
		myAni.enabled = true;
        myAni.SetTrigger("Play");
		myRB2D.AddForce(shootVector, ForceMode2D.Impulse);
        isShoot = true;
    }
}
