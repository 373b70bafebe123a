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

	// Draws nothing: keeps the alpha an image is set to, or the one it has reached in a fade over game time.
	public class CanvasRenderer {
		float from = 1, to = 1, start, duration;

		public float GetAlpha() => Time.time >= start + duration ? to : from + (to - from) * (Time.time - start) / duration;

		public void SetAlpha(float alpha) => from = to = alpha;

		internal void Fade(float alpha, float duration) {
			from = GetAlpha();
			to = alpha;
			start = Time.time;
			this.duration = duration;
		}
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
		public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.Fade(alpha, duration);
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
