/*
 * Swings this object's z rotation back and forth. One coroutine lowers Cur toward Target, the
 * other raises it toward BackLight, by 0.1 per frame each. Each coroutine starts the other when
 * done, and FixedUpdate applies Cur. For example, Target -30 and BackLight 30 take 600 frames per
 * sweep.
 */
using System.Collections;
using UnityEngine;


public class MoveingLight : MonoBehaviour
{
    public float Target;
    public float BackLight;
    public float Cur;
    public float Speed;
    void Start()
    {
        StartCoroutine(MoveTarget());
        
    }
    IEnumerator MoveTarget()
    {
        StopCoroutine(MoveBackTarget());
        // If Cur already starts at or below Target, this skips straight to the upward sweep.
        while (Cur>Target)
        {
            Cur = Mathf.MoveTowards(Cur, Target,0.1f);
            yield return 0;
        }
        StartCoroutine(MoveBackTarget());
        
    }
    IEnumerator MoveBackTarget()
    {
        StopCoroutine(MoveTarget());
        while (Cur < BackLight)
        {
            Cur = Mathf.MoveTowards(Cur, BackLight, 0.1f);
            yield return 0;
        }
        StartCoroutine(MoveTarget());
    }
    private void FixedUpdate()
    {
        this.transform.localEulerAngles = new Vector3(0, 0, Cur);
    }
}
