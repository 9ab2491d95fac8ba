/*
 * While Moving is set, slides the object sideways at 200 units per second, in the direction chosen
 * by LeftDirection.
 */
using UnityEngine;

public class MovingBarrel : MonoBehaviour
{
    public bool Moving;
    public bool LeftDirection;

    void Update()
    {
        if (Moving)
        {
            var pos = transform.position;
            if (LeftDirection)
            {
                pos.x -= Time.deltaTime * 200.0f;
                // On passing ±2000 it jumps to the opposite edge, so it loops endlessly.
                if (pos.x < -2000.0f)
                {
                    pos.x = 2000.0f;
                }
            }
            else
            {
                pos.x += Time.deltaTime * 200.0f;
                if (pos.x > 2000.0f)
                {
                    pos.x = -2000.0f;
                }
            }
            transform.position = pos;
        }
    }
}
