// Stand-in for the Unity engine, not Unity itself: the components, UI, social and scene services, with only
// what the game's scripts, the example and the tests call. Nothing is drawn or played: each keeps its state.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public class Camera : Behaviour {
		public Color backgroundColor;
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	// Plays until the clip's length has passed in game time.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		float endsAt = -1;

		public bool isPlaying => Time.time < endsAt;

		public void Play() => endsAt = Time.time + clip.length;
	}

	public class Material : Object {
	}

	public class MeshRenderer : Component {
		public Material material;
		public bool enabled = true;
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public static class Social {
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active.localUser;

		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();

		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
	}

	public class Image : MonoBehaviour {
		public float alpha = 1;

		// Keeps the alpha it fades to.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public static class SceneManager {
		// Done at the end of the frame.
		public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;

		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
	}
}
