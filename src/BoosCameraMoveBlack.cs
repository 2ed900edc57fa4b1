/*
 * Runs a camera move when the player enters this trigger. Entering hides Joy, shows BlackCanvs,
 * freezes the player's X position and starts two coroutines together. MoveBlack grows the top and
 * bottom bars. MoveTarget pans and zooms the shared CmameraVcam fields toward Target.x, waits, and
 * then returns them to x 0.5 and size 3.32 while shrinking the bars, before handing control back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BoosCameraMoveBlack : MonoBehaviour
{
    [Header("黑色画布")]
    public Image TopImage;
    public Image ButtoImage;
    public Vector2 Target;
    public GameObject Joy;
    public GameObject BlackCanvs;
    IEnumerator MoveBlack()
    {
        // Adds 0.004 per frame while the fill is at or below 0.148, so from 0 the bars stop near
        // 0.15 after about 38 frames.
        while (TopImage.fillAmount <= 0.148f)
        {
            TopImage.fillAmount += 0.004f;
            ButtoImage.fillAmount += 0.004f;
            yield return 0;
        }
        StopCoroutine(MoveBlack());
    }
    IEnumerator MoveTarget()
    {
        // MoveTowards lands exactly on Target.x, so this inequality loop ends. ViewSize stops
        // wherever it has reached once x arrives. For example, going from x 0.5 to 0.8 at 1 per
        // second takes about 0.3 seconds.
        while (CmameraVcam.instance.offest.x != Target.x)
        {
            CmameraVcam.instance.offest.x = Mathf.MoveTowards(CmameraVcam.instance.offest.x, Target.x, 1f * Time.deltaTime);
            CmameraVcam.instance.ViewSize = Mathf.MoveTowards(CmameraVcam.instance.ViewSize, 5.3f, 2f * Time.deltaTime);

            yield return 0;
        }
        yield return new WaitForSeconds(2f);
        while (CmameraVcam.instance.offest.x != 0.5f)
        {
            // Image clamps fillAmount at 0, so this check ends the shrinking once the bars are
            // gone.
            if (TopImage.fillAmount != 0)
            {
                TopImage.fillAmount -= 0.005f;
                ButtoImage.fillAmount -= 0.005f;
            }
            CmameraVcam.instance.offest.x = Mathf.MoveTowards(CmameraVcam.instance.offest.x, 0.5f, 1f * Time.deltaTime);
            CmameraVcam.instance.ViewSize = Mathf.MoveTowards(CmameraVcam.instance.ViewSize, 3.32f, 2f * Time.deltaTime);
            yield return 0;
        }
        // Setting None and then FreezeRotation leaves only rotation frozen, which lifts the X
        // freeze applied on entry.
        PlayerController.instance.rb.constraints = RigidbodyConstraints2D.None;
        PlayerController.instance.rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        Joy.SetActive(true);
        BlackCanvs.SetActive(false);
        StopCoroutine(MoveTarget());
    }
    void OnTriggerEnter2D(Collider2D co)
    {

        if (co.CompareTag("Player") || co.CompareTag("PlayerRoll"))
        {
            Joy.SetActive(false);
            BlackCanvs.SetActive(true);
            PlayerController.instance.rb.constraints = RigidbodyConstraints2D.FreezePositionX;
            StartCoroutine(MoveBlack());
            StartCoroutine(MoveTarget());
        }
    }
    void OnTriggerExit2D(Collider2D co)
    {
        if (co.CompareTag("Player") || co.CompareTag("PlayerRoll"))
        {
            // Leaving switches the trigger off, so the intro plays once, while its coroutines run
            // on to give control back.
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
