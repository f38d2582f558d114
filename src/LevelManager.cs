/*
 * Menu logic in which buttons load the level scenes at build indices 1 to 8, and labels show the
 * best times that LevelController and GauntletManager keep in PlayerPrefs under "Level1" to
 * "Level8" and "Gauntlet".
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    //Text medals display the leaderboards saved progress which are posted into textbar
    public TextMeshProUGUI level1Best; 
    public TextMeshProUGUI level2Best;
    public TextMeshProUGUI level3Best;
    public TextMeshProUGUI level4Best;
    public TextMeshProUGUI level5Best;
    public TextMeshProUGUI level6Best;
    public TextMeshProUGUI level7Best;
    public TextMeshProUGUI level8Best;
    public TextMeshProUGUI gauntletBest;

    void Start()
    {
        LoadData();
    }

    //Loads the following scenes
    public void LoadOne()
    {
        SceneManager.LoadSceneAsync(1);
    }
    public void LoadTwo()
    {
        SceneManager.LoadSceneAsync(2);
    }
    public void LoadThree()
    {
        SceneManager.LoadSceneAsync(3);
    }
    public void LoadFour()
    {
        SceneManager.LoadSceneAsync(4);
    }
    public void LoadFive()
    {
        SceneManager.LoadSceneAsync(5);
    }
    public void LoadSix()
    {
        SceneManager.LoadSceneAsync(6);
    }
    public void LoadSeven()
    {
        SceneManager.LoadSceneAsync(7);
    }
    public void LoadEight()
    {
        SceneManager.LoadSceneAsync(8);
    }

    //Displays the score data on the text bars
    public void LoadData()
    {
        // A level that has never been finished shows 0, which is the value PlayerPrefs returns for
        // a missing key.
        level1Best.text = PlayerPrefs.GetFloat("Level1").ToString();
        level2Best.text = PlayerPrefs.GetFloat("Level2").ToString();
        level3Best.text = PlayerPrefs.GetFloat("Level3").ToString();
        level4Best.text = PlayerPrefs.GetFloat("Level4").ToString();
        level5Best.text = PlayerPrefs.GetFloat("Level5").ToString();
        level6Best.text = PlayerPrefs.GetFloat("Level6").ToString();
        level7Best.text = PlayerPrefs.GetFloat("Level7").ToString();
        level8Best.text = PlayerPrefs.GetFloat("Level8").ToString();
        gauntletBest.text = PlayerPrefs.GetFloat("Gauntlet").ToString();
    }

    //Resets all save data
    public void ResetScore()
    {
        // DeleteAll removes every PlayerPrefs key, not just the times. This includes the FOV, FPS
        // and Character settings that MenuController stores. The labels are then redrawn and all
        // read 0.
        PlayerPrefs.DeleteAll();
        LoadData();
    }
}
