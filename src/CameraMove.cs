/*
 * Moves this object toward the position of A once, from Start. A coroutine steps it a
 * speed-limited distance each frame and keeps its own z, stopping when its x equals the target x.
 */
using System.Collections;
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public Transform A;
    public float Speed;
    private void Start()
    {
        StartCoroutine(MoveToPositi(A.position));
    }
    /// <summary>
    /// MoveTowards returns the target exactly once it is within one step, so x reaches target.x
    /// exactly and the loop ends.
    /// </summary>
    IEnumerator MoveToPositi(Vector2 target)
    {

        while (this.transform.position.x != target.x)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, new Vector3(target.x, target.y, this.transform.position.z), Speed * Time.deltaTime);
            yield return 0;
        }
        StopCoroutine("MoveToPositi");
    }
}
