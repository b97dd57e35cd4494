using System.Collections;
using Managers;
using Serialized;
using UnityEngine;
using UnityEngine.UI;

namespace Utility
{
	/// <summary>
	/// Level helpers for the level script: success, each level's own objects and the talk panel.
	/// </summary>
	public static class LevelUtility {
		public static void TriggerSuccess()
		{
			LevelManager.instance.Success();
		}
		/// <summary>
		/// LevelManager's m_l{level}Specifics.
		/// </summary>
		public static GameObject levelSpecific(int level)
		{
			LevelManager m=LevelManager.instance;
			GameObject[] specifics={ m.m_l1Specifics,m.m_l2Specifics,m.m_l3Specifics,m.m_l4Specifics,m.m_l5Specifics,
				m.m_l6Specifics,m.m_l7Specifics,m.m_l8Specifics,m.m_l9Specifics,m.m_l10Specifics };
			return specifics[level-1];
		}
		public static GameObject levelSpecificChild(int level,int child)
		{
			return levelSpecific(level).transform.GetChild(child).gameObject;
		}
		public static GameObject levelSpecificChildOfaChild(int level,int child,int childOfChild)
		{
			return levelSpecificChild(level,child).transform.GetChild(childOfChild).gameObject;
		}
		/// <summary>
		/// Shows text on the talk panel after delay, and hides it through HideTalk after seconds.
		/// </summary>
		public static void ShowTalk(float delay,string text,float seconds)
		{
			LevelManager.instance.StartCoroutine(Talk(delay,text,seconds));
		}
		static IEnumerator Talk(float delay,string text,float seconds)
		{
			yield return new WaitForSeconds(delay);
			LevelBehaviours level=LevelManager.instance.levelBehaviours;
			ShowLine(level.m_TalkPanel,text);
			yield return new WaitForSeconds(seconds);
			level.HideTalk();
		}
		/// <summary>
		/// Shows the talk panel with text on its line, its child 0.
		/// </summary>
		public static void ShowLine(GameObject talkPanel,string text)
		{
			GameObject line=talkPanel.transform.GetChild(0).gameObject;
			talkPanel.SetActive(true);
			line.SetActive(true);
			line.GetComponent<Text>().text=text;
		}
		/// <summary>
		/// Hides the object's minimap icon, its child "MiniMapIcon".
		/// </summary>
		public static void HideFromMiniMap(GameObject obj)
		{
			obj.transform.Find("MiniMapIcon").gameObject.SetActive(false);
		}
	}
}
