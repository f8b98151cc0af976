/*
 * A cactus obstacle that turns physical when the player enters its trigger and is knocked away
 * from the player with an impulse. ResetObsicle puts it back, frozen, at its authored spot for
 * reuse. Subclasses call the DropAction overloads directly.
 */
using UnityEngine;

public class Cactus : MonoBehaviour
{
    static Vector3 cactusDefaultPosition1 = new Vector3(0f, 1f, 0f);
    static Vector3 cactusDefaultPosition2 = new Vector3(0.15f, 0.1f, 0f);
    public BoxCollider2D myCollider;
    public Rigidbody2D myRb2d;
    public Transform cactusTransform;
    public GameObject sparkle;
    public bool keepCollision;
    public bool isRootCactus;
    private bool startFlag;

    public void ResetObsicle() {
        // A root cactus returns to (0, 1, 0) and any other to (0.15, 0.1, 0) within its parent.
        cactusTransform.localPosition = isRootCactus ? cactusDefaultPosition1 : cactusDefaultPosition2;
        sparkle.SetActive(true);
        myRb2d.velocity = Vector2.zero;
        myRb2d.bodyType = RigidbodyType2D.Kinematic;
        myCollider.enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // A player at or to the right of the cactus sends it up and left with impulse (-2, 6);
            // otherwise it goes up and right with (2, 6).
            bool Lflag = (transform.position.x <= collision.transform.position.x);
            myCollider.enabled = false;
            DropAction(0f, new Vector2(Lflag ? -2 : 2, 6f));
        }
    }


    protected void DropAction(float torque, Vector2 moveVector)
    {
		sparkle.SetActive(false);
		myRb2d.bodyType = RigidbodyType2D.Dynamic;
		// The trigger handler has already disabled the collider, so keepCollision only matters on
		// paths that enable it before dropping, as DropCactus does.
		if (keepCollision)
		{
		}
		else
		{
			myCollider.enabled = false;
		}
		myRb2d.AddForce(moveVector, ForceMode2D.Impulse);
    }

    protected void DropAction()
    {
        // Gives a value in [-1, 1]: the magnitude comes from [0, 1] and the sign from a coin flip.
        // It is passed along with a unit upward impulse.
        float rndTorque = Random.Range(0f, 1f);
        if (GeneralFunctionSet.instance.RandomBool())
        {
            rndTorque *= -1f;
        }
        DropAction(rndTorque, Vector2.up);
    }
}
