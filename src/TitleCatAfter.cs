/*
 * Receives animation events for the title cat: the end of the jump starts the game through
 * TitleEventHandler, and two events flip the sprite horizontally.
 */
using UnityEngine;

public class TitleCatAfter : MonoBehaviour
{
    public TitleEventHandler titleEventHandler;
    public SpriteRenderer mySR;

    public void OnJumpEnd()
    {
        titleEventHandler.RealGameStart();
    }

    public void SetFlipActive()
    {
        mySR.flipX = true;
    }

    public void SetFlipDeactive()
    {
        mySR.flipX = false;
    }
}
