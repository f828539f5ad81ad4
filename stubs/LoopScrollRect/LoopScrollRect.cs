// Stand-in for the LoopScrollRect plugin (LoopScrollRect, LoopHorizontalScrollRect,
// LoopScrollPrefabSource): a list that makes its cells from a prefab under its content and tells
// each cell its index by sending it "ScrollCellIndex". There is no viewport here, so a refill makes
// every cell from the first one asked for to the last.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[Serializable]
	public class LoopScrollPrefabSource
	{
		public string prefabName;

		public virtual GameObject GetObject() => Object.Instantiate(Resources.Load<GameObject>(prefabName));

		public virtual void ReturnObject(Transform trans)
		{
			trans.SetParent(null, false);
			Object.Destroy(trans.gameObject);
		}
	}

	public abstract class LoopScrollRect : UIBehaviour
	{
		public LoopScrollPrefabSource prefabSource;
		public int totalCount;
		public RectTransform content;

		/// <summary>Drops the cells and makes them again from startItem on.</summary>
		public void RefillCells(int startItem = 0, bool fillViewRect = false)
		{
			for (var i = content.childCount - 1; i >= 0; i--)
			{
				prefabSource.ReturnObject(content.GetChild(i));
			}
			for (var i = startItem; i < totalCount; i++)
			{
				var cell = prefabSource.GetObject();
				cell.transform.SetParent(content, false);
				cell.SendMessage("ScrollCellIndex", i);
			}
		}
	}

	public class LoopHorizontalScrollRect : LoopScrollRect
	{
	}
}
