/*
 * Effect callbacks: one plays the boom sound, and the other runs the boss's Death and then the
 * battle controller's wire removal.
 */
using UnityEngine;

public class FXControll : MonoBehaviour
{
    public BossController bossController;
    public BossBattleController bossBattleController;
    public void PlayBoomSound() {
		IngameSoundController.instance.PlayBoomSE();
    }

    public void CallBossCatDead() {
        bossController.Death();
        bossBattleController.CallWireRemove();
	}
}
