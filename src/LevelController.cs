/*
 * Runs one level's timer, which counts up from zero or down from countDownFrom, and shows it on
 * screen. When the objectives counted by LevelComplete reach winCount, it stops the timer, saves a
 * best time under "Level" plus levelCount, and in a gauntlet reports the split to GauntletManager
 * and loads the next level. FailLevel reloads the scene, and the R, T and Escape keys restart,
 * skip or leave the level.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour
{
    //Timer which starts when level is loaded
    public TextMeshProUGUI timerText; 
    public float timer;
    private bool timerOn;

    public int winCount;
    public int winAmount;

    public int levelCount;

    public bool countDown;
    public float countDownFrom;

    public float camDist;

    private GauntletManager gauntletManager;
    private bool gauntletOn;

    void Start()
    {
        timerOn = true;
        //Checks whether timer is counting up or down
        if (countDown)
        {
            timer = countDownFrom;
        }

        //Checks to see if application is running through the gauntlet
        gauntletOn = FindObjectOfType<GauntletManager>();
        // gauntletOn relies on a Unity object converting to bool, so it is true only when a
        // GauntletManager was carried into this scene.
        gauntletManager = FindObjectOfType<GauntletManager>();
    }

    
    void Update()
    {
        if (timerOn)
        {
            //Counts down timer
            if (countDown)
            {
                timer -= Time.deltaTime;

                if (timer < 0)
                {
                    FailLevel();
                }
            }
            else
            //Counts up from 0
            {
                timer += Time.deltaTime;
            }

            timerText.text = timer.ToString("F");

            //Full Level completion is verified and saved
            if (winCount == winAmount)
            {
                // A countdown saves the time used, so starting at 60 and winning at 42.5 saves
                // 17.5. A saved 0 counts as no record, because that is what PlayerPrefs returns
                // for a missing key.
                if (countDown)
                {
                    // Turning the timer off stops this win branch from running again on the next
                    // frame.
                    timerOn = false;
                    if (gauntletOn)
                    {
                        gauntletManager.FinishLevel();
                    }
                    float bestTime = PlayerPrefs.GetFloat("Level" + levelCount.ToString());
                    if (bestTime == 0)
                    {
                        PlayerPrefs.SetFloat("Level" + levelCount.ToString(), countDownFrom - timer);
                    }
                    else if ((countDownFrom - timer) < bestTime)
                    {
                        PlayerPrefs.SetFloat("Level" + levelCount.ToString(), countDownFrom - timer);
                    }
                }
                else
                {
                    timerOn = false;
                    if (gauntletOn)
                    {
                        gauntletManager.FinishLevel();
                    }
                    float bestTime = PlayerPrefs.GetFloat("Level" + levelCount.ToString());
                    if (bestTime == 0)
                    {
                        PlayerPrefs.SetFloat("Level" + levelCount.ToString(), timer);
                    }
                    else if (timer < bestTime)
                    {
                        PlayerPrefs.SetFloat("Level" + levelCount.ToString(), timer);
                    }
                }

                //Destroys the gauntlet manager in the last scene
                if(levelCount == 8)
                {
                    if (gauntletOn)
                    {
                        // FinishLevel at level 8 has already called CompleteGauntlet, so this
                        // second call returns early at the manager's timerOn check.
                        FindObjectOfType<GauntletManager>().SendMessage("CompleteGauntlet");
                    }
                }
                //If gauntlet isn't completed the scene changes to the next
                else if (gauntletOn)
                {
                    // Level N is expected at build index N. Outside a gauntlet, the scene stays
                    // loaded after a win.
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                }
            }
        }

        //The level can be restarted or skipped with "R" and "T" keys
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        if(Input.GetKeyDown(KeyCode.T))
        {
            if (gauntletOn)
            {
                // The split is recorded before the next index loads.
                gauntletManager.FinishLevel();
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // GauntletManager reacts to the same key by destroying itself, so the gauntlet run
            // ends as well.
            SceneManager.LoadScene(0);
        }
    }

    public void LevelComplete()
    {
        winAmount++;
    }

    public void FailLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
