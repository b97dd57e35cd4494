using UnityEngine;
using Utility;

namespace Virtual
{
	public class PlayerController : MonoBehaviour {
		//items shown in the player's hands
		public GameObject[] m_InHandItems;
		//set once the guide arrow points at the next state
		public bool UpdateNext;

		/// <summary>
		/// Unless UpdateNext is set, points the guide arrow at the next state of the first place that
		/// has one.
		/// </summary>
		public void checkNextState()
		{
			if(UpdateNext)
			{
				return;
			}
			foreach(PickItem place in FindObjectsOfType<PickItem>())
			{
				if(place.isNextState)
				{
					CharacterUtil.PlayerArrowToLook(place.nextState.transform,true);
					UpdateNext=true;
					return;
				}
			}
		}
	}
}
