using UnityEngine;
using UnityEngine.EventSystems;

public class DragAnswer : AnswerBase, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 startPosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = transform.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    // Dropped on the question picture, it is chosen; it goes back to its place either way.
    public void OnEndDrag(PointerEventData eventData)
    {
        transform.position = startPosition;

        if (eventData.pointerEnter == GetComponentInParent<AbstractBaseGamePage>().gamePageImage.gameObject)
        {
            ChooseAnswer();
        }
    }
}
