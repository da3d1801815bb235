// Stand-in for Unity's engine (UnityEngine): the stand-in-only runner that plays frames, messages and coroutines (not Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> list = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int frame;

		public static readonly List<string> errors = new List<string>();

		public static IReadOnlyList<GameObject> objects
		{
			get { return list.AsReadOnly(); }
		}

		public static GameObject FindAny(string name)
		{
			return list.Find(g => g.name == name);
		}

		public static void Reset()
		{
			list.Clear();
			coroutines.Clear();
			errors.Clear();
			frame = 0;
			Time.time = 0;
			Time.deltaTime = 0;
		}

		public static void Step(float dt)
		{
			frame++;
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (var g in list.ToArray())
			{
				foreach (var c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed || !mb.enabled || !g.activeInHierarchy)
					{
						continue;
					}
					if (!mb.started)
					{
						mb.started = true;
						Call(mb, "Start");
						if (mb.destroyed || !mb.enabled || !g.activeInHierarchy)
						{
							continue;
						}
					}
					// Only Start and Update are sent each frame; Unity also sends FixedUpdate and
					// LateUpdate, which this runner never calls.
					Call(mb, "Update");
				}
			}
			foreach (var co in coroutines.ToArray())
			{
				if (co.done)
				{
					continue;
				}
				GameObject g = co.owner.owner;
				if (co.owner.destroyed || g is null || !g.activeInHierarchy)
				{
					co.done = true;
				}
				else if (Ready(co))
				{
					Advance(co);
				}
			}
			coroutines.RemoveAll(co => co.done);
		}

		internal static void Register(GameObject g)
		{
			list.Add(g);
		}

		internal static void Forget(GameObject g)
		{
			foreach (var t in g.transform.children)
			{
				Forget(t.owner);
			}
			g.destroyed = true;
			list.Remove(g);
			foreach (var c in g.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb);
				}
			}
		}

		// g's activeInHierarchy has just become now: tell it and its active descendants
		internal static void Changed(GameObject g, bool now)
		{
			foreach (var c in g.components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					if (now)
					{
						Activate(mb);
					}
					else
					{
						Deactivate(mb);
					}
				}
			}
			foreach (var t in g.transform.children.ToArray())
			{
				if (t.owner.self)
				{
					Changed(t.owner, now);
				}
			}
		}

		internal static void Activate(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.owner.activeInHierarchy)
			{
				mb.onEnabled = true;
				Call(mb, "OnEnable");
			}
		}

		static void Deactivate(MonoBehaviour mb)
		{
			if (mb.onEnabled)
			{
				mb.onEnabled = false;
				Call(mb, "OnDisable");
			}
			StopCoroutines(mb);
		}

		internal static MethodInfo FindMethod(Type type, string name, int count)
		{
			if (methods.TryGetValue((type, name, count), out MethodInfo found))
			{
				return found;
			}
			for (Type t = type; !(t is null) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (var m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name == name && m.GetParameters().Length == count && found == null)
					{
						found = m;
					}
				}
			}
			methods[(type, name, count)] = found;
			return found;
		}

		static void Call(MonoBehaviour mb, string message)
		{
			MethodInfo m = FindMethod(mb.GetType(), message, 0);
			if (m == null)
			{
				return;
			}
			Guard(() =>
			{
				if (m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine)
				{
					mb.StartCoroutine(routine);
				}
			});
		}

		// runs script code; an exception is printed as Unity's console would and the caller goes on
		internal static bool Guard(Action action)
		{
			try
			{
				action();
				return true;
			}
			catch (Exception e)
			{
				string line = e.GetType().Name + ": " + e.Message;
				Console.Out.WriteLine(line);
				Console.Out.WriteLine(e.StackTrace);
				errors.Add(line);
				return false;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null)
			{
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines)
			{
				if (ReferenceEquals(co.owner, owner))
				{
					co.done = true;
				}
			}
		}

		static bool Ready(Coroutine co)
		{
			if (co.wait is Coroutine other)
			{
				return other.done;
			}
			if (frame <= co.frame)
			{
				return false;
			}
			if (co.wait is WaitForSeconds)
			{
				return Time.time >= co.until - 1e-5f;
			}
			if (co.wait is WWW www)
			{
				return www.isDone;
			}
			return true;
		}

		// runs the routine up to its next yield and records what it waits for
		static void Advance(Coroutine co)
		{
			while (true)
			{
				bool more = false;
				if (!Guard(() => more = co.routine.MoveNext()) || !more || co.done)
				{
					co.done = true;
					return;
				}
				object wait = co.routine.Current;
				if (wait is IEnumerator nested)
				{
					wait = StartCoroutine(co.owner, nested);
				}
				if (wait is Coroutine other && other.done)
				{
					continue;
				}
				co.wait = wait;
				co.frame = frame;
				if (wait is WaitForSeconds w)
				{
					co.until = Time.time + w.seconds;
				}
				return;
			}
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Dictionary<Object, Object> map)
		{
			map = map ?? new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			var made = new List<GameObject>();
			GameObject root = Copy(original, null, map, pairs, made);
			root.name = original.name + "(Clone)";
			root.transform.localPosition = position;
			foreach (var (from, to) in pairs)
			{
				for (Type t = from.GetType(); !(t is null) && t != typeof(Component); t = t.BaseType)
				{
					if (t == typeof(MonoBehaviour))
					{
						continue;
					}
					// Every instance field is copied here, private ones included; Unity's
					// Instantiate copies only serialized fields, so the others keep whatever the
					// copy's own construction gave them.
					foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					{
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
			foreach (var g in made)
			{
				if (!g.activeInHierarchy)
				{
					continue;
				}
				foreach (var c in g.components.ToArray())
				{
					if (c is MonoBehaviour mb && !mb.destroyed)
					{
						Activate(mb);
					}
				}
			}
			return root;
		}

		static GameObject Copy(GameObject from, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs, List<GameObject> made)
		{
			var g = new GameObject(from.name);
			g.self = from.self;
			made.Add(g);
			map[from] = g;
			map[from.transform] = g.transform;
			g.transform.localPosition = from.transform.localPosition;
			g.transform.localScale = from.transform.localScale;
			((RectTransform)g.transform).sizeDelta = ((RectTransform)from.transform).sizeDelta;
			if (!(parent is null))
			{
				g.transform.parentTransform = parent;
				parent.children.Add(g.transform);
			}
			foreach (var c in from.components)
			{
				if (c is Transform)
				{
					continue;
				}
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.owner = g;
				g.components.Add(copy);
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (var t in from.transform.children)
			{
				Copy(t.owner, g.transform, map, pairs, made);
			}
			return g;
		}

		// a reference into the copied hierarchy points at its copy; arrays, and lists of objects, are copied
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object copy) ? copy : o;
			}
			Type type = value?.GetType();
			if (value is Array array && array.Rank == 1)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList items && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(type.GetGenericArguments()[0]))
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (var item in items)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			// A List of non-Object items, or any other class instance, ends up shared by the
			// original and the copy here; Unity gives the copy its own instance of a serialized
			// list or serializable class.
			return value;
		}
	}
}
