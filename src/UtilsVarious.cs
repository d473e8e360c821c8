using UnityEngine;
using System;
using System.Globalization;

public class UtilsVarious {

    /// <summary>
    /// Formats with en-US so that PeriodicActionTriggerCounter can parse the string back with that
    /// culture, whatever the device locale.
    /// </summary>
    public static string GetEnglishDateTimeString(DateTime dateTime) {

        // Αποθήκευση του τρέχοντος locale
        CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

        // Θέσιμο του US locale, γιατί αλλιώς δε μπορεί να γίνει η reverse parse
        System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        string dateString = dateTime.ToString();

        // Επαναφορά του αρχικού locale
        System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;

        // Επιστροφή του String που αναπαριστά το dateTime
        return dateString;
    }

}
