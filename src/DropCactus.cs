/*
 * A falling cactus. When activeMarker rises to its height, it starts the shake animation and drops
 * after a random 0.5 to 2 seconds, and it freezes once removeMarker passes the cactus. Before the
 * drop only HitCollider is on; DropProcess switches to myCollider and lets the cactus fall under
 * gravity scale 2. A player touch cancels the pending drop and knocks the cactus aside.
 */
using UnityEngine;

public class DropCactus : Cactus
{
    public Animator myAni;
    private BoxCollider2D HitCollider;
    public Transform activeMarker;
    public Transform removeMarker;
    private bool isDrop;
    private bool isEnd;

    private void Start()
    {
        HitCollider = GetComponent<BoxCollider2D>();
        myRb2d.gravityScale = 2f;
    }

    void Update()
    {
        if (!isEnd)
        {
            if (!isDrop)
            {
                if (activeMarker.position.y >= transform.position.y)
                {
                    myAni.enabled = true;
                    float rndTime = Random.Range(0.5f, 2f);
                    // DropProcess is invoked by name, so renaming it silently breaks the drop; the
                    // player trigger and ShakingTest rely on the same string.
                    Invoke("DropProcess", rndTime);
                    isDrop = true;
                }
            }
            if (isDrop)
            {
                if (removeMarker.position.y >= cactusTransform.position.y)
                {
                    myRb2d.bodyType = RigidbodyType2D.Kinematic;
                    isEnd = true;
                }
            }
        }
    }

    private void OnEnable()
    {
        // Reuse from the pool starts frozen, so the cactus hangs in place until its drop.
        myRb2d.bodyType = RigidbodyType2D.Kinematic;
    }

    public new void ResetObsicle()
    {
        myAni.enabled = false;
        cactusTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
        base.ResetObsicle();
        // The base call re-enables myCollider, so it is turned off again here, leaving only
        // HitCollider active until the drop.
        myCollider.enabled = false;
        HitCollider.enabled = true;
        isDrop = false;
        isEnd = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            bool Lflag = (transform.position.x <= collision.transform.position.x);
            DropAction(0f, new Vector2(Lflag ? -2 : 2, 6f));
            HitCollider.enabled = false;
            myCollider.enabled = false;
            CancelInvoke("DropProcess");
        }
    }

    private void DropProcess()
    {
        myAni.enabled = false;
        HitCollider.enabled = false;
        myCollider.enabled = true;
        DropAction();
    }

    public void ShakingTest() {
        myAni.enabled = true;
		Invoke("DropProcess", 3f);
	}
}
