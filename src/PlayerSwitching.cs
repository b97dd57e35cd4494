using UnityEngine;

/// <summary>
/// Holds the on-screen joystick and the characters the player can switch between; current is the
/// one being controlled.
/// </summary>
public class PlayerSwitching : MonoBehaviour {
	public GameObject joystick;
	public GameObject[] players;
	public int current;

	public GameObject getCurrentPlayer()
	{
		return players[current];
	}
}
