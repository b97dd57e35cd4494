using UnityEngine;

namespace Serialized
{
	/// <summary>
	/// A level's follow-up objects for placement, in order.
	/// </summary>
	[System.Serializable]
	public class NextItem {
		public int level;
		public GameObject[] things;
	}
}
