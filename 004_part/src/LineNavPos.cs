/*
 * Editor gizmo for a navigation node. It draws a small blue sphere at the node and a line to each
 * non-null connection; a pair linked both ways is drawn twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineNavPos : MonoBehaviour
{
    public List<LineNavPos> Connections;


    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position, 0.1f);

        if (Connections != null)
        {
            foreach (LineNavPos connect in Connections)
            {
                if (connect == null)
                {
                    continue;
                }

                Gizmos.DrawLine(transform.position, connect.transform.position);
            }
        }
    }
}
