/*
 * Deals AttackInt to a Player-tagged collider entering this trigger through its IDamageable, then
 * spawns pooled blood at that position.
 */
using UnityEngine;

public class Enemy_hit : MonoBehaviour
{
    public float AttackInt;//伤害
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<IDamageable>().GetHit(AttackInt);
            Prefab_Pool.instance.GetFormPool_ToPlayer_Blood(other.transform.position);
        }
    }
}
