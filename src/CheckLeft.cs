/*
 * On collision with a Player-tagged object, destroys the parent object along with this one.
 */
using UnityEngine;

public class checkLeft : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("Player"))
        {
            Destroy(gameObject.transform.parent.gameObject); //destroys baslically the entire enemy
        }

    }
}
