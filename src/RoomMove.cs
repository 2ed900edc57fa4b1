/*
 * Keeps VirtualCam active only while a non-trigger Player or PlayerRoll collider is inside this
 * trigger; such colliders that are triggers toggle nothing.
 */
using UnityEngine;

public class RoomMove : MonoBehaviour
{
    public GameObject VirtualCam;
   
    //切换相机
    void OnTriggerEnter2D(Collider2D co)
    {
        if (co.CompareTag("Player") || co.CompareTag("PlayerRoll"))
        {
            if(co.isTrigger==false)
            VirtualCam.SetActive(true);
        }
    }
    void OnTriggerExit2D(Collider2D co)
    {
        if (co.CompareTag("Player") || co.CompareTag("PlayerRoll"))
        {
            if (co.isTrigger == false)
                VirtualCam.SetActive(false);
        }
    }
}
