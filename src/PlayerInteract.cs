using UnityEngine;

public class PlayerInteract : MonoBehaviour
{
    public GameObject currentInterObj; //interactable object, see which ones below
    /// <summary>
    /// Collected once at Start, so keys spawned later are not counted.
    /// </summary>
    public GameObject[] keys; //an array which holds all the things with the key tag for the end victory
    public int amountKeys; //the counter for which we activate the portal after collecting all keys

    Vector3 pos;
    Collider2D hitCollider; //the collider under the mouse, null when the mouse isnt touching anything.

    // Start is called before the first frame update
    private void Start()
    {
        keys = GameObject.FindGameObjectsWithTag("Key"); //finds the game objects from the tag
        // Counts down to 0 as keys are picked up; the portal and key barriers compare against this
        // value.
        amountKeys = keys.Length; //initialises amount so you can destroy the keys when an object touches it.

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("InterObject")) //if ur player touches this specific object 
        {
            currentInterObj = other.gameObject; //interact with this object (also used to set lever 
        }

        if (other.CompareTag("Key"))
        {
            Destroy(other.gameObject); //destroys the object it touched
            amountKeys = amountKeys - 1; //decrease the counter when we pick up a key
            // The respawn point becomes the spot where the key was collected.
            GameObject.Find("Dude_Monster").GetComponent<PlayerScript>().startpos = transform.position; //sets the respawn spot to the new one after you get a key (since you will die at some point)
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // Only removes a Moveable that the player is touching, that the mouse is over, that has a
        // Rigidbody2D, and only while the left button is held.
        if (other.CompareTag("Moveable") && hitCollider == other && Input.GetMouseButton(0) && other.gameObject.GetComponent<Rigidbody2D>())
        {

            Destroy(other.gameObject); //destroys the box too
        }
    }

    private void Update()
    {
        pos = Input.mousePosition; //go to the mosue's pos to see wether ur touching anything.
        // Updated every frame for OnTriggerStay2D; it is null when the cursor is over no collider.
        hitCollider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(pos)); //raycasting type code
        if (Input.GetKeyDown(KeyCode.Q) && currentInterObj) //press q to interact
        {
            // SendMessage calls DoInteraction on every script of that object that has it, such as
            // a lever or a sign.
            currentInterObj.SendMessage("DoInteraction"); //sends a message, DoInteraction can be called on anything but only triggers if its the only thing assigned to current InterObj(its only triggered when youre touching something meaning the value should never be non existent and throw an error)
        }
    }

    private void OnTriggerExit2D(Collider2D other) //when you move away if look at bottom this turns interact ability off
    {
        // Only clears the object if it is the one we are leaving, so walking out of an older
        // overlap keeps the newer one.
        if (other.CompareTag("InterObject") && currentInterObj == other.gameObject)
        {
            currentInterObj = null;
        }
    }
}
