using UnityEngine;

namespace Virtual
{
	/// <summary>
	/// A place where item is picked up or put down. nextState is what comes after it.
	/// </summary>
	public class PickItem : MonoBehaviour {
		public GameObject item;
		public GameObject nextState;
		public bool isNextState;

		public void UpdateNextState()
		{
			if(isNextState)
			{
				nextState.SetActive(true);
			}
		}
	}
}
