// Stand-in for the Unity engine: its objects, messages, life cycle and coroutines, run frame by
// frame by the code that plays the engine's part. Only what the scripts and the start call is here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public enum Space { World, Self }

// Not Unity's: the player loop, for the code that plays the engine's part.
public static class Engine
{
	internal static readonly List<MonoBehaviour> behaviours = new();
	internal static readonly List<Coroutine> routines = new();

	public static void Clear()
	{
		behaviours.Clear();
		routines.Clear();
	}

	public static void RunFrame(float seconds)
	{
		Time.deltaTime = seconds * Time.timeScale;
		Time.time += Time.deltaTime;
		// Calls Start and Update only. This stub has no enabled flag, LateUpdate or FixedUpdate,
		// which Unity has.
		foreach (var behaviour in behaviours.ToList().Where(b => b.gameObject.activeInHierarchy))
		{
			if (!behaviour._started)
			{
				behaviour._started = true;
				behaviour.Call("Start", null);
			}
			behaviour.Call("Update", null);
		}
		foreach (var routine in routines.ToList())
		{
			if (routines.Contains(routine) && Time.time >= routine.resumeAt)
			{
				routine.Step();
			}
		}
	}
}

public sealed class Coroutine
{
	internal MonoBehaviour owner;
	internal IEnumerator routine;
	internal float resumeAt;

	internal void Step()
	{
		if (!routine.MoveNext())
		{
			Engine.routines.Remove(this);
			return;
		}
		// WaitForEndOfFrame, and anything else, resumes at the next turn.
		resumeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
	}
}

public class GameObject
{
	public string name;
	public readonly Transform transform;
	internal readonly List<Component> components = new();

	public bool activeSelf { get; private set; } = true;

	public bool activeInHierarchy =>
		activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

	public GameObject(string name, params Type[] components)
	{
		this.name = name;
		transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
		foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
		{
			AddComponent(type);
		}
	}

	public Component AddComponent(Type type)
	{
		var component = (Component)Activator.CreateInstance(type);
		component.gameObject = this;
		components.Add(component);
		if (component is MonoBehaviour behaviour)
		{
			Engine.behaviours.Add(behaviour);
			if (activeInHierarchy)
			{
				behaviour.Awaken();
			}
		}
		return component;
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	/// <summary>
	/// Unlike Unity, activating only calls Awake, once, with no OnEnable or OnDisable. Deactivating
	/// doesn't stop the object's coroutines, which Unity does.
	/// </summary>
	public void SetActive(bool value)
	{
		activeSelf = value;
		foreach (var behaviour in Active<MonoBehaviour>(transform.Below()).ToList())
		{
			behaviour.Awaken();
		}
	}

	internal static IEnumerable<T> Active<T>(IEnumerable<GameObject> objects) =>
		objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
}

public class Component
{
	public GameObject gameObject { get; internal set; }

	public Transform transform => gameObject.transform;

	public T GetComponent<T>() => gameObject.GetComponent<T>();

	public T GetComponentInChildren<T>() => GameObject.Active<T>(transform.Below()).FirstOrDefault();

	public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
		Send(new[] { gameObject }, methodName, value, options);

	public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

	public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
		Send(transform.Below(), methodName, parameter, options);

	public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
		Send(transform.Above(), methodName, value, options);

	private static void Send(IEnumerable<GameObject> objects, string methodName, object value, SendMessageOptions options)
	{
		// Count, not Any: every receiver gets the message.
		if (GameObject.Active<MonoBehaviour>(objects).ToList().Count(r => r.Call(methodName, value)) == 0
			&& options == SendMessageOptions.RequireReceiver)
		{
			Console.Error.WriteLine($"SendMessage {methodName} has no receiver!");
		}
	}
}

public class Transform : Component, IEnumerable
{
	private readonly List<Transform> _children = new();
	public Vector3 localPosition;
	public Vector3 localScale = new Vector3(1, 1, 1);

	public Transform parent { get; private set; }

	public Vector3 position
	{
		// World position here is just the sum of local positions; Unity also applies each parent's
		// rotation and scale.
		get => parent == null ? localPosition : parent.position + localPosition;
		set => localPosition = parent == null ? value : value - parent.position;
	}

	public void SetParent(Transform parent)
	{
		var world = position;
		this.parent?._children.Remove(this);
		this.parent = parent;
		parent?._children.Add(this);
		position = world;
	}

	// Nothing rotates here, so both spaces move the same way.
	public void Translate(float x, float y, float z, Space relativeTo) => localPosition += new Vector3(x, y, z);

	public IEnumerator GetEnumerator() => _children.GetEnumerator();

	internal IEnumerable<GameObject> Below() => _children.SelectMany(c => c.Below()).Prepend(gameObject);

	internal IEnumerable<GameObject> Above() => parent == null ? new[] { gameObject } : parent.Above().Prepend(gameObject);
}

public class RectTransform : Transform { }

public class MonoBehaviour : Component
{
	private const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	internal bool _awoken, _started;

	internal void Awaken()
	{
		if (!_awoken)
		{
			_awoken = true;
			Call("Awake", null);
		}
	}

	internal bool Call(string methodName, object value)
	{
		var method = GetType().GetMethod(methodName, Methods);
		method?.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
		return method != null;
	}

	public Coroutine StartCoroutine(IEnumerator routine)
	{
		var coroutine = new Coroutine { owner = this, routine = routine };
		Engine.routines.Add(coroutine);
		coroutine.Step();
		return coroutine;
	}

	public Coroutine StartCoroutine(string methodName) =>
		StartCoroutine((IEnumerator)GetType().GetMethod(methodName, Methods).Invoke(this, null));

	public void StopAllCoroutines() => Engine.routines.RemoveAll(c => c.owner == this);
}
