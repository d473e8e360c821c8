/// <summary>
/// Read-only pair of a description and a score, one entry of a list that HighScoresIO parses and
/// stores.
/// </summary>
public class HighScore {

    private string description;
    private int score;

    public HighScore(string description, int score) {
        this.description = description;
        this.score = score;
    }

    public string GetDescription() {
        return description;
    }

    public int GetScore() {
        return score;
    }

}
