/*
 * Holds one inspector-set integer and creates a CSLeaker for itself in Awake.
 */
using UnityEngine;

public class IntParam : MonoBehaviour
{
    public int Param;

    protected CSLeaker __leaker;
    void Awake()
    {
        __leaker = CSLeaker.Create(this);
    }
}
