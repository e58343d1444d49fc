/*
 * Hides its own game object when a pointer click reaches it through the event system.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;

public class CloseOnClickBehavior : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.SetActive(false);
    }
}
