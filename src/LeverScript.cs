using UnityEngine;

public class LeverScript : MonoBehaviour
{
    bool active; //if lever is pulled or not
    public SpriteRenderer sr;

    private void Start()
    {
        active = false;
    }

    private void Update()
    {

    }

    /// <summary>
    /// Reached through SendMessage("DoInteraction") from PlayerInteract.
    /// </summary>
    public void DoInteraction()//flips the lever image, toggles pull variable
    {
        // The sprite flip and the active state are toggled together, so they always match.
        sr.flipX = !sr.flipX;
        active = !active;
    }


    public bool GetActive() //so you can get the current active variable
    {
        return active;
    }
}
