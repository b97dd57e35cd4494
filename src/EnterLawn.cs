using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Moves a character between house and lawn behind a black screen. The object's name picks the
/// direction: "EnterLawn" or "EnterHouse". Any other name does nothing.
/// </summary>
public class EnterLawn : MonoBehaviour {

	public Image blackScreen;
	public GameObject kitchen;
	public GameObject lawn;
	public string[] Tags;

	private void OnTriggerEnter(Collider other)
	{
		for(int i=0;i<Tags.Length;i++)
		{
			if(other.gameObject.CompareTag(Tags[i]))
			{
				if(gameObject.name.Equals("EnterLawn"))
				{
				   blackScreen.gameObject.SetActive(true);
				   kitchen.SetActive(false);
				   lawn.SetActive(true);
				   // The character is placed at this object's first child.
				   other.gameObject.transform.position=gameObject.transform.GetChild(0).transform.position;
				   StartCoroutine(fadeOut());
				}
				else if(gameObject.name.Equals("EnterHouse"))
				{
				   blackScreen.gameObject.SetActive(true);
				   kitchen.SetActive(true);
				   lawn.SetActive(false);
				   other.gameObject.transform.position=gameObject.transform.GetChild(0).transform.position;
				   StartCoroutine(fadeOut());
				}
			}
		}
	}
	/// <summary>
	/// The screen stays black for 1 s, then fades over 2 s, giving 3 s in total. The true argument
	/// makes the fade ignore Time.timeScale. Once hidden, the screen is opaque again for its next
	/// showing.
	/// </summary>
	IEnumerator fadeOut()
	{
		yield return new WaitForSeconds(1f);
		blackScreen.CrossFadeAlpha(0f,2f,true);
		yield return new WaitForSeconds(2f);
		blackScreen.gameObject.SetActive(false);
		blackScreen.canvasRenderer.SetAlpha(1f);
	}
}
