// Stand-in for the rest of the UnityEngine API that the scripts call: time, input, levels, saved prefs, log,
// and audio, animation, particles, lights, projectors, renderers, materials and textures as plain state that
// the scripts set and read (no sound, no pixels).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool mouseDown;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		/// <summary>
		/// Only button 0 can ever report a press here, while Unity also reports the other mouse
		/// buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button) => button == 0 && mouseDown;
		public static bool GetKey (KeyCode key) => keys.Contains (key);
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>Loads level n at the end of the frame.</summary>
		public static void LoadLevel (int n) => Host.levelToLoad = n;
		public static void Quit ()
		{
			Host.QuitRequested = true;
			Host.Say ("Application.Quit");
		}
		public static void OpenURL (string url) => Host.Say ("Application.OpenURL " + url);
	}

	/// <summary>Saved progress, kept for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int> ();
		public static bool HasKey (string key) => values.ContainsKey (key);
		public static int GetInt (string key) => values.TryGetValue (key, out var v) ? v : 0;
		public static void SetInt (string key, int value) => values [key] = value;
	}

	public static class Debug
	{
		/// <summary>
		/// A null message throws here through ToString, whereas Unity's Debug.Log prints it as
		/// Null.
		/// </summary>
		public static void Log (object message) => Host.Say (message.ToString ());
		public static void DrawRay (Vector3 start, Vector3 dir) { }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
	public class NavMeshAgent : Behaviour { }
	public enum PrimitiveType { Sphere }

	public class AudioClip : Object { public float length; }
	public class AnimationClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop, playOnAwake = true;
		public float pitch = 1, maxDistance = 500;
		public bool isPlaying { get; private set; }
		public int oneShots;
		/// <summary>
		/// isPlaying stays true until Stop, even with no clip and long after a clip would have
		/// ended. In Unity it turns false when playback ends.
		/// </summary>
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
		public void PlayOneShot (AudioClip clip) => oneShots++;
		internal override string Shown => isPlaying || oneShots > 0 || mute ?
			$"sound{(isPlaying ? " playing " + clip : "")}{(oneShots > 0 ? $" {oneShots} shots" : "")}{(mute ? " muted" : "")}" : null;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public string playing;
		public void Play () => playing = clip?.name;
		public void Play (string animation) => playing = animation;
		internal override string Shown => playing == null ? null : "animation " + playing;
	}

	public class Light : Behaviour
	{
		internal override string State => "light " + (enabled ? "on" : "off");
	}

	public class ParticleSystem : Component
	{
		public float duration = 1;
		double started;
		public bool isStopped => Host.now - started >= duration - 1e-6;
		internal override void Woken () => started = Host.now;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		public void SetFloat (string property, float value) => values [property] = value;
		public void SetTexture (string property, Texture value) => values [property] = value;
		public override string ToString () => string.Join (", ", values.Select (v => $"{v.Key} {v.Value}").Prepend (color.Equals (Color.white) ? name : "color " + color).Where (s => s != null));
	}

	public class Projector : Behaviour
	{
		public Material material;
		internal override string Shown => "projector " + material.color;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material () };
		internal override string State => enabled ? "colour " + string.Join (" ", materials.Select (m => m.color)) : "invisible";
	}

	public class Texture : Object { }

	public class RenderTexture : Texture
	{
		/// <summary>What Graphics.Blit drew into it, and through which material.</summary>
		public Texture source;
		public Material material;
	}

	public static class Graphics
	{
		public static void Blit (Texture source, RenderTexture dest, Material mat)
		{
			dest.source = source;
			dest.material = mat;
		}
	}
}

namespace UnityEngine.UI { }
