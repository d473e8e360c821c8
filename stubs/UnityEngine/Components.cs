// Stand-in for Unity's rendering, text, audio and camera components and assets: they hold their
// values and draw nothing; AudioSource logs what it would play.
namespace UnityEngine {
	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }

		/// <summary>
		/// The pivot is dropped, unlike Unity, which keeps it on the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = 100, name = texture.name };
		}
	}

	public class Material : Object {
		public Color color;
		public Texture mainTexture;

		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Mesh : Object {
		public Vector2[] uv;
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Renderer : Component {
		/// <summary>
		/// A plain field shared by whoever assigns it; Unity's material gives the renderer its own
		/// copy when read.
		/// </summary>
		public Material material;
	}

	public class SpriteRenderer : Renderer {
		public Color color = new Color(1, 1, 1);
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;

		public void PlayOneShot(AudioClip clip) {
			Debug.Log("sound " + clip.name + " at volume " + volume);
		}
	}

	// The player's screen unit is one world unit.
	public class Camera : Behaviour {
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}
}
