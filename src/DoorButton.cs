using UnityEngine;

public class DoorButton : MonoBehaviour
{
    //The door which is destroyed
    public GameObject door; 
    
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    //On contact with player door is destroyed
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Any collider tagged Player triggers this; other colliders pass through without effect.
        if (collision.CompareTag("Player"))
        {
            Destroy(door);
        }
    }
}
