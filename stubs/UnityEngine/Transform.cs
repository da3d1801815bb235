// Stand-in for Unity's engine (UnityEngine): only what the game's scripts call, enough for them to run.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// World position here is only the parents' positions added to localPosition; Unity's
			// Transform also applies parent rotation and scale.
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			for (var t = p; !(t is null); t = t.parentTransform)
			{
				if (ReferenceEquals(t, this))
				{
					return;
				}
			}
			bool was = owner.activeInHierarchy;
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = world;
			}
			bool now = owner.activeInHierarchy;
			if (was != now)
			{
				Engine.Changed(owner, now);
			}
		}

		public Transform Find(string name)
		{
			foreach (var c in children)
			{
				if (c.name == name)
				{
					return c;
				}
			}
			return null;
		}

		public Transform GetChild(int i)
		{
			return children[i];
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
