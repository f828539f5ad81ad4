/*
 * Keeps a character's visible equipment parts in step with the equipped items. UpdateViewParts
 * decides which item fills each view part, keeps parts whose item is unchanged, takes off the
 * others, and attaches parts from newly loaded prefabs. Combine then merges the combinable parts'
 * meshes into the one skinned renderer. myInfoDict records what is shown in each view part.
 * TakeoffWeapon and WearWeapon remove the weapon through the component and restore it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Common;
using Config;

public class MyEquipAgent : MyComponent<EquipAgentComponent>
{
	public class EquipViewInfo
	{
		public ItemData myItem;
		public EquipInfo myInfo;
		public EquipPos myPos;
		public List<EquipPart> myEquipParts;
	}

	private Dictionary<PlayerViewPart, EquipViewInfo> myInfoDict = new Dictionary<PlayerViewPart, EquipViewInfo>();

	public AttachAgent myAttachAgent;

	public SkinnedMeshRenderer myRenderer;

	/// <summary>
	/// This is the last weapon taken off. It is not cleared by WearWeapon, so the same item can be
	/// worn again.
	/// </summary>
	private ItemData PreWeapon;

	public EquipViewInfo GetViewInfo(PlayerViewPart viewPart)
	{
		myInfoDict.TryGetValue(viewPart, out var info);
		return info;
	}

	void Start()
	{
	}

	private void Component_OnEquipUpdated()
	{
		UpdateViewParts();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		foreach (var kv in myInfoDict)
		{
			var info = kv.Value;
			foreach (var ep in info.myEquipParts)
			{
				if (ep.gameObject != null)
				{
					Destroy(ep.gameObject);
				}
			}
		}
		Component.OnEquipUpdated -= Component_OnEquipUpdated;
	}

	public void UpdateViewParts()
	{
		var partSet = new HashSet<PlayerViewPart>();
		var newEquipInfo = new Dictionary<PlayerViewPart, EquipViewInfo>();
		HashSet<PlayerViewPart> unchangedParts = new HashSet<PlayerViewPart>();

		// Positions are visited in enum order, and a view part goes to the first item that lists
		// it; later items naming the same part are ignored.
		foreach (EquipPos pos in (EquipPos[])Enum.GetValues(typeof(EquipPos)))
		{
			ItemData item = Component.GetEquipItem(pos);
			if (item == null)
			{
				continue;
			}
			var equipInfo = ConfigManager.Instance.GetParser<EquipInfoParser>().Get(item.Id);
			if (equipInfo.ViewParts.Count <= 0)
			{
				continue;
			}

			foreach (PlayerViewPart part in equipInfo.ViewParts)
			{
				if (!partSet.Contains(part))
				{
					partSet.Add(part);
					var viewInfo = GetViewInfo(part);
					// The same item index in the same part keeps the attached parts as they are.
					if (viewInfo != null && viewInfo.myItem.ItemIndex == item.ItemIndex)
					{
						unchangedParts.Add(part);
					}
					else
					{
						var info = new EquipViewInfo();
						info.myItem = item;
						info.myInfo = equipInfo;
						info.myPos = pos;
						newEquipInfo.Add(part, info);
					}
				}
			}
		}

		// Iterates over a copy of the keys because entries are removed inside the loop.
		foreach (var part in new List<PlayerViewPart>(myInfoDict.Keys))
		{
			if (!unchangedParts.Contains(part))
			{
				foreach (var ep in myInfoDict[part].myEquipParts)
				{
					ep.Takeoff();
				}
				myInfoDict.Remove(part);
			}
		}
		Dictionary<int, Equip> equipsByItem = new Dictionary<int, Equip>();
		foreach (var kv in newEquipInfo)
		{
			var item = kv.Value.myItem;
			var id = item.ItemIndex;
			Equip equip;
			// One prefab instance per item index serves all view parts of that item. If the prefab
			// is missing, the part is skipped and left empty.
			if (!equipsByItem.TryGetValue(id, out equip))
			{
				var equipPrefab = ResourceManager.Instance.LoadPrefab(ResourceManager.Instance.ToEquipPath(kv.Value.myInfo.ClassId));
				if (equipPrefab == null)
				{
					LogUtils.Error($"equip prefab not equip:{kv.Value.myInfo.ClassId}");
					continue;
				}
				var go = GameObject.Instantiate(equipPrefab);
				equip = go.GetComponent<Equip>();
				equipsByItem.Add(id, equip);
			}

			kv.Value.myEquipParts = equip.Attach(this, kv.Key);
			myInfoDict.Add(kv.Key, kv.Value);
		}

		// Once every Attach has run, the instantiated Equip objects are destroyed; only what
		// Attach returned is kept.
		foreach (var kv in equipsByItem)
		{
			GameObject.Destroy(kv.Value.gameObject);
		}

		Combine();
	}

	/// <summary>
	/// Adds one CombineInstance per submesh, with mergeSubMeshes and useMatrices both false.
	/// Submesh i therefore keeps its own slot and pairs with material i, provided each renderer has
	/// one shared material per submesh. When there is nothing to combine, the renderer is left
	/// unchanged.
	/// </summary>
	private void Combine()
	{
		List<CombineInstance> combInstans = new List<CombineInstance>();
		List<Material> combMaterials = new List<Material>();
		List<Transform> transforms = new List<Transform>();

		foreach (var kv in myInfoDict)
		{
			var info = kv.Value;
			foreach (var ep in info.myEquipParts)
			{
				EquipPartCombine equipRenderer = ep as EquipPartCombine;
				if (equipRenderer == null)
				{
					continue;
				}
				combMaterials.AddRange(equipRenderer.myRenderer.sharedMaterials);
				for (int i = 0; i < equipRenderer.myRenderer.sharedMesh.subMeshCount; i++)
				{
					CombineInstance combine;
					combine = new CombineInstance();
					combine.mesh = equipRenderer.myRenderer.sharedMesh;
					combine.subMeshIndex = i;
					combInstans.Add(combine);
				}
			}
		}
		if (combInstans.Count > 0)
		{
			myRenderer.sharedMesh = new Mesh();
			myRenderer.sharedMesh.CombineMeshes(combInstans.ToArray(), false, false);
			myRenderer.materials = combMaterials.ToArray();
		}
	}

	public void TakeoffWeapon()
	{
		if (!Component.Equips.TryGetValue(EquipPos.Weapon, out var i))
		{
			return;
		}
		PreWeapon = i;
		Component.TakeOff(EquipPos.Weapon);
	}

	public void WearWeapon()
	{
		if (PreWeapon == null)
		{
			return;
		}
		Component.Equip(EquipPos.Weapon, PreWeapon);
	}
}
