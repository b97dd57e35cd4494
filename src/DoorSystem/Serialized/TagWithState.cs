/*
 * Pairs a tag with the flag that chooses which DoorManager entry method objects with that tag
 * receive.
 */
using UnityEngine;
namespace DoorSystem.Serialized
{
[System.Serializable]
	public class TagWithState {
		public string Tag;
		public bool hasState;
	}
}
