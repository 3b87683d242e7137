/*
 * Public handlers that load a scene behind a transition animation, show or hide the options and
 * pause panels, quit, reload the current level and toggle fullscreen. Closing the pause panel and
 * restarting both set Time.timeScale back to 1, which undoes a pause freeze. isFullscreen starts
 * true, and the label text follows each toggle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonPress : MonoBehaviour
{

    public Animator transitionAnim;
    public string sceneName;

    //options menu
    public GameObject optionsMenu;

    //pause menu
    public GameObject pauseMenu;

    //retry button 
    public string currentScene;

    //fullscreen toggle
    private bool isFullscreen = true;
    public TMPro.TextMeshProUGUI fullscreenText;
    private void Start()
    {
        if (fullscreenText != null)
        {
            fullscreenText.text = "Fullscreen: ON";
        }
    }

    public void startGame()
    {
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        transitionAnim.SetTrigger("end"); //starts animation, runs until loadscene is finished.
        // Waits 2.5 seconds so the "end" transition animation can play before the scene is
        // swapped.
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene(sceneName);
    }

    public void openOptions() //enables other screen
    {
        optionsMenu.SetActive(true);
    }

    public void openPauseMenu()
    {
        pauseMenu.SetActive(true);
    }

    public void closeOptions() //disables current screen
    {
        optionsMenu.SetActive(false);
    }

    public void closePauseMenu()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1f;
    }

    public void exitGame()
    {
        Application.Quit();
    }

    public void restartLevel()
    {
        SceneManager.LoadScene(currentScene);
        Time.timeScale = 1f;
    }

    public void toggleFullscreen()
    {
        // isFullscreen is not read from the screen, so the first toggle always switches to
        // windowed.
        isFullscreen = !isFullscreen;

        if (isFullscreen)
        {
            Screen.fullScreen = true;
            fullscreenText.text = "Fullscreen: ON";
        }
        else if (!isFullscreen)
        {
            Screen.fullScreen = false;
            fullscreenText.text = "Fullscreen: OFF";
        }

    }

}
