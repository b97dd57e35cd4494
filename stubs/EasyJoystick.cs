// Stand-in for EasyJoystick, the third-party on-screen joystick asset: only its enable switch.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public bool enable=true;
}
