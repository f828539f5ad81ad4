/*
 * A MyComponent subclass for PassiveSkillAgentComponent that adds no members.
 */
using Common;

public class MyPassiveSkillAgent : MyComponent<PassiveSkillAgentComponent, PassiveSkillAgentComponentInfo>
{

}
