/*
 * Status component for StatusDieComponent, reaching its MyStatus through MyStatusBase.
 */
using UnityEngine;
using Common;
public class MyStatusDie : MyStatusBase<StatusDieComponent>
{

}
