/*
 * Shows the stored best time for one level or for the gauntlet and submits it with a name through
 * submitScoreEvent, packing the time into an int and the decimal point's position into the name so
 * that Leaderboard can unpack them.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class ScoreManager : MonoBehaviour
{
    public int levelCount;

    [SerializeField]
    private TextMeshProUGUI inputScore;
    [SerializeField]
    private TextMeshProUGUI inputName;

    [SerializeField]
    public bool gauntlet;

    public UnityEvent<string, int> submitScoreEvent;

    void Start()
    {
        if (gauntlet)
        {
            inputScore.text = PlayerPrefs.GetFloat("Gauntlet").ToString();
        }
        else
        {
            inputScore.text = PlayerPrefs.GetFloat("Level" + levelCount.ToString()).ToString();
        }
    }

    public void SubmitScore()
    {
        
        // With no point in the text, the point goes after its last digit.
        int digitPosition = inputScore.text.Length;

        for(int i = 0; i < inputScore.text.Length; i++)
        { 
            if(inputScore.text[i] == '.')
            {
                digitPosition = i;
                break;
            }
        }
        // For example, "12.5" with the name "Bob" gives position 2, username "2Bob" and score
        // "12.50", which becomes 1250.
        string username = digitPosition.ToString() + inputName.text;
        float score = float.Parse(inputScore.text);
        string newScore = score.ToString("F2").Replace(".", "");
        submitScoreEvent.Invoke(username, int.Parse(newScore));
    }

}
