/*
 * Moves this object toward A's position from Start, one speed-limited step per frame, until its x
 * matches. UI handlers can raise the speed, hiding their button, or quit the application.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class LoadRunPlayer : MonoBehaviour
{
    public Transform A;
    public float Speed;
    public GameObject Button;
    void Start()
    {
        StartCoroutine(MoveToRoom(A.position));
    }
    IEnumerator MoveToRoom(Vector3 target)
    {
        
        // The loop ends when x matches exactly, which MoveTowards reaches on its final step.
        while (this.transform.position.x != target.x)
        {
            this.transform.position = Vector3.MoveTowards(this.transform.position, target, Speed*Time.deltaTime);
            yield return 0;
        }
        StopCoroutine("MoveToRoom");
    }
    public void ChangeSpeed()
    {
        // Setting Speed also speeds up the running coroutine, because it reads Speed every frame.
        Speed = 12;
        Button.SetActive(false);
    }
    public void OnExit()
    {
        Application.Quit();
    }
}
