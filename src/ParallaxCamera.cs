/*
 * Reports horizontal camera movement. On each physics step in which x has changed, it passes old x
 * minus new x to onCameraTranslate, so moving right by 2 sends -2, and then stores the new x.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParallaxCamera : MonoBehaviour
{
    public delegate void ParallaxCameraDelegate(float deltaMovement);


    public ParallaxCameraDelegate onCameraTranslate;

    float oldPosition;
    void Start()
    {
        oldPosition = transform.position.x;
    }

    void FixedUpdate()
    {
        if (transform.position.x != oldPosition)
        {
            if (onCameraTranslate != null)
            {
                float delta = oldPosition - transform.position.x; //速度
                onCameraTranslate(delta);
            }

            oldPosition = transform.position.x;
        }
    }
}
