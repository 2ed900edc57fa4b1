/*
 * Shifts the layer's local x by -delta × parallaxFactor; with factor 0.5, a delta of -2 moves the
 * layer +1.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ParallaxLayer : MonoBehaviour
{
    public float parallaxFactor;

    public void Move(float delta)
    {
        //获取本地坐标位置
        Vector3 newPos = transform.localPosition;
        //进行适当缩放
        newPos.x -= delta * parallaxFactor;
        //赋值
        transform.localPosition = newPos;

    }
}
