using UnityEngine;

/// <summary>
/// Joystick control of a character. Stop ends its walk.
/// </summary>
public class JoystickEvent : MonoBehaviour {
	public void Stop()
	{
		GetComponent<Animator>().SetBool("walk",false);
	}
}
