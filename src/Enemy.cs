using UnityEngine;
using DemoObserver;
/// <summary>
/// Entity on every enemy prefab. Each hit posts OnBulletHit, a head hit also OnHeadShot, before
/// the damage; death, also by a big explosion, pays coin and posts OnEnemyDead.
/// </summary>
public class Enemy : Entity
{
    public int coin;

    public override void DamageHead()
    {
        this.PostEvent(EventID.OnBulletHit);
        this.PostEvent(EventID.OnHeadShot);
        base.DamageHead();
    }

    public override void DamageBody()
    {
        this.PostEvent(EventID.OnBulletHit);
        base.DamageBody();
    }

    public override void DamageLeg()
    {
        this.PostEvent(EventID.OnBulletHit);
        base.DamageLeg();
    }

    public override void Dead()
    {
        UIManager.ins.SetCoinText(coin);
        this.PostEvent(EventID.OnEnemyDead);
        base.Dead();
    }

    /// <summary>
    /// A big explosion kills a living enemy, as it kills the player.
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
        if (collision.tag.CompareTo("Explosion") == 0 && !isDeath)
        {
            Dead();
        }
    }
}
