using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject levelSelect;
    public GameObject startPressed;
    public GameObject loadPressed;
    public GameObject exitPressed;


    private float time;
    float duration;
    bool checkPressStart;
    bool checkPressLoad;
    bool checkPressExit;


    // Start is called before the first frame update
    void Start()
    {
        time = 0f;
        duration = 0.4f;
        checkPressStart = false;
        checkPressLoad = false;
        checkPressExit = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer always runs, but it is only read once a button flag is set, and a click resets
        // it to 0.
        time += Time.deltaTime;

        if (Input.GetMouseButtonDown(0)) //0 is left click
        {
            Vector3 pos = Input.mousePosition; //start position
            Collider2D hitCollider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(pos)); //check if we are clicking on anything
            if (hitCollider != null) //if its not an empty space
            {
                if (hitCollider.CompareTag("StartButton")) //start button  (all the button tags are the same as their gameobjects)
                {
                    print("start");
                    // The press animation gets 0.4 seconds before the action happens.
                    time = 0f; //initialises the timer for the duration of the buttons animations
                    startPressed.SetActive(true); //enables the pressed button pointer object
                    checkPressStart = true; //enables the boolean so that it can be used in the update without multple timers
                }

                else if (hitCollider.CompareTag("LoadButton"))
                {
                    time = 0f;
                    loadPressed.SetActive(true);
                    checkPressLoad = true;
                }

                else if (hitCollider.CompareTag("ExitButton"))
                {
                    time = 0f;
                    exitPressed.SetActive(true);
                    checkPressExit = true;
                }

            }

        }

        // The start and exit flags are never cleared, but loading a scene or quitting ends this
        // object anyway.
        if (time > duration && checkPressStart == true) //waits for animation duration
        {
            startPressed.SetActive(false); //disables animation
            // Loads the scene by the exact name "Mission 01", so that name must be in the build
            // settings.
            SceneManager.LoadScene("Mission 01"); //loads mainLevel (not default scene)
        }

        if (time > duration && checkPressLoad == true) //same deal as before except with load level screen
        {
            checkPressLoad = false;
            loadPressed.SetActive(false);
            levelSelect.SetActive(true);
        }

        if (time > duration && checkPressExit == true) //same thing but with quitting
        {
            exitPressed.SetActive(false);
            Application.Quit();
        }

    }




}
