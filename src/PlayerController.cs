using UnityEngine;

/// <summary>
/// Reads arrow input, moves, fires, handles pickups and runs the eight-way special attack.
/// </summary>
public class PlayerController : MonoBehaviour
{
    /* Objetos y direcciones de disparo del protagonista*/
    public GameObject disparoPricnipal;
    public GameObject Rayo;
    public int dirX;                //Direccion x actual
    public int dirY;                //Direccion y actual
    public float velX;              //Velocidad en x
    public float velY;              //Velocidad en y
    public Animator anim;           //Animation Controller

    /* Sonidos del player*/
    public AudioSource sonidoDisparo;
    public AudioSource sonidoUltra;

    /* Variables especiales del jugador*/
    public float vida;
    public float maxVida;

    public float Mana;
    public float maxMana;

    public bool Ralentizado;
    public bool invencible;

    private Vector3 escalaOrig;         //Escala original del cañón principal
    private GameManager gm;

    /* Los BoxColliders de las direcciones del triggers del ult*/
    public BoxCollider2D rayoNorte;
    public BoxCollider2D rayoNoreste;
    public BoxCollider2D rayoEste;
    public BoxCollider2D rayoSureste;
    public BoxCollider2D rayoSur;
    public BoxCollider2D rayoSurOeste;
    public BoxCollider2D rayoOeste;
    public BoxCollider2D rayoNoroeste;


    public bool invulnerable;           //Booleano para que el jugador no reciba daño de nada

    public SpriteRenderer player;       //Sprite renderer del player
    public GameObject TextoEstado;      //El texto de estado

    // Start is called before the first frame update
    void Start()
    {

        invulnerable = false;
        anim = GetComponent<Animator>();
        gm = FindObjectOfType<GameManager>();

    }

    // Update is called once per frame
    void Update()
    {

        TextoEstado.SetActive(invulnerable);

        /*Ejecuta las funciones de otros scripts y mediante las teclas se activa el trigger "ULTI" del animator*/

        Direcciones();
        Mueve();
        Dispara();

        // Needs Mana exactly equal to maxMana. With steps of 10 this is reached only when maxMana
        // is a multiple of 10.
        if (Input.GetKeyDown(KeyCode.Return)&& Mana == maxMana)
        {
            // The ulti flag is cleared again in desactivatriggers.
            anim.SetBool("ulti",true);
        }
        
        // The animator receives -1, 0 or 1 on each axis.
        anim.SetInteger("DIRX", dirX);
        anim.SetInteger("DIRY", dirY);

        /* Cuando el jugador tiene el powerUp de invulnerabilidad cambia su color*/

        if(invulnerable)
        {
            player.color = Color.yellow;
        }
        else
        {
            player.color = Color.white;
        }
    }

    public void Mueve()
    {

        /* La velocidad nunca será máxima en diagonales ya que en este caso la velocidad es entre la raiz cuadrada de 2, 
         * cuyo valor es un poco mayor que 1
         */

        if(dirX != 0 && dirY != 0)
        {
            transform.Translate(new Vector3((dirX * Time.deltaTime * velX)/ Mathf.Sqrt(2), (dirY * Time.deltaTime * velY) / Mathf.Sqrt(2), 0));
        }
        else
        {
            transform.Translate(new Vector3(dirX * Time.deltaTime * velX, velY * Time.deltaTime * dirY, 0));
        }

    }

    /*Direcciones de disparo mediante las teclas de dirección asignadas dentro del propio código
     * Con un if-else también se hace que cuando el jugador se mueve en diagonales se puedan hacer disparos en todas las direcciones posibles
     */

    public void Direcciones()
    {

        // Left takes priority over Right, and Up over Down, when both are held.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            dirX = -1;
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            dirX = 1;
        }
        else
        {
            dirX = 0;
        }

        if (Input.GetKey(KeyCode.UpArrow))
        {
            dirY = 1;
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            dirY = -1;
        }
        else
        {
            dirY = 0;
        }
    }

    /* Función de disparo que se activa cuando se pulsa la barra espaciadora y crea un proyectil con la direccion
     * establecida por los surcusales si y solo si el jugador está moviéndose
     */

    private void Dispara()
    { 
        
        // With no direction held, nothing is fired.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            disparoPricnipal.transform.position = this.transform.position; 
            if(dirX != 0 || dirY != 0){
                sonidoDisparo.Play();
                Instantiate(disparoPricnipal);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        /*PowerUps del jugador, se detectan por su tag y se quitan del mapa, además de que se invoca un temporizador de la duración 
         * del power up
         */

        if (other.gameObject.CompareTag("bizcotela"))
        {
            Destroy(other.gameObject);
            // Doubles the current scale, so it stacks if picked up again within 5 s. acabaPowerUp
            // resets to (1, 1, 1), not to the earlier scale.
            disparoPricnipal.transform.localScale = 2 * disparoPricnipal.transform.localScale;
            Invoke("acabaPowerUp", 5);
        }

        if (other.gameObject.CompareTag("mazapan"))
        {
            Destroy(other.gameObject);
            invulnerable = true;
            // Each pickup schedules its own reset, so an earlier timer can end a later pickup
            // early. Puerta uses the same flag.
            Invoke("acabaInvulnerable", 7);
        }

        if (other.gameObject.CompareTag("botiquin"))
        {
            Destroy(other.gameObject);
            // Heals 25, capped at 100 whatever maxVida is.
            vida += 25;
            if(vida > 100)
            {
                vida = 100;
            }
            gm.updateVida();
        }
    }

    private void acabaPowerUp()
    {
        disparoPricnipal.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void acabaInvulnerable()
    {
        invulnerable = false;
    }

    /*Funciones para activar el ult mediante la activación del BoxCollider de los triggers*/

    public void activatriggers()
    {
        // Enables all eight colliders and empties mana.
        sonidoUltra.Play();
        rayoNorte.enabled = true;
        rayoNoreste.enabled = true;
        rayoEste.enabled = true;
        rayoSureste.enabled = true;
        rayoSur.enabled = true;
        rayoSurOeste.enabled = true;
        rayoOeste.enabled = true;
        rayoNoroeste.enabled = true;
        Mana = 0;
    }
    public void desactivatriggers()
    {
        // Disables the colliders and clears the animator flag so the attack can start again.
        rayoNorte.enabled = false;
        rayoNoreste.enabled = false;
        rayoEste.enabled = false;
        rayoSureste.enabled = false;
        rayoSur.enabled = false;
        rayoSurOeste.enabled = false;
        rayoOeste.enabled = false;
        rayoNoroeste.enabled = false;
        anim.SetBool("ulti",false);
        
    }
}
