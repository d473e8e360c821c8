using UnityEngine;

/// <summary>
/// Tints the first child's renderer through hover, press and release, and calls ClickAction only
/// when the press starts inside the box and the release also happens inside it.
/// </summary>
public abstract class GameObjectMouseHandler : MonoBehaviour {

    // Se true όταν ο χρήστης πατήσει το πλήκτρο του ποντικιού (μένει αληθής
    // ακόμη και όταν ο δείκτης του ποντικιού βγει έξω από το κουτάκι μέχρι ο
    // χρήστης να αφήσει το πλήκτρο.
    private bool mouseDown = false;
    private bool mouseEnter = false;
    private MouseHandlerColors mouseHandlerColors;
    private Renderer rend;

    // Από την παράγωγη κλάση το μόνο που χρειάζεται γίνει είναι να υλοποιήσει
    // αυτή τη μέθοδο. Το πότε θα κληθεί η μέθοδος καθορίζεται από την
    // GameObjectMouseHandler βάση της συμπεριφοράς του ποντικιού.
    public abstract void ClickAction();

	void Awake () {

        mouseHandlerColors = GetComponent<MouseHandlerColors>();
        // Needs a child at index 0 and a MouseHandlerColors component on this object; a child
        // without a Renderer leaves the colours unchanged.
        rend = transform.GetChild(0).GetComponent<Renderer>();

        // Αρχικοποίηση του χρώματος σε "εκτός της περιοχής των πλακιδίων",
        // έτσι ώστε  να φαίνονται και τα όρια του κουτιού
        if (rend != null && rend.material != null) {
            rend.material.color = mouseHandlerColors.mouseExitColor;
        }
	}

    void Update() {
        // Άμα ο χρήστης κρατάει πατημένο το πλήκτρο του ποντικιού ή πάτησε και
        // στη συγκεκριμένη ενέργεια το αφήνει, πρέπει να επανέλθει στο χρώμα.
        if (mouseDown && Input.GetButtonUp("Fire1")) {
            mouseDown = false;
            if (rend != null && rend.material != null) {
                if (mouseEnter) {
                    rend.material.color = mouseHandlerColors.mouseOverColor;
                }
                else {
                    rend.material.color = mouseHandlerColors.mouseExitColor;
                }
            }
        }

    }

    // Ο δείκτης μπήκε έστω και για μικρό χρονικό διάστημα μέσα στην ενεργό
    // περιοχή. Να αλλάξω το χρώμα.
    void OnMouseEnter() {
        mouseEnter = true;
        if (rend != null && rend.material != null) {
            if (mouseDown) {
                rend.material.color = mouseHandlerColors.mouseClickColor;
            }
            else {
                rend.material.color = mouseHandlerColors.mouseOverColor;
            }
        }
    }

    // Ο δείκτης είναι μέσα στο κουτί
    void OnMouseOver() {
        // Ο χρήστης πρόσφατα πάτησε το πλήκτρο του ποντικιού μέσα στο κουτί
        if (Input.GetButtonDown("Fire1")) {
            mouseDown = true;
            if (rend != null && rend.material != null) {
                rend.material.color = mouseHandlerColors.mouseClickColor;
            }
        }
        // Ο χρήστης πρόσφατα άφησε το πλήκτρο του ποντικιού μέσα στο κουτί
        else if (mouseDown && Input.GetButtonUp("Fire1")) {
            // Cleared before ClickAction so that Update, which Unity runs after the OnMouse events
            // of the same frame, does not handle this release a second time.
            mouseDown = false;
            if (rend != null && rend.material != null) {
                rend.material.color = mouseHandlerColors.mouseOverColor;
            }
            ClickAction();
        }
    }

    // Ο δείκτης βγήκε έξω από το κουτί
    void OnMouseExit() {
        mouseEnter = false;
        if (rend != null && rend.material != null) {
            rend.material.color = mouseHandlerColors.mouseExitColor;
        }
    }



}
