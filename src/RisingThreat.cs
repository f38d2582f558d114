using UnityEngine;

public class RisingThreat : MonoBehaviour
{
    public float risingSpeed;
    public bool stopRising;

    private LevelController levelController;
    void Start()
    {
        levelController = FindObjectOfType<LevelController>();
    }

    
    void Update()
    {
        //The threat moves upwards toward the player
        if (!stopRising)
        {
            transform.position += transform.up * risingSpeed * Time.deltaTime;
        }
       
        //On completion of all objectives the riser can be stopped
        if (levelController.winAmount == levelController.winCount && !stopRising)
        {
            stopRising = true;
        }
    }

    private void StartRising()
    {
        
    }

    //Player loses if it contacts the riser
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !stopRising)
        {
            print("Lost");
            FindObjectOfType<LevelController>().FailLevel();
        }
    }
}
