using UnityEngine;

namespace Virtual.AI
{
	public class AIController : MonoBehaviour {
		//items shown in the character's hands
		public GameObject[] m_InHandItems;
	}
}
