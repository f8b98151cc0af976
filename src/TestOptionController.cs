/*
 * Test options that write values to PlayerPrefs. The boss room height goes up in steps of 100 or
 * resets to 100, is stored under BossRoomHeight, and is shown in the first option label. Infinity
 * mode can be switched on or off through the same keys the shop uses.
 */
using UnityEngine; 
using UnityEngine.UI; 
 
public class TestOptionController : MonoBehaviour { 
	 private int bossRoomHeight; 
 
	 public Text[] optionListText = new Text[1]; 
	 // Use this for initialization 
	 void Start () { 
			// Starts from 1500 on every launch instead of reading the stored value, so the first
			// press stores 1600.
			bossRoomHeight = 1500; 
	 } 
 
	 public void BossRoomAddHeight () { 
			bossRoomHeight += 100; 
			PlayerPrefs.SetInt("BossRoomHeight", bossRoomHeight); 
			ResetImage(0); 
	 } 
 
	 public void ActiveInfinityMode (bool active) { 
			// Turning it on also sets playNewButton, as a first cat purchase in ShopController
			// does.
			if (active) { 
					PlayerPrefs.SetInt("infinityActive", 1); 
					PlayerPrefs.SetInt("playNewButton", 1); 
			} else { 
					// Deactivating deletes infinityActive but leaves playNewButton set.
					PlayerPrefs.DeleteKey("infinityActive"); 
			} 
	 } 
 
	 /// <summary>
	 /// Resets to 100, not the 1500 starting value.
	 /// </summary>
	 public void BossRoomResetHeight () { 
			bossRoomHeight = 100; 
			PlayerPrefs.SetInt("BossRoomHeight", bossRoomHeight); 
			ResetImage(0); 
	 } 
 
	 /// <summary>
	 /// Only index 0 has a label. Other indices are ignored.
	 /// </summary>
	 private void ResetImage (int index) { 
			switch (index) { 
					case 0: 
						optionListText[index].text = "보스전 높이: " + bossRoomHeight.ToString(); 
						break; 
					default: 
						break; 
			} 
	 } 
} 
