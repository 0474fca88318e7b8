/*
 * Checks of damage pools, launch speed, enemy type picking and trait rolls. Each check builds its
 * objects with new and needs no scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules that need no scene.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// With pools of 2 and 2, a head hit takes aboveHealth to 1. A body hit takes belowHealth to 1
    /// and a leg hit takes it to 0, which kills.
    /// </summary>
    [Fact]
    public void HeadHitsUseTheirOwnPoolWhileBodyAndLegShareOne()
    {
        var entity = new Entity();
        entity.SetHealth(2, 2);
        entity.TakeDamage(BodyType.Head);
        Assert.Equal(1, entity.aboveHealth);
        Assert.Equal(2, entity.belowHealth);
        entity.TakeDamage(BodyType.Body);
        Assert.False(entity.isDeath);
        entity.TakeDamage(BodyType.Leg);
        Assert.True(entity.isDeath);
        // SetHealth with fresh pools clears isDeath.
        entity.SetHealth(1, 5);
        Assert.False(entity.isDeath);
        entity.TakeDamage(BodyType.Head);
        Assert.True(entity.isDeath);
    }

    [Fact]
    public void A_BodyLaunchedAtGetV0PassesThroughTheTarget()
    {
        // Worked numbers: tan 140° is about -0.839, so dx·tan is about 15.10. GetV0 must give v
        // near 14.1, making t about 1.67 s.
        float dx = -18, dy = 1.5f, angle = 140;
        var start = new Vector2(3, -1);
        float gravity = -9.81f;
        float v = new Weapon().GetV0(start, start + new Vector2(dx, dy), angle, gravity);
        float radians = angle * Mathf.PI / 180;
        // At 140 degrees the cosine is negative, so a negative dx gives a positive flight time.
        float t = dx / (v * Mathf.Cos(radians));
        Assert.True(t > 0);
        // The height from the launch speed, angle and gravity at time t must match dy to three
        // decimals.
        Assert.Equal(dy, v * Mathf.Sin(radians) * t + gravity * t * t / 2, 3);
    }

    [Fact]
    public void EnemyTypesArePickedByCumulativeShares()
    {
        var factory = new EnemyFactory();
        var split = new TurnInfor { enemies = new List<EnemyInfor> { new EnemyInfor { type = EnemyPrefabType.bow, percentExist = 0.5f }, new EnemyInfor { type = EnemyPrefabType.staff, percentExist = 0.5f } } };
        var partial = new TurnInfor { enemies = new List<EnemyInfor> { new EnemyInfor { type = EnemyPrefabType.sword, percentExist = 0.3f } } };
        // The fixed seed makes the 200 picks repeatable.
        Random.InitState(3);
        var picked = Enumerable.Range(0, 200).Select(_ => factory.GetEnumType(split)).ToList();
        Assert.Contains(EnemyPrefabType.bow, picked);
        Assert.Contains(EnemyPrefabType.staff, picked);
        // Shares of 0.5 and 0.5 add up to 1, so the spear fallback is never reached.
        Assert.DoesNotContain(EnemyPrefabType.spear, picked);
        var pastTheTotal = Enumerable.Range(0, 200).Select(_ => factory.GetEnumType(partial)).ToList();
        // A 0.3 share leaves the remaining draws to fall through to spear.
        Assert.Contains(EnemyPrefabType.sword, pastTheTotal);
        Assert.Contains(EnemyPrefabType.spear, pastTheTotal);
        // With an empty list, the pick falls back to spear.
        Assert.Equal(EnemyPrefabType.spear, factory.GetEnumType(new TurnInfor { enemies = new List<EnemyInfor>() }));
    }

    [Fact]
    public void EachRollOfA_TurnGivesTheNextEnemyOneTraitAtMostAndDropsTheLastOne()
    {
        var spear = new SpearEnemy { hasHelmet1Percent = 1 };
        spear.IsHasHelmet();
        spear.hasHelmet1Percent = 0;
        spear.hasHelmet2Percent = 1;
        spear.IsHasHelmet();
        // The second roll clears the first helmet, so each roll replaces the last one's result.
        Assert.False(spear.isHasHelmet1);
        Assert.True(spear.isHasHelmet2);
        var staff = new StaffEnemy { canTeleportPercent = 1 };
        staff.Check();
        staff.canTeleportPercent = 0;
        // Once every chance is zero, a second Check leaves the staff with none of the three
        // traits.
        staff.Check();
        Assert.False(staff.isCanTeleport || staff.isHasShield || staff.isTwoBall);
    }
}
