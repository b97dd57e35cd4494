using System.Collections;
using Managers;
using UnityEngine;
using Utility;

namespace Serialized.Dialog
{
	/// <summary>
	/// A conversation shown a line at a time on the talk panel. Lines alternate between the first
	/// and the second speaker, whose Animator "talk" is on while their line shows. After the last
	/// line the dialog closes and the level script's DialogClosed runs. The talk panel, the talk
	/// button and the speakers are set in the Inspector, or by InitateDialog when StartDialog opens
	/// the dialog.
	/// </summary>
	[System.Serializable]
	public class DialogSystem {
		public string[] lines;
		//seconds each line shows
		public float lineTime=2f;
		public GameObject talkPanel;
		public GameObject talkButton;
		public Animator first;
		public Animator second;

		public void InitateDialog(GameObject talkPanel,GameObject talkButton,Animator first,Animator second)
		{
			this.talkPanel=talkPanel;
			this.talkButton=talkButton;
			this.first=first;
			this.second=second;
		}
		public void Dialog(int line)
		{
			LevelManager.instance.StartCoroutine(PlayLine(line));
		}
		IEnumerator PlayLine(int line)
		{
			LevelUtility.ShowLine(talkPanel,lines[line]);
			first.SetBool("talk",line%2==0);
			second.SetBool("talk",line%2==1);
			yield return new WaitForSeconds(lineTime);
			first.SetBool("talk",false);
			second.SetBool("talk",false);
			if(line==lines.Length-1)
			{
				talkPanel.SetActive(false);
				talkButton.SetActive(false);
				LevelManager.instance.levelBehaviours.DialogClosed();
			}
		}
	}
}
