/*
 * Runs a pooled hairball projectile. Shoot turns on physics, the sprite and the animator, and
 * throws the ball up and to a random side with spin. RemoveSelf hides it, stops it and puts it
 * back at its local start, and clears isShoot so its owner can fire it again. Leaving the collider
 * named "RemoveCollider" counts the ball for the sub mission before it is recycled.
 */
using UnityEngine;

public class HairBall : MonoBehaviour
{
    protected Rigidbody2D myRB2D;
    protected Collider2D myCollider2D;
    protected Animator myAni;
    protected SpriteRenderer mySR;

    private SubMissionController subMissionController;

    protected bool isShoot;
    /// <summary>
    /// When this is set, the methods below never change isTrigger on the collider.
    /// </summary>
    protected bool bornToTrigger;

    protected void Start()
    {
        myRB2D = GetComponent<Rigidbody2D>();
        myCollider2D = GetComponent<Collider2D>();
        myAni = GetComponent<Animator>();
        mySR = GetComponent<SpriteRenderer>();
        // Needs a scene object named exactly "GameController" that carries a SubMissionController.
        subMissionController = GameObject.Find("GameController").GetComponent<SubMissionController>();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "RemoveCollider")
        {
            subMissionController.AddHairballCount();
            RemoveSelf();          
        }
    }

    public void RemoveSelf()
    {
        transform.localPosition = new Vector3(0, 2, 0);
        myRB2D.velocity = Vector2.zero;
        myAni.SetTrigger("GoExit");
        myAni.ResetTrigger("GoExit");
        myRB2D.simulated = false;
        if (!bornToTrigger)
        {
            myCollider2D.isTrigger = false;
        }
        mySR.enabled = false;
        isShoot = false;
    }

    public void EndAnimation()
    {
        myAni.enabled = false;
        if (!bornToTrigger)
        {
            myCollider2D.isTrigger = false;
        }
    }

    /// <summary>
    /// Makes the collider a trigger so the ball passes through things, and sends it straight down
    /// at speed 10.
    /// </summary>
    public void InactiveCollider()
    {
        if (!bornToTrigger)
        {
            myCollider2D.isTrigger = true;
        }
        myRB2D.velocity = Vector2.down * 10;
    }

    public void Shoot()
    {
        Vector2 shootVector;
        bool boolTemp = GeneralFunctionSet.instance.RandomBool();
        if (boolTemp)
        {
            shootVector = new Vector2(0.6f, 1.0f);
        }
        else
        {
            shootVector = new Vector2(-0.6f, 1.0f);
        }
        // The scaled vector is (±8.4, 14), applied as an impulse.
        shootVector *= 7 * 2;
        Shoot(shootVector);
    }

    protected void Shoot(Vector2 shootVector)
    {
        myRB2D.simulated = true;
        mySR.enabled = true;
        myAni.enabled = true;
        myAni.SetTrigger("Play");
        myRB2D.AddForce(shootVector, ForceMode2D.Impulse);
        // Adds a random spin of up to 8 in either direction.
        myRB2D.AddTorque(Random.Range(-1.0f, 1.0f) * 8);
        isShoot = true;

    }

    public bool GetisShoot()
    {
        return isShoot;
    }
}
