/*
 * When the player touches it, it raises PlayerControls.maxSpeed to 20 and destroys itself; the
 * coroutine that restores 10 after 4 seconds runs on the player, so it survives this object's
 * destruction.
 */
using UnityEngine;

public class SpeedBoost : MonoBehaviour
{
    public float speedCoolDown;

    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    //Speed Boost allows player to progress through level quicker
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.GetComponent<PlayerControls>().maxSpeed = 20;
            collision.GetComponent<PlayerControls>().ResetMaxSpeed();
            Destroy(this.gameObject);
        }
    }
}
