/*
 * When an object named "bosscat" enters, asks the battle controller to shoot obstacle myIndex with
 * a 40% chance.
 */
using UnityEngine;

public class ShootTrigger : MonoBehaviour
{
    public int myIndex;
    public BossBattleController bossBattleController;
	private void OnTriggerEnter2D(Collider2D collision) {
        // Range(0, 10) gives 0 to 9, and 0 to 3 pass, so 4 of 10 values fire.
        if (collision.name == "bosscat" && Random.Range(0,10) <= 3)
        {
			bossBattleController.CallShootObsicle(myIndex);
        }
	}
}
