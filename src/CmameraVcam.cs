/*
 * Connects plain fields to a Cinemachine camera. Start copies the framing transposer's screen X
 * and Y into offest, and every FixedUpdate writes offest and ViewSize back. Other scripts move the
 * camera by editing these fields through instance; ViewSize is not read from the lens, so its
 * inspector value sets the orthographic size from the first physics step.
 */
using UnityEngine;
using Cinemachine;
public class CmameraVcam : MonoBehaviour
{
    public static CmameraVcam instance;
    public CinemachineVirtualCamera Change_XY;
    CinemachineFramingTransposer transposer;
    public Vector2 offest;
    public  float ViewSize;
    void Start()
    {
        instance = this;
        Change_XY = GetComponent<CinemachineVirtualCamera>();
        transposer = Change_XY.GetCinemachineComponent<CinemachineFramingTransposer>();
        offest.y =transposer.m_ScreenY;
        offest.x = transposer.m_ScreenX;
    }


    void FixedUpdate()
    {
        transposer.m_ScreenY = offest.y;
        transposer.m_ScreenX = offest.x;
        Change_XY.m_Lens.OrthographicSize = ViewSize;
    }
}
