/*
 * Shows a finished gauntlet's per-level splits and total time, taken from the GauntletManager that
 * DontDestroyOnLoad carried over from the level scenes, and returns to build index 0 when LoadMenu
 * is called.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GauntletMenu : MonoBehaviour
{
    private GauntletManager gauntletManager;

    //Holds Scores
    public TextMeshProUGUI level1Data;
    public TextMeshProUGUI level2Data;
    public TextMeshProUGUI level3Data;
    public TextMeshProUGUI level4Data;
    public TextMeshProUGUI level5Data;
    public TextMeshProUGUI level6Data;
    public TextMeshProUGUI level7Data;
    public TextMeshProUGUI level8Data;
    public TextMeshProUGUI finalData;

    void Start()
    {
        gauntletManager = FindObjectOfType<GauntletManager>();

        UpdateData();
    }

    //Updates Score Data for the individual levels
    private void UpdateData()
    {
        // Each value is added to the end of the label's current text, so the text set on the label
        // in the editor becomes a prefix in front of the number.
        level1Data.text += gauntletManager.level1Time;
        level2Data.text += gauntletManager.level2Time;
        level3Data.text += gauntletManager.level3Time;
        level4Data.text += gauntletManager.level4Time;
        level5Data.text += gauntletManager.level5Time;
        level6Data.text += gauntletManager.level6Time;
        level7Data.text += gauntletManager.level7Time;
        level8Data.text += gauntletManager.level8Time;
        finalData.text += gauntletManager.gauntletTimer; 
    }

    //Loads the main menu and destroys gauntletmanager
    public void LoadMenu()
    {
        // Destroying the manager ends the run, so level scenes opened later find no
        // GauntletManager and play as single levels.
        Destroy(gauntletManager.gameObject);
        SceneManager.LoadScene(0);
    }

    
    void Update()
    {
        
    }
}
