/*
 * Scene tests that drive the built game through Play's commands and then read the game's static
 * and component state. Each test begins with Play.Start, which clears saved prefs and the static
 * upgrade flags. The tests share that global state and run one at a time, so they must keep that
 * order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on, by part, through the scene.
/// </summary>
public class PartTests
{
    static Collider2D Collider(GameObject enemy, string part)
    {
        return Play.Child(enemy, part).GetComponent<Collider2D>();
    }

    [Fact]
    public void A_PowerShotReplacesTheOtherAndTheTripleThrowIsTakenFirst()
    {
        Play.Start();
        PlayerState.ins.SetCoin(200);
        // Buying both upgrades from 200 coins leaves 140, so together they cost 60.
        Play.Do("click Play", "click ExpShoot", "click ThreePow");
        Assert.Equal(140, PlayerState.ins.GetCoin());
        // Buying ThreePow cleared the explosive flag.
        Assert.False(PlayerState.isExp);
        // With both flags set, the three-spear throw is used first and the explosive flag is kept
        // for the next throw.
        PlayerState.isExp = true;
        Assert.Equal(3, Play.Throw().Count);
        Assert.True(PlayerState.isExp);
        var spear = Play.Throw().Single();
        // The explosive shot is one spear whose Spear2 child is on the Explosion layer, and it
        // clears the flag once fired.
        Assert.Equal(LayerMask.NameToLayer("Explosion"), Play.Child(spear, "Spear2").gameObject.layer);
        Assert.False(PlayerState.isExp);
    }

    [Fact]
    public void A_PiercingSpearHurtsEachBodyOnItsWayAndA_DeadBodyTakesNoMoreDamage()
    {
        Play.Start();
        PlayerState.ins.SetCoin(60);
        // The spawner is off, so only these two enemies are in play.
        Play.PlayAlone();
        var first = Play.Spawn(EnemyPrefabType.spear);
        var second = Play.Spawn(EnemyPrefabType.spear);
        Play.Do("click XuyenShoot");
        var spear = Play.Throw().Single();
        // A single spear is touched against the first enemy's head and the second enemy's leg.
        Engine.Touch(spear.GetComponent<Collider2D>(), Collider(first, "Head"));
        Engine.Touch(spear.GetComponent<Collider2D>(), Collider(second, "Leg"));
        Play.Do("wait 0.02");
        Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { first, second }.SelectMany(e => new[] { e.GetComponent<Enemy>().aboveHealth, e.GetComponent<Enemy>().belowHealth }));
        // Unity's bool conversion on the spear is true while it is not destroyed, and the spear is
        // parented back under the factory.
        Assert.True(spear);
        Assert.Equal(WeaponFactory.instance.transform, spear.transform.parent);

        Play.Throw();
        Play.Do("hit Spear(Clone) SpearEnemy(Clone)/Body");
        Assert.True(second.GetComponent<Enemy>().isDeath);
        Play.Throw();
        Play.Do("hit Spear(Clone) SpearEnemy(Clone)/Head");
        // A head hit on a dead body leaves aboveHealth at 1 and the score at the one kill.
        Assert.Equal(1, second.GetComponent<Enemy>().aboveHealth);
        Assert.Equal("1", Play.Text("Score"));
    }

    [Fact]
    public void A_HeartGoesToTheSideItsSpearFliesFromAndLivesStayAtFive()
    {
        Play.Start();
        Play.Do("click TwoPlayers", "wait 1.1");
        Play.Throw();
        // Dragging toward larger x sends the spear the opposite way from the default drag.
        Play.Throw("1700 500 1900 400");
        Play.Do("hit Spear(Clone) LeftPlayer(Clone)/Head", "hit Spear(Clone) RightPlayer(Clone)/Head", "wait 8.5");
        var multi = MultiPlayerUIManager.ins;
        Assert.Equal((4, 4), (multi.left, multi.right));
        var spear = Play.Throw().First();
        spear.velocity = Vector2.zero;
        // A heart touched by a spear with zero velocity goes to the right side.
        Engine.Touch(spear.GetComponent<Collider2D>(), Play.Newest("Heart(Clone)").GetComponent<Collider2D>());
        Assert.Equal((4, 5), (multi.left, multi.right));
        Play.Do("wait 8");
        spear = Play.Throw().First();
        // A rightward velocity gives the heart to the left side.
        spear.velocity = Vector2.right;
        Engine.Touch(spear.GetComponent<Collider2D>(), Play.Newest("Heart(Clone)").GetComponent<Collider2D>());
        Assert.Equal((5, 5), (multi.left, multi.right));
        // Adding health at five lives leaves it at five.
        multi.AddHealth(PlayerMode.Left);
        Assert.Equal(5, multi.left);
    }
}
