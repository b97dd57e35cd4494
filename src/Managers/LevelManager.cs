using UnityEngine;

namespace Managers
{
	/// <summary>
	/// The level's scene references. instance is set when it wakes.
	/// </summary>
	public class LevelManager : MonoBehaviour {
		public static LevelManager instance;

		void Awake()
		{
			instance=this;
		}
	}
}
