/*
 * After the base Awake, takes the AnimationController from the same object when none was assigned.
 */
using Common;
using UnityEngine;

public class MyCharacter : MyComponent<CharacterComponent>
{
	public AnimationController myAnimationController;

	protected override void Awake()
	{
		base.Awake();
		if (myAnimationController == null)
		{
			myAnimationController = GetComponent<AnimationController>();
		}
	}
}
