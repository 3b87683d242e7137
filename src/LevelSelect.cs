using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelect : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0)) //0 is left click
        {
            Vector3 pos = Input.mousePosition; //detect touch
            //raycast
            Collider2D hitCollider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(pos));
            if (hitCollider != null)
            {
                // The result of CompareTag is discarded, so a click here does nothing.
                hitCollider.CompareTag("StartButton");
            }
        }
    }
}
