/*
 * Moves child layers when the camera moves. Start uses the main camera's ParallaxCamera if none is
 * assigned, subscribes Move to its onCameraTranslate, and gathers the direct children that carry a
 * ParallaxLayer. Each reported delta then goes to every gathered layer, which scales it by its own
 * factor.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ParallaxBackground : MonoBehaviour
{
    public ParallaxCamera parallaxCamera;

    List<ParallaxLayer> parallaxLayers = new List<ParallaxLayer>();

    void Start()
    {
        if (parallaxCamera == null)
            parallaxCamera = Camera.main.GetComponent<ParallaxCamera>();

        // Subscribes once; OnDestroy takes the background off the delegate again.
        if (parallaxCamera != null)
            parallaxCamera.onCameraTranslate += Move;

        SetLayers();
    }

    void OnDestroy()
    {
        if (parallaxCamera != null)
            parallaxCamera.onCameraTranslate -= Move;
    }

    /// <summary>
    /// Called only from Start, so children added later are not collected and do not move.
    /// </summary>
    void SetLayers()
    {
        parallaxLayers.Clear();

        for (int i = 0; i < transform.childCount; i++)
        {
            ParallaxLayer layer = transform.GetChild(i).GetComponent<ParallaxLayer>();

            if (layer != null)
            {
                // i is the child index, so children without a ParallaxLayer leave gaps in the
                // numbering, e.g. Layer-0 then Layer-2.
                layer.name = "Layer-" + i; //使用I 取名字
                parallaxLayers.Add(layer);
            }
        }
    }

    void Move(float delta)
    {
        //进行移动
        foreach (ParallaxLayer layer in parallaxLayers)
        {
            layer.Move(delta);
        }
    }
}
