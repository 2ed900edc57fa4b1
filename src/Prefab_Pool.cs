using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of hit effects: an effect switches itself off when it ends, and an inactive one is handed
/// out again before a new one is made.
/// </summary>
public class Prefab_Pool : MonoBehaviour
{
    public static Prefab_Pool instance;
    [Header("拳头特效")]
    public GameObject Riot1VFX;
    public GameObject Riot2VFX;
    public GameObject Riot3VFX;
    [Header("剑特效")]
    public GameObject Sword1VFX;
    public GameObject Sword2VFX;
    public GameObject Sword3VFX;
    [Header("血特效")]
    public GameObject AxeBlood_VFX;
    public GameObject ToPlayer_Blood;
    private Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
    void Awake()
    {
        instance = this;
    }
    public GameObject GetFormPool_Riot1VFX(Vector3 position) { return GetFormPool(Riot1VFX, position); }
    public GameObject GetFormPool_Riot2VFX(Vector3 position) { return GetFormPool(Riot2VFX, position); }
    public GameObject GetFormPool_Riot3VFX(Vector3 position) { return GetFormPool(Riot3VFX, position); }
    public GameObject GetFormPool_Sword1VFX(Vector3 position) { return GetFormPool(Sword1VFX, position); }
    public GameObject GetFormPool_Sword2VFX(Vector3 position) { return GetFormPool(Sword2VFX, position); }
    public GameObject GetFormPool_Sword3VFX(Vector3 position) { return GetFormPool(Sword3VFX, position); }
    public GameObject GetFormPool_AxeBlood_VFX(Vector3 position) { return GetFormPool(AxeBlood_VFX, position); }
    public GameObject GetFormPool_ToPlayer_Blood(Vector3 position) { return GetFormPool(ToPlayer_Blood, position); }
    private GameObject GetFormPool(GameObject prefab, Vector3 position)
    {
        if (!pools.TryGetValue(prefab, out List<GameObject> pool))
        {
            pool = new List<GameObject>();
            pools.Add(prefab, pool);
        }
        GameObject effect = pool.Find(e => !e.activeSelf);
        if (effect == null)
        {
            effect = Instantiate(prefab, position, Quaternion.identity);
            pool.Add(effect);
        }
        effect.transform.position = position;
        effect.SetActive(true);
        return effect;
    }
}
