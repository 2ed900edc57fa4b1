/*
 * Draws a laser beam with a LineRenderer from firePoint. While isShoot is set, which Stone_enemy
 * toggles, Update draws the beam to the player's position each frame. EnableLaser and DisaLaser
 * switch the line and its particle systems together. UpdateLaser and RotateToMouse aim at the
 * mouse instead, with a raycast that shortens the beam at the first hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class Laser : MonoBehaviour
{
    public static Laser instance;
    public LayerMask layer;
    public Camera cam;
    public LineRenderer line;
    public Transform firePoint;
    private Quaternion rotation;
    public List<ParticleSystem> particles = new List<ParticleSystem>();

    [Header("以下是测试非鼠标")]
    public GameObject player;
    public bool isShoot;
    void Start()
    {
        DisaLaser();
        // The line starts hidden, because DisaLaser runs before anything can shoot.
        instance = this;
    }

    void Update()
    {
        if (isShoot)
        {
            // Converting to Vector2 drops z, so the beam end sits at z=0.
            Vector2 a = new Vector2(player.transform.position.x, player.transform.position.y);
            line.SetPosition(0, firePoint.position);
            line.SetPosition(1, a);
            // This re-enables the line every frame while shooting. To keep it off, a caller must
            // clear isShoot as well as call DisaLaser.
            line.enabled = true;
        }
    }
    public void EnableLaser()
    {
        line.enabled = true;
        
        for (int i = 0; i < particles.Count; i++)
        {
            particles[i].Play();
        }
    }
    private void UpdateLaser()
    {
        Vector2 mousePosition = cam.ScreenToWorldPoint(Input.mousePosition);
        line.SetPosition(0, firePoint.position);
        line.SetPosition(1, mousePosition);
        Vector2 direction = mousePosition - (Vector2)transform.position;
        // The ray starts at this transform, not firePoint, and reaches only as far as the mouse
        // point.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, direction.normalized, direction.magnitude, layer);
        if (hit)
        {
            line.SetPosition(1, hit.point);
        }
    }
    public void DisaLaser()
    {
        line.enabled = false;

        for (int i = 0; i < particles.Count; i++)
        {
            particles[i].Stop();
        }
    }
    private void RotateToMouse()
    {
        Vector2 direction = cam.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        // Atan2 gives the angle from +x. A direction of (0,1) gives 90 degrees about z.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        rotation.eulerAngles = new Vector3(0f, 0f, angle);
        transform.rotation = rotation;
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Shows the direction from this object to the mouse in world space.
        Vector2 mouseDirection = (Vector2)cam.ScreenToWorldPoint(Input.mousePosition) - (Vector2)transform.position;
        Gizmos.DrawRay(transform.position, mouseDirection);
    }
}
