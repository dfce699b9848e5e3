using UnityEngine;

/// <summary>
/// Shows one of the images at a time (the weapon choice).
/// </summary>
public class SwitchCanvasImages : MonoBehaviour {
	public GameObject[] images;

	private int sellection = 0;

	void Start () {
		SetSellection(sellection);
	}

	public int GetSellection () {
		return sellection;
	}

	public void SetSellection (int nr) {
		sellection = nr;
		for (int i = 0; i < images.Length; i++) {
			images[i].SetActive(i == nr);
		}
	}
}
