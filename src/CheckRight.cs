using UnityEngine;

/// <summary>
/// Has no behaviour; its empty Start and Update do nothing.
/// </summary>
public class checkRight : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
