// A plain stand-in of the Unity engine: sound, sprites, textures and UI. Nothing is drawn or heard.
namespace UnityEngine
{
	public static class GUI
	{
		public static int depth;
		public static void DrawTexture(Rect position, Texture2D image) { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Sprite : Object { }

	public class Texture2D : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
