/*
 * Resizes its own RectTransform around myChild plus padding. Which UIUtils helper it uses depends
 * on whether width, height or both are active, and min and max bounds are passed along.
 * GeneratePadding is an editor helper that derives the four padding values from the current
 * layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeSizeWrap : FreeSizeBase
{
	public RectTransform myChild;
	public float myPaddingTop;
	public float myPaddingButtom;
	public float myPaddingLeft;
	public float myPaddingRight;
	public float myMinX;
	public float myMinY;
	public float myMaxX;
	public float myMaxY;
	public SpriteAlignment myAlign;

	public bool myWidthActive = true;
	public bool myHeightActive = true;

	protected override void ResizeImpl()
	{
		if (myChild == null)
			return;

		// With both flags off the size is left unchanged. The single-axis calls get myMinX and
		// myMinY but no maximums.
		if (myWidthActive && myHeightActive)
		{
			UIUtils.SetOutterSizeByInner(transform as RectTransform, myChild, myAlign, myPaddingLeft, myPaddingRight, myPaddingTop, myPaddingButtom, myMinX, myMinY, myMaxX, myMaxY);
		}
		else if (myWidthActive)
		{
			UIUtils.SetOutterWidthByInner(transform as RectTransform, myChild, myAlign, myPaddingLeft, myPaddingRight, myMinX, myMinY);
		}
		else if (myHeightActive)
		{
			UIUtils.SetOutterHeightByInner(transform as RectTransform, myChild, myAlign, myPaddingTop, myPaddingButtom, myMinX, myMinY);
		}
	}
		
	/// <summary>
	/// Takes each edge as the centre plus or minus half of sizeDelta: a parent 200 tall with a
	/// child 100 tall at y 20 gives top padding 100-70 = 30 and bottom padding -30-(-100) = 70.
	/// </summary>
	[ContextMenu("generate padding")]
	public void GeneratePadding()
	{
		RectTransform self = transform as RectTransform;
		RectTransform child = myChild;
		
		float leftOfMother = - self.sizeDelta.x / 2;
		float rightOfMother = self.sizeDelta.x / 2;
		float topOfMother = self.sizeDelta.y / 2;
		float buttomOfMother = - self.sizeDelta.y / 2;
		
		float leftOfChild = child.localPosition.x - child.sizeDelta.x / 2;
		float rightOfChild = child.localPosition.x + child.sizeDelta.x / 2;
		float topOfChild = child.localPosition.y + child.sizeDelta.y / 2;
		float buttomOfChild = child.localPosition.y - child.sizeDelta.y / 2;
		
		myPaddingTop = topOfMother - topOfChild;
		myPaddingLeft = leftOfChild - leftOfMother;
		myPaddingRight = rightOfMother - rightOfChild;
		myPaddingButtom = buttomOfChild - buttomOfMother;
	}
}
