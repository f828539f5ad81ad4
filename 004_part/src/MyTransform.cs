/*
 * Wraps this object's local position, rotation and scale, and raises an event on every assignment,
 * even of an unchanged value.
 */
using System;
using Common;
using UnityEngine;

public class MyTransform : MyComponent<TransformComponent, EcComponentInfo>
{
	public Vector3 Position
	{
		get
		{
			return transform.localPosition;
		}
		set
		{
			transform.localPosition = value;
			if (OnPosUpdated != null)
			{
				OnPosUpdated(this);
			}
		}
	}

	public Quaternion Rotation
	{
		get
		{
			return transform.localRotation;
		}
		set
		{
			transform.localRotation = value;
			if (OnRotUpdated != null)
			{
				OnRotUpdated(this);
			}
		}
	}

	public Vector3 Scale
	{
		get
		{
			return transform.localScale;
		}
		set
		{
			transform.localScale = value;
			if (OnScaleUpdated != null)
			{
				OnScaleUpdated(this);
			}
		}
	}

	public event Action<MyTransform> OnPosUpdated;

	public event Action<MyTransform> OnRotUpdated;

	public event Action<MyTransform> OnScaleUpdated;

	private Coroutine myTurnCoro;

	/// <summary>
	/// Position and rotation come from the component only when there is no grid transform, which
	/// places the object itself; scale always comes from the component.
	/// </summary>
	protected override void InitImpl(bool newEntity)
	{
		if (myGridTransform == null)
		{
			Position = Component.Position;
			Rotation = Component.Rotation;
		}
		Scale = Component.Scale;
	}
}
