using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

//This is the meat and potatoes.
[System.Serializable]
public class Dialogue
{
    public string name;
    [TextArea(3, 10)]
    public string[] sentences;
}

/// <summary>
/// Types out queued sentences letter by letter, and once the queue runs dry it plays a transition
/// and loads sceneName.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;
    public Animator transitionAnim;
    public AudioClip blip;
    public AudioClip buttonPress;
    public AudioSource mainAudio;
    public string sceneName;
    public Queue<string> sentences;

    void Awake()
    {
        // The queue is created in Awake, before any object's Start can call startDialogue.
        sentences = new Queue<string>(); //initialises dialogue
    }

    /// <summary>
    /// Any sentences still waiting from an earlier dialogue are dropped before the new ones are
    /// queued.
    /// </summary>
    public void startDialogue(Dialogue dialogue) //when called also called in dialogueTrigger
    {
        nameText.text = dialogue.name;
        sentences.Clear(); //clears the legacy of the last sentences

        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        } //puts all the sentences in the array into sentences(the queue)
        displayNextSentence();
    }

    public void displayNextSentence()
    {
        // The press sound plays even on the final press, the one that ends the dialogue.
        mainAudio.PlayOneShot(buttonPress, 0.9f);
        // Pressing on with an empty queue leaves the scene, so a dialogue with no sentences
        // changes scene right away.
        if (sentences.Count == 0)
        {
            endDialogue();
            return;
        } //if there are no more sentences pull up the end dialogue

        string sentence = sentences.Dequeue(); //if there are cycle through and play the next sentence

        // Stops the typing of the previous sentence, so pressing mid-sentence skips to the next
        // one instead of mixing the letters.
        StopAllCoroutines();
        StartCoroutine(typeSentence(sentence)); //start putting words on screen
    }


    /// <summary>
    /// Each letter takes 0.05 seconds, so a 40-character sentence takes about 2 seconds to type.
    /// </summary>
    IEnumerator typeSentence(string sentence)
    {
        dialogueText.text = ""; //gets rid of previous text
        foreach (char letter in sentence.ToCharArray()) //goes char by char
        {
            dialogueText.text += letter; //puts letter on
            mainAudio.PlayOneShot(blip, 0.2f); //plays blip
            yield return new WaitForSeconds(0.05f); //delay
        }
    }

    void endDialogue()
    {
        // Nothing stops this being started again if the player keeps pressing during the
        // 2.5-second wait.
        StartCoroutine(sceneTransition());
    }

    IEnumerator sceneTransition()
    {
        transitionAnim.SetTrigger("end");
        yield return new WaitForSeconds(2.5f); //delay for the duration of the animation
        SceneManager.LoadScene(sceneName); //changes scene
    }
}
