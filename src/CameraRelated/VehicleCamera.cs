using UnityEngine;

namespace CameraRelated
{
	/// <summary>
	/// The player camera: follows target from offset, or after CamSwitch holds the view at
	/// cameraSwitchView[0] until the next CamSwitch.
	/// </summary>
	public class VehicleCamera : MonoBehaviour {
		public Transform target;
		public Transform[] cameraSwitchView;
		public Vector3 offset=new Vector3(0,3,-5);
		private bool switched;

		public void CamSwitch()
		{
			switched=!switched;
		}
		void Update()
		{
			if(switched)
			{
				transform.SetPositionAndRotation(cameraSwitchView[0].position,cameraSwitchView[0].rotation);
			}
			else if(target!=null)
			{
				transform.position=target.position+offset;
				transform.LookAt(target);
			}
		}
	}
}
