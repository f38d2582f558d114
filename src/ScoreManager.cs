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
        
        // 3 is used when the text has no point, which is also where the point is reinserted.
        int digitPosition = 3;

        for(int i = 0; i < inputScore.text.Length; i++)
        { 
            if(inputScore.text[i].ToString() == ".")
            {
                digitPosition = i;
                break;
            }
        }
        // Prefixing the point position to the name carries it through the leaderboard, which holds
        // integer scores only.
        string username = digitPosition.ToString() + inputName.text;
        float score = float.Parse(inputScore.text);
        // Two decimal places are forced so the integer always encodes hundredths, e.g. 37.5
        // becomes 3750.
        string newScore = score.ToString("F2").Replace(".", "");
        submitScoreEvent.Invoke(username, int.Parse(newScore));
    }

}
