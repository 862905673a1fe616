/*
 * Kills add to a static total and to this instance's spendable points, and Start clears only the
 * static total that the final score screen shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreScript : MonoBehaviour
{
   public static int score;
   public int points;
   Text scoreText;
    void Start()
    { 
        scoreText = GetComponent<Text>();
        Reset();
    }
    public void Score (int scoreValue)
    {
        score += scoreValue;
        points += scoreValue;
        scoreText.text = points.ToString();
    }
    public static void Reset ()
    {
        score = 0;
    }
}
