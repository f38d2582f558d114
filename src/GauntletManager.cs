using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Spans all eight levels once CreateGauntlet marks it DontDestroyOnLoad, accumulating one running
/// timer.
/// </summary>
public class GauntletManager : MonoBehaviour
{
    //Timer
    public bool timerOn;
    public float gauntletTimer;
    public static GauntletManager instance;

    //Level scores
    public float level1Time;
    public float level2Time;
    public float level3Time;
    public float level4Time;
    public float level5Time;
    public float level6Time;
    public float level7Time;
    public float level8Time;
    public int currentLevel;

    void Start()
    {
        currentLevel = 1;
        // The first instance claims the static slot; a later one neither replaces it nor destroys
        // itself.
        if(instance == null)
        {
            instance = this;
        }

    }

    
    void Update()
    {
        //Counts up on time once switched on
        if (timerOn)
        {
            gauntletTimer += Time.deltaTime;
        }

        if (timerOn && Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape during a run ends it by removing the manager, so level scenes stop seeing a
            // gauntlet in progress.
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Must be called on the menu's manager before loading, or it would be unloaded with the menu
    /// scene.
    /// </summary>
    public void CreateGauntlet()
    {
        DontDestroyOnLoad(this.gameObject);
        SceneManager.LoadSceneAsync(1);
        timerOn = true;
    }

    //Progression through Gauntlet
    public void FinishLevel()
    {
        //Saves each scene
        if(currentLevel == 1)
        {

            level1Time = gauntletTimer;
        }
        if (currentLevel == 2)
        {

            // Each level time is the running total minus all earlier splits, e.g. total 50 with
            // splits 20 and 12 gives level 3 as 18.
            level2Time = gauntletTimer - level1Time;
        }
        if (currentLevel == 3)
        {

            level3Time = gauntletTimer - (level1Time + level2Time);
        }
        if (currentLevel == 4)
        {

            level4Time = gauntletTimer - (level1Time + level2Time + level3Time);
        }
        if (currentLevel == 5)
        {
            
           level5Time = gauntletTimer - (level1Time + level2Time + level3Time + level4Time);
        }
        if (currentLevel == 6)
        {

            level6Time = gauntletTimer - (level1Time + level2Time + level3Time + level4Time + level5Time);
        }
        if (currentLevel == 7)
        {

            level7Time = gauntletTimer - (level1Time + level2Time + level3Time + level4Time + level5Time + level6Time);
        }
        if (currentLevel == 8)
        {

            level8Time = gauntletTimer - (level1Time + level2Time + level3Time + level4Time + level5Time + level6Time + level7Time);
            // Only level 8 ends the run; currentLevel still increments afterwards, so later calls
            // match no branch.
            CompleteGauntlet();
        }

        //After completing each level it is incremented to the next
        currentLevel++;
    }

    //Final Score is saved and returned to GauntletMenu scene
    public void CompleteGauntlet()
    {
        // Winning level 8 calls this from both FinishLevel and LevelController; the run ends once.
        if (!timerOn)
        {
            return;
        }
        print("GauntletFinished");
        timerOn = false;
        SceneManager.LoadScene(9);
        // A missing key reads as 0, so 0 means no best yet and any finished run is saved.
        float bestTime = PlayerPrefs.GetFloat("Gauntlet");
        if(bestTime == 0)
        {
            PlayerPrefs.SetFloat("Gauntlet", gauntletTimer);
        }
        else if(gauntletTimer < bestTime)
        {
            PlayerPrefs.SetFloat("Gauntlet", gauntletTimer);
        }

    }
}
