// A plain stand-in of the Unity engine: the device's input and platform, set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		/// <summary>Whether the left button is held; down and up are seen in the frame it changes.</summary>
		public static bool mouseHeld;
		public static readonly List<Touch> touches = new List<Touch>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 acceleration;
		static bool wasHeld, down, up;

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		internal static void NextFrame()
		{
			down = mouseHeld && !wasHeld;
			up = wasHeld && !mouseHeld;
			wasHeld = mouseHeld;
		}

		internal static void Reset()
		{
			mousePosition = acceleration = Vector3.zero;
			mouseHeld = wasHeld = down = up = false;
			touches.Clear();
			axes.Clear();
		}
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsEditor, OSXEditor, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	}
}
