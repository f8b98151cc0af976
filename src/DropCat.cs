/*
 * A cat that plays its animation once activeMarker reaches its height, then launches one obstacle
 * borrowed from objectPool half a second later. OnEnable borrows a random pooled child and parks
 * it, inactive, under this cat. ResetObsicle hands it back to the pool and cancels the pending
 * Shoot.
 */
using UnityEngine;

public class DropCat : MonoBehaviour
{
    public Transform objectPool;
    public Transform activeMarker;
    public Transform removeMarker;
    private bool isPlay;
    private SpriteRenderer myDropCatSR;
    private Animator myAni;
    private Transform obsicleCache;
    private DropObsicle dropObsicle;

    void Start()
    {
        myDropCatSR = transform.Find("boss_cat_a").GetComponent<SpriteRenderer>();
        myDropCatSR.enabled = false;
        myAni = GetComponent<Animator>();
    }

    void OnEnable()
    {
        GetObsicle();
        isPlay = false;
    }

    void Update()
    {
        if (!isPlay)
        {
            if (activeMarker.position.y >= transform.position.y)
            {
                isPlay = true;
                myAni.SetTrigger("Play");
                Invoke("Shoot", 0.5f);
            }
        }
    }

    public void ResetObsicle()
    {
        ReturnObsicle();
        CancelInvoke();
    }

    private void GetObsicle()
    {
        // Integer Random.Range excludes the upper bound, so any child index from 0 to childCount -
        // 1 can be picked.
        obsicleCache = objectPool.GetChild(Random.Range(0, objectPool.childCount));
        obsicleCache.gameObject.SetActive(false);
        obsicleCache.parent = transform;
        dropObsicle = obsicleCache.GetComponent<DropObsicle>();
    }

    private void ReturnObsicle()
    {
        // This needs a prior GetObsicle from OnEnable; the obstacle is reset only after it is
        // reparented.
        obsicleCache.parent = objectPool;
        dropObsicle.ResetObsicle();
        dropObsicle = null;
        obsicleCache = null;
    }

    private void Shoot()
    {
        dropObsicle.Shoot(this.transform.position);
    }

    void HideCat()
    {
        myDropCatSR.enabled = false;
    }
}
