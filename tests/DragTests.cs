/*
 * Moves one inventory item through drag and drop and records which drop events fire and where the
 * item ends up. Host.Drag runs a whole drag onto a pointer target. A drop on a slot that does not
 * match, or on nothing, sends the item back to where it started. The second half calls the begin,
 * drag and end handlers one at a time, so the test can also inspect the item in the middle of the
 * drag.
 */
using UnityEngine;
using Xunit;
using DraviZo.Util;
using DraviZo.Example;

namespace DraviZo.Tests {
	public class DragTests {
		[Fact]
		public void ItemDropsOnMatchingAreaElseGoesBack() {
			Host.LoadScene();
			DropArea weaponSlot, armorSlot;
			var sword = Host.Inventory(out weaponSlot, out armorSlot);
			Host.Start();
			var bag = sword.transform.parent;
			var start = sword.transform.position;
			// Each handler appends to this string, so the final value shows both the order and the
			// kind of every event.
			string events = "";
			sword.dropOnTarget += delegate (DragAndDroppable item, DropArea area) { events += "on " + area.name + ";"; };
			sword.dropRejected += delegate (DragAndDroppable item, DropArea area) { events += "rejected " + area.name + ";"; };
			sword.dropOffTarget += delegate (DragAndDroppable item, DropArea area) { events += "off;"; };

			Host.Drag(sword, armorSlot.gameObject);
			Assert.Equal(start, sword.transform.position);
			Host.Drag(sword, null);
			Assert.Equal(start, sword.transform.position);
			// The armor slot produced only a rejection, and dropping on empty space produced only
			// an off-target event.
			Assert.Equal("rejected Armor Slot;off;", events);

			sword.OnBeginDrag(Host.Pointer(sword.gameObject));
			((UnityEngine.EventSystems.IDragHandler)sword).OnDrag(Host.Pointer(weaponSlot.gameObject));
			// While the drag is in progress, the item's parent is a new object under the bag's
			// parent. Raycasts are not blocked by the item, and the item follows the slot under
			// the pointer.
			Assert.NotSame(bag, sword.transform.parent);
			Assert.Same(bag.parent, sword.transform.parent.parent);
			Assert.False(sword.group.blocksRaycasts);
			Assert.Equal(weaponSlot.transform.position, sword.transform.position);
			sword.OnEndDrag(Host.Pointer(weaponSlot.gameObject));
			Assert.Equal("rejected Armor Slot;off;on Weapon Slot;", events);
			Assert.Equal(weaponSlot.transform.position, sword.transform.position);
			Assert.Same(bag, sword.transform.parent);
			// When the drag ends, the item is back in the bag at sibling index 1 and blocks
			// raycasts again.
			Assert.Equal(1, sword.transform.GetSiblingIndex());
			Assert.True(sword.group.blocksRaycasts);
		}
	}
}
