using UnityEngine;

/// <summary>
/// Used on a "Parent" object, which holds the lever and key settings, and on child barriers, which
/// copy those settings and do the showing and hiding.
/// </summary>
public class InteractObjScript : MonoBehaviour
{

    public GameObject lever;
    public bool keyDependant; //if the barrier disappears after collecting keys, like the last pass through
    public int keysNeeded;

    private int keys;//the amount of keys there are
    private SpriteRenderer renderer;
    private Color visible;
    private Color invisible;
    private bool active;
    private bool testAgainstActive;
    private bool up; //if the door is going up


    void Start()
    {
        if (CompareTag("Parent"))
        {
            // Stores the key count the player must be down to for the barrier to open; for
            // example, 5 keys in the level with 3 needed gives 2.
            keys = GameObject.Find("Dude_Monster").GetComponent<PlayerInteract>().amountKeys - keysNeeded; //keys equals the amount of keys needed for the barrier to vanish
        }

        if (!CompareTag("Parent"))
        {
            renderer = GetComponent<SpriteRenderer>(); //function to change transperency
            visible = renderer.color;
            // Same colour with zero alpha, so the barrier is hidden without being disabled.
            invisible = new Vector4(visible.r, visible.g, visible.b, 0);

            // Children always take keyDependant and keysNeeded from the parent, overriding any
            // values set on themselves.
            keyDependant = transform.parent.GetComponent<InteractObjScript>().keyDependant;
            keysNeeded = transform.parent.GetComponent<InteractObjScript>().keysNeeded;
            // Only correct if the player's Start has run first; otherwise amountKeys is still 0
            // and the target goes negative.
            keys = GameObject.Find("Dude_Monster").GetComponent<PlayerInteract>().amountKeys - keysNeeded;
        }

        if (lever == null)
        {
            // A child with no lever assigned uses the parent's lever.
            lever = transform.parent.gameObject.GetComponent<InteractObjScript>().lever;
        }

        testAgainstActive = false;
        // Assumes the barrier starts visible and solid.
        up = true; //the door starts at the top at the start of the game.
    }


    void Update()
    {
        active = lever.GetComponent<LeverScript>().GetActive();
        if (!CompareTag("Parent"))
        {
            if (!keyDependant)
            {
                // A change in the lever state since the last frame toggles the barrier once, so
                // each pull flips it regardless of the lever's actual value.
                if (active != testAgainstActive) //if lever was pulled
                {
                    if (up) //if the door is up switch pos
                    {
                        renderer.color = invisible;
                        gameObject.GetComponent<BoxCollider2D>().enabled = false;
                        up = false;
                    }
                    else if (!up) //let the door open/close
                    {
                        renderer.color = visible;
                        gameObject.GetComponent<BoxCollider2D>().enabled = true;
                        up = true;
                    }

                }
            }
            else //if the door is keydependant
            {
                // Uses equality, so the barrier opens only while the count is exactly the target
                // and stays open because nothing shows it again.
                if (GameObject.Find("Dude_Monster").GetComponent<PlayerInteract>().amountKeys == keys) //when we get enough keys the barriers are destroyed.
                {
                    renderer.color = invisible;
                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                }
            }

        }


        // Remembers this frame's lever state so the next frame can detect a pull.
        testAgainstActive = active;//the boolean turns back on
    }




}
