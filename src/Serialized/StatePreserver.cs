using UnityEngine;

namespace Serialized
{
	/// <summary>
	/// An item hidden during a cutscene, and whether it was active before.
	/// </summary>
	[System.Serializable]
	public class StatePreserver {
		public GameObject item;
		public bool preState;
	}
}
