using UnityEngine;

public class PortalScript : MonoBehaviour
{
    public GameObject victoryPortal;

    // Start is called before the first frame update
    void Start()
    {
        victoryPortal.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the portal once every key is collected; the portal stays active after that.
        if (GameObject.Find("Dude_Monster").GetComponent<PlayerInteract>().amountKeys == 0) //when we collect all the keys in the game run this
        {
            victoryPortal.SetActive(true);
        }
    }
}
