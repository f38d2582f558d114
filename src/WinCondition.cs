using UnityEngine;

public class WinCondition : MonoBehaviour
{
    public LevelController levelController;

    //Once a win condition is completed the object is destroyed
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Destroying first means the same pickup cannot count twice.
            Destroy(this.gameObject);
            // Each trigger raises winAmount by one toward the level's winCount.
            levelController.SendMessage("LevelComplete");
        }
    }
}
