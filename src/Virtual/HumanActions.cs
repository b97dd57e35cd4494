using UnityEngine;

namespace Virtual
{
	/// <summary>
	/// Sit, get-up, sleep and wake animations for the family; the int picks the pose.
	/// </summary>
	[System.Serializable]
	public class HumanActions {
		public void SitDown(GameObject person,int pose)
		{
			person.GetComponent<Animator>().SetInteger("pose",pose);
			person.GetComponent<Animator>().SetBool("sit",true);
		}
		public void GetUp(GameObject person)
		{
			person.GetComponent<Animator>().SetBool("sit",false);
		}
		public void Sleep(GameObject person,int pose)
		{
			person.GetComponent<Animator>().SetInteger("pose",pose);
			person.GetComponent<Animator>().SetBool("sleep",true);
		}
		public void WakeUp(GameObject person)
		{
			person.GetComponent<Animator>().SetBool("sleep",false);
		}
	}
}
