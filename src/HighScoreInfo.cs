/*
 * Row data set by the high-score list and read when that row is shared.
 */
using UnityEngine;

public class HighScoreInfo : MonoBehaviour {

    public bool isWord;
    public string description;
    public string score;

}
