using UnityEngine;

public class CameraScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Sets an absolute rotation rather than adding to it, so calling this twice leaves the camera
    /// upside down and never flips it back.
    /// </summary>
    public void flipcam()
    {
        gameObject.transform.eulerAngles = new Vector3(0, 0, -180);

    }
}
