/*
 * Converts the component's grid path to world points and picks the speed that covers their total
 * length in the component's move time. For example, 2 units over 1 s gives speed 2. It then hands
 * the path to MoveAgent; on removal it stops the agent at the last point.
 */
using Common;
using UnityEngine;
using System.Collections.Generic;

public class MyActionGridMove : MyActionBase<ActionGridMoveComponent>
{
	private MoveAgent myMoveAgent;
	private List<Vector3> myPath;
	private float mySpeed;

	private void Start()
	{
		var realDist = 0f;
		myPath = new List<Vector3>(Component.Path.Count);
		for (int i = 0; i < Component.Path.Count; i++)
		{
			myPath.Add(myApplyEntity.myGridTransform.GridToPosition(Component.Path[i]));
			if (i != 0)
			{
				realDist += Vector3.Distance(myPath[i], myPath[i - 1]);
			}
		}

		mySpeed = realDist / Component.CalcMoveTime();
		myMoveAgent = myApplyEntity.GetComponent<MoveAgent>();
		myMoveAgent.Move(myPath, mySpeed, Common.TimeManager.Instance.GetTime());
	}

	public override void OnRemove(MySerializable userData)
	{
		myMoveAgent.Stop(myPath[myPath.Count - 1]);
	}
}
