// Stand-in for Unity's UnityEngine.EventSystems: the drag handler interfaces and the pointer event they receive.
namespace UnityEngine.EventSystems {
	public class PointerEventData { }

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
