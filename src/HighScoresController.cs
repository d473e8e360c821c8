using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class HighScoresController : MonoBehaviour {

    public GameObject highScorePrefab;
    public GameObject parentOfGameObjects;
    public float highScoreHeight;

    private bool words;

	void Awake() {

        // Ώστε όταν φορτώνεται το scene να φορτώνονται αρχικά τα games high scores
        words = true;

        // words starts as true, so this call sees a change and actually builds the games table.
        DisplayHighScores(false);

    }

    public void DisplayGamesHighScores() {
        SoundBase.PlaySound(SoundBase.Instance.buttonClick);
        DisplayHighScores(false);
    }

    public void DisplayWordsHighScores() {
        SoundBase.PlaySound(SoundBase.Instance.buttonClick);
        DisplayHighScores(true);
    }

    public static void FeedShare(HighScoreInfo highScoreInfo, string storeUrl, string shareImageUrl) {

        // Το μήνυματάκι που εμφανίζεται όταν δίνει share
        string postText;
        if (highScoreInfo.isWord) {
            postText = "Βρήκα τη λέξη " + highScoreInfo.description + " και κέρδισα " + highScoreInfo.score + " πόντους!";
        }
        else {
            postText = "Πέτυχα σκορ " + highScoreInfo.score + " πόντων στη Λεξοσύνθεση! Μπορείς να το ξεπεράσεις;";
        }
        FB.FeedShare(link: new System.Uri(storeUrl), linkDescription: postText, picture: new System.Uri(shareImageUrl));
    }

    // Φορτώνει τα high scores ανάλογα αν είναι για games ή για words
    private void DisplayHighScores(bool words) {

        // όταν το έχει καλέσει για την ίδια κατηγορία δε ξαναφορτώνει τα αντικείμενα (για να νιώθει λίγο πιο responsive)
        if (this.words != words) {

            // Αφαίρεση των προηγούμενων high scores
            this.words = words;
            // Runs backwards by index. Destroy only takes effect at the end of the frame, so
            // childCount does not shrink during the loop.
            for (int i = parentOfGameObjects.transform.childCount - 1; i >= 0; i--) {
                Destroy(parentOfGameObjects.transform.GetChild(i).gameObject);
            }

            List<HighScore> highScores = HighScoresIO.GetHighScores(words);

            for (int i = 0; i < highScores.Count; i++) {
                HighScore highScore = highScores[i];

                // Rows stack downwards by highScoreHeight: with a height of 0.5 the third row sits
                // at y = -1.
                GameObject gameObject = Instantiate(
                        highScorePrefab,
                        new Vector3(0, -i * highScoreHeight),
                        new Quaternion()
                    );

                // Keeps the local position given above, so the stacking is relative to
                // parentOfGameObjects.
                UtilsUnity.SetParent(gameObject, parentOfGameObjects);

                // Συμπλήρωση των κειμένων και του info component
                gameObject.transform.GetChild(0).GetComponent<TextMesh>().text = (i + 1) + ".";
                gameObject.transform.GetChild(1).GetComponent<TextMesh>().text = highScore.GetDescription();
                gameObject.transform.GetChild(2).GetComponent<TextMesh>().text = highScore.GetScore() + string.Empty;

                HighScoreInfo highScoreInfo = gameObject.transform.GetChild(3).GetComponent<HighScoreInfo>();
                highScoreInfo.isWord = words;
                highScoreInfo.description = highScore.GetDescription();
                highScoreInfo.score = highScore.GetScore() + string.Empty;
            }

        }
    }

}
