// Stand-in for the Unity engine: its values, time and the components the scripts use. Nothing is
// rendered, played or loaded: each keeps what it was asked, so that it can be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

public struct Vector2
{
	public float x, y;

	public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Vector3
{
	public float x, y, z;

	public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
	{
		var way = target - current;
		var distance = (float)Math.Sqrt(way.x * way.x + way.y * way.y + way.z * way.z);
		if (distance == 0 || distance <= maxDistanceDelta)
		{
			return target;
		}
		var part = maxDistanceDelta / distance;
		return current + new Vector3(way.x * part, way.y * part, way.z * part);
	}
}

public struct Color
{
	public float r, g, b, a;

	public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
}

public struct Bounds
{
	public Vector3 size;
}

public static class Time
{
	public static float deltaTime, time, timeScale = 1;
}

public static class Random
{
	private static readonly System.Random _random = new System.Random();

	public static int Range(int min, int max) => _random.Next(min, max);
}

public static class Screen
{
	public static int width = 1920, height = 1080;
}

public static class Application
{
	// There are no scenes: a load records the scene asked for, by name or index.
	public static string levelAsked;
	public static int loadedLevel;

	public static void LoadLevel(string name) => levelAsked = name;

	public static void LoadLevel(int index) => levelAsked = index.ToString();
}

public class WaitForSeconds
{
	internal readonly float seconds;

	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class WaitForEndOfFrame { }

public class Camera : Component
{
	public static Camera main;
	public float orthographicSize = 5;

	/// <summary>
	/// Camera.main here is the last Camera made; in Unity it is the enabled camera tagged
	/// MainCamera.
	/// </summary>
	public Camera() => main = this;
}

public class Animator : Component
{
	public float speed = 1;
	// Kept until the engine's part plays them.
	public readonly HashSet<int> triggers = new HashSet<int>();

	/// <summary>
	/// Unlike Unity's stable hash, string.GetHashCode can differ from one run of .NET to the next.
	/// </summary>
	public static int StringToHash(string name) => name.GetHashCode();

	public void SetTrigger(int id) => triggers.Add(id);
}

public class AudioClip { }

public class AudioSource : Component
{
	public AudioClip played;

	public void PlayOneShot(AudioClip clip) => played = clip;
}

public class Sprite
{
	public Bounds bounds;
}

public class SpriteRenderer : Component
{
	public Sprite sprite;
}

public class MeshRenderer : Component
{
	public string sortingLayerName;
	public int sortingOrder;
}
