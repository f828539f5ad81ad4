/*
 * Attribute placed on playable classes naming one or two component types the playable works on.
 * GetApplyComponent returns the first type's component on a GameObject, or else the second's.
 */
using UnityEngine;

public class MyPlayableApplyAttribute : System.Attribute
{
    public System.Type myType;
    public System.Type myType2;
    public MyPlayableApplyAttribute(System.Type type)
    {
        myType = type;
    }

    public MyPlayableApplyAttribute(System.Type type1,System.Type type2)
    {
        myType = type1;
        myType2 = type2;
    }

    public Component GetApplyComponent(GameObject go)
    {
        var cmp = go.GetComponent(myType);
        if(cmp!=null)
        {
            return cmp;
        }
        cmp = go.GetComponent(myType2);
        return cmp;
    }
}
