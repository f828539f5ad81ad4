/*
 * Status component for StatusPropComponent and its info, reaching its MyStatus through
 * MyStatusBase.
 */
using UnityEngine;
using Common;

public class MyStatusProp : MyStatusBase<StatusPropComponent,StatusPropComponentInfo>
{

}
