/*
 * Contract for a cube mode: entered, exited and asked whether active.
 */
using UnityEngine;

public interface ICubeMode {
	void Enter();
	void Exit();
	bool IsActive();
}
