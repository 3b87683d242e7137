using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks forward in its facing direction, turns at ledges, and drives the exclamation and question
/// mark animators when the player passes through its sight trigger.
/// </summary>
public class Patrol : MonoBehaviour
{
    /// <summary>
    /// Saved so speed can be restored after the 3-second stop at each turn.
    /// </summary>
    float originalSpeed; //originalSpeed is set in Start(){}

    public float speed; //determines how fast the enemy walks
    public float distance; //how far the ray is cast
    public SpriteRenderer sr; //the sprite renderer
    public Transform groundDetect; //where the ground detect object is
    public Collider2D enemySight; //the enemies colilider, detects when the player is in range
    public LayerMask whatIsGround; //turns on the ground layermask
    public Animator exlamation; //determines when the mark appears over the sprite
    public Animator questionMark; //same thing for this one, but some timers and resets and the enemy returns to patrol

    private bool movingRight = true;
    bool recentlySeenPlayer;
    float keepTime; //keeps track of the players time since he last saw the enemy

    void Start()
    {
        keepTime = 0f; //initialises the timer to 0
        recentlySeenPlayer = false; //initialises the boolean
        originalSpeed = speed; //initialises the speed
    }

    // Update is called once per frame
    void Update()
    {

        // Both branches move the enemy the same way, so seeing the player does not change how it
        // walks.
        if (!exlamation.GetBool("seenPlayer"))
        {
            // Translate is in local space, so after the Y rotation "right" points the other way
            // and the enemy walks back.
            transform.Translate(Vector2.right * speed * Time.deltaTime);
        }
        else if (exlamation.GetBool("seenPlayer"))
        {
            transform.Translate(Vector2.right * speed * Time.deltaTime); //basic stuff. translates the position of the object using a right vector.
        }       //time.deltatime is the time since the last frame, so it just makes the movement framrate independant



        // Casts down from groundDetect; if nothing is hit within distance, the enemy is over a
        // ledge.
        RaycastHit2D groundInfo = Physics2D.Raycast(groundDetect.position, Vector2.down, distance);
        //This ones for detecting the ground and running off the edge whilst patrolling

        if (recentlySeenPlayer)
        {
            keepTime += Time.deltaTime; //makes the timer of how long its been since you last saw the player
            // Two seconds after the player leaves the sight trigger, the alert clears and the
            // question mark shows.
            if (keepTime > 2f)
            {
                recentlySeenPlayer = false;
                keepTime = 0f;
                questionMark.SetBool("playerGone", true);
                exlamation.SetBool("seenPlayer", false);
            }
        }

        // This can fire on several frames while the enemy is still over the ledge, and each one
        // starts a turn coroutine; speed is 0 during the turn, which keeps the enemy from moving
        // further out.
        if (!groundInfo.collider == true) //turns the sprite around when no ground is touched
        {
            StartCoroutine(enemyPatrol());
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Ignored while the 2-second cooldown after the player left is running.
        if (!recentlySeenPlayer && collision.gameObject.tag == "Player") //enemy sees player, (original script again oi)
        {
            exlamation.SetBool("seenPlayer", true);
            questionMark.SetBool("playerGone", false);
        }
    }
    //(original script modified. i just added the tag and the hit animations when the player passes through)
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player") //passes through player, goes into offset timer for slighl wait before moving again
        {
            recentlySeenPlayer = true;
        }
    }

    /// <summary>
    /// Each call flips movingRight, so two overlapping calls would turn the enemy twice.
    /// </summary>
    IEnumerator enemyPatrol() //turns around, then waits 3 seconds before moving again
    {
        if (movingRight == true) //bool checks for direction, basically just checks for the opposite of what he is
        {
            //this basically inverts all of the vectors everytime the enemy does a turn. if the enemy is facing left, the rotation vector becomes 0f on the Y, if hes facing right, its -180f on the Y.
            speed = 0f; //stops moving
            movingRight = false; //set this bool to moving left, reverse of the one at the top
            transform.eulerAngles = new Vector3(0, -180, 0); //sprite rotates 180 degrees around the Y axis, this makes it flip horizontally 
            // Resets the question mark to no rotation so it is not drawn mirrored under the
            // parent's flip.
            questionMark.transform.eulerAngles = new Vector3(0, 0, 0);
            yield return new WaitForSeconds(3); //wait for sprite to settle
            if (!(exlamation.GetBool("seenPlayer")) && !recentlySeenPlayer) //checks to make sure the player isnt in range when the enemy turns around 
            {
                questionMark.SetBool("playerGone", false);
            }
            speed = originalSpeed; //sets speed back to normal
        }
        else //if the enemy is moving left
        {
            speed = 0f; //stops moving
            movingRight = true; //sets direction to right
            transform.eulerAngles = new Vector3(0, 0, 0); //rotation
            questionMark.transform.eulerAngles = new Vector3(0, 0, 0);
            yield return new WaitForSeconds(3); //wait for animations to settle
            if (!(exlamation.GetBool("seenPlayer")) && !recentlySeenPlayer) //checks to make sure the player isnt in range when the enemy turns around 
            {
                questionMark.SetBool("playerGone", false);
            }
            speed = originalSpeed; //resets the speed
        }
    }
}
