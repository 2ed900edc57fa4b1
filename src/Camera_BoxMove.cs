using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Eases the camera's vertical screen position to Y while the player is inside, then back to 0.5
/// after leaving.
/// </summary>
public class Camera_BoxMove : MonoBehaviour
{
    public float Y;
    public bool coll;
    // The box the player entered last; another box stops easing back once it takes over.
    static Camera_BoxMove current;
   
    void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("Player"))
        {
            coll = true;
            current = this;
            StartCoroutine(MoveTarget());
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            coll = false;
        }
    }
    IEnumerator MoveTarget()
    {
        while (CmameraVcam.instance.offest.y != Y && coll)
        {
            // 0.02 per frame, for example 0.5 to 0.7 takes 10 frames.
            CmameraVcam.instance.offest.y = Mathf.MoveTowards(CmameraVcam.instance.offest.y, Y, 0.02f);

            yield return 0;
        }
        // Holds at Y while the player stays.
        while (coll)
        {
            yield return 0;
        }
        // Runs after the player has left, until the offset is back at 0.5 or another box has taken
        // over.
        while (coll==false && current == this && CmameraVcam.instance.offest.y != 0.5f)
        {
            CmameraVcam.instance.offest.y = Mathf.MoveTowards(CmameraVcam.instance.offest.y, 0.5f, 0.02f);

            yield return 0;
        }
        StopCoroutine(MoveTarget());
    }
}
