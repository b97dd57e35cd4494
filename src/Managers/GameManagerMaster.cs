/*
 * Keeps a static instance set on Awake, writes instruction text to a UI Text, and stops the player
 * camera by disabling the VehicleCamera on LevelManager's m_PlayerCamera.
 */
using CameraRelated;
using UnityEngine;
using UnityEngine.UI;

namespace Managers
{
	public class GameManagerMaster : MonoBehaviour {
		public static GameManagerMaster instance;
		public Text m_Instructions;

		void Awake()
		{
			instance=this;
		}
		public void setInstructions(string text)
		{
			m_Instructions.text=text;
		}
		/// <summary>
		/// Stops the player camera's movement.
		/// </summary>
		public void PauseCamMovement()
		{
			LevelManager.instance.m_PlayerCamera.GetComponent<VehicleCamera>().enabled=false;
		}
	}
}
