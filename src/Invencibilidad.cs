using UnityEngine;

/// <summary>
/// On player contact, sets invencible on the player assigned in this field, not on the object that
/// touched it, then removes itself.
/// </summary>
public class Invencibilidad : MonoBehaviour
{
    public PlayerController player;
    public float tiempoInvencible;

    private void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("TRIGERED BTCH");
        if (other.GetComponent<PlayerController>() != null)
        {
            player.GetComponent<PlayerController>();


            player.invencible = true;
            Destroy(this.gameObject);
        }
    }
    
}
