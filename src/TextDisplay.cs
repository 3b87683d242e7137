/*
 * Fills three labels from a generalScript component on the object named "generalData": the elapsed
 * time in whole seconds, the death count, and a remark chosen by death-count band. Each value is
 * fetched again through GameObject.Find every time it is used.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class textDisplay : MonoBehaviour
{
    public TextMeshProUGUI totalTimeText;
    public TextMeshProUGUI totalDeathsText;
    public TextMeshProUGUI meanieText;

    // Start is called before the first frame update
    void Start()
    {
        // The (int) cast truncates, so 59.9 seconds shows as "Total Time: 59 Seconds!".
        totalTimeText.text = "Total Time: " + (int)GameObject.Find("generalData").GetComponent<generalScript>().timeTaken + " Seconds!";
        totalDeathsText.text = "Total Deaths: " + GameObject.Find("generalData").GetComponent<generalScript>().numDeaths;
        // The bands are 0, 1–10, 11–20 and 21 or more, with no overlap, so a non-negative count
        // sets exactly one remark; for example, 15 deaths picks the third.
        if (GameObject.Find("generalData").GetComponent<generalScript>().numDeaths == 0)
        {
            meanieText.text = "ok.";
        }
        if (GameObject.Find("generalData").GetComponent<generalScript>().numDeaths >= 1 && GameObject.Find("generalData").GetComponent<generalScript>().numDeaths <= 10)
        {

            meanieText.text = "That was terrible. " + GameObject.Find("generalData").GetComponent<generalScript>().numDeaths + " Deaths? Thats the best you could do?";
        }

        if (GameObject.Find("generalData").GetComponent<generalScript>().numDeaths >= 11 && GameObject.Find("generalData").GetComponent<generalScript>().numDeaths <= 20)
        {
            meanieText.text = "You've done it. You've ruined the schedule.";
        }

        if (GameObject.Find("generalData").GetComponent<generalScript>().numDeaths >= 21)
        {
            meanieText.text = "How? HOW?! HOW DID YOU DIE THAT MANY TIMES????!!!! I MEAN LIKE JEEEEZ. WHY ARE YOU EVEN PLAYING THIS GAME?";
        }
    }


}
