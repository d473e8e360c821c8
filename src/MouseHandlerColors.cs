using UnityEngine;

/// <summary>
/// GameObjectMouseHandler reads this in Awake from the same GameObject and writes the colours to
/// its first child's material.
/// </summary>
public class MouseHandlerColors : MonoBehaviour {

    // Το χρώμα του integrated renderer που θα εμφανίζεται όταν ο δείκτης του
    // ποντικιού βρίσκεται έξω από την ενεργή περιοχή του κουτιού.
    public Color mouseExitColor;

    // Το χρώμα του integrated renderer που θα εμφανίζεται όταν ο δείκτης του
    // ποντικιού βρίσκεται μέσα στην ενεργή περιοχή του κουτιού.
    public Color mouseOverColor;

    // Το χρώμα του integrated renderer που θα εμφανίζεται όταν ο χρήστης πατάει
    // και κρατάει πατημένο το αριστερό πλήκτρο του ποντικιού μέσα στο κουτί.
    public Color mouseClickColor;
}
