using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns UI pointer events into world-space calls on MainGameController and follows one pointer at
/// a time. A press starts tracking. Drags from the same pointer are forwarded. The release ends
/// tracking and reports a click only if no drag happened in between.
/// </summary>
public class GameTouchController : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler {

    public MainGameController mainGameController;
    public Camera mainCamera;

    // Παρακολουθείται μόνο ένας δείκτης τη φορά
    private bool touched;
    /// <summary>
    /// Set on press and compared in OnDrag and OnPointerUp, so events from other fingers are
    /// ignored.
    /// </summary>
    private int pointerId;
    /// <summary>
    /// Cleared on release, so the next press starts as a possible click again.
    /// </summary>
    private bool dragged;

	void Start() {
        touched = false;
    }

    public void OnPointerDown(PointerEventData eventData) {

        // Μόνο άμα δεν υπάρχει ήδη ενεργό άγγιγμα
        if (!touched) {
            touched = true;
            pointerId = eventData.pointerId;

            mainGameController.OnMouseDown(mainCamera.ScreenToWorldPoint(eventData.position));
        }

    }

    public void OnDrag(PointerEventData eventData) {
        if (pointerId == eventData.pointerId) {
            dragged = true;
            mainGameController.OnMouseDrag(mainCamera.ScreenToWorldPoint(eventData.position));
        }
    }

    // Άμα δεν έγινε σύρσιμο, θεωρείται κλικ
    public void OnPointerUp(PointerEventData eventData) {
        // Releases from other pointers leave the tracked touch active.
        if (pointerId == eventData.pointerId) {
            touched = false;
            if (dragged) {
                dragged = false;
            }
            else {
                mainGameController.OnMouseClick(mainCamera.ScreenToWorldPoint(eventData.position));
            }
        }
    }
    
}
