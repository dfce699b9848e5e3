/*
 * On death, adds ScoreAdd points to the GameManager found in Start, then runs the inherited death
 * handling.
 */
using UnityEngine;

public class EnemyDead : FlightOnDead
{
    private GameManager _gameManger;

    public int ScoreAdd = 250;

    private void Start()
    {
        _gameManger = (GameManager) FindObjectOfType(typeof (GameManager));
    }

    public override void OnDead(GameObject killer)
    {
        _gameManger.AddScore(ScoreAdd);
        base.OnDead(killer);
    }
}
