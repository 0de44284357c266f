/*
 * Enemy projectile that moves along its own right vector, scaled per axis by VelX and VelY. It is
 * destroyed after lifeT seconds, on leaving view, or on touching anything that is neither another
 * Proyectil nor a player shot, and hitting the player calls GameManager.pierdeVida.
 */
using UnityEngine;

public class Proyectil : MonoBehaviour
{
    public float VelX;
    public float VelY;
    public float lifeT;
    public int Daño;
    GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("Muere", lifeT);
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = transform.position + new Vector3(transform.right.x * VelX, transform.right.y * VelY, 0) * Time.deltaTime;
    }
    void Muere()
    {
        Destroy(this.gameObject);
    }

    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.GetComponent<Proyectil>() == null && other.gameObject.GetComponent<MovimientoDisparoPrincipa>() == null)
        {
            Destroy(this.gameObject);
        }
        if(other.GetComponent<PlayerController>() != null)
        {
            gm.pierdeVida();
        }
    }

    private void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }
}
