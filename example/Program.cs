/*
 * Plays the game through by script, moving the engine forward frame by frame with Play and Walk
 * and reading objects back with GameObject.Find to print what happened. Scenes.Register must run
 * before LoadScene, which refuses names it does not know. The load only takes effect at the end of
 * a frame, so the menu exists only after the first Play. Play keeps the last scene name in scene
 * so that it can spot each load.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host: registers the game's scenes, loads "Menu" and plays the game through with scripted
// input, printing what the scripts did.
Scenes.Register();
SceneManager.LoadScene("Menu");
string scene = "";
Play(0.1f);

Console.WriteLine("Clicking Start");
GameObject start = GameObject.Find("StartButton");
// With the camera at (0, 0, -10), a size of 5 and a 1920 by 1080 screen, the button at (0, 1) maps
// to the screen point (960, 648).
Input.mousePosition = Camera.main.WorldToScreenPoint(start.transform.position);
// A press lasts for one frame only, because Input clears it at the end of the next frame.
Input.Press(KeyCode.Mouse0);
Play(1);

Transform player = GameObject.Find("Dude_Monster").transform;
PlayerScript script = player.GetComponent<PlayerScript>();
PlayerInteract interact = player.GetComponent<PlayerInteract>();
Console.WriteLine($"Keys left: {interact.amountKeys}");
Walk(1);
Console.WriteLine($"Walked to {player.position}");
Input.Press(KeyCode.Space);
Play(0.2f);
Console.WriteLine($"Jumped: at {player.position}, in the air: {script.anim.GetBool("isJumping")}");
Play(1);
Console.WriteLine($"Landed at {player.position}");
Walk(10, () => script.numDeaths > 0);
Console.WriteLine($"Ran into the spike: deaths {script.numDeaths}");
Play(1);
Console.WriteLine($"Respawned at {player.position}");

Walk(1.5f);
Input.Press(KeyCode.Q);
Play(0.1f);
Console.WriteLine($"Read the sign: text box shown: {GameObject.Find("Tutorial text") != null}");
Input.Press(KeyCode.Q);
Play(0.1f);

// Right is held before the jump so that the player is already running at x 4.2. Walk then keeps it
// held and releases it at x 8.
Input.Hold(KeyCode.RightArrow, true);
Play(2, () => player.position.x >= 4.2f);
Input.Press(KeyCode.Space);
Walk(8);
Play(0.5f);
Console.WriteLine($"Jumped the spike: at {player.position}, deaths {script.numDeaths}");

Walk(9.6f);
Input.Press(KeyCode.Q);
Play(0.1f);
Console.WriteLine($"Pulled the lever: barrier open: {!GameObject.Find("Lever barrier door").GetComponent<BoxCollider2D>().enabled}");
Walk(14);
Console.WriteLine($"Walked through the barrier, took a key: keys left {interact.amountKeys}, key barrier open: {!GameObject.Find("Key barrier door").GetComponent<BoxCollider2D>().enabled}");
Walk(18);
Play(0.1f);
Console.WriteLine($"Took a key: keys left {interact.amountKeys}, portal shown: {GameObject.Find("VictoryPortal") != null}");
Walk(30, () => script.transitionAnim.GetBool("end"));
Console.WriteLine($"Entered the portal at {player.position}");
Play(3);

TextMeshProUGUI dialogue = GameObject.Find("Dialogue").GetComponent<TextMeshProUGUI>();
Button next = GameObject.Find("Continue").GetComponent<Button>();
Console.WriteLine($"{GameObject.Find("Name").GetComponent<TextMeshProUGUI>().text} says:");
// The loop only counts the sentences. The line printed is read from the Dialogue label after two
// seconds of frames.
foreach (string _ in GameObject.Find("DialogueTrigger").GetComponent<DialogueTrigger>().dialogue.sentences)
{
    Play(2);
    Console.WriteLine($"  {dialogue.text}");
    next.Click();
}
Play(3);

foreach (string name in new[] { "Total time", "Total deaths", "Message" })
    Console.WriteLine(GameObject.Find(name).GetComponent<TextMeshProUGUI>().text);

// Runs frames for the seconds given, or until the condition holds; prints each scene that loads.
void Play(float seconds, Func<bool> until = null)
{
    // The condition is tested before each frame, so a condition that is already true runs no
    // frame. A null condition never ends the loop early.
    for (float t = 0; t < seconds && until?.Invoke() != true; t += Engine.frameTime)
    {
        Engine.Frame();
        if (SceneManager.GetActiveScene().name != scene)
            Console.WriteLine($"== Scene loaded: {scene = SceneManager.GetActiveScene().name}");
    }
}

// Holds Right until the player passes x, or the condition holds.
void Walk(float x, Func<bool> until = null)
{
    Transform walker = GameObject.Find("Dude_Monster").transform;
    Input.Hold(KeyCode.RightArrow, true);
    // The ten seconds cap the walk, so Walk returns even if the target is never reached.
    Play(10, () => walker.position.x >= x || until?.Invoke() == true);
    Input.Hold(KeyCode.RightArrow, false);
}
