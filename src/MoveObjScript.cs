using UnityEngine;

public class MoveObjScript : MonoBehaviour
{
    //Movable box script
    Vector2 pos;

    void Update()
    {
        pos = Camera.main.ScreenToWorldPoint(Input.mousePosition); //get mouse pos
    }

    public void MoveTo() //send this function a message to activate it
    {
        // Moves at most 1 unit per second and only on the frames this is called.
        transform.position = Vector2.MoveTowards(transform.position, pos, 1f * Time.deltaTime); //move towards the mouse pos little by little 
    }
}
