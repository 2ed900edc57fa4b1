/*
 * Takes damage for this enemy type. The first hit shows Enemy_Bar. Health under 0.1 is zeroed,
 * movement stops and death plays. Nonzero damage updates the shared bar, and hurt always triggers.
 */
using UnityEngine;
using CMF;
public class Red_Sword_Enemy : Enemy, IDamageable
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
            // Passes raw Health, which the Image clamps to its 0–1 fill range.
            Enemy_Hp.instance.UpdateHealth(Health);
        }
        anim.SetTrigger("hurt");
    }
    private void OnDestroy()
    {
        Destroy(gameObject);
    }
    
}
