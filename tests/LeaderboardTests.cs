/*
 * Checks the level 1 board: each submission saves a best, reloads the menu and submits that best
 * under a typed name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LeaderboardTests : Game
{
    // The menu shows the saved best on the board; the name is typed and SubmitScore clicked.
    static void Submit(string name, float best)
    {
        PlayerPrefs.SetFloat("Level1", best);
        SceneManager.LoadScene(0);
        Wait(2);
        Assert.Equal(best.ToString(), Text("Level1Score"));
        Get<TextMeshProUGUI>("Level1Input").text = name;
        Get<ScoreManager>("Level1Board").SubmitScore();
    }

    [Fact]
    public void TwoNamesShowInOrderOfTheirTimes()
    {
        Submit("Alice", 12.3456f);
        Submit("Bob", 9.5f);
        // Names are cut to three characters ("Alice" shows as "Ali"), times show two decimals
        // (12.3456 as "12.35"), and level 2's board stays empty.
        Assert.Equal(new[] { "Bob", "Ali", "" }, new[] { Text("Level1Name1"), Text("Level1Name2"), Text("Level1Name3") });
        Assert.Equal(new[] { "9.50", "12.35", "" }, new[] { Text("Level1Time1"), Text("Level1Time2"), Text("Level1Time3") });
        Assert.Equal("", Text("Level2Name1"));
    }
}
