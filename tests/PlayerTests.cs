/*
 * Exercises the player in a fresh Level per test: movement and jumping, locked input, teleport
 * keys, HUD counters and score, scene triggers, weapon choice and the three shot types, lives and
 * respawn, and pickups. Input goes through the stub's axis, key, scroll and collision helpers,
 * then frames run so the player's per-frame and physics code acts before the asserts read back the
 * shared Level fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : SceneTest
{
    readonly Level level;

    public PlayerTests() => level = new Level();

    Vector3 Position => level.player.transform.position;

    Rigidbody2D Body => level.player.GetComponent<Rigidbody2D>();

    [Fact]
    public void HorizontalInputMovesAndSpaceJumpsFromTheGround()
    {
        Input.SetAxis("Horizontal", 1f);
        Run(0.5f);
        // Half a second of full right input must carry the player past x = 1, at a speed of 150
        // scaled by the fixed step, compared to 2 decimals.
        Assert.True(Position.x > 1f);
        Assert.Equal(150f * Time.fixedDeltaTime, Body.velocity.x, 2);

        Press(KeyCode.Space);
        Run(0.1f);
        // A jump sets the vertical velocity to 50 times the fixed step, compared to 3 decimals,
        // and sets isJumping.
        Assert.Equal(50f * Time.fixedDeltaTime, Body.velocity.y, 3);
        Assert.True(level.player.GetComponent<Animator>().GetBool("isJumping"));
    }

    [Fact]
    public void NoJumpWhenTheGroundRayMissesTheGround()
    {
        // Two units up, the ground ray misses, so Space does nothing.
        level.player.transform.position = new Vector3(0f, 2f, 0f);
        Run(0.1f);
        Press(KeyCode.Space);
        Run(0.1f);
        Assert.Equal(0f, Body.velocity.y);
    }

    [Fact]
    public void LockedInputNeitherMovesNorJumps()
    {
        level.inputLocked.value = true;
        Input.SetAxis("Horizontal", 1f);
        Run(0.1f);
        Press(KeyCode.Space);
        Run(0.5f);
        Assert.Equal(Vector3.zero, Position);
    }

    [Fact]
    public void TeleportKeysPutThePlayerAtTheirPositions()
    {
        // Each of U, I, O and P moves the player within the press's single frame to a fixed
        // position.
        Press(KeyCode.U);
        Assert.Equal(new Vector3(62.9f, 9.98f, 0f), Position);
        Press(KeyCode.I);
        Assert.Equal(new Vector3(163.92f, 18.64f, 0f), Position);
        Press(KeyCode.O);
        Assert.Equal(new Vector3(378.01f, 18.64f, 0f), Position);
        Press(KeyCode.P);
        Assert.Equal(new Vector3(440.01f, 28.43f, 0f), Position);
    }

    [Fact]
    public void HudShowsTheCountersAndTheScoreFollowsThem()
    {
        level.kills.value = 4;
        level.relics.value = 1;
        level.fireflies.value = 30;
        level.deaths.value = 2;
        Run(0.1f);
        Assert.Equal(new[] { "4", "30", "1" }, new[] { level.move.MonstresMorts.text, level.move._Lucioles.text, level.move._relique.text });
        // 4 kills, 1 relic, 30 fireflies and 2 deaths give a score of 280, copied into the saved
        // score; the stored highScore key is created but left at 0.
        Assert.Equal(280, level.score.value);
        Assert.Equal(280, level.move._HighscoreSave.value);
        Assert.True(PlayerPrefs.HasKey("highScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("highScore"));
    }

    [Fact]
    public void OnlyATeleportTriggerLoadsTheNextScene()
    {
        Level.Enter(level.player, Tagged("Untagged"));
        Assert.Equal("LD_GameJam", SceneManager.GetActiveScene().name);
        Level.Enter(level.player, Tagged("TP"));
        Assert.Equal("Cinématique2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ScrollingUpCyclesTheShotsAndShowsTheirIcon()
    {
        // One scroll down sets order 1; each scroll up then steps 2, 3 and back to 1, showing that
        // shot's icon, and at 1 the other two icons are hidden.
        Input.mouseScrollDelta = new Vector2(0f, -1f);
        Run(0.1f);
        Assert.Equal(1f, level.shoot.orderShoot);
        foreach (var (order, icon) in new[] { (2f, level.shoot.Image2), (3f, level.shoot.Image3), (1f, level.shoot.Image1) })
        {
            Input.mouseScrollDelta = Vector2.up;
            Run(0.1f);
            Assert.Equal(order, level.shoot.orderShoot);
            Assert.True(icon.activeSelf);
        }
        Assert.False(level.shoot.Image2.activeSelf || level.shoot.Image3.activeSelf);
    }

    [Fact]
    public void BlueShotGoesFlatOncePerCooldown()
    {
        Press(KeyCode.Mouse0);
        var bullet = GameObject.FindGameObjectWithTag("bullet");
        Assert.Equal(level.shoot.toto.position, bullet.transform.position);
        Assert.Equal(new Vector2(8f, 0f), bullet.GetComponent<Rigidbody2D>().velocity);

        GameObject.Destroy(bullet);
        // The cooldown lies between 0.5 s and 1.1 s: a press after 0.5 s spawns nothing, one after
        // a further 0.6 s does.
        Run(0.5f);
        Press(KeyCode.Mouse0);
        Assert.Null(GameObject.FindGameObjectWithTag("bullet"));
        Run(0.6f);
        Press(KeyCode.Mouse0);
        Assert.NotNull(GameObject.FindGameObjectWithTag("bullet"));
    }

    [Fact]
    public void OrangeShotLeavesAfterItsCharge()
    {
        level.shoot.orderShoot = 2f;
        Press(KeyCode.Mouse0);
        // The charged shot leaves between 0.9 s and 0.9 + 12/60 = 1.1 s after the click, from
        // totoGros at 8 units a second to the right.
        Run(0.9f);
        Assert.Null(GameObject.FindGameObjectWithTag("bigbullet"));
        GameObject bullet = null;
        for (int frame = 0; frame < 12 && bullet == null; frame++)
        {
            Engine.Frame(1f / 60f);
            bullet = GameObject.FindGameObjectWithTag("bigbullet");
        }
        Assert.Equal(level.shoot.totoGros.position, bullet.transform.position);
        Assert.Equal(new Vector2(8f, 0f), bullet.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void GreenShotGoesDiagonallyToTheLeftWhenWalkingLeft()
    {
        level.shoot.orderShoot = 3f;
        // Walking left for a moment turns the green shot to the left: it starts at totoLeft and
        // moves at (-8, 8).
        Input.SetAxis("Horizontal", -1f);
        Run(0.1f);
        Press(KeyCode.Mouse0);
        var bullet = GameObject.FindGameObjectWithTag("bullet");
        Assert.Equal(level.shoot.totoLeft.position, bullet.transform.position);
        Assert.Equal(new Vector2(-8f, 8f), bullet.GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void NoShotWhileTimeIsStopped()
    {
        Time.timeScale = 0f;
        Press(KeyCode.Mouse0);
        Run(0.5f);
        Assert.Null(GameObject.FindGameObjectWithTag("bullet"));
        Time.timeScale = 1f;
        Run(0.1f);
        Assert.False(level.player.GetComponent<Animator>().GetBool("isAttacking"));
    }

    [Fact]
    public void EachHitCostsALifeAndTheLastOneRespawnsAtTheCheckpointLater()
    {
        var checkpoint = Tagged("checkpoint");
        checkpoint.transform.position = new Vector3(5f, 2f, 0f);
        Run(0.1f);
        Level.Enter(level.player, checkpoint);
        var animator = level.player.GetComponent<Animator>();
        int deaths = 0;
        foreach (var tag in new[] { "enemy", "bulletE", "pique" })
        {
            Level.Contact(level.player, Tagged(tag));
            Run(0.1f);
            // Each tag costs one life of three; the first hit hides the third life icon and the
            // second hides the second.
            Assert.Equal(2, level.respawn.lifes);
            Assert.False(level.respawn.affiVie3.activeSelf);
            Level.Contact(level.player, Tagged(tag));
            Run(0.1f);
            Assert.False(level.respawn.affiVie2.activeSelf);

            // A sideways velocity set before the last hit shows that death zeroes it, along with
            // gravity, and locks input; lives are back at 3 at once.
            Body.velocity = new Vector2(3f, 0f);
            Level.Contact(level.player, Tagged(tag));
            Assert.True(level.inputLocked.value);
            Assert.True(animator.GetBool("isDead"));
            Assert.Equal(Vector2.zero, Body.velocity);
            Assert.Equal(0f, Body.gravityScale);
            Assert.Equal(3, level.respawn.lifes);

            // The respawn comes between 0.75 s and 0.85 s after death: position at the checkpoint,
            // input unlocked, gravity 1, death counted, third life icon back.
            Run(0.75f);
            Assert.True(animator.GetBool("isDead"));
            Run(0.1f);
            Assert.Equal(new Vector3(5f, 2f, 0f), Position);
            Assert.False(level.inputLocked.value);
            Assert.False(animator.GetBool("isDead"));
            Assert.Equal(1f, Body.gravityScale);
            Assert.Equal(++deaths, level.deaths.value);
            Assert.True(level.respawn.affiVie3.activeSelf);
        }
    }

    [Fact]
    public void FallingBelowTheThresholdRespawnsWithFullLives()
    {
        Level.Contact(level.player, Tagged("enemy"));
        // With no checkpoint entered, falling to y = -11 respawns the player at (-13.48, 1.39)
        // with full lives, the earlier hit forgotten, and one death counted.
        level.player.transform.position = new Vector3(0f, -11f, 0f);
        Run(0.1f);
        Assert.Equal(new Vector3(-13.48f, 1.39f, 0f), Position);
        Assert.Equal(3, level.respawn.lifes);
        Assert.Equal(1, level.deaths.value);
    }

    [Fact]
    public void PlayerPicksUpFirefliesAndRelics()
    {
        Level.Enter(level.firefly, Tagged("enemy"));
        Level.Enter(level.relic, Tagged("enemy"));
        Run(0.1f);
        Assert.True(level.firefly != null && level.relic != null);

        Level.Enter(level.firefly, level.player);
        Level.Enter(level.relic, level.player);
        Run(0.1f);
        Assert.Equal(1, level.fireflies.value);
        Assert.Equal(1, level.relics.value);
        Assert.True(level.firefly == null && level.relic == null);
    }
}
