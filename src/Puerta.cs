using UnityEngine;

/*Esta clase es para lograr todas las funcionalidades de la puerta*/

public class Puerta : MonoBehaviour
{
    public bool Abierta;
    public Transform Spawn;
    public Transform CameraEntrance;
    private PuertasManager puertasmng;
    private CameraController camara;
    private PlayerController player;
    private GameManager gm;

    // Start is called before the first frame update
    void Start()
    {
        puertasmng = FindObjectOfType<PuertasManager>();
        camara = FindObjectOfType<CameraController>();
        player = FindObjectOfType<PlayerController>();
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // The sprite is hidden while the door is open.
        gameObject.GetComponent<SpriteRenderer>().enabled = !Abierta;
    }

    /*Si el jugador entra en mitad de una sala con la puerta abierta la entrada se cierra y aparecen enemigos*/

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Entering an open door spawns the wave, moves the camera to the room entrance and blacks
        // out. After 0.75 s it moves the player, matching the camera delay.
        if (collision.gameObject.GetComponent<PlayerController>() != null && Abierta == true)
        {
            gm.puertas.Play();
            puertasmng.SpawneaBichos();
            camara.transform.position = CameraEntrance.position;
            camara.MueveDetras();
            Invoke("spawnSala", .75f);
            player.invulnerable = true;
            // 3 s of invulnerability on a flag shared with the mazapan pickup, so either timer can
            // end the other.
            Invoke("acabaInvulnerable", 3);
            // Closing the doors stops a second trigger while the player is still moving through.
            puertasmng.CierraPuertas();
        }
        
    }

    private void acabaInvulnerable()
    {
        player.invulnerable = false;
    }

    public void spawnSala()
    {
        player.transform.position = Spawn.position;
    }
}
