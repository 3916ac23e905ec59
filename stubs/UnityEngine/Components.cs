// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI, GUI textures and texts,
// camera, renderer, sound, animation and physics components, with only the members that the
// game's scripts call. Sound, pictures and animations are not played: each keeps what it was
// last asked to play.
namespace UnityEngine
{
	public class GUIStyle
	{
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;

		static Rect Draw(string kind, Rect r, string text)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.x + r.width, r.y + r.height, 0));
			Rect screen = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			Engine.drawn.Add(new Engine.Control(kind, text, screen));
			return screen;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect screen = Draw("button", position, text);
			return Engine.tap.HasValue && screen.Contains(Engine.tap.Value);
		}

		public static void Box(Rect position, string text)
		{
			Draw("box", position, text);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("label", position, text);
		}
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		// The object's position is in viewport units (0 to 1); the inset is added in pixels.
		public Rect screenRect
		{
			get { return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height); }
		}

		public bool HitTest(Vector3 screenPosition)
		{
			return gameObject.activeInHierarchy && screenRect.Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip lastPlayed;

		public void PlayOneShot(AudioClip clip)
		{
			lastPlayed = clip;
		}
	}

	public class Animation : Behaviour
	{
		public string lastPlayed;

		public void Play(string animation)
		{
			lastPlayed = animation;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;

		// A force acting over one fixed step.
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * (Time.fixedDeltaTime / mass);
		}
	}

	// A sphere.
	public class Collider : Component
	{
		public bool isTrigger;
		public float radius = 0.5f;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}
}
