/*
 * Tests that drive UI widgets loaded from the view prefabs under the Data folder copied beside the
 * test binary. Each test resets the engine loop both when it starts and in Dispose, so objects
 * made in one test do not carry into the next. The tab test sends clicks through the event system
 * and checks the group's callback, its current selection and each tab's marker child. The icon
 * test checks which prefab ItemIconManager copies and that only the copy gets filled in.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // 004's widgets over the UI stand-in, built from the views in Data/Bundles/Prefabs/UI.
    public class UiWidgetTests : IDisposable
    {
        public UiWidgetTests()
        {
            // The reset comes first, so the test starts on an empty loop before any prefab is
            // loaded.
            EngineLoop.Reset();
            Resources.RootPath = Path.Combine(AppContext.BaseDirectory, "Data");
        }

        /// <summary>
        /// Resets again on teardown so nothing created here survives into the next test.
        /// </summary>
        public void Dispose() => EngineLoop.Reset();

        /// <summary>
        /// Sends a pointer-click to the component's game object through ExecuteEvents, so every
        /// click handler on that object receives it.
        /// </summary>
        static void Click(Component target) =>
            ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

        [Fact]
        public void ClickingATabSwitchesTheGroupOnceAndLocksTheTabThatIsOn()
        {
            var tabs = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Bundles/Prefabs/UI/ProbeTabs"));
            // One loop pass lets the new widgets run before the first click.
            EngineLoop.Step();
            var group = tabs.GetComponent<UIToggleGroup>();
            var bag = tabs.transform.Find("Bag").GetComponent<UIToggle>();
            var skills = tabs.transform.Find("Skills").GetComponent<UIToggle>();
            var changed = new List<GameObject>();
            // Each game object the group reports is appended here, so the list length counts how
            // many switches happened.
            group.onToggleChanged += changed.Add;

            Click(skills);
            Assert.Equal(new[] { skills.gameObject }, changed);
            Assert.False(bag.isOn);
            Assert.Same(skills.gameObject, group.CurrentSelect);
            Assert.False(tabs.transform.Find("Bag/Selected").gameObject.activeSelf);
            Assert.True(tabs.transform.Find("Skills/Selected").gameObject.activeSelf);
            // Bag is now off but can still be clicked; only the tab that is on is locked.
            Assert.True(bag.interactable);

            // the tab that is on cannot be clicked off
            Click(skills);
            Assert.True(skills.isOn);
            // A single entry shows that the second click raised no further change.
            Assert.Single(changed);
        }

        [Fact]
        public void ItemIconManagerFillsACopyOfThePrefabThatTheClassIdOrTheDefaultNames()
        {
            // A ResourceManager object is put in the scene before the icon manager is instantiated
            // and used.
            new GameObject("ResourceManager").AddComponent<ResourceManager>();
            var manager = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Bundles/Prefabs/UI/ProbeIconManager")).GetComponent<ItemIconManager>();
            var slot = new GameObject("Slot", typeof(RectTransform)).transform;

            // the class id's prefab wins over the one of the item type
            var icon = manager.Instantiate(new ItemInfo { ClassId = 3001, ItemType = ItemType.Material, Icon = "Item/sword_01" }, slot, false);
            // Class id 3001 picks ProbeIconLarge even though its item type is Material, and the
            // "(Clone)" suffix shows it is a copy.
            Assert.Equal("ProbeIconLarge(Clone)", icon.name);
            Assert.Same(slot, icon.transform.parent);
            Assert.Same(icon.transform.Find("Frame/Icon").GetComponent<Image>(), icon.myIcon);
            // The sprite name is the last segment of the Icon path "Item/sword_01".
            Assert.Equal("sword_01", icon.myIcon.sprite.name);
            Assert.False(icon.myRedDot.activeSelf);
            var prefab = Resources.Load<GameObject>("Bundles/Prefabs/UI/ProbeIconLarge").GetComponent<ItemIcon>();
            // The prefab keeps an empty sprite and an active red dot, so only the copy was
            // changed.
            Assert.Null(prefab.myIcon.sprite);
            Assert.True(prefab.myRedDot.activeSelf);

            // Class id 3002 ends up with the default ProbeIcon, and the third argument is left out
            // here.
            var other = manager.Instantiate(new ItemInfo { ClassId = 3002, ItemType = ItemType.Prop, Icon = "Item/herb" }, slot);
            Assert.Equal("ProbeIcon(Clone)", other.name);
            Assert.Equal("herb", other.myIcon.sprite.name);
            // Here the red dot stays active, unlike on the large icon above.
            Assert.True(other.myRedDot.activeSelf);
        }
    }
}
