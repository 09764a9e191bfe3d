// Stand-in for the Unity engine (no rendering, no physics simulation), written for this game's scripts:
// particles, animation, 3D text, sound and the camera keep their settings and play state only; nothing is
// drawn or heard. The camera maps screen points to the world.
namespace UnityEngine
{
	/// <summary>A particle effect: colour and play state (no particles).</summary>
	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Simulate(float _t, bool _withChildren, bool _restart)
		{
		}
	}

	/// <summary>An animation player; remembers the last state asked for.</summary>
	public class Animator : Behaviour
	{
		private string mStateName;
		public void Play(string _stateName) => mStateName = _stateName;
	}

	/// <summary>A text drawn in the scene.</summary>
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	/// <summary>A sound player: settings and play state (no audio).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void PlayDelayed(float _delay) => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	/// <summary>A sound asset (a named blank here).</summary>
	public class AudioClip : Object
	{
		public AudioClip(string _name) => mName = _name;
	}

	/// <summary>An orthographic camera.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>The first active, enabled camera tagged "MainCamera".</summary>
		public static Camera main =>
			(Camera)Engine.sAll.Find(c => c is Camera k && k.mState == 0 && k.mEnabled && k.gameObject.activeInHierarchy && k.tag == "MainCamera");
		/// <summary>Screen centre maps to the camera's x, y; the screen height spans 2 * orthographicSize; z adds to the camera's.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 _p)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (_p.x - Screen.width * 0.5f) * unit, c.y + (_p.y - Screen.height * 0.5f) * unit, c.z + _p.z);
		}
	}
}
