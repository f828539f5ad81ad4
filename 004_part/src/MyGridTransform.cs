/*
 * Places an entity's transform from its grid cell and direction, using the ground from the root
 * entity. It also relays the component's position and direction change events, passing along the
 * previous value.
 */
using System;
using Common;
using UnityEngine;

public class MyGridTransform : MyComponent<GridTransformComponent, GridTransformComponentInfo>
{
	public MyGridGround myGround
	{
		get
		{
			if (_myGround == null)
			{
				_myGround = myContainer.myRootEntity.GetComponent<MyGridGround>();
			}
			return _myGround;
		}
	}

	private MyGridGround _myGround;

	public Pos2d Grid
	{
		get
		{
			return Component.Pos;
		}
	}

	public Direction Direction
	{
		get
		{
			return Component.Direction;
		}
	}

	public Vector3 Scale
	{
		get
		{
			return transform.localScale;
		}
		// Goes through MyTransform when one is present, so that its scale event fires too, and
		// then raises this class's OnScaleUpdated.
		set
		{
			if (myTransform != null)
			{
				myTransform.Scale = value;
			}
			else
			{
				transform.localScale = value;
			}
			if (OnScaleUpdated != null)
			{
				OnScaleUpdated(this);
			}
		}
	}

	public const float DefTurnTime = 0.15f;
    
    public event Action<MyGridTransform, Pos2d> OnPosUpdated;

    public event Action<MyGridTransform, Direction> OnRotUpdated;

    public event Action<MyGridTransform> OnScaleUpdated;

    /// <summary>
    /// Places the object first and then subscribes, so later component changes are forwarded;
    /// OnDestroy removes the same handlers.
    /// </summary>
    protected override void InitImpl(bool newEntity)
    {
	    SetPositionByGrid(Grid);
	    SetRotationByDirection(Direction);
	    Component.OnPosUpdated += Component_OnPosUpdated;
	    Component.OnDirUpdated += Component_OnDirUpdated;
    }

    protected override void OnDestroy()
    {
	    base.OnDestroy();
	    if (Component != null)
	    {
		    Component.OnPosUpdated -= Component_OnPosUpdated;
		    Component.OnDirUpdated -= Component_OnDirUpdated;
	    }
    }

    private void Component_OnDirUpdated(GridTransformComponent transform, Direction preDir)
    {
	    OnRotUpdated?.Invoke(this, preDir);
    }

    private void Component_OnPosUpdated(GridTransformComponent transform, Pos2d prePos)
    {
	    OnPosUpdated?.Invoke(this, prePos);
    }

    /// <summary>
    /// Rotates Info.RealCenter by the current Direction, scales it by the grid size, and adds it on
    /// x and z to the ground position of the cell.
    /// </summary>
    public Vector3 GridToPosition(Pos2d grid)
    {
	    var centerOffset = MyMath.Rotate(Info.RealCenter, Direction);
	    centerOffset *= Const.GameGridSize;
	    return myGround.GridToPos(grid) + new Vector3(
		       centerOffset.x,
		       0, centerOffset.y);
    }

    public void SetPositionByGrid(Pos2d grid)
	{
		if (myTransform != null)
		{
			myTransform.Position = GridToPosition(grid);
			return;
		}
		transform.localPosition = GridToPosition(grid);
	}

	public void SetRotationByDirection(Direction dir)
	{
		if (myTransform != null)
		{
			myTransform.Rotation = myGround.DirToRotation(dir);
			return;
		}
		transform.localRotation = myGround.DirToRotation(dir);
	}
}
