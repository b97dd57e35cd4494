using System.Collections;
using UnityEngine;
using UnityEngine.Playables;

namespace Managers
{
	/// <summary>
	/// Plays cutscene timelines on the scene's directors and tells the level script when one ends.
	/// </summary>
	public class CutSceneManager : MonoBehaviour {
		public PlayableDirector[] directors;
		public PlayableAsset[] cutScenes;

		public void PlayFromTimelines(int director,int cutScene)
		{
			directors[director].Play(cutScenes[cutScene]);
			StartCoroutine(CutSceneEnded(directors[director]));
		}
		IEnumerator CutSceneEnded(PlayableDirector director)
		{
			yield return new WaitForSeconds((float)director.duration);
			LevelManager.instance.levelBehaviours.AfterCutSceneLogic();
		}
	}
}
