using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public GameObject canvas;

    private void Update()
    {
        // Only opens the menu; Escape does not close it, which is left to closePauseMenu.
        if (Input.GetKeyDown(KeyCode.Escape) && !canvas.activeSelf) //if you press esc and the canvas(the pause menu screen) isnt active
        {
            // timeScale 0 freezes Time.deltaTime movement and WaitForSeconds until it is set back
            // to 1.
            Time.timeScale = 0f; //freeze game
            canvas.SetActive(true); //activate screen
        }
    }


}
