/*
 * loadScene plays the "end" transition trigger, waits three seconds, then loads sceneName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class nextScene : MonoBehaviour
{
    public string sceneName;
    public Animator sceneTrans;
    public void loadScene()
    {
        // The coroutine is looked up by name, so this string must match startSceneTransition
        // exactly.
        StartCoroutine("startSceneTransition");

    }

    IEnumerator startSceneTransition()
    {
        sceneTrans.SetTrigger("end");
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene(sceneName);
    }
}
