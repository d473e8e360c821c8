using UnityEngine;
using System;
using System.Globalization;
using UnityEngine.Events;

/// <summary>
/// Keeps its counters in PlayerPrefs under playerPrefsKey plus the suffixes below, so they survive
/// restarts; each instance needs its own key.
/// </summary>
public class PeriodicActionTriggerCounter : MonoBehaviour {
    
    private static readonly string KEY_CURRENT_ACTIONS_SUFFIX = "_CURRENT_ACTIONS";
    private static readonly string KEY_USER_RESPONSE_COMPLETED_SUFFIX = "_USER_RESPONSE_COMPLETED";
    private static readonly string KEY_USER_RESPONSE_DATE_SUFFIX = "_USER_RESPONSE_DATE";

    // Το όνομα που θα χρησιμοποιηθεί για την ανάγνωση του μετρητή σχετικά με
    // το πόσες φορές καλέστηκε ο αντικειμένο για να πυροδοτήσει την εμφάνιση
    // χρήστη ()
    public string playerPrefsKey;

    // Πόσες φορές να ξαναγίνει trigger ο αντικειμένο ώστε να καλέσει την
    // action trigger μέθοδο. 1 σημαίνει ότι κάθε φορά που καλείται η trigger
    // μέθοδο, θα καλείται και το action trigger. 3 σημαίνει  ότι κάθε 3 φορές
    // που καλείται η trigger μέθοδος θα καλείται και η action trigger μέθοδος.
    public int triggersBetweenActions;

    // True εάν θα πρέπει να εμφανίζεται το δίαλογος αμέσως μετά το πρώτο
    // trigger του αντικειμένου, ανεξάρτητα από το να συμπληρωθεί ο απαιτούμενος
    // αριθμός παλιών triggers
    public bool showOnFirstTrigger;

    public UnityEvent OnActionTriggered;

    // Μετά από πόσες ημέρες να ξαναρχίσει να εμφανίζεται ο διάλογος από τη
    // στιγμή που ο χρήστης απάντησε. -1 άν θέλουμε να εμφανίζεται για πάντα, 0
    // αν θέλουμε να μην ξαναεμφανιστεί ποτέ, αλλιώς ένας θετικός ακέραιος
    public int daysBeforeRestartingAfterUserResponse = -1;

    // Μέγιστος αριθμός φορών που θα εμφανιστεί ο χρήστης
    public int maxActions;

    void Awake() {

    }

    void Update() {

    }

    // Καταγράφει ένα trigger του αντικειμένου. Άμα το αντίστοιχο action trigger
    // που καθορίστηκε είναι ανεξάρτητο από το χρήστη  (ο χρήστης δεν μπορεί
    // να το αποτρέψει) τότε καλείται ο πρώτος σύμφωνα με τις παραμέτρους που
    // καθορίστηκαν. Ένας κοινός τρόπος χρήσης είναι όταν υπάρχει ένα αντικειμένο
    // στο παιχνίδι που εμφανίζεται κάποια στιγμή τυχαία και μετά εξαφανίζεται.
    // Θέλω να ενημερώνομαι πότε θα είναι ορατό, σα  trigger. Και όταν είναι
    // ορατό να ενημερώσω το παίκτη ότι μπορεί να περάσει και το συγκεκριμένο
    // αντικείμενο από το action trigger
    // Επιστρέφει true εάν άμα καλέστηκε το events
    public bool Trigger() {

        if (!isActiveAndEnabled) {
            return false;
        }

        int currentActions = 0;

        if (OnActionTriggered != null) {

            // Άμα έχει περάσει το απαραίτητο χρονικό διάστημα από την απόκριση
            // του χρήστη (δε τον παροτρύνω να ψηφίσει πολλές φορές)
            if (daysBeforeRestartingAfterUserResponse == 0 ||
                PlayerPrefs.GetInt(playerPrefsKey + KEY_USER_RESPONSE_COMPLETED_SUFFIX, 0) == 0 ||
                daysBeforeRestartingAfterUserResponse > 0 &&
                DateTime.Now - DateTime.Parse(PlayerPrefs.GetString(playerPrefsKey + KEY_USER_RESPONSE_DATE_SUFFIX, string.Empty), new CultureInfo("en-US")) >= TimeSpan.FromDays(daysBeforeRestartingAfterUserResponse)) {

                // Άμα δεν έχει φτάσει ακόμη στο μέγιστο αριθμό εμφανίσεων,
                // διαφορετικά δε θα εμφανιστεί
                if (maxActions == 0 || (currentActions = PlayerPrefs.GetInt(playerPrefsKey + KEY_CURRENT_ACTIONS_SUFFIX, 0)) < maxActions) {

                    // The stored value counts triggers since the last action. With
                    // showOnFirstTrigger it starts at triggersBetweenActions - 1, so the very
                    // first call fires.
                    int currentTrigger = PlayerPrefs.GetInt(playerPrefsKey, showOnFirstTrigger ? triggersBetweenActions - 1 : 0);
                    
                    // triggersBetweenActions must be at least 1. With 3, the first two calls store
                    // 1 and 2; the third reads 2, fires and resets to 0.
                    if (currentTrigger % triggersBetweenActions == triggersBetweenActions - 1) {
                        OnActionTriggered.Invoke();
                        if (maxActions != 0) {
                            PlayerPrefs.SetInt(playerPrefsKey + KEY_CURRENT_ACTIONS_SUFFIX, currentActions + 1);
                        }
                        PlayerPrefs.SetInt(playerPrefsKey, 0);
                        PlayerPrefs.Save();
                        return true;
                    }
                    else {
                        PlayerPrefs.SetInt(playerPrefsKey, ++currentTrigger);
                        PlayerPrefs.Save();
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Resets the action count so that, once the gate reopens, maxActions counts again from zero.
    /// </summary>
    public void UserResponseCompleted() {
        if (daysBeforeRestartingAfterUserResponse != 0) {
            PlayerPrefs.SetInt(playerPrefsKey + KEY_USER_RESPONSE_COMPLETED_SUFFIX, 1);
            if (daysBeforeRestartingAfterUserResponse > 0) {
                PlayerPrefs.SetString(playerPrefsKey + KEY_USER_RESPONSE_DATE_SUFFIX, UtilsVarious.GetEnglishDateTimeString(System.DateTime.Now));
            }
        }
        if (maxActions != 0) {
            PlayerPrefs.SetInt(playerPrefsKey + KEY_CURRENT_ACTIONS_SUFFIX, 0);
        }
        PlayerPrefs.Save();
    }
}
