/*
 * Forwards grid-to-world, world-to-grid and direction-to-rotation conversions unchanged to the
 * bound GridGroundComponent, for callers such as the damage, skill and debug code.
 */
using UnityEngine;
using Common;

public class MyGridGround : MyComponent<GridGroundComponent,GridGroundComponentInfo>
{
    public Vector3 GridToPos(Pos2d grid)
    {
        return Component.GridToPos(grid);
    }

    public Quaternion DirToRotation(Direction dir)
    {
        return Component.DirToRotation(dir);
    }
    public Pos2d PosToGrid(Vector3 pos)
    {
        return Component.PosToGrid(pos);
    }
}
