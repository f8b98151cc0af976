/*
 * Controls a food pickup: using it shows its effect, disables its box collider so it can't be
 * collected twice, and plays "Hide". ResetObsicle undoes this, but only after Start has cached the
 * components.
 */
using UnityEngine;

public class CatFood : MonoBehaviour
{
    SpriteRenderer mySR;
    Animator myAni;
    Collider2D myCollider;

    public GameObject useEffect;

    bool startFlag;

    private void Start()
    {
        mySR = GetComponentInChildren<SpriteRenderer>();
        myAni = GetComponentInChildren<Animator>();
        myCollider = GetComponent<BoxCollider2D>();
        useEffect.SetActive(false);
        startFlag = true;
    }

    public void ResetObsicle()
    {
        if (startFlag == true)
        {
            useEffect.SetActive(false);
            myCollider.enabled = true;
            myAni.SetTrigger("Init");
        }
    }

    public void CallUseAction()
    {
        useEffect.SetActive(true);
        myCollider.enabled = false;
        myAni.SetTrigger("Hide");
    }
}
