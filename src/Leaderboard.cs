/*
 * Fills name and score labels from a remote board through LeaderboardCreator and uploads entries,
 * undoing ScoreManager's packing: the first character of a username is the number of digits before
 * the decimal point, and the score is the time with its point removed.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Leaderboard : MonoBehaviour
{
[SerializeField]
private List<TextMeshProUGUI> names;
[SerializeField]
private List<TextMeshProUGUI> scores;
[SerializeField]
private string leaderboardKey;

    private void Start()
    {
        GetLeaderboard();
    }

    public void GetLeaderboard()
    {
        Dan.Main.LeaderboardCreator.GetLeaderboard(leaderboardKey, (msg) =>
        {
            Debug.Log("Download Scores");

            var length = msg.Length < names.Count ? msg.Length : names.Count;
            for (var i = 0; i < length; i++)
            {
                names[i].text = msg[i].Username.Substring(1, msg[i].Username.Length - 1);
                int decimalPoint = int.Parse(msg[i].Username[0].ToString());
                print(decimalPoint);
                

                if (msg[i].Score.ToString().Length > 1)
                {
                    // For example, username "2Bob" and score 1250 show as "Bob" and "12.50".
                    scores[i].text = msg[i].Score.ToString().Insert(decimalPoint, ".");
                }
                
            }
        });
    }

    public void SetLeaderboardEntry(string username, int score)
    {
        // The four characters include the digit prefix, so "2Bobby" is sent as "2Bob"; the board
        // is downloaded again after the upload.
        username = username.Substring(0, Mathf.Min(4, username.Length));
        Dan.Main.LeaderboardCreator.UploadNewEntry(leaderboardKey, username, score, (msg) =>
        {
            GetLeaderboard();

        });
    }
}
