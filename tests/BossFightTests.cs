/*
 * Drives a BossFight component through frames and key presses and checks its swings, dodges,
 * punches, lives and scene changes. The constructor loads the BossFight scene, wires every field
 * the component reads to parts from Level, and only then activates it, so each test starts from
 * that state. NextSwing advances frames until one of the two arrows appears, so the dodge and
 * punch checks happen while a swing is in progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BossFightTests : SceneTest
{
    readonly BossFight boss;

    public BossFightTests()
    {
        SceneManager.LoadScene("BossFight");
        Level.AudioManager();
        var fight = Level.Inactive("BossFight");
        boss = fight.AddComponent<BossFight>();
        boss.BossAnimator = Level.Part<Animator>("Mouche");
        boss.PlayerAnimator = Level.Part<Animator>("Lulu");
        boss.rightArrow = Level.Inactive("rightArrow");
        boss.leftArrow = Level.Inactive("leftArrow");
        boss.GameOverUI = Level.Inactive("GameOver");
        boss.VieLulu = Level.Part<Slider>("VieLulu");
        boss.VieMouche = Level.Part<Slider>("VieMouche");
        // Activation comes last so the component's start-up code, which Unity runs when the object
        // becomes active, finds every field already set.
        fight.SetActive(true);
    }

    /// <summary>
    /// Runs until the boss swings; true for a left swing, which shows the right arrow.
    /// </summary>
    bool NextSwing()
    {
        // The 300-frame cap is five seconds at 60 frames a second; if no arrow shows by then, the
        // assert below fails instead of the loop running on forever.
        for (int frame = 0; frame < 300 && !boss.rightArrow.activeSelf && !boss.leftArrow.activeSelf; frame++)
            Engine.Frame(1f / 60f);
        Assert.True(boss.rightArrow.activeSelf || boss.leftArrow.activeSelf);
        return boss.rightArrow.activeSelf;
    }

    [Fact]
    public void SwingShowsItsArrowAndCostsALifeUnlessDodgedTheRightWay()
    {
        bool left = NextSwing();
        Assert.True(boss.BossAnimator.GetBool(left ? "LeftAttack" : "RightAttack"));
        Run(0.5f);
        Assert.Equal(9f, boss.VieLulu.value);
        Assert.False(boss.rightArrow.activeSelf || boss.leftArrow.activeSelf);

        left = NextSwing();
        // Pressing the key on the swing's own side (A for a left swing) is no dodge: the life is
        // still lost, 9 to 8.
        Press(left ? KeyCode.A : KeyCode.D);
        Run(0.5f);
        Assert.Equal(8f, boss.VieLulu.value);

        left = NextSwing();
        // The opposite key dodges: D against a left swing, the side of the arrow shown, keeps the
        // lives at 8.
        Press(left ? KeyCode.D : KeyCode.A);
        Run(0.5f);
        Assert.Equal(8f, boss.VieLulu.value);
    }

    [Fact]
    public void PunchHurtsTheBossOnlyBetweenSwingsAndOnceASecond()
    {
        NextSwing();
        Press(KeyCode.W);
        Assert.Equal(30f, boss.VieMouche.value);
        Run(1.1f);
        Press(KeyCode.W);
        Assert.Equal(29f, boss.VieMouche.value);
        Press(KeyCode.W);
        Assert.Equal(29f, boss.VieMouche.value);
    }

    [Fact]
    public void GameOverShowsWhenTheLivesRunOut()
    {
        for (int swing = 0; swing < 10; swing++)
        {
            Assert.False(boss.GameOverUI.activeSelf);
            NextSwing();
            Run(0.5f);
        }
        Assert.True(boss.GameOverUI.activeSelf);
    }

    [Fact]
    public void SpaceTakesTenFromTheBossAndAPunchAtZeroLoadsTheCredits()
    {
        Press(KeyCode.Space);
        Run(0.1f);
        Assert.Equal(20f, boss.VieMouche.value);
        Press(KeyCode.Space);
        Press(KeyCode.Space);
        Assert.Equal("BossFight", SceneManager.GetActiveScene().name);
        Press(KeyCode.W);
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ReloadSceneLoadsTheFightAgain()
    {
        boss.ReloadScene();
        Assert.True(boss == null);
        Assert.Equal("BossFight", SceneManager.GetActiveScene().name);
    }
}
