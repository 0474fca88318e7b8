using UnityEngine;
using DemoObserver;
/// <summary>
/// Entity on every enemy prefab. Each hit posts OnBulletHit, a head hit also OnHeadShot, before
/// the damage; death pays coin and posts OnEnemyDead.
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
}
