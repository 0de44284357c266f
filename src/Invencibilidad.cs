using UnityEngine;

/// <summary>
/// On player contact, makes the player assigned in this field, not the object that touched it,
/// invulnerable for tiempoInvencible seconds, then removes itself.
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
            player.invulnerable = true;
            player.Invoke("acabaInvulnerable", tiempoInvencible);
            Destroy(this.gameObject);
        }
    }
    
}
