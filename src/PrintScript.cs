/*
 * Fades this sprite out: after a 1-second delay, alpha drops by 1 every 0.01 seconds from 255, and
 * the object is destroyed at 2.
 */
using UnityEngine;

public class PrintScript : MonoBehaviour
{
    //used for the wacky fade as letters are printed
    byte alphaByte = 255;
    float byteTimer = 1f;
    SpriteRenderer sr;
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        byteTimer -= Time.deltaTime;
        if(byteTimer <= 0)
        {
            // There is at most one step per frame, so slow frames lengthen the fade.
            byteTimer = 0.01f;
            if (alphaByte > 2)
            {
                alphaByte--;
            }
            else
            {
                Destroy(gameObject);
            }
            sr.color = new Color32(255, 255, 255, alphaByte);
        }
    }
}
