/*
 * Pulses a Light2D's intensity up and down for as long as the object lives. MoveTarget raises it
 * by Speed each frame until it reaches Target, then starts MoveBackTarget, which lowers it until
 * it falls to BackLight and starts MoveTarget again, so the two alternate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
public class AllLighting_Gradient : MonoBehaviour
{
    Light2D lightValue;
    public float Target;//目标
    public float BackLight;
    public float Speed;
    void Start()
    {
        lightValue = GetComponent<Light2D>();
        StartCoroutine(MoveTarget());
    }
    IEnumerator MoveTarget()
    {
        
        StopCoroutine(MoveBackTarget());
        while (lightValue.intensity < Target)
        {
            // Speed is a per-frame step with no deltaTime: with Speed 0.05, going from 0 to Target
            // 1 takes about 20 frames, and the last step can end slightly past Target.
            lightValue.intensity += Speed;
           
            yield return 0;
        }
        StartCoroutine(MoveBackTarget());
    }

    IEnumerator MoveBackTarget()
    {
        StopCoroutine(MoveTarget());
        while (lightValue.intensity > BackLight)
        {
            lightValue.intensity -= Speed;
            
           
            yield return 0;
        }
        StartCoroutine(MoveTarget());
    }
}
