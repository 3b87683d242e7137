/*
 * Tests the first mission by playing it. The Host base constructor resets the engine and registers
 * the scenes first. Then this constructor loads Mission 01 and caches the player's transform,
 * PlayerScript, Rigidbody2D and animator. Each test teleports the player to fixed level
 * coordinates, advances time with Engine.Frame or Engine.Run and simulated keys, and then checks
 * velocities, animator flags, counters and the active scene. The tests share spots: for example,
 * (-45, 1.5) is the upward gravity pad and (6, 0.9) kills the player.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : Host
{
    readonly Transform player;
    readonly PlayerScript script;
    readonly Rigidbody2D body;
    readonly Animator anim;

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from a fresh load of the
    /// scene with the player at its start.
    /// </summary>
    public LevelTests()
    {
        Load("Mission 01");
        player = GameObject.Find("Dude_Monster").transform;
        script = player.GetComponent<PlayerScript>();
        body = player.GetComponent<Rigidbody2D>();
        anim = script.anim;
    }

    /// <summary>
    /// Sets the position directly instead of walking there. Triggers and pads at the new spot act
    /// on the next Frame or Run.
    /// </summary>
    void Teleport(float x, float y) => player.position = new Vector3(x, y);

    [Fact]
    public void PlayerWalksBothWaysAndJumpsOnlyFromTheGround()
    {
        // Lets the player settle first, so that walking starts from standing on the ground at y
        // 0.5.
        Engine.Run(0.2f);
        Assert.Equal(0.5f, player.position.y, 2);
        Hold(KeyCode.RightArrow, 0.2f);
        // The expected speed is 250 * 0.02 = 5, checked to three decimal places.
        Assert.Equal(250 * 0.02f, body.velocity.x, 3);
        Assert.False(script.sr.flipX);
        Assert.True(anim.GetBool("isWalking"));
        Hold(KeyCode.LeftArrow, 0.2f);
        Assert.Equal(-250 * 0.02f, body.velocity.x, 3);
        Assert.True(script.sr.flipX);
        Engine.Run(0.1f);
        // One tenth of a second without keys must bring the horizontal speed back to exactly zero.
        Assert.Equal(0f, body.velocity.x);
        Assert.False(anim.GetBool("isWalking"));

        Tap(KeyCode.Space);
        Assert.Equal(13f, body.velocity.y);
        Engine.Run(0.1f);
        Assert.True(anim.GetBool("isJumping"));
        Tap(KeyCode.Space);
        // A second Space press in mid-air must not give a new jump. That new jump would set the
        // speed back to 13, while gravity has by now pulled it below 12.
        Assert.True(body.velocity.y < 12);
        // Standard output is captured only around the E press. It is restored before the
        // assertion, so later output is not caught.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        Tap(KeyCode.E);
        Console.SetOut(console);
        Assert.Equal("0", printed.ToString().Trim());
        Engine.Run(1);
        Assert.Equal(0.5f, player.position.y, 2);
        Assert.False(anim.GetBool("isJumping"));
    }

    [Fact]
    public void GravityPadsTurnGravityThePlayerAndItsControls()
    {
        // This spot is a pad that turns gravity upward. The player is rotated 180 degrees and
        // animated as flipped.
        Teleport(-45, 1.5f);
        Engine.Run(0.3f);
        Assert.Equal(new Vector2(0, 9.81f), Physics2D.gravity);
        Assert.Equal(new Vector3(0, 0, 180), player.eulerAngles);
        Assert.True(anim.GetBool("isFlipped"));
        Engine.Run(1.5f);
        // Under upward gravity the player rests at y 5.5 and the ground check sits above it at 6,
        // so a jump pushes downward at -12.
        Assert.Equal(5.5f, player.position.y, 2);
        Assert.Equal(6f, script.groundCheck.position.y, 2);
        Tap(KeyCode.Space);
        Assert.Equal(-12f, body.velocity.y);

        // A pad here puts gravity and the rotation back to normal.
        Teleport(-40, 4.5f);
        Engine.Run(1);
        Assert.Equal(new Vector2(0, -9.81f), Physics2D.gravity);
        Assert.Equal(new Vector3(0, 0, 0), player.eulerAngles);
        Assert.False(anim.GetBool("isFlipped"));

        // This pad sends gravity to +x with a 90 degree turn. Right arrow then moves the player up
        // at +5 and Space pushes along -x.
        Teleport(-27.7f, 3);
        Engine.Frame();
        Assert.Equal(new Vector2(9.81f, 0), Physics2D.gravity);
        Assert.Equal(new Vector3(0, 0, 90), player.eulerAngles);
        Hold(KeyCode.RightArrow, 0.4f);
        Assert.Equal(5f, body.velocity.y, 3);
        Assert.True(player.position.y > 4.5f);
        Engine.Run(0.3f);
        Tap(KeyCode.Space);
        Assert.Equal(-12f, body.velocity.x);
        Engine.Run(0.1f);
        Tap(KeyCode.E);
        Assert.Equal(-12f, body.velocity.y);

        // This pad sends gravity to -x with a -90 degree turn and the flipped animation. Right
        // arrow now moves the player down at -5.
        Teleport(-49.35f, 3);
        Engine.Run(0.5f);
        Assert.Equal(new Vector2(-9.81f, 0), Physics2D.gravity);
        Assert.Equal(new Vector3(0, 0, -90), player.eulerAngles);
        Assert.True(anim.GetBool("isFlipped"));
        float y = player.position.y;
        Hold(KeyCode.RightArrow, 0.1f);
        Assert.Equal(-5f, body.velocity.y, 3);
        Assert.True(player.position.y < y);
    }

    [Fact]
    public void TouchingAnEnemyOrSpikeKillsOnceThenRespawns()
    {
        Teleport(-45, 1.5f);
        Engine.Run(0.3f);
        Transform enemy = GameObject.Find("Enemy").transform;
        // Standing 0.9 to the right of the enemy counts as touching it.
        Teleport(enemy.position.x + 0.9f, enemy.position.y);
        Engine.Frame();
        Assert.Equal(1, script.numDeaths);
        Assert.True(anim.GetBool("isKilled"));
        // The spike spot is touched while the player is still dying, and the count must stay at 1.
        Teleport(6, 0.9f);
        Engine.Run(0.1f);
        Assert.Equal(1, script.numDeaths);

        // Half a second after the kill, the player is back at (0, 0.5) with normal gravity and
        // rotation, even though it passed the upward pad first.
        Engine.Run(0.4f);
        Assert.Equal(new Vector3(0, 0.5f), player.position);
        Assert.Equal(new Vector2(0, -9.81f), Physics2D.gravity);
        Assert.Equal(new Vector3(0, 0, 0), player.eulerAngles);
        Hold(KeyCode.RightArrow, 0.2f);
        Assert.True(player.position.x > 0.5f);
    }

    [Fact]
    public void CameraMovesOneScreenWhenThePlayerLeavesIt()
    {
        Transform camera = Camera.main.transform;
        // One screen is 10 * 1920 / 1080 ≈ 17.778 units wide. Crossing x 9.5 shifts the camera
        // that far right, and x 8 brings it back to 0.
        float width = 10 * 1920f / 1080;
        Teleport(9.5f, 0.5f);
        Engine.Frame();
        Assert.Equal(width, camera.position.x, 3);
        Teleport(8, 0.5f);
        Engine.Frame();
        Assert.Equal(0, camera.position.x, 3);
        Teleport(0, 4.5f);
        Engine.Frame();
        // Going above y 4.5 moves the camera up by 10 / 1.3 ≈ 7.692.
        Assert.Equal(10 / 1.3f, camera.position.y, 3);
        Teleport(0, 3);
        Engine.Frame();
        Assert.Equal(0, camera.position.y, 3);
    }

    [Fact]
    public void KeysCountDownSetTheCheckpointAndShowThePortal()
    {
        PlayerInteract interact = player.GetComponent<PlayerInteract>();
        Assert.Equal(2, interact.amountKeys);
        // The first key lies at x 14. Taking it leaves one key tagged Key and keeps the portal
        // hidden.
        Teleport(14, 0.5f);
        Engine.Run(0.1f);
        Assert.Equal(1, interact.amountKeys);
        Assert.Single(GameObject.FindGameObjectsWithTag("Key"));
        Assert.Null(GameObject.Find("VictoryPortal"));

        // Dying on the spike now respawns the player at the key's x 14, so the key set the
        // checkpoint.
        Teleport(6, 0.9f);
        Engine.Run(0.6f);
        Assert.Equal(14f, player.position.x, 2);

        Teleport(18, 0.5f);
        Engine.Run(0.1f);
        Assert.Equal(0, interact.amountKeys);
        Assert.NotNull(GameObject.Find("VictoryPortal"));
    }

    [Fact]
    public void VictoryPortalFreezesThePlayerAndLoadsItsScene()
    {
        // Both keys are taken first, at x 14 and x 18, so that the portal at x 20 exists.
        Teleport(14, 0.5f);
        Engine.Frame();
        Teleport(18, 0.5f);
        Engine.Run(0.1f);
        Teleport(20, 0.5f);
        Engine.Frame();
        Assert.True(script.transitionAnim.GetBool("end"));
        Hold(KeyCode.LeftArrow, 0.5f);
        Assert.Equal(20f, player.position.x, 2);
        Assert.Equal(new Vector2(0, 0), body.velocity);
        Assert.Equal(new Vector2(0, 0), Physics2D.gravity);
        // Counting the half-second hold, the scene is still Mission 01 about 2.3 s after touching
        // the portal and is Story by about 2.5 s.
        Engine.Run(1.8f);
        Assert.Equal("Mission 01", Scene());
        Engine.Run(0.2f);
        Assert.Equal("Story", Scene());
    }

    [Fact]
    public void LeverOpensAndClosesItsBarrierOnlyWhenThePlayerIsAtIt()
    {
        GameObject door = GameObject.Find("Lever barrier door");
        SpriteRenderer sprite = door.GetComponent<SpriteRenderer>();
        // x 10 is at the lever. Q toggles the lever only when the player stands there.
        Teleport(10, 0.5f);
        Engine.Frame();
        Tap(KeyCode.Q);
        Engine.Frame();
        Assert.True(GameObject.Find("Lever").GetComponent<LeverScript>().sr.flipX);
        Assert.Equal(new Color(1, 1, 1, 0), sprite.color);
        Assert.False(door.GetComponent<BoxCollider2D>().enabled);
        Teleport(11.2f, 0.5f);
        Hold(KeyCode.RightArrow, 0.4f);
        Assert.True(player.position.x > 12.5f);

        Teleport(10, 0.5f);
        Engine.Frame();
        Tap(KeyCode.Q);
        Engine.Frame();
        Assert.Equal(new Color(1, 1, 1, 1), sprite.color);
        Teleport(11.2f, 0.5f);
        Hold(KeyCode.RightArrow, 0.4f);
        // With the barrier closed again, walking right stops at x 11.25 against the door.
        Assert.Equal(11.25f, player.position.x, 2);
        // Q pressed away from the lever must leave the door shut and the lever inactive.
        Tap(KeyCode.Q);
        Engine.Frame();
        Assert.True(door.GetComponent<BoxCollider2D>().enabled);
        Assert.False(GameObject.Find("Lever").GetComponent<LeverScript>().GetActive());
    }

    [Fact]
    public void KeyBarrierOpensOnceEnoughKeysAreCollected()
    {
        GameObject door = GameObject.Find("Key barrier door");
        Engine.Run(0.1f);
        Assert.True(door.GetComponent<BoxCollider2D>().enabled);
        // Taking the single key at x 14 is enough to open this barrier and make its sprite fully
        // transparent.
        Teleport(14, 0.5f);
        Engine.Run(0.1f);
        Assert.False(door.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(0f, door.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void MoveableBoxFollowsTheMouseAndGoesWhenClickedWhileTouched()
    {
        GameObject box = GameObject.Find("Box");
        PointAt(new Vector3(25, 0.5f));
        Engine.Frame();
        for (int i = 0; i < 10; i++)
        {
            // Each MoveTo message, with a frame after it, moves the box toward the mouse. After
            // 0.2 s more it rests at (29.8, 0.5).
            box.SendMessage("MoveTo");
            Engine.Frame();
        }
        Engine.Run(0.2f);
        Assert.Equal(29.8f, box.transform.position.x, 3);
        Assert.Equal(0.5f, box.transform.position.y, 3);

        Teleport(29, 0.5f);
        Engine.Run(0.1f);
        // Clicking empty space while the player touches the box leaves the box alone.
        PointAt(new Vector3(34, 3));
        Input.Hold(KeyCode.Mouse0, true);
        Engine.Run(0.1f);
        Assert.True(box);
        Input.Hold(KeyCode.Mouse0, false);
        PointAt(box.transform.position);
        Engine.Run(0.1f);
        Assert.True(box);
        Input.Hold(KeyCode.Mouse0, true);
        Engine.Run(0.1f);
        // A destroyed GameObject converts to false, so this shows that clicking on the box while
        // touching it removed it.
        Assert.False(box);
    }

    [Fact]
    public void EnemyTurnsAtLedgesAndReactsToThePlayerInSight()
    {
        Transform enemy = GameObject.Find("Enemy").transform;
        Patrol patrol = enemy.GetComponent<Patrol>();
        // At x -22.5 the player is in the enemy's sight. The check that follows shows the
        // exclamation flag is still set 1.9 s after the player teleports away.
        Teleport(-22.5f, 0.5f);
        Engine.Frame();
        Assert.True(patrol.exlamation.GetBool("seenPlayer"));
        Teleport(0, 0.5f);
        Engine.Run(1.9f);
        Assert.True(patrol.exlamation.GetBool("seenPlayer"));
        Assert.Equal(-180f, enemy.eulerAngles.y);
        float turnedAt = enemy.position.x;
        // The enemy turns at about x -16.6, rotated to -180 on the y axis. Within 0.2 s more its
        // exclamation turns into the question mark.
        Assert.Equal(-16.6f, turnedAt, 1);
        Engine.Run(0.2f);
        Assert.False(patrol.exlamation.GetBool("seenPlayer"));
        Assert.True(patrol.questionMark.GetBool("playerGone"));

        // The enemy waits in place for at least 2.4 s. Within another 0.4 s it has moved more than
        // 0.3 back toward smaller x.
        Engine.Run(2.4f);
        Assert.Equal(turnedAt, enemy.position.x);
        Engine.Run(0.4f);
        Assert.True(enemy.position.x < turnedAt - 0.3f);
        Engine.Run(4);
        Assert.Equal(0f, enemy.eulerAngles.y);
    }

    [Fact]
    public void TouchingCheckLeftDestroysTheEnemyWithoutKilling()
    {
        GameObject enemy = GameObject.Find("Enemy");
        // 1.3 to the left of the enemy touches its left-side check. That check destroys the enemy
        // and its exclamation mark, and no death follows within 0.6 s.
        Teleport(enemy.transform.position.x - 1.3f, 0.5f);
        Engine.Frame();
        Assert.False(enemy);
        Assert.Null(GameObject.Find("Exclamation mark"));
        Engine.Run(0.6f);
        Assert.Equal(0, script.numDeaths);
    }
}
