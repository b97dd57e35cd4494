/*
 * Sets the Animator's left- and right-hand IK goal positions to the two hand target transforms
 * when StartIK is called.
 */
using UnityEngine;

namespace Virtual
{
	public class UseIK : MonoBehaviour {
		public Transform m_LeftHPosition;
		public Transform m_RightHPosition;

		/// <summary>
		/// Puts the hands on their targets.
		/// </summary>
		public void StartIK()
		{
			GetComponent<Animator>().SetIKPosition(AvatarIKGoal.LeftHand,m_LeftHPosition.position);
			GetComponent<Animator>().SetIKPosition(AvatarIKGoal.RightHand,m_RightHPosition.position);
		}
	}
}
