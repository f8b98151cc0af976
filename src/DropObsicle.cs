/*
 * A pooled projectile that DropCat positions, activates and launches upward with a 7-unit impulse.
 * It returns itself under objectPool when it touches the collider named RemoveCollider.
 */
using UnityEngine;

public class DropObsicle : MonoBehaviour
{
	public Transform objectPool;
	private Rigidbody2D myRB2D;
	private bool startFlag;

    // Use this for initialization
    void Start() {
        // The flag lets Shoot and ResetObsicle run this setup themselves while the object is still
        // inactive and Unity has not yet called Start.
        if (!startFlag)
        {
            myRB2D = GetComponent<Rigidbody2D>();
            startFlag = true;
        }
    }



	private void OnTriggerEnter2D(Collider2D collision) {
		if (collision.name == "RemoveCollider") {
			gameObject.transform.parent = objectPool;
		}
	}


    public void Shoot(Vector3 position) {
		if (!startFlag) {
			Start();
		}
		transform.position = position;
		gameObject.SetActive(true);
		myRB2D.AddForce(Vector2.up * 7f, ForceMode2D.Impulse);
	}
    public void ResetObsicle()
    {
        if (!startFlag)
        {
            Start();
        }
		myRB2D.velocity = Vector2.zero;
		gameObject.SetActive(false);
    }

}
