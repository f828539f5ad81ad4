namespace Common
{
	/// <summary>
	/// HomeFurnitureRepaired follows Stage, so its value is 3.
	/// </summary>
	public enum LimitCondition
	{
		Jingjie = 0,			//境界限制
		Level = 1,				//等级限制
		Stage = 2,				//关卡限制
		HomeFurnitureRepaired,	//家园修复
	}
}
