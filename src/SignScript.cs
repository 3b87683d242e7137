using UnityEngine;

public class signScript : MonoBehaviour
{
    public GameObject tutorialTextBox; //pulls up text box when its activated

    bool active;

    /// <summary>
    /// Reached through SendMessage; each interaction toggles the text box between shown and hidden.
    /// </summary>
    public void DoInteraction() //toggles the next sign on and off 
    {
        active = !active;

        if (active)
        {
            // Both branches pass the current value, so the box always matches active.
            tutorialTextBox.SetActive(active);
        }

        else if (!active)
        {
            tutorialTextBox.SetActive(active);
        }
    }
}
