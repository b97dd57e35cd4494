using System.Collections;
using Serialized;
using UnityEngine;

namespace Managers
{
	/// <summary>
	/// The level's scene references and its level script, whose coroutines run here. instance is set
	/// when it wakes, and the level script gets the scene's CutSceneManager when the level starts.
	/// </summary>
	public class LevelManager : MonoBehaviour {
		public static LevelManager instance;
		public LevelBehaviours levelBehaviours=new LevelBehaviours();
		public GameManagerMaster gameManagerMaster;
		public GameObject m_Player;
		public GameObject m_PlayerCamera;
		public GameObject m_Joystick;
		public GameObject m_FillingPanel;
		public GameObject m_Fire;
		public GameObject m_LevelCompletePanel;
		public Animator m_FridgeDoor;
		//player's spawn pose
		public Vector3 m_PPosition;
		public Quaternion m_PRotation;
		//each level's own objects
		public GameObject m_l1Specifics;
		public GameObject m_l2Specifics;
		public GameObject m_l3Specifics;
		public GameObject m_l4Specifics;
		public GameObject m_l5Specifics;
		public GameObject m_l6Specifics;
		public GameObject m_l7Specifics;
		public GameObject m_l8Specifics;
		public GameObject m_l9Specifics;
		public GameObject m_l10Specifics;

		void Awake()
		{
			instance=this;
		}
		void Start()
		{
			levelBehaviours.cutSceneManager=FindObjectOfType<CutSceneManager>();
		}
		/// <summary>
		/// Ends the level as won: the joystick is hidden and the level-complete panel shown.
		/// </summary>
		public void Success()
		{
			m_Joystick.SetActive(false);
			m_LevelCompletePanel.SetActive(true);
		}
		/// <summary>
		/// Closes the fridge door after it has stood open for 2 s.
		/// </summary>
		public IEnumerator CloseFridgeDoor()
		{
			yield return new WaitForSeconds(2f);
			m_FridgeDoor.SetBool("openDoor",false);
		}
	}
}
