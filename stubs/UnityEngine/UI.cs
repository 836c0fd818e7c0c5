// Stand-in for the Unity engine: only what this project's scripts call, so that they build and run without Unity.
namespace UnityEngine.UI {
	public class Image : MonoBehaviour {
		public float fillAmount = 1;
	}
}

namespace UnityEngine.EventSystems {
	/// <summary>
	/// The host fills in what its raycast found under the pointer.
	/// </summary>
	public class PointerEventData {
		public GameObject pointerEnter;
		public Vector2 position;
	}

	public interface IBeginDragHandler {
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler {
		void OnEndDrag(PointerEventData eventData);
	}
}
