// Stand-in for Unity's engine (UnityEngine): only what the game's scripts call, enough for them to run.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool onEnabled;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopCoroutines(this);
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object wait;
		internal int frame;
		internal float until;
	}

	// values-only components: no messages
	public class Camera : Behaviour
	{
		public float aspect;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class BoxCollider : Component
	{
		public bool enabled = true;
	}

	public class Canvas : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true until Stop in this stub, since no sound plays; in Unity it turns
		/// false once the clip ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Animation : Behaviour
	{
		public string clip;
		public bool isPlaying;

		public void Play(string clip)
		{
			this.clip = clip;
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Animator : Behaviour
	{
		public int state;
		public bool isPlaying;

		public void Play(int stateHash)
		{
			state = stateHash;
			isPlaying = true;
		}
	}
}
