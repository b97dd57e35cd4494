using Managers;
using UnityEngine;

namespace Utility
{
	public static class CharacterUtil {
		public static GameObject player()
		{
			return LevelManager.instance.m_Player;
		}
		/// <summary>
		/// Shows or hides the player's guide arrow, its child "Arrow", turned toward target.
		/// </summary>
		public static void PlayerArrowToLook(Transform target,bool show)
		{
			Transform arrow=player().transform.Find("Arrow");
			arrow.gameObject.SetActive(show);
			arrow.LookAt(target);
		}
	}
}
