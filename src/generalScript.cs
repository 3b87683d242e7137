using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// Survives scene loads and copies the player's death count and timer each frame so the end screen
/// can still read them after the player is gone.
/// </summary>
public class generalScript : MonoBehaviour
{
    [HideInInspector]
    public int numDeaths;
    [HideInInspector]
    public float timeTaken;



    // Start is called before the first frame update
    void Start()
    {
        // Without this the object would be destroyed on the next scene load and the end screen
        // would find nothing.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Only copies while a tagged player exists; in scenes with no player the last copied
        // values are kept.
        if (GameObject.FindWithTag("Player") != null)
        {
            // The player is looked up by the exact object name "Dude_Monster", so renaming it
            // stops the copy.
            numDeaths = GameObject.Find("Dude_Monster").GetComponent<PlayerScript>().numDeaths;
            timeTaken = GameObject.Find("Dude_Monster").GetComponent<PlayerScript>().timeToFinish;
        }

    }
}
