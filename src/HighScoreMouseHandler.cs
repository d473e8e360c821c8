/*
 * Clickable high-score row. The base handler calls ClickAction on a completed click, which logs
 * and then shares this row's HighScoreInfo.
 */
using UnityEngine;

public class HighScoreMouseHandler : GameObjectMouseHandler {

    public string androidStoreUrl;
    public string iosStoreUrl;

    public string shareImageUrl;

    public override void ClickAction() {
        Debug.Log("HighScoreMouseHandler.ClickAction()");
        FeedShare();
    }

    public void OnGUI() {

    }

    public void FeedShare() {
        HighScoresController.FeedShare(GetComponent<HighScoreInfo>(), androidStoreUrl, shareImageUrl);
    }
}
