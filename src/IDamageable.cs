/// <summary>
/// Anything a hit can damage: the enemies, the stone turret and the player.
/// </summary>
public interface IDamageable
{
    void GetHit(float damage);
}
