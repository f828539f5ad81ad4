/*
 * A vertical ScrollRect that virtualises a list of items of varying height. Only items near the
 * visible window are created from myItemPrefab; each is filled through OnFillData with its overall
 * index and recycled through a cache. myUsedItems holds the live items in order, covering overall
 * indices myStartIndex up to but not including myEndIndex, out of myCount. Update watches the
 * content's y, adds items at the edge coming into view and recycles items far outside it;
 * UpdateRect then resizes and recentres the content around the live items and shifts the items
 * back, so nothing moves on screen. The drag and velocity overrides take those shifts out so that
 * dragging and inertia stay smooth.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System;

public class FreeSizeScrollRect : UnityEngine.UI.ScrollRect
{
	public bool myAlignBottom = true;//是向上对齐还是向下对齐,向上对齐的话,有几个先出几个，而向下对齐则相反
	public float mySpacing;
	public GameObject myItemPrefab;
	/// <summary>
	/// Receives each pooled item and its overall index and must set the item's content and size,
	/// because sizeDelta is read right afterward to place the item; it is invoked without a null
	/// check.
	/// </summary>
	public Action<GameObject, int> OnFillData;
    public TextAlignment myItemAlignment;

	private List<GameObject> myCachedItems = new List<GameObject>();
	private List<GameObject> myUsedItems = new List<GameObject>();
	/// <summary>
	/// Content y at the last check; Update compares the current y with it to detect scrolling.
	/// </summary>
	private float myPrePos;	
	private int myStartIndex = 0;		//myUsedItems的下标对应在整体下标中的位置，myUsedItems[0] 的整体下标的位置
	/// <summary>
	/// Exclusive end index: the live items are overall indices myStartIndex to myEndIndex - 1.
	/// </summary>
	private int myEndIndex = 0;
	private int myCount;
	
	/// <summary>
	/// Content position, view length and window start captured at setup. Init restores them and
	/// SetVisibleLength replaces them.
	/// </summary>
	private Vector3 myInitPosition;
	private float myInitVisibleLength;
	private float myInitVisiblePosBegin;
	
	private float myVisibleLength;		//可见区域长度
	private float myVisiblePosBegin;	//可见区域起点的位置
	/// <summary>
	/// Sum of the content shifts UpdateRect makes during a drag. OnDrag adds it back because the
	/// base drag sets the content position from where the drag began.
	/// </summary>
	private Vector3 myDragFix;
	private bool myDragging;
	private Vector3 myPreVelocityPos;
	/// <summary>
	/// Content shift from the latest UpdateRect, subtracted in LateUpdate so that it does not count
	/// as drag speed.
	/// </summary>
	private Vector3 myVelocityFix;
	private bool myRectInited = false;

    public int Count
    {
        get
        {
            return myCount;
        }
    }

    public bool Dragging
    {
        get {
            return myDragging;
        }
    }

    protected override void Awake()
    {
		base.Awake();
		InitRect();
    }

	/// <summary>
	/// Runs only once. It captures the content's x with y 0, takes the view height as the visible
	/// length, and starts the window at minus half that height.
	/// </summary>
	private void InitRect()
	{
		if (myRectInited)
			return;

		myRectInited = true;
		if (mRect != null)
		{
			RectTransform self = transform as RectTransform;
			myInitPosition = new Vector3(mRect.localPosition.x, 0);
			myInitVisibleLength = self.rect.height;
			myInitVisiblePosBegin = -self.rect.height/2;
		}
	}

	/// <summary>
	/// Only grows the count. The first call on an empty list runs Init to build items; later calls
	/// leave the new items to be created by Update as they scroll into view.
	/// </summary>
	public void AddContentEnd(int count)
	{
		myCount += count;
		if (myCount == count)
		{
			Init(myCount);
		}
	}

	/// <summary>
	/// Shifts the index window down without touching live items, so they map to lower overall
	/// indices; removing 2 turns start 5, end 9 into 3, 7.
	/// </summary>
	public void RemoveContentBegin(int count)
	{
		myStartIndex -= count;
		myEndIndex -= count;
		myCount -= count;
	}

	/// <summary>
	/// Resets the content to its captured position and height, recycles all live items, then fills
	/// the view. With myAlignBottom both indices start at myCount and InitUI builds upward;
	/// otherwise both start at 0 and it builds downward.
	/// </summary>
	public void Init(int count)
	{
		InitRect();
		Clear();
		myCount = count;
		if (myAlignBottom)
		{
			myStartIndex = myCount;
			myEndIndex = myCount;
		}
		else
		{
			myStartIndex = 0;
			myEndIndex = 0;
		}
		
		//init content rect
		mRect.localPosition = myInitPosition;
		mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, myInitVisibleLength);

		//init inner rect 
		myVisiblePosBegin = myInitVisiblePosBegin;
		myVisibleLength = myInitVisibleLength;
		
		//init ui
		InitUI();
	}
	
	/// <summary>
	/// Zeroes the count and end index and recycles every live item; myStartIndex is left for Init
	/// to set.
	/// </summary>
	public void Clear()
	{
		myCount = 0;
		myEndIndex = 0;
		
		// Iterates backward because CacheItem removes each item from myUsedItems.
		for (int i = myUsedItems.Count - 1; i >= 0; --i)
		{
			GameObject item = myUsedItems[i];
			CacheItem(item);
		}	
	}
	
	public bool IsLastVisible()
	{
		return myEndIndex == myCount;
	}

	/// <summary>
	/// Changes the view height. If the view grows, items are first added above until the top is
	/// covered. The captured defaults are then replaced, the view is resized, and the content moves
	/// by half the change in the opposite direction.
	/// </summary>
	public void SetVisibleLength(float length)
	{
		float fix = length - myVisibleLength;
		myVisibleLength = length;
		if (fix > 0)
		{
			for (int i = myStartIndex - 1; i >= 0; --i)
			{
				if (IsStartOverVisible())
					break;

				AddItemStart();
			}
		}

		myInitPosition = new Vector3(myInitPosition.x, 0, myInitPosition.z);
		myInitVisibleLength = length;
		myInitVisiblePosBegin = -length/2;

		RectTransform rectTransform = transform as RectTransform;
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, length);
		
		
		// Growing from 400 to 500 gives fix 100 and moves the content down by 50. myPrePos is
		// synced so that Update does not treat the move as scrolling.
		mRect.localPosition = mRect.localPosition + new Vector3(0, -fix/2);
		
		myPrePos = mRect.localPosition.y;
		
		UpdateRect(false);
	}

	/// <summary>
	/// Fills from one end until the latest item crosses the far edge of the window or the list runs
	/// out, then UpdateRect(true) sizes the content.
	/// </summary>
	void InitUI()
	{
		if (myAlignBottom)
		{
			for (int i = myCount - 1; i >= 0; --i)
			{
				AddItemStart(true);
				if (IsStartOverVisible())
					break;
			}
		}
		else
		{
			for (int i = 0; i < myCount; ++i)
			{
				AddItemEnd(true);
				if (IsEndOverVisible())
					break;
			}
		}
		UpdateRect(true);
	}

	/// <summary>
	/// Reuses the oldest cached item, or instantiates one under the content with an identity local
	/// transform. The item returned is always active.
	/// </summary>
	GameObject GetFreeItem()
	{
		GameObject freeItem = null;
		
		if (myCachedItems.Count > 0)
		{
			freeItem = myCachedItems[0];
			myCachedItems.RemoveAt(0);
			freeItem.SetActive(true);
		}
		else
		{
			freeItem = GameObject.Instantiate(myItemPrefab);
			freeItem.transform.SetParent(mRect);
			freeItem.transform.localPosition = Vector3.zero;
			freeItem.transform.localRotation = Quaternion.identity;
			freeItem.transform.localScale = Vector3.one;
			freeItem.SetActive(true);
		}
		return freeItem;
	}
	
	/// <summary>
	/// Moves the item from the live list to the cache and hides it; its parent is not changed.
	/// </summary>
	void CacheItem(GameObject go)
	{
		myUsedItems.Remove(go);
		myCachedItems.Add(go);
		go.SetActive(false);
	}

	RectTransform mRect
	{
		get
		{
			return content;
		}
	}
	
	/// <summary>
	/// True when the last live item's bottom edge is below the window start, so the view's bottom
	/// is covered.
	/// </summary>
	public bool IsEndOverVisible()
	{
		if (myUsedItems.Count == 0)
		{
			return false;
		}

		RectTransform last = myUsedItems[myUsedItems.Count - 1].transform as RectTransform;
		if (last.localPosition.y - last.sizeDelta.y/2 < myVisiblePosBegin)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Decides whether the last item can be recycled. lastDown is the last item's centre plus half
	/// its height; the result is true when lastDown is below the window start and the span up to
	/// the first item's top plus spacing exceeds the view length.
	/// </summary>
	public bool IsEndCompleteOverVisible()
	{
		if (myUsedItems.Count == 0)
			return false;

		RectTransform first = myUsedItems[0].transform as RectTransform;
		float firstTop = first.localPosition.y + first.sizeDelta.y/2 + mySpacing;

		RectTransform last = myUsedItems[myUsedItems.Count - 1].transform as RectTransform;
		float lastDown = last.localPosition.y + last.sizeDelta.y/2;

		if (lastDown < myVisiblePosBegin && firstTop - lastDown > myVisibleLength)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the first live item's top edge is above the window's top, which is the start plus
	/// the length.
	/// </summary>
	public bool IsStartOverVisible()
	{
		if (myUsedItems.Count == 0)
		{
			return false;
		}
		
		RectTransform first = myUsedItems[0].transform as RectTransform;
		if (first.localPosition.y + first.sizeDelta.y/2 > myVisiblePosBegin + myVisibleLength)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True when the first item's bottom is above the window's top and more than a view length
	/// above the last item's top plus spacing.
	/// </summary>
	public bool IsStartCompleteOverEnd()
	{
		if (myUsedItems.Count == 0)
			return false;

		RectTransform last = myUsedItems[myUsedItems.Count - 1].transform as RectTransform;
		float lastTop = last.localPosition.y + last.sizeDelta.y/2 + mySpacing;

		RectTransform first = myUsedItems[0].transform as RectTransform;
		float firstDown = first.localPosition.y - first.sizeDelta.y/2;


		if (firstDown > myVisiblePosBegin + myVisibleLength && firstDown - lastTop > myVisibleLength)
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Recycles the first live item and advances myStartIndex; an empty list is left alone.
	/// </summary>
	void RemoveItemStart()
	{
		if (myUsedItems.Count == 0)
			return;

		GameObject go = myUsedItems[0];
		CacheItem(go);
		myStartIndex++;
	}

	/// <summary>
	/// Recycles the last live item and lowers myEndIndex; an empty list is left alone.
	/// </summary>
	void RemoveItemEnd()
	{
		if (myUsedItems.Count == 0)
			return;

		int lastIndex = myUsedItems.Count - 1;
		GameObject go = myUsedItems[lastIndex];
		CacheItem(go);
		myEndIndex--;
	}


	/// <summary>
	/// Prepends the item for overall index myStartIndex - 1, one spacing above the current first
	/// item. A lone item goes just below the window start while scrolling, or one spacing above the
	/// content's bottom during Init.
	/// </summary>
	GameObject AddItemStart(bool init = false)
	{
		myStartIndex--;
		GameObject freeItem = GetFreeItem();
		myUsedItems.Insert(0, freeItem);
		// The fill runs before the size is read, so the height it sets is the height used for
		// placement.
		OnFillData.Invoke(freeItem, myStartIndex);
		Vector2 size = (freeItem.transform as RectTransform).sizeDelta;
        float posx = CalcPosX(size);

		float posy = 0;
		if (myUsedItems.Count > 1)
		{
			RectTransform next = myUsedItems[1].transform as RectTransform;
			// A next item centred at 0 with height 40, spacing 5 and a new height of 20 gives
			// 0+20+5+10 = 35.
			posy = next.localPosition.y + next.sizeDelta.y/2 + mySpacing + size.y/2;
		}
		else 
		{
			if (!init)
			{
				posy = myVisiblePosBegin - size.y/2;
			}
			else
			{
				posy = -mRect.sizeDelta.y/2 + mySpacing + size.y/2;
			}
		}
		freeItem.transform.localPosition = new Vector3(posx, posy);
		return freeItem;
	}

	//插入一个元素到content的任何位置,只是引起滚动，而不是直接恢复，与addcontentend不同，这个需要自动填充以后的元素，要
	//不会出现空白，而addcontentend当用户滚轮到最后一个时，不对，应该是>=count - 1。
	public void InsertConent(int index)
	{
		// Clamps the index to 0..myCount and then grows the count. At or before the start, it
		// opens a slot at the top only when the whole list is live and the view's bottom is
		// uncovered; otherwise it just shifts both indices. At or after the end, it appends only
		// in the same uncovered case. In between, it creates the item in place and moves every
		// later item down.
		index = Mathf.Min(myCount, index);
		index = Mathf.Max(0, index);
		
		myCount++;
		if (index <= myStartIndex)
		{
			if (myStartIndex == 0 && myEndIndex == myCount - 1 && !IsEndOverVisible())
			{
				if (myStartIndex == myEndIndex)
				{
					AddItemEnd();
				}
				else
				{
					myEndIndex++;
					GameObject freeItem = GetFreeItem();
					OnFillData.Invoke(freeItem, index);
					Vector2 size = (freeItem.transform as RectTransform).sizeDelta;
					
					float posx = CalcPosX(size);
					
					RectTransform top = myUsedItems[0].transform as RectTransform;
					// The new item takes the old first item's top edge, and every later item drops
					// by the new height plus spacing.
					float posy = top.localPosition.y + top.sizeDelta.y / 2 - size.y/2;
					freeItem.transform.localPosition = new Vector3(posx, posy);
					myUsedItems.Insert(0, freeItem);
					for (int i = myUsedItems.IndexOf(freeItem) + 1; i < myUsedItems.Count; ++i)
					{
						myUsedItems[i].transform.localPosition -= new Vector3(0, size.y + mySpacing, 0);
					}
				}
			}
			else
			{
				//调整向后移动一个算了，我们总是期望先设置位置后再插入元素
				myStartIndex++;
				myEndIndex++;
			}
		} 
		else if (index >= myEndIndex)
		{
			if (myEndIndex == myCount - 1 && !IsEndOverVisible())
			{
				AddItemEnd();
			}
		}
		else
		{
			//index是在 startindex `endindex之间。创建一个在index的前面
			myEndIndex++;
			GameObject freeItem = GetFreeItem();
			OnFillData.Invoke(freeItem, index);
			Vector2 size = (freeItem.transform as RectTransform).sizeDelta;
			
			float posx = CalcPosX(size);
			
			// The live item before the insertion point sits in list slot index - myStartIndex - 1:
			// start 10 and index 13 read slot 2 and insert at slot 3.
			RectTransform addIndex = myUsedItems[index - myStartIndex - 1].transform as RectTransform;
			float posy = addIndex.localPosition.y - addIndex.sizeDelta.y/2 - mySpacing - size.y/2;
			freeItem.transform.localPosition = new Vector3(posx, posy);
			myUsedItems.Insert(index - myStartIndex, freeItem);
			for (int i = myUsedItems.IndexOf(freeItem) + 1; i < myUsedItems.Count; ++i)
			{
				myUsedItems[i].transform.localPosition -= new Vector3(0, size.y + mySpacing, 0);
			}
		}
		UpdateRect();
	}
	
	/// <summary>
	/// Clamps the index to 0..myCount - 1 and shrinks the count. A removal before the live window
	/// only shifts the indices and skips UpdateRect. A removal at or after myEndIndex changes no
	/// live item. A removal inside the window recycles that item, pulls the later items up by its
	/// height plus spacing, and then refills the end.
	/// </summary>
	public void RemoveContent(int index)
	{
		index = Mathf.Max(0, index);
		index = Mathf.Min(myCount - 1, index);
		
		myCount--;
		if (index < myEndIndex)
		{
			//需要删除
			if (index < myStartIndex)
			{
				myStartIndex--;
				myEndIndex--;
				return;
			}
			else 
			{
				if (index == myCount)
				{
					RemoveItemEnd();					
				}
				else
				{
					//index是在 startindex `endindex之间。取消index
					GameObject go = myUsedItems[index - myStartIndex];
					Vector2 size = (go.transform as RectTransform).sizeDelta;
					for (int i = myUsedItems.IndexOf(go) + 1; i < myUsedItems.Count; ++i)
					{
						myUsedItems[i].transform.localPosition += new Vector3(0, size.y + mySpacing, 0);
					}
					
					CacheItem(go);
					myEndIndex--;
					
					
					// Each refill item gets overall index myEndIndex - 1 and goes one spacing
					// below the current last item. If nothing is live, it takes the removed item's
					// top edge. The loop ends once the view's bottom is covered or the list runs
					// out.
					while (!IsEndOverVisible() && myEndIndex < myCount)
					{
						myEndIndex++;
						
						GameObject freeItem = GetFreeItem();
						OnFillData.Invoke(freeItem, myEndIndex - 1);
						Vector2 freeSize = (freeItem.transform as RectTransform).sizeDelta;
						
						float posx = CalcPosX(freeSize);
						
						float posy;
						if (myUsedItems.Count == 0)
						{
							posy = go.transform.localPosition.y + size.y/2 - freeSize.y/2;
						}
						else
						{
							RectTransform last = myUsedItems[myUsedItems.Count - 1].transform as RectTransform;
							posy = last.localPosition.y - last.sizeDelta.y/2 - mySpacing - freeSize.y/2;
						}
						freeItem.transform.localPosition = new Vector3(posx, posy);
						myUsedItems.Add(freeItem);
					}
				}
			}
		}
		
		UpdateRect();
	}
	

    /// <summary>
    /// Item centre x for Left, Center or any other alignment: content width 300 and item width 100
    /// give -100 for Left, 0 for Center and 100 otherwise.
    /// </summary>
    float CalcPosX(Vector2 size)
    {
        float posx;
        if (myItemAlignment == TextAlignment.Left)
        {
            posx = size.x/2 - mRect.sizeDelta.x / 2;
        }
        else if (myItemAlignment == TextAlignment.Center)
        {
            posx = 0;
        }
        else
        {
            posx = mRect.sizeDelta.x / 2 - size.x/2;
        }
        return posx;
    }
	
	/// <summary>
	/// Appends the item for overall index myEndIndex, one spacing below the previous last item. A
	/// lone item goes just above the window's top while scrolling, or one spacing below the
	/// content's top during Init.
	/// </summary>
	GameObject AddItemEnd(bool init = false)
	{
		myEndIndex++;
		GameObject freeItem = GetFreeItem();
		myUsedItems.Add(freeItem);
		OnFillData.Invoke(freeItem, myEndIndex - 1);
		Vector2 size = (freeItem.transform as RectTransform).sizeDelta;
	
        float posx = CalcPosX(size);
		
		float posy = 0;
		if (myUsedItems.Count > 1)
		{
			RectTransform pre = myUsedItems[myUsedItems.Count - 2].transform as RectTransform;
			posy = pre.localPosition.y - pre.sizeDelta.y/2 - mySpacing - size.y/2;
		}
		else 
		{
			if (!init)
			{
				posy = myVisiblePosBegin + myVisibleLength + size.y/2;
			}
			else
			{
				posy = mRect.sizeDelta.y/2 - mySpacing - size.y/2;
			}
		}
		freeItem.transform.localPosition = new Vector3(posx, posy);
		return freeItem;
	}

	/// <summary>
	/// Fits the content to the live items and recentres it. The height runs from the first item's
	/// top plus spacing to the last item's bottom minus spacing. Each side that still has unloaded
	/// items gets 200 extra units, with the midpoint moved 100 toward it, so scrolling can continue
	/// there. The content then moves by the midpoint while the items and window start move the
	/// opposite way.
	/// </summary>
	void UpdateRect(bool init = false)
	{
		// With no live items the content returns to the view height at its captured position.
		if (myUsedItems.Count == 0)
		{
			mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, myVisibleLength);
			mRect.transform.localPosition = myInitPosition;
			return;
		}
		RectTransform first = myUsedItems[0].transform as RectTransform;
		float top = first.localPosition.y + first.sizeDelta.y/2 + mySpacing;
		
		RectTransform last = myUsedItems[myUsedItems.Count - 1].transform as RectTransform;
		float down = last.localPosition.y - last.sizeDelta.y/2 - mySpacing;
        	
		float height = top - down;
		float contentMid = (top + down)/2;

		if (myStartIndex != 0)
		{
			height += 200;
			contentMid += 100;
		}
		if (myEndIndex != myCount)
		{
			height += 200;
			contentMid -= 100;
		}
		// When the whole list is shorter than the view, the content is set to the view height.
		// During Init with myAlignBottom the items, built up from the bottom, are moved to the top.
		if (myStartIndex == 0 && myEndIndex == myCount && height < myVisibleLength)
		{
			if (init)
			{
				mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, myVisibleLength);
				mRect.transform.localPosition = myInitPosition;
				// A view of 500 with items spanning 300 gives a fix of 200, which lifts
				// bottom-built items to the top; top-built items already start there.
				Vector3 fix = new Vector3(0, myVisibleLength - height);
				foreach (GameObject item in myUsedItems)
				{
					if (myAlignBottom)
						item.transform.localPosition += fix;
				}
				return;
			}
			
			// Outside Init, a short complete list keeps the view height, with the content's top at
			// the first item's top.
			height = myVisibleLength;
			contentMid = top - height / 2;
		}
		
		myVisiblePosBegin -= contentMid;
		
		mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, height);

		Vector3 posFix = new Vector3(0, contentMid);
		mRect.transform.localPosition += posFix;
		// myPrePos is synced so that Update does not read this shift as a scroll.
		myPrePos = mRect.localPosition.y;

		foreach (GameObject item in myUsedItems)
		{
			item.transform.localPosition -= posFix;
		}

		myDragFix += posFix;
		myVelocityFix = posFix;
		
	}
	
	/// <summary>
	/// Both drag corrections start from zero on each drag.
	/// </summary>
	public override void OnBeginDrag(PointerEventData eventData)
	{
		base.OnBeginDrag(eventData);
		myDragFix = Vector3.zero;
		myVelocityFix = Vector3.zero;
		myDragging = true;
	}
	
	/// <summary>
	/// Once dragging stops, items far past the end and then far past the start are recycled; Update
	/// skips this while a drag is in progress.
	/// </summary>
	public override void OnEndDrag(PointerEventData eventData)
	{
		base.OnEndDrag(eventData);
		myDragging = false;

        bool update = false;

		for (int i = myEndIndex; i >= myStartIndex; --i)
		{
			if (!IsEndCompleteOverVisible())
				break;
			RemoveItemEnd();
            update = true;
		}
		for (int i = myStartIndex; i < myEndIndex; ++i)
		{
			if (!IsStartCompleteOverEnd())
				break;
			RemoveItemStart();
            update = true;
		}

        if (update)
        {
            UpdateRect();
        }
	}
	
	/// <summary>
	/// Adds back the UpdateRect shifts made during this drag, because the base drag placed the
	/// content relative to the drag start.
	/// </summary>
	public override void OnDrag(PointerEventData eventData)
	{
		base.OnDrag(eventData);
		mRect.localPosition += myDragFix;
	}

	/// <summary>
	/// The base LateUpdate derives velocity from content movement, which would include UpdateRect's
	/// shifts. While dragging with inertia, velocity is replaced by a blend of the previous
	/// velocity and this frame's movement minus myVelocityFix. The blend weight is deltaTime*10,
	/// about 0.17 at 60 fps.
	/// </summary>
	protected override void LateUpdate()
	{
		//使用myDragFix进行位置修正后，需要对velocity进行修改
		if (mRect == null)
			return;

		Vector3 pre = velocity;
		base.LateUpdate();
		
		//此时base.LateUpdate已经使用了myDragFix引起的变量
		if (myDragging && inertia)
		{
			float deltaTime = Time.unscaledDeltaTime;
			Vector3 currentVelocity = (mRect.localPosition - myPreVelocityPos - myVelocityFix)/deltaTime;
			velocity = Vector2.Lerp(pre, currentVelocity, deltaTime*10);
		}
		myPreVelocityPos = mRect.localPosition;
		myVelocityFix = Vector3.zero;
	}

	/// <summary>
	/// Each frame turns the content movement dy into a shift of the window start and adds items at
	/// the edge the view moved toward. When not dragging and that side still has unloaded items, it
	/// also recycles items far past the opposite edge.
	/// </summary>
	void Update() 
	{
		if (myCount == 0)
			return;

		float dy = mRect.localPosition.y - myPrePos;
		// An exact comparison, so a content that has not moved skips all work.
		if (dy == 0)
			return;
		
		//先把当前可见区域的起点下放
		myVisiblePosBegin -= dy;
		
		bool update = false;
		//越过了上边界 
		if (dy < 0) 		//向上动了
		{
			// The counter only bounds the attempts by the indices left above; AddItemStart itself
			// moves myStartIndex.
			for (int i = myStartIndex - 1; i >= 0; --i)
			{
				if (IsStartOverVisible())
					break;
				
				AddItemStart();
				update = true;
			}
			if (myStartIndex != 0 && !myDragging)
			{
				for (int i = myEndIndex; i >= myStartIndex; --i)
				{
					if (!IsEndCompleteOverVisible())
						break;
					
					RemoveItemEnd();			
					update = true;
				}
			}
		}
		//越过了下边界
		else 
		{
			for (int i = myEndIndex; i < myCount; ++i)
			{
				if (IsEndOverVisible())
					break;
				
				AddItemEnd();
				update = true;
			}
			if (myEndIndex != myCount && !myDragging)
			{
				for (int i = myStartIndex; i < myEndIndex; ++i)
				{
					if (!IsStartCompleteOverEnd())
						break;
					
					RemoveItemStart();
					update = true;
				}
			}
		}
		
		myPrePos = mRect.localPosition.y;
        if (update)
        {
            UpdateRect();
        }
	}

	
	/// <summary>
	/// Editor helper that resets the content to y 0 at the view's height and stacks its existing
	/// children from the top with mySpacing between them, without using the pool or the indices.
	/// </summary>
	[ContextMenu("resize")]
	public void EditorResizeTree()
	{
		if (mRect == null)
			return;
		
		RectTransform self = transform as RectTransform;
		mRect.localPosition = new Vector3(mRect.localPosition.x, 0, 0);
		mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, self.sizeDelta.y);
		
		float posy = 0;
		RectTransform pre = null;
		foreach (Transform child in mRect)
		{
			RectTransform now = child as RectTransform;
			Vector2 size = now.sizeDelta;
            float posx = CalcPosX(size);
			if (pre == null)
			{
				posy = mRect.sizeDelta.y / 2 - mySpacing - size.y / 2;
			}
			else
			{
				posy = pre.localPosition.y - pre.sizeDelta.y/2 - mySpacing - size.y / 2;
			}
			child.localPosition = new Vector3(posx, posy);
			pre = now;
		}
	}
	
}
