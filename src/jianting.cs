/*
 * Logs a message when the pointer is pressed and released over this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class jianting : MonoBehaviour , IPointerDownHandler, IPointerUpHandler {
	// Use this for initialization
	void Start () {
	
	}
	void Update () {
	
	}
    /// <summary>
    /// Both handlers only log and change no state.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("Pointer Down..");
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("Pointer Up..");
    }
}
