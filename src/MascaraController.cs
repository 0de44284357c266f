/*
 * Keeps this object centred on the player at z = 10 each physics step, and stops following once
 * the player object is inactive in the hierarchy.
 */
using UnityEngine;

public class MascaraController : MonoBehaviour
{
    private PlayerController Player;

    // Start is called before the first frame update
    void Start()
    {
        Player = FindObjectOfType<PlayerController>();
    }

    void FixedUpdate()
    {
        if (Player.gameObject.activeInHierarchy)
        {
            transform.position = new Vector3(Player.transform.position.x, Player.transform.position.y, 10.0f);
        }
    }
}
