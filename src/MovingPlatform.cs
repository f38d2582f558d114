/*
 * Moves a Rigidbody2D back and forth between two transforms by setting its velocity every frame;
 * num is 0 while it heads to firstPos and 1 while it heads to secondPos.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public Transform firstPos;
    public Transform secondPos;
    public int num;

    public float speed;
    
    void Start()
    {
        num = 0;
    }

    //moves the object to and fro between the first and second transform
    void Update()
    {
       if(num == 0)
        {
            Vector2 direction = (firstPos.position - transform.position).normalized;
            GetComponent<Rigidbody2D>().velocity = direction * speed;

            // Within 0.1 units the target switches. After reaching firstPos, the second block runs
            // in the same frame.
            if (Vector2.Distance(transform.position, firstPos.position) < 0.1)
            {
                num = 1;
            }
        }

       if(num == 1)
       {
            Vector2 direction = (secondPos.position - transform.position).normalized;
            GetComponent<Rigidbody2D>().velocity = direction * speed;

            if (Vector2.Distance(transform.position, secondPos.position) < 0.1)
            {
                num = 0;
            }
       }
    }
}
