// Stand-in for Unity's engine (UnityEngine): only what the game's scripts call, enough for them to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// Destruction is immediate in this stub and sends neither OnDisable nor OnDestroy; Unity
		/// waits until the end of the current frame and sends both.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is null || o.destroyed)
			{
				return;
			}
			if (o is GameObject g)
			{
				g.transform.parentTransform?.children.Remove(g.transform);
				Engine.Forget(g);
			}
			else if (o is Component c && !(c is Transform))
			{
				c.owner?.components.Remove(c);
				c.destroyed = true;
				if (c is MonoBehaviour mb)
				{
					Engine.StopCoroutines(mb);
				}
			}
		}

		/// <summary>
		/// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			if (original is GameObject g)
			{
				return (T)(Object)Engine.Clone(g, position, null);
			}
			if (original is Component c)
			{
				var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				Engine.Clone(c.gameObject, position, map);
				return (T)map[c];
			}
			throw new NotSupportedException("Instantiate of " + original?.GetType().Name);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !(o is null) && !o.destroyed;
		}

		public override bool Equals(object other)
		{
			if (other is Object o)
			{
				return this == o;
			}
			return other is null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool self = true;

		public GameObject(string name)
		{
			this.name = name;
			var t = new RectTransform();
			t.owner = this;
			transform = t;
			components.Add(t);
			Engine.Register(this);
		}

		public Transform transform { get; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return self; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !self)
				{
					return false;
				}
				var p = transform.parentTransform;
				return p is null || p.owner.activeInHierarchy;
			}
		}

		public bool active
		{
			get { return self; }
			set { SetActive(value); }
		}

		public static GameObject Find(string name)
		{
			foreach (var g in Engine.list)
			{
				if (g.name == name && g.activeInHierarchy)
				{
					return g;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			foreach (var c in components)
			{
				if (c is T t)
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy)
			{
				Engine.Activate(mb);
			}
			return c;
		}

		public void SetActive(bool value)
		{
			if (value == self)
			{
				return;
			}
			bool was = activeInHierarchy;
			self = value;
			bool now = activeInHierarchy;
			if (was != now)
			{
				Engine.Changed(this, now);
			}
		}

		public void SendMessage(string method, object arg = null)
		{
			bool received = false;
			int count = arg == null ? 0 : 1;
			foreach (var c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed)
				{
					continue;
				}
				MethodInfo m = Engine.FindMethod(mb.GetType(), method, count);
				if (m == null)
				{
					continue;
				}
				received = true;
				Engine.Guard(() =>
				{
					object[] args = null;
					if (count == 1)
					{
						Type p = m.GetParameters()[0].ParameterType;
						object value = arg;
						if (arg is string s && p != typeof(string) && p != typeof(object))
						{
							value = Convert.ChangeType(s, p, CultureInfo.InvariantCulture);
						}
						args = new object[] { value };
					}
					object result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
					if (result is IEnumerator routine)
					{
						mb.StartCoroutine(routine);
					}
				});
			}
			if (!received)
			{
				Console.Out.WriteLine("SendMessage " + method + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner?.name; }
			set
			{
				if (!(owner is null))
				{
					owner.name = value;
				}
			}
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub: setting it sends neither OnEnable nor OnDisable, unlike
		/// Unity, which sends them when the value changes on an active object.
		/// </summary>
		public bool enabled = true;
	}
}
