/*
 * Lets a UI element be dragged with the pointer and dropped onto a DropArea. OnBeginDrag records
 * the element's parent, position and sibling index, moves it under a dragging container and stops
 * it blocking raycasts. OnDrag follows the pointer and snaps onto an accepting area. OnEndDrag
 * restores the hierarchy, then hands the element to the area under the pointer or raises a
 * rejected or off-target event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace DraviZo.Util {
    public class DragAndDroppable : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {
        public event Delegates.ChangedType<DragAndDroppable, DropArea> dropOnTarget;
        public event Delegates.ChangedType<DragAndDroppable, DropArea> dropOffTarget;
        public event Delegates.ChangedType<DragAndDroppable, DropArea> dropRejected;

        /// <summary>
        /// The object actually moved. OnBeginDrag falls back to this component when it is unset, so
        /// OnDrag and OnEndDrag rely on a drag having begun first.
        /// </summary>
        public DragAndDroppable droppable;
        public Vector2 dropAreaSize;
        public bool snap = true;
        public bool resetOnFailure = true;
        public CanvasGroup group;
        public DropAreaEnum[] dropAreas;

        public Vector3 startPosition;
        public Transform startParent;
        public Transform containerWhileDragging;
        /// <summary>
        /// Static, so every instance without its own containerWhileDragging shares one auto-created
        /// container once it exists.
        /// </summary>
        private static Transform _draggingNode;
        public int startIndex;

        public DropArea droparea;

        void IDragHandler.OnDrag(PointerEventData data) {
            // pointerEnter reports what is beneath the item because OnBeginDrag turned off the
            // item's raycast blocking; the nearest DropArea among that object's parents is
            // checked.
            if (data.pointerEnter != null
                && (droparea = data.pointerEnter.transform.GetComponentInParent<DropArea>()) != null
                && droparea.CanDrop(droppable)) {
                droppable.transform.position = (snap) ? droparea.transform.position : (Vector3)data.position;
            } else {
                droppable.transform.position = data.position;
            }
        }

        /// <summary>
        /// Order of preference: the per-instance container, then the shared static one, then a new
        /// one under the item's canvas; with no canvas, this component's own transform is used.
        /// </summary>
        Transform GetDraggingNode() {
            if (containerWhileDragging != null)
                return containerWhileDragging;

            if (_draggingNode != null)
                return _draggingNode;

            var parentCanvas = droppable.GetComponentInParent<Canvas>();
            if (parentCanvas == null)
                return this.transform;

            _draggingNode = new GameObject().transform;
            _draggingNode.SetParent(parentCanvas.transform);
            _draggingNode.name = "Auto-Generated Draggable Container";
            _draggingNode.transform.localPosition = Vector3.zero;

            return _draggingNode;
        }

        public void OnBeginDrag(PointerEventData eventData) {
            if (droppable == null)
                droppable = this;
            if (group == null)
                group = droppable.GetComponent<CanvasGroup>();
            if (group == null)
                group = droppable.gameObject.AddComponent<CanvasGroup>();

            startParent = droppable.transform.parent;
            startPosition = droppable.transform.position;
            // Read before reparenting: the index under startParent, applied back there after the drop.
            startIndex = droppable.transform.GetSiblingIndex();

            droppable.transform.SetParent(GetDraggingNode(), true);
            droppable.transform.position = startPosition;

            // Lets pointer hits pass through the dragged item to whatever lies beneath it.
            group.blocksRaycasts = false;
        }

        public void OnEndDrag(PointerEventData data) {
            group.blocksRaycasts = true;
            // The hierarchy is restored before the outcome is decided, so a successful TryDrop
            // only moves the item's position and not its parent.
            droppable.transform.SetParent(startParent, true);
            droppable.transform.SetSiblingIndex(startIndex);

            if (data.pointerEnter != null
                && (droparea = data.pointerEnter.transform.GetComponentInParent<DropArea>()) != null) {
                if (droparea.TryDrop(droppable)) {
                    if (dropOnTarget != null) {
                        dropOnTarget(droppable, droparea);
                    }
                } else {
                    if (resetOnFailure) {
                        droppable.transform.position = startPosition;
                    }
                    if (dropRejected != null) {
                        dropRejected(droppable, droparea);
                    }
                }
            } else {
                if (resetOnFailure)
                    droppable.transform.position = startPosition;
                if (dropOffTarget != null) {
                    dropOffTarget(droppable, droparea);
                }
            }
        }
    }
}
