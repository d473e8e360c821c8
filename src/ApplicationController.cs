/*
 * Keeps a static history of scene names so the game can navigate back, and shows simple message
 * dialogs cloned from a template. LoadScene pushes the active scene's name before loading, and
 * GoBack pops the newest entry. The history is shared across the whole app and outlives scene
 * loads.
 */
using System;   
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ApplicationController
{
    /// <summary>
    /// Newest entry is last. GoBack never pushes, so backing out of A→B→C returns to B, then A.
    /// </summary>
    private static ArrayList lastScenes = new ArrayList();

    public ApplicationController()
    {
    }

    public static void LoadScene(string sceneName)
    {
        lastScenes.Add(SceneManager.GetActiveScene().name);
        SceneManager.LoadScene(sceneName);
    }

    public static void GoBack()
    {
        // With an empty history this does nothing.
        int amount = lastScenes.Count;
        if (amount != 0)
        {
            // Unity's LoadScene takes effect on a later frame, so the entry is removed before the
            // switch happens.
            SceneManager.LoadScene((string)lastScenes[amount - 1]);
            lastScenes.RemoveAt(amount - 1);
        }
    }

    public static void ShowSimpleMessageDialog(GameObject simpleMessageTemplate, String message)
    {
        GameObject simpleMessageDialog = UnityEngine.Object.Instantiate(simpleMessageTemplate);
        UtilsUnity.SetParent(simpleMessageDialog, simpleMessageTemplate.transform.parent.gameObject);
        // The template must have child 0 with a child 1 holding a Text component, or this throws.
        simpleMessageDialog
            .transform.GetChild(0)
            .GetChild(1)
            .gameObject
            .GetComponent<Text>()
            .text =
                message;
        // The clone is activated explicitly, so an inactive template still yields a visible
        // dialog.
        simpleMessageDialog.SetActive(true);
    }
}
