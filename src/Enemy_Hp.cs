/*
 * Shows an enemy health bar. HP jumps to the value passed to UpdateHealth, and HP_BK trails down
 * by Speed each frame until it snaps to HP.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Hp : MonoBehaviour
{
    public static Enemy_Hp instance;
    public Image HP;
    public Image HP_BK;
    public float Speed;
    void Awake()
    {
        instance = this;
    }
    private void Update()
    {
        if (HP_BK.fillAmount > HP.fillAmount)
        {
            HP_BK.fillAmount -= Speed;
        }
        else
        {
            // The snap covers the last step that would overshoot, and it also covers a health
            // increase.
            HP_BK.fillAmount = HP.fillAmount;
        }
    }
    public void UpdateHealth(float currentHealth)
    {
        HP.fillAmount = currentHealth;
    }
}
