using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    public Dialogue dialogue;

    /// <summary>
    /// Starts the dialogue as soon as the scene loads, with no player input needed.
    /// </summary>
    public void Start()
    {
        triggerDialogue();

    }

    public void triggerDialogue()
    {
        // Uses the first DialogueManager found in the scene, so there should be only one.
        FindObjectOfType<DialogueManager>().startDialogue(dialogue); //kick the dialogue manager into action
    }
}
