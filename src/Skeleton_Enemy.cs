/*
 * Takes damage for this enemy type. The first hit shows its bar. Health under 0.1 is set to zero
 * and stops movement. Nonzero damage updates the shared bar, and hurt plays on every call.
 */
using UnityEngine;

public class Skeleton_Enemy : Enemy, IDamageable
{
    public void GetHit(float damage)
    {
        Health -= damage;
        if (!Enemy_Bar.activeSelf)
        {
            Enemy_Bar.SetActive(true);
        }
        if (Health < 0.1)
        {
            Health = 0;
            isCanMove = false;
            anim.SetBool("death", true);
            Enemy_Bar.SetActive(false);
        }
        if (damage != 0)
        {
            // The single Enemy_Hp instance is shared by every enemy.
            Enemy_Hp.instance.UpdateHealth(Health);
        }
        anim.SetTrigger("hurt");
    }
    private void OnDestroy()
    {
        Destroy(gameObject);
    }
}
