using UnityEngine;
using UnityEngine.UI;
//This is essentially how score system works. Score is accumulated locally, then reseti has the value of the current score after the scene changes, then reset
public class FinalScoreScript : MonoBehaviour
{
    void Start()
    {
        GetComponent<Text>().text = ScoreScript.score.ToString();
        // Clears the static total only after it has been shown here.
        ScoreScript.Reset();
    }
}
