/*
 * Status component for StatusHitSkillComponent and its info, reaching its MyStatus through
 * MyStatusBase.
 */
using UnityEngine;
using Common;
public class MyStatusHitSkill : MyStatusBase<StatusHitSkillComponent,StatusHitSkillComponentInfo>
{

}
