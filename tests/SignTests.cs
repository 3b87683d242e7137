/*
 * Builds a minimal scene by hand: a main camera, a player that overlaps a sign's trigger at the
 * origin, and a hidden text box that Q shows and hides.
 */
using UnityEngine;
using Xunit;

public class SignTests : Host
{
    [Fact]
    public void QTogglesTheSignOnlyWhileThePlayerIsAtIt()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        GameObject player = new GameObject("Dude_Monster") { tag = "Player" };
        // Zero gravity keeps the player at the origin, touching the sign until the test moves it.
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<PlayerInteract>();
        GameObject sign = new GameObject("Sign") { tag = "InterObject" };
        sign.AddComponent<BoxCollider2D>().isTrigger = true;
        GameObject textBox = new GameObject("Text box");
        textBox.SetActive(false);
        sign.AddComponent<signScript>().tutorialTextBox = textBox;
        Engine.Frame();

        Tap(KeyCode.Q);
        Assert.True(textBox.activeSelf);
        Tap(KeyCode.Q);
        Assert.False(textBox.activeSelf);

        // Away from the sign, Q must leave the box hidden.
        player.transform.position = new Vector3(5, 0);
        Engine.Frame();
        Tap(KeyCode.Q);
        Assert.False(textBox.activeSelf);
    }
}
