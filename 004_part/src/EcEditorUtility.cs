/*
 * Static helpers for scene objects and grid positions. They reset a transform, collect components
 * from direct active children, and find the nearest distance or the bounding box over lists of
 * Pos2d values. The methods are independent and share no state.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

public class EcEditorUtility
{
    /// <summary>
    /// Sets local position to zero, rotation to identity and scale to one, so the object sits
    /// exactly at its parent's origin.
    /// </summary>
    public static void ResetPos(GameObject go)
    {
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }

    public static List<T> FindComponentsInTopChildren<T>(GameObject go) where T : MonoBehaviour
    {
        List<T> list = new List<T>();

        // Iterating a Transform visits only direct children, not deeper descendants; a child is
        // skipped by its own activeSelf flag.
        foreach (Transform tr in go.transform)
        {
            if (tr.gameObject.activeSelf == false)
            {
                continue;
            }

            T comp = tr.GetComponent<T>();
            if (comp != null)
            {
                list.Add(comp);
            }

        }
        return list;
    }

    public static int Distance(Pos2d pos, List<Pos2d> ranges)
    {
        // An empty list returns int.MaxValue, so "no ranges" reads as infinitely far.
        int distance = int.MaxValue;

        foreach (Pos2d range in ranges)
        {
            int tmpDistance = Pos2d.Distance(pos, range);
            if (tmpDistance < distance)
            {
                distance = tmpDistance;
            }
        }
        return distance;
    }

    public static float RealDistance(Pos2d pos, List<Pos2d> ranges)
    {
        // Works like Distance but uses Pos2d.RealDistance; an empty list yields float.MaxValue.
        float distance = float.MaxValue;

        foreach (Pos2d range in ranges)
        {
            float tmpDistance = Pos2d.RealDistance(pos, range);
            if (tmpDistance < distance)
            {
                distance = tmpDistance;
            }
        }
        return distance;
    }

    public static void CalcMinMax(List<Pos2d> list, out Pos2d min, out Pos2d max)
    {
        // Starting from opposite extremes lets the first element set both bounds. An empty list
        // leaves min at (MaxValue, MaxValue) and max at (MinValue, MinValue). Example: points
        // (2,5) and (4,1) give min (2,1) and max (4,5).
        min = new Pos2d(int.MaxValue, int.MaxValue);
        max = new Pos2d(int.MinValue, int.MinValue);
        foreach (Pos2d r in list)
        {
            if (r.X < min.X)
            {
                min.X = r.X;
            }

            if (r.Y < min.Y)
            {
                min.Y = r.Y;
            }

            if (r.X > max.X)
            {
                max.X = r.X;
            }

            if (r.Y > max.Y)
            {
                max.Y = r.Y;
            }
        }

    }
}
