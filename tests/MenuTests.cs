/*
 * Tests the menu, pause canvas, story dialogue, end screen and the scene-changing scripts. Some
 * tests load the real scenes through Host. Others build a lone object with the script and an
 * Animator, so that no scene is active and its name is "". Most checks bracket a delay between two
 * Engine.Run calls to pin down when a press image hides, a scene loads or the game quits.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class MenuTests : Host
{
    [Fact]
    public void StartButtonLoadsTheLevelAfterItsPressAndEmptySpaceDoesNothing()
    {
        Load("Menu");
        MainMenu menu = Object.FindObjectOfType<MainMenu>();
        // (6, 3) hits no button, so after the click no press image and no level select may show.
        PointAt(new Vector3(6, 3));
        Tap(KeyCode.Mouse0);
        Engine.Run(0.5f);
        Assert.False(menu.startPressed.activeSelf || menu.loadPressed.activeSelf || menu.exitPressed.activeSelf || menu.levelSelect.activeSelf);

        PointAt(GameObject.Find("StartButton").transform.position);
        Tap(KeyCode.Mouse0);
        // The Start press image is still shown at 0.36 s. By 0.46 s it is hidden and Mission 01 is
        // loaded.
        Engine.Run(0.36f);
        Assert.True(menu.startPressed.activeSelf);
        Assert.Equal("Menu", Scene());
        Engine.Run(0.1f);
        Assert.False(menu.startPressed.activeSelf);
        Assert.Equal("Mission 01", Scene());
    }

    [Fact]
    public void LoadButtonShowsTheLevelSelectAndExitButtonQuits()
    {
        Load("Menu");
        MainMenu menu = Object.FindObjectOfType<MainMenu>();
        PointAt(GameObject.Find("LoadButton").transform.position);
        Tap(KeyCode.Mouse0);
        // The press image appears on the click's own frame.
        Assert.True(menu.loadPressed.activeSelf);
        Engine.Run(0.5f);
        Assert.False(menu.loadPressed.activeSelf);
        Assert.True(menu.levelSelect.activeSelf);
        // Hiding the level select by hand must stick for a frame.
        menu.levelSelect.SetActive(false);
        Engine.Frame();
        Assert.False(menu.levelSelect.activeSelf);

        PointAt(GameObject.Find("ExitButton").transform.position);
        Tap(KeyCode.Mouse0);
        // Exit quits between 0.36 s and 0.46 s after the click.
        Engine.Run(0.36f);
        Assert.False(Application.hasQuit);
        Engine.Run(0.1f);
        Assert.True(Application.hasQuit);
        Assert.False(menu.exitPressed.activeSelf);
    }

    [Fact]
    public void ButtonPressWithoutLabelStartsTheGameAfterTheTransitionAndQuits()
    {
        // No scene is loaded here, so the active scene is "" until the script loads its sceneName.
        // That load happens between 2.4 s and 2.6 s after startGame.
        GameObject o = new GameObject("Buttons");
        ButtonPress buttons = o.AddComponent<ButtonPress>();
        buttons.transitionAnim = o.AddComponent<Animator>();
        buttons.sceneName = "Menu";
        Engine.Frame();

        buttons.startGame();
        Assert.True(buttons.transitionAnim.GetBool("end"));
        Engine.Run(2.4f);
        Assert.Equal("", Scene());
        Engine.Run(0.2f);
        Assert.Equal("Menu", Scene());

        buttons.exitGame();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void PauseCanvasButtonsToggleFullscreenOptionsAndRestart()
    {
        Load("Mission 01");
        GameObject player = GameObject.Find("Dude_Monster");
        Click("Pause button");
        Engine.Frame();
        GameObject canvas = GameObject.Find("Pause canvas");
        TextMeshProUGUI label = Get<TextMeshProUGUI>("Fullscreen label");
        Assert.Equal("Fullscreen: ON", label.text);
        Click("Fullscreen");
        Assert.False(Screen.fullScreen);
        Assert.Equal("Fullscreen: OFF", label.text);
        Click("Fullscreen");
        Assert.True(Screen.fullScreen);
        Assert.Equal("Fullscreen: ON", label.text);

        Click("Options button");
        Assert.NotNull(GameObject.Find("Options"));
        Click("Back");
        Assert.Null(GameObject.Find("Options"));

        // Restart must set timeScale back to 1 and reload the level. The old player and canvas
        // then convert to false, and a new Dude_Monster exists.
        Time.timeScale = 0;
        Click("Restart");
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(player);
        Assert.NotNull(GameObject.Find("Dude_Monster"));
        Assert.False(canvas);
    }

    [Fact]
    public void EscapePausesTheGameUntilResume()
    {
        Load("Mission 01");
        Transform player = GameObject.Find("Dude_Monster").transform;
        PlayerScript script = player.GetComponent<PlayerScript>();
        // This point kills the player within 0.4 s, so the pause is checked while a respawn is
        // pending.
        player.position = new Vector3(6, 2.5f);
        Engine.Run(0.4f);
        Assert.Equal(1, script.numDeaths);

        Tap(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Vector3 at = player.position;
        float timer = script.timeToFinish;
        // A second Escape does not unpause. A second of frames leaves the canvas, the player's
        // position and timeToFinish unchanged.
        Tap(KeyCode.Escape);
        Engine.Run(1);
        Assert.NotNull(GameObject.Find("Pause canvas"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(at, player.position);
        Assert.Equal(timer, script.timeToFinish);

        Click("Resume");
        Assert.Null(GameObject.Find("Pause canvas"));
        Assert.Equal(1f, Time.timeScale);
        // Only after Resume does the pending respawn reach (0, 0.5) and the timer grow.
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(0, 0.5f), player.position);
        Assert.True(script.timeToFinish > timer);
    }

    [Fact]
    public void StoryTypesSentencesLetterByLetterAndLeavesAfterTheLast()
    {
        // A generalData object with generalScript is created before the Story scene loads.
        new GameObject("generalData").AddComponent<generalScript>();
        Load("Story");
        TextMeshProUGUI text = Get<TextMeshProUGUI>("Dialogue");
        AudioSource audio = Object.FindObjectOfType<AudioSource>();
        Assert.Equal("Dude", Get<TextMeshProUGUI>("Name").text);
        Assert.Equal("T", text.text);
        Assert.Equal(new[] { "buttonPress", "blip" }, audio.played.Select(c => c.name));
        Engine.Run(0.04f);
        // The next letter comes between 0.04 s and 0.06 s later.
        Assert.Equal("T", text.text);
        Engine.Run(0.02f);
        Assert.Equal("Th", text.text);

        Click("Continue");
        Assert.Equal("E", text.text);
        Engine.Run(2);
        Assert.Equal("Every key was worth it.", text.text);
        // The blips are 2 for "T" and "h" plus 23 for the second sentence's letters, 25 in all.
        Assert.Equal(2 + "Every key was worth it.".Length, audio.played.Count(c => c.name == "blip"));
        Click("Continue");
        Click("Continue");
        Assert.True(Get<Animator>("Transition").GetBool("end"));
        Engine.Run(2.4f);
        Assert.Equal("Story", Scene());
        Engine.Run(0.2f);
        Assert.Equal("End", Scene());
    }

    [Fact]
    public void StoryWithoutSentencesGoesToTheTransitionAtOnce()
    {
        // Only one frame runs before the sentences are emptied, not the two frames that Load runs.
        // The trigger then finds an empty array on the next frame and goes straight to the
        // transition.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Story");
        Engine.Frame();
        Object.FindObjectOfType<DialogueTrigger>().dialogue.sentences = new string[0];
        Engine.Frame();
        Assert.True(Get<Animator>("Transition").GetBool("end"));
    }

    [Fact]
    public void NextSceneLoadsAfterItsLongerTransition()
    {
        nextScene next = new GameObject("Next").AddComponent<nextScene>();
        next.sceneTrans = next.gameObject.AddComponent<Animator>();
        next.sceneName = "Menu";
        Engine.Frame();
        next.loadScene();
        Assert.True(next.sceneTrans.GetBool("end"));
        // This transition loads between 2.9 s and 3.1 s after loadScene, later than ButtonPress's
        // 2.4 s to 2.6 s.
        Engine.Run(2.9f);
        Assert.Equal("", Scene());
        Engine.Run(0.2f);
        Assert.Equal("Menu", Scene());
    }

    [Fact]
    public void FlipcamTurnsTheCameraUpsideDownAndLeavesItSo()
    {
        Load("Mission 01");
        CameraScript camera = Object.FindObjectOfType<CameraScript>();
        camera.flipcam();
        Assert.Equal(new Vector3(0, 0, -180), camera.transform.eulerAngles);
        // A second call keeps -180 and does not turn the camera back.
        camera.flipcam();
        Assert.Equal(new Vector3(0, 0, -180), camera.transform.eulerAngles);
    }

    [Theory]
    [InlineData(0, "ok.")]
    [InlineData(7, "That was terrible. 7 Deaths? Thats the best you could do?")]
    [InlineData(15, "You've done it. You've ruined the schedule.")]
    [InlineData(21, "How? HOW?! HOW DID YOU DIE THAT MANY TIMES????!!!! I MEAN LIKE JEEEEZ. WHY ARE YOU EVEN PLAYING THIS GAME?")]
    public void EndScreenShowsTheLevelsTimeDeathsAndMessage(int deaths, string message)
    {
        Load("Mission 01");
        GameObject.Find("Dude_Monster").GetComponent<PlayerScript>().numDeaths = deaths;
        // 1.5 s of play must be shown on the End screen as "1 Seconds". The message depends on the
        // death count set just before.
        Engine.Run(1.5f);
        Load("End");
        Assert.Equal("Total Time: 1 Seconds!", Get<TextMeshProUGUI>("Total time").text);
        Assert.Equal("Total Deaths: " + deaths, Get<TextMeshProUGUI>("Total deaths").text);
        Assert.Equal(message, Get<TextMeshProUGUI>("Message").text);
    }
}
