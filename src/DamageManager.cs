using UnityEngine;

/// <summary>
/// Health of the ship (tagged "Ship") or of an enemy.
/// </summary>
public class DamageManager : MonoBehaviour {
	public int HP = 100;
	public int MaxHP = 100;
	public int ExtraHP = 50;

	void OnEnable () {
		HP = MaxHP;
		ReportHealth();
	}

	public void addExtraHP () {
		HP += ExtraHP;
		ReportHealth();
	}

	// Sent as a message by whatever hits this object.
	public void ApplyDamage (int damage) {
		// Already dead: no second death.
		if (HP <= 0) return;
		HP -= damage;
		if (HP < 0) HP = 0;
		ReportHealth();
		if (HP > 0) return;
		if (CompareShip()) {
			GameManager gm = (GameManager)FindObjectOfType(typeof(GameManager));
			if (gm) gm.GameOver();
		} else {
			GetComponent<FlightOnDead>().OnDead(null);
		}
	}

	void ReportHealth () {
		if (!CompareShip()) return;
		GameManager gm = (GameManager)FindObjectOfType(typeof(GameManager));
		if (gm) gm.UpdateHealth(HP);
	}

	bool CompareShip () {
		return gameObject.tag == "Ship";
	}
}
