// Replacement for the Curvy spline plug-in, only the members the game calls. A CurvySpline passes
// through its control points (its child transforms, in order) in straight pieces; a TF is a share
// of its length. FollowSpline moves its transform along Spline at Speed units a second and keeps
// CurrentTF; FollowSplineAndLookAt also turns to LookAtTarget. SplinePathMeshBuilder would build a
// render mesh: here it keeps FromTF and ToTF, and Refresh builds nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum CurvyInterpolation
{
	Linear
}

public class CurvySpline : MonoBehaviour
{
	private Vector3[] _points;
	private float[] _distances;

	public CurvyInterpolation Interpolation = CurvyInterpolation.Linear;

	public float Length
	{
		get
		{
			Refresh(false);
			return _distances[_distances.Length - 1];
		}
	}

	public void RefreshImmediately()
	{
		Refresh(true);
	}

	private void Refresh(bool force)
	{
		if (_points != null && !force)
		{
			return;
		}
		_points = Enumerable.Range(0, transform.childCount).Select(i => transform.GetChild(i).position).ToArray();
		_distances = new float[_points.Length];
		for (int i = 1; i < _points.Length; i++)
		{
			_distances[i] = _distances[i - 1] + Vector3.Distance(_points[i - 1], _points[i]);
		}
	}

	public Vector3 Interpolate(float tf, CurvyInterpolation interpolation = CurvyInterpolation.Linear)
	{
		int segment = Segment(tf);
		float start = _distances[segment], end = _distances[segment + 1];
		return Vector3.Lerp(_points[segment], _points[segment + 1], end > start ? (tf * Length - start) / (end - start) : 0f);
	}

	public Quaternion GetOrientationFast(float tf)
	{
		int segment = Segment(tf);
		return Quaternion.LookRotation(_points[segment + 1] - _points[segment]);
	}

	private int Segment(float tf)
	{
		float distance = Mathf.Clamp01(tf) * Length;
		int segment = 0;
		while (segment < _points.Length - 2 && _distances[segment + 1] < distance)
		{
			segment++;
		}
		return segment;
	}
}

public class SplinePathMeshBuilder : MonoBehaviour
{
	public float FromTF;
	public float ToTF;

	public void Refresh()
	{
	}
}

namespace FluffyUnderware.Curvy
{
	public class FollowSpline : MonoBehaviour
	{
		private CurvySpline _spline;

		public float Speed;

		public float CurrentTF { get; private set; }

		/// <summary>A new spline puts the follower at its start.</summary>
		public CurvySpline Spline
		{
			get { return _spline; }
			set
			{
				_spline = value;
				CurrentTF = 0f;
				if (value)
				{
					transform.position = value.Interpolate(0f);
				}
			}
		}

		protected virtual void Update()
		{
			if (!_spline)
			{
				return;
			}
			CurrentTF = Mathf.Clamp01(CurrentTF + Speed * Time.deltaTime / _spline.Length);
			transform.position = _spline.Interpolate(CurrentTF);
		}
	}
}

namespace FluffyUnderware.Curvy.Examples
{
	public class FollowSplineAndLookAt : FollowSpline
	{
		public Transform LookAtTarget;

		protected override void Update()
		{
			base.Update();
			if (LookAtTarget)
			{
				transform.LookAt(LookAtTarget);
			}
		}
	}
}

namespace FluffyUnderware.Curvy.Utils
{
	public static class CurvyUtility
	{
		public static float DeltaTime
		{
			get { return Time.deltaTime; }
		}

		/// <summary>Editor timing; the player has only its frame time.</summary>
		public static void SetEditorTiming()
		{
		}
	}

	public class HashTuple<T1, T2, T3>
	{
		private readonly object[] _items;

		public HashTuple(T1 item1, T2 item2, T3 item3)
		{
			_items = new object[] { item1, item2, item3 };
		}

		public override int GetHashCode()
		{
			return _items.Aggregate(17, (hash, item) => hash * 31 + (item == null ? 0 : item.GetHashCode()));
		}
	}

	public class HashTuple<T1, T2, T3, T4> : HashTuple<T1, T2, T3>
	{
		private readonly T4 _item4;

		public HashTuple(T1 item1, T2 item2, T3 item3, T4 item4) : base(item1, item2, item3)
		{
			_item4 = item4;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode() * 31 + (_item4 == null ? 0 : _item4.GetHashCode());
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class LabelAttribute : PropertyAttribute
	{
		public string Tooltip;
	}
}
