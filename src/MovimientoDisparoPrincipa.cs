using UnityEngine;

/// <summary>
/// Player shot. Its direction is copied from the player once, when it spawns.
/// </summary>
public class MovimientoDisparoPrincipa : MonoBehaviour
{
    private float JugadorX;
    private float JugadorY;
    public float velX;
    public float velY;
    private PlayerController Player;
    public float DañoAEnemigo;
    private Enemigo enem;
    GameManager gm;
    // Start is called before the first frame update

    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        Player = FindObjectOfType<PlayerController>();
        // Read only in Start, so later input never steers the shot. Player only spawns it while a
        // direction is held.
        JugadorX = Player.dirX;
        JugadorY = Player.dirY;
        
    }

    // Update is called once per frame
    void Update()
    {
        /* La velocidad nunca será máxima en diagonales ya que en este caso la velocidad es entre la raiz cuadrada de 2, 
         * cuyo valor es un poco mayor que 1
         */
        if (JugadorX != 0 && JugadorY != 0)
        {
            // For example, with velX = velY = 10, each axis moves about 7.07 per second, which
            // keeps the total at 10.
            transform.Translate(new Vector3((JugadorX * Time.deltaTime * velX) / Mathf.Sqrt(2), (JugadorY * Time.deltaTime * velY) / Mathf.Sqrt(2), 0)); 
        }
        else
        {
            transform.Translate(new Vector3(JugadorX * Time.deltaTime * velX, JugadorY * Time.deltaTime * velY, 0)); 
        }
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        /* Hay un if para cada enemigo y suena su sonido correspondiente, controlado por el GameManager.
         * Además, se disminuye la vida de cada enemigo y se destruye
         */

        if (other.GetComponent<Enemigo>() != null)
        {
            // The death sound plays on every hit, not only the killing one. The first matching
            // type wins.
            if(other.GetComponent<Torreta>()!=null)
            {
                gm.muerteTorre.Play();
            }else if (other.GetComponent<Subterraneo>() != null)
            {
                gm.muerteSubterraneo.Play();
            }else if (other.GetComponent<bullas>() != null)
            {
                gm.muerteBulla.Play();
            }else if (other.GetComponent<Aranita>() != null)
            {
                gm.muerteAraña.Play();
            }
            else if (other.gameObject.CompareTag("Llama"))
            {
                gm.muerteFilipo.Play();
            }


            
            enem = other.GetComponent<Enemigo>();
            // Only lowers vida. Enemigo's own Update handles the kill.
            enem.vida += -DañoAEnemigo;
            Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Removed once no camera sees it.
    /// </summary>
    private void OnBecameInvisible()
    {
        Destroy(this.gameObject);
    }
}
