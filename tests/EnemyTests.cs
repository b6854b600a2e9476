/*
 * Checks enemy behaviours one at a time: the shooting fly, kills by shot type, the patrolling fly,
 * the big fly's split, the fly that turns into a platform, projectile clean-up and the bumper.
 * Most tests build a Level or bare GameObjects, fire collisions through Level.Contact and
 * Level.Enter, then run frames so timed and deferred effects happen before asserting. Bullets are
 * found by tag and destroyed by the test, so each later lookup sees only a new shot.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    [Fact]
    public void ShootingFlyFacesThePlayerAndShootsWhileItStaysInItsZone()
    {
        var level = new Level();
        var fly = level.fly;
        level.player.transform.position = new Vector3(10f, 0f, 0f);
        Run(0.1f);
        Assert.Equal(fly.detectZoneSize, ((BoxCollider2D)fly.detectZone).size);
        Level.Enter(level.enemy, level.player);
        Run(0.1f);
        // Entering the zone with the player at x = 10 turns the fly to face it: the scale flips to
        // -1 and the shoot point turns 180 degrees about y.
        Assert.Equal(-1f, level.enemy.transform.localScale.x);
        Assert.Equal(180f, fly.posShoot.rotation.eulerAngles.y);

        // The first shot comes about two seconds after entering: none at 0.1 + 1.8 = 1.9 s, one by
        // 2.1 s.
        Run(1.8f);
        Assert.Null(GameObject.FindGameObjectWithTag("bulletE"));
        Run(0.2f);
        var bullet = GameObject.FindGameObjectWithTag("bulletE");
        Vector2 aim = (level.player.transform.position - fly.posShoot.position).normalized;
        // The bullet flies at 5 units a second along the unit vector from the shoot point to the
        // player.
        Assert.Equal(aim * 5f, bullet.GetComponent<Rigidbody2D>().velocity);
        GameObject.Destroy(bullet);
        Run(0.5f);
        Assert.Null(GameObject.FindGameObjectWithTag("bulletE"));
        // None 0.5 s after the first shot but one by 1.1 s, so shots repeat while the player stays
        // in the zone.
        Run(0.6f);
        bullet = GameObject.FindGameObjectWithTag("bulletE");
        Assert.NotNull(bullet);

        level.enemy.SendMessage("OnTriggerExit2D", level.playerCollider);
        GameObject.Destroy(bullet);
        Run(1.5f);
        Assert.Null(GameObject.FindGameObjectWithTag("bulletE"));

        // Back in the zone before the first shot's delay: one cycle only.
        Level.Enter(level.enemy, level.player);
        Run(1f);
        level.enemy.SendMessage("OnTriggerExit2D", level.playerCollider);
        Run(0.1f);
        Level.Enter(level.enemy, level.player);
        var shots = new HashSet<GameObject>();
        // 210 frames are 3.5 s; each distinct shot is added to the set once and destroyed at once
        // so the tag lookup can find the next, and the quick exit and re-entry must yield exactly
        // two.
        for (int frame = 0; frame < 210; frame++)
        {
            Engine.Frame(1f / 60f);
            var shot = GameObject.FindGameObjectWithTag("bulletE");
            if (shot != null && shots.Add(shot))
                GameObject.Destroy(shot);
        }
        Assert.Equal(2, shots.Count);
    }

    [Fact]
    public void BothShotsKillTheShootingFlyAndCountAKill()
    {
        var level = new Level();
        var second = GameObject.Instantiate(level.enemy, new Vector3(12f, 0.5f, 0f), Quaternion.identity);
        // A spike-tagged contact leaves the fly alive; only the two shot tags kill, each death
        // adding one to the kill counter.
        Level.Contact(level.enemy, Tagged("pique"));
        Run(0.1f);
        Assert.True(level.enemy != null);

        Level.Contact(level.enemy, Tagged("bullet"));
        Level.Contact(second, Tagged("bigbullet"));
        Run(0.1f);
        Assert.True(level.enemy == null && second == null);
        Assert.Equal(2, level.kills.value);
    }

    [Fact]
    public void PatrolFlyGoesToBThenBackToAFlippingAtEach()
    {
        var fly = Level.Inactive("AISpineFly");
        var body = fly.AddComponent<Rigidbody2D>();
        var patrol = fly.AddComponent<AISpineFly>();
        patrol.pointA = new GameObject("A");
        // A stays at the origin where a new GameObject starts and B is 3 units right, so at speed
        // 2 each leg takes 1.5 s: heading right at 0.5 s, turned at B by 1.5 s, back at A by 3 s.
        patrol.pointB = Level.Point("B", 3f, 0f).gameObject;
        patrol.speed = 2f;
        fly.SetActive(true);
        Run(0.5f);
        Assert.True(body.velocity.x > 0f);
        Run(1f);
        Assert.Equal(-1f, fly.transform.localScale.x);
        Assert.True(body.velocity.x < 0f);
        Run(1.5f);
        Assert.Equal(1f, fly.transform.localScale.x);
        Assert.True(body.velocity.x > 0f);
    }

    class Spawned : MonoBehaviour
    {
        /// <summary>
        /// Static so the list outlives the spawned objects; Awake records where each instance
        /// appears, and the test clears it first.
        /// </summary>
        public static readonly List<Vector3> at = new List<Vector3>();

        void Awake() => at.Add(transform.position);
    }

    [Fact]
    public void BigShotSplitsTheBigFlyIntoThreeSmallOnes()
    {
        Spawned.at.Clear();
        var small = new GameObject("small") { isPrefab = true };
        small.AddComponent<Spawned>();
        var big = new GameObject("AiBigFly");
        big.transform.position = new Vector3(2f, 1f, 0f);
        var split = big.AddComponent<AiBigFly>();
        split.smallEnemyPrefab = small;
        split.Monstretuee = Level.Counter();

        Level.Contact(big, Tagged("bullet"));
        Run(0.1f);
        Assert.True(big != null);
        Assert.Empty(Spawned.at);

        Level.Contact(big, Tagged("bigbullet"));
        Run(0.1f);
        Assert.True(big == null);
        Assert.Equal(1, split.Monstretuee.value);
        // Three small flies appear 1.75 units apart, starting at the big fly's own position (2,
        // 1).
        Assert.Equal(new[] { new Vector3(2f, 1f, 0f), new Vector3(2f, 2.75f, 0f), new Vector3(2f, 4.5f, 0f) }, Spawned.at);
    }

    [Fact]
    public void ShotTurnsTheFlyIntoAPlatformThatGivesItBackAfterThePlayerCame()
    {
        var fly = new GameObject("Mouche");
        var platform = new GameObject("Plateforme");
        var turn = fly.AddComponent<PlateformeFly>();
        turn.Mouche = fly;
        turn.Plateforme = platform;
        var back = platform.AddComponent<ReturnPlateformeFly>();
        back.Mouche = fly;
        back.Plateforme = platform;
        platform.SetActive(false);

        Level.Contact(fly, Tagged("enemy"));
        Assert.True(fly.activeSelf);
        Level.Contact(fly, Tagged("bullet"));
        Assert.False(fly.activeSelf);
        Assert.True(platform.activeSelf);

        Level.Enter(platform, Tagged("Player"));
        // The platform stays after 2.1 s and is gone by 2.3 s, the fly returning in its place.
        Run(2.1f);
        Assert.True(platform.activeSelf);
        Run(0.2f);
        Assert.False(platform.activeSelf);
        Assert.True(fly.activeSelf);
    }

    [Fact]
    public void ProjectileIsRemovedOnEachListedTagAndOnLeavingTheView()
    {
        var prefab = Level.Prefab("balle", "bullet");
        GameObject Fire() => GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        var kept = Fire();
        Level.Contact(kept, Tagged("checkpoint"));
        var unseen = Fire();
        unseen.SendMessage("OnBecameInvisible", null);
        var hit = new List<GameObject>();
        foreach (var tag in new[] { "enemy", "bullet", "bump", "Player", "plateforme", "sol", "bulletE", "pique", "bigbullet" })
        {
            hit.Add(Fire());
            Level.Contact(hit[^1], Tagged(tag));
        }
        // Unity's Destroy completes at the end of a frame, so these frames come before the == null
        // checks; a checkpoint contact keeps the projectile, while leaving the view or any listed
        // tag removes it.
        Run(0.1f);
        Assert.True(kept != null);
        Assert.True(unseen == null);
        Assert.All(hit, bullet => Assert.True(bullet == null));
    }

    [Fact]
    public void BumperGivesOnlyThePlayerAnUpwardImpulse()
    {
        Level.AudioManager();
        var bumper = Level.Inactive("Bumper", "bump");
        bumper.AddComponent<Bumper>().BounceForce = 6f;
        bumper.SetActive(true);
        var player = Tagged("Player");
        var body = player.AddComponent<Rigidbody2D>();
        body.mass = 2f;
        var crate = Tagged("enemy").AddComponent<Rigidbody2D>();

        Level.Contact(bumper, crate.gameObject);
        Level.Contact(bumper, player);
        Assert.Equal(Vector2.zero, crate.velocity);
        // Only the Player gets the bounce: a force of 6 on a mass of 2 gives a vertical velocity
        // of 3, while the enemy-tagged crate stays still.
        Assert.Equal(new Vector2(0f, 3f), body.velocity);
    }
}
