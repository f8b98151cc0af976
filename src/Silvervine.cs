/*
 * Controls a silvervine pickup: using it shows the heart effect, disables the box collider and
 * plays "Hide". ResetObsicle reverses this once Start has cached the components.
 */
using UnityEngine;

public class Silvervine : MonoBehaviour
{
    SpriteRenderer mySR;
    Animator myAni;
    Collider2D myCollider;

    public GameObject heartEffect;

    bool startFlag;

    private void Start()
    {
        mySR = GetComponent<SpriteRenderer>();
        myAni = GetComponent<Animator>();
        myCollider = GetComponent<BoxCollider2D>();
        heartEffect.SetActive(false);
        startFlag = true;
    }

    public void ResetObsicle()
    {
        if (startFlag == true)
        {
            heartEffect.SetActive(false);
            myCollider.enabled = true;
            myAni.SetTrigger("Init");
        }
    }

    public void CallUseAction()
    {
        heartEffect.SetActive(true);
        myCollider.enabled = false;
        myAni.SetTrigger("Hide");
    }
}
