/*
 * Covers the music, pause menu, sound buttons, main menu, intro video, highscore screen and
 * dropdown sample. Each test loads or builds a scene, wires the component's public fields from
 * Level parts, runs a few frames, and then clicks buttons through their onClick events or reads
 * the active scene's name. The highscore tests feed the same run counters as the player HUD test
 * and read the stored best back from PlayerPrefs.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class MenuTests : SceneTest
{
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void LevelMusicPlaysAndPausesWithTime()
    {
        var level = new Level();
        Run(0.1f);
        Assert.Equal("background", level.music.clip.name);
        Assert.True(level.music.isPlaying);
        // A time scale of 0 pauses the level music; setting it back to 1 resumes it.
        Time.timeScale = 0f;
        Run(0.1f);
        Assert.False(level.music.isPlaying);
        Time.timeScale = 1f;
        Run(0.1f);
        Assert.True(level.music.isPlaying);
    }

    [Fact]
    public void BossSceneHasTheBossTrackAndOtherScenesNone()
    {
        SceneManager.LoadScene("BossFight");
        var music = Level.AudioManager();
        Run(0.1f);
        Assert.Equal("backgroundBoss", music.clip.name);
        Assert.True(music.isPlaying);

        SceneManager.LoadScene("Menu");
        music = Level.AudioManager();
        Run(0.1f);
        // The Menu scene gets no track, so after the frames nothing plays.
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void EscapePausesContinueResumesAndQuitLoadsTheMenu()
    {
        var level = new Level();
        Run(0.1f);
        Press(KeyCode.Escape);
        Assert.True(level.pause.pause_menu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        level.pause.Play.onClick.Invoke();
        Assert.False(level.pause.pause_menu.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Press(KeyCode.Escape);
        // Quitting while paused restores the time scale to 1 as it loads the Menu scene.
        level.pause.Quitter.onClick.Invoke();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void SoundButtonsStopAndRestartTheMusicAndSwapTheirIcons()
    {
        var level = new Level();
        Run(0.1f);
        level.pause.StopSound.onClick.Invoke();
        Run(0.1f);
        Assert.False(level.music.isPlaying);
        Assert.False(level.pause.StopSounds.activeSelf);
        Assert.True(level.pause.GoSounds.activeSelf);

        level.pause.GoSound.onClick.Invoke();
        Run(0.1f);
        Assert.True(level.music.isPlaying);
        Assert.True(level.pause.StopSounds.activeSelf);
        Assert.False(level.pause.GoSounds.activeSelf);
    }

    [Fact]
    public void MainMenuQuitsOrPlaysTheLevel()
    {
        SceneManager.LoadScene("Menu");
        Level.AudioManager();
        var menu = Level.Inactive("Menu");
        var passage = menu.AddComponent<PassageGame>();
        passage.Play = Level.Part<Button>("Play");
        passage.Quitter_Jeu = Level.Part<Button>("Quitter");
        passage.Niveau = "LD_GameJam";
        menu.SetActive(true);
        Run(0.1f);

        bool quit = false;
        void Quit() => quit = true;
        // Application.quitting is static, so the handler is removed right after the click to keep
        // it out of later tests.
        Application.quitting += Quit;
        passage.Quitter_Jeu.onClick.Invoke();
        Application.quitting -= Quit;
        Assert.True(quit);

        passage.Play.onClick.Invoke();
        Assert.Equal("LD_GameJam", Scene);
    }

    [Fact]
    public void IntroLoadsItsSceneWhenTheVideoEnds()
    {
        SceneManager.LoadScene("Intro");
        var intro = new GameObject("Intro");
        intro.AddComponent<VideoPlayer>().clip = new VideoClip { length = 3.0 };
        intro.AddComponent<IntroLogo>().SceneName = "Menu";
        // Run(2.9f) is 174 frames, leaving the stub player at 2.9 s of the 3 s clip; the next 12
        // frames pass 3 s, the player raises loopPointReached and the scene changes.
        Run(2.9f);
        Assert.Equal("Intro", Scene);
        Run(0.2f);
        Assert.Equal("Menu", Scene);
    }

    static IntReference Count(int value)
    {
        var counter = Level.Counter();
        counter.value = value;
        return counter;
    }

    static Highscore ShowBest(int lastScore)
    {
        var best = new GameObject("Highscore").AddComponent<Highscore>();
        // The last score goes into both the run score and the saved copy; the other four counters
        // hold 4 kills, 1 relic, 30 fireflies and 2 deaths.
        best._Highscore = Count(lastScore);
        best._HighscoreSave = Count(lastScore);
        best.Monstrestuees = Count(4);
        best.Reliques = Count(1);
        best.Lucioles = Count(30);
        best.nbMorts = Count(2);
        best.affiHighscore = Level.Part<TextMeshProUGUI>("affiHighscore");
        Run(0.1f);
        return best;
    }

    [Fact]
    public void BestScoreResetsTheRunAndIsReplacedOnlyByAHigherOne()
    {
        SceneManager.LoadScene("Highscore");
        PlayerPrefs.SetInt("highScore", 100);
        var best = ShowBest(280);
        // Showing the score resets all five run counters to 0.
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { best.Monstrestuees.value, best.Reliques.value, best.Lucioles.value, best.nbMorts.value, best._Highscore.value });
        Assert.Equal("280", best.affiHighscore.text);
        // Read back from the file, as the next run would.
        PlayerPrefs.path = PlayerPrefs.path;
        // The 280 asserted here must therefore have reached the file, not only memory.
        Assert.Equal(280, PlayerPrefs.GetInt("highScore"));

        // 280 beat the stored 100 and replaced it; a later run scoring 50 leaves 280 shown.
        Assert.Equal("280", ShowBest(50).affiHighscore.text);
    }

    [Fact]
    public void DropdownSampleShowsBothValuesOrAsksForASelection()
    {
        var sample = new GameObject("DropdownSample").AddComponent<DropdownSample>();
        var text = Level.Part<TextMeshProUGUI>("Text");
        var plain = Level.Part<TMP_Dropdown>("Dropdown");
        var placeholder = Level.Part<TMP_Dropdown>("DropdownWithPlaceholder");
        // SetField assigns the sample's fields by their names.
        Engine.SetField(sample, "text", text);
        Engine.SetField(sample, "dropdownWithoutPlaceholder", plain);
        Engine.SetField(sample, "dropdownWithPlaceholder", placeholder);

        // A value of -1 on the placeholder dropdown means nothing is chosen yet and gives the
        // error text.
        placeholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
        plain.value = 2;
        placeholder.value = 1;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 1", text.text);
    }
}
