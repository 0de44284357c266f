/*
 * Aims and fires the shot prefab at the player whenever Dispara is called from elsewhere. The
 * spawn point and sound depend on whether this object also has a Torreta component, and objects
 * tagged Llama fire four extra fanned shots. The prefab asset itself is rotated and moved before
 * each Instantiate, so each clone inherits that pose.
 */
using UnityEngine;

public class DisparoInteligente : MonoBehaviour
{
    public GameObject shot;
    private PlayerController target;
    GameManager gm;
    Torreta torre;

    // Start is called before the first frame update
    void Start()
    {
        target = FindObjectOfType<PlayerController>();
        torre = gameObject.GetComponent<Torreta>();
        gm = FindObjectOfType<GameManager>();
    }

    public void Dispara()
    {
        Debug.DrawLine(transform.position, target.transform.position, Color.cyan, 2.0f);
        // anguloHaciaJugador also sets the prefab's flipY, so it must run before Instantiate for
        // the clone to get the matching flip.
        shot.transform.rotation = Quaternion.Euler(0, 0, anguloHaciaJugador());

        if (gameObject.GetComponent<Torreta>() != null)
        {
            gm.sonidoDisparoTorre.Play();
            shot.transform.position = torre.ojoTorreta.transform.position;

        }
        else
        {

            gm.sonidoAtaqueSubterraneo.Play();
            shot.transform.position = transform.position;

        }

        Instantiate(shot);

        if (gameObject.GetComponent<Subterraneo>() != null)
        {
            // SendMessage calls Espera on every component of this object that defines it.
            SendMessage("Espera");
        }

        /* Parte en la que el Filipo dispara en abanico de través de el uso de tags ya que es el único que pierde el prefab
         * en su struct de hijos*/
        if (gameObject.CompareTag("Llama"))
        {
            Debug.DrawLine(transform.position, target.transform.position, Color.cyan, 2.0f);
            // The four extra shots are offset -30, +30, +15 and -15 degrees from the aim and are
            // all spawned at this object's position, not at a turret eye.
            shot.transform.rotation = Quaternion.Euler(0, 0, anguloHaciaJugador()-30);

            shot.transform.position = transform.position;

            Instantiate(shot);
            

            Debug.DrawLine(transform.position, target.transform.position, Color.cyan, 2.0f);
            shot.transform.rotation = Quaternion.Euler(0, 0, anguloHaciaJugador()+30);

            shot.transform.position = transform.position;

            Instantiate(shot);
            

            Debug.DrawLine(transform.position, target.transform.position, Color.cyan, 2.0f);
            shot.transform.rotation = Quaternion.Euler(0, 0, anguloHaciaJugador() +15);

            shot.transform.position = transform.position;

            Instantiate(shot);
            

            Debug.DrawLine(transform.position, target.transform.position, Color.cyan, 2.0f);
            shot.transform.rotation = Quaternion.Euler(0, 0, anguloHaciaJugador() - 15);

            shot.transform.position = transform.position;

            Instantiate(shot);


        }

    }

    private float anguloHaciaJugador()
    {
        float x = target.transform.position.x - transform.position.x;
        float y = target.transform.position.y - transform.position.y;
        float angle = Mathf.Atan2(y, x);
        angle *= Mathf.Rad2Deg;
        // Atan2 gives -180 to 180, and beyond ±90 the player is to the left, so the sprite is
        // flipped to stay upright after rotation; for example, a player straight left gives 180
        // and flipY true.
        if (angle > 90 || angle < -90)
        {
            shot.GetComponent<SpriteRenderer>().flipY = true;
        }
        else
        {
            shot.GetComponent<SpriteRenderer>().flipY = false;
        }
        return angle;
    }

}
