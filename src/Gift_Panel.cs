/*
 * Runs a gift reveal. InitGift hides the OK button and resets the timers, then Update flickers the
 * label through rising digits until, after more than 1.2 seconds, it shows the real crystal count
 * and the OK button. Reward adds that count to the player's crystals.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gift_Panel : MonoBehaviour {

	public GameObject ok_button;
	public Text count_gift_txt;

	bool isIterate;
	int count_cristals;
	float timer;
	float timer_exit;
	int curent_num_in_txt_field;

	void Update () {
		if (isIterate) {
			timer += Time.deltaTime;
			timer_exit += Time.deltaTime;
			if (timer > 0.5f) {
				curent_num_in_txt_field++;
				count_gift_txt.text = curent_num_in_txt_field.ToString();
				// The counter wraps from 9 back to 1, so the digits cycle until the exit timer
				// ends the run.
				if (curent_num_in_txt_field == 9) {
					curent_num_in_txt_field = 1;
				}
				if (timer_exit > 1.2f) {
					count_gift_txt.text = count_cristals.ToString();
					isIterate = false;
					ok_button.SetActive (true);
				}
			}
		}
	}

	public void Reward() {
		StaticUserData.Cristals += count_cristals;
	}

	public void InitGift(int _count_cristals) {
		ok_button.SetActive (false);
		isIterate = true;
		curent_num_in_txt_field = 0;
		timer = 0.0f; 
		timer_exit = 0.0f;
		count_cristals = _count_cristals;
		count_gift_txt.text = "0";
	}
}
