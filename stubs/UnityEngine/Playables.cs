// Stand-in for the Unity engine's timelines: a director plays an asset that lasts its duration.
// Nothing is rendered.
namespace UnityEngine.Playables
{
	public class PlayableAsset : Object
	{
		public double duration { get; set; }
	}

	public class PlayableDirector : Behaviour
	{
		public PlayableAsset playableAsset;
		public double duration { get { return playableAsset.duration; } }

		public void Play(PlayableAsset asset)
		{
			playableAsset=asset;
		}
	}
}
