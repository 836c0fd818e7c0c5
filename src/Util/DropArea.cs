/*
 * Decides whether a dragged item may land on this area. CanDrop is true when the item's and the
 * area's DropAreaEnum arrays share at least one value. TryDrop then moves the item onto this
 * area's position.
 */
using System.Linq;
using UnityEngine;

namespace DraviZo.Util {
    public enum DropAreaEnum {
        Skill,
        UsableSkill,
        Weapon,
        Armor
    }

    public class DropArea : MonoBehaviour {
        public DropAreaEnum[] dropAreas;

        public virtual bool TryDrop(DragAndDroppable droppable) {
            if (CanDrop(droppable)) {
                droppable.transform.position = this.transform.position;
                return true;
            }
            return false;
        }
        public virtual bool CanDrop(DragAndDroppable droppable) {
            foreach (var d in droppable.dropAreas.Intersect(dropAreas)) {
                return true;
            }
            return false;
        }
    }
}
