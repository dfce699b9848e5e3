/*
 * Keeps only the selected weapon active; SetWeapon(1) with two weapons shows the second, and
 * GetActiveWeapon returns weapons[0] until SetWeapon runs.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour {
	public GameObject[] weapons;

	private int activeWeapon = 0;

	public void SetWeapon (int nr) {
		activeWeapon = nr;
		for (int i = 0; i < weapons.Length; i++) {
			weapons[i].SetActive(i == nr);
		}
	}

	public GameObject GetActiveWeapon () {
		return weapons[activeWeapon];
	}

	public GameObject[] GetWeapons () {
		return weapons;
	}

	public GameObject GetWeapon (int i) {
		return weapons[i];
	}
}
