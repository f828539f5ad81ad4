/*
 * Lets skill code tell listeners on this agent when a skill is applied or ends.
 */
using System;
using Common;

public class MySkillAgent : MyComponent<SkillAgentComponent, SkillAgentComponentInfo>
{
	public event Action<MySkill> OnSkillApply;
	
	public event Action<MySkill> OnSkillEnd;

	public void NotifySkillApply(MySkill skill)
	{
		if (OnSkillApply != null)
		{
			OnSkillApply(skill);
		}
	}

	public void NotifySkillEnd(MySkill skill)
	{
		if (OnSkillEnd != null)
		{
			OnSkillEnd(skill);
		}
	}
}
