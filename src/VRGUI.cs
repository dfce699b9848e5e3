/*
 * Writes score, best score and health into their Text labels as plain integers, e.g. health 75
 * shows "75".
 */
using UnityEngine;
using UnityEngine.UI;

public class VRGUI : MonoBehaviour {
	public Text scoreLabel;
	public Text bestScoreLabel;
	public Text healthLabel;

	public void UpdateScore (int score) {
		scoreLabel.text = score.ToString();
	}

	public void UpdateBestScore (int score) {
		bestScoreLabel.text = score.ToString();
	}

	public void UpdateHealth (int hp) {
		healthLabel.text = hp.ToString();
	}
}
