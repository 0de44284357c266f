/*
 * Scene manager that resets time scale and player stats on Start and refills mana on a
 * self-rescheduling Invoke loop. Each frame it drives room progression through PuertasManager:
 * while any Enemigo exists the doors stay closed, and once none remain and all doors report
 * closed, it raises the level and wave index and opens the doors. Other scripts call pierdeVida
 * and updateVida to apply damage and refresh the health bar, and they play the shared AudioSources
 * held here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {


    private PlayerController player;
    public float tiempoCargaMana;
    public Image barraMana;
    public Image barraVida;
    public Image simboloHud;
    private Vector3 posOrigMana;
    public Canvas menuPausa;

    public AudioSource sonidoDisparoTorre;
    public AudioSource sonidoAtaqueSubterraneo;
    public AudioSource sonidoBulla;
    public AudioSource sonidoAraña;
    public AudioSource muerteTorre;
    public AudioSource muerteSubterraneo;
    public AudioSource muerteBulla;
    public AudioSource muerteAraña;
    public AudioSource muerteFilipo;

    public AudioSource menu;
    public AudioSource puertas;

    public GameObject canMuerte;
    public GameObject PanelPtos;
    public Text puntos;
    LevelCounter lvlctr;

    public Text infierno;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        lvlctr = FindObjectOfType<LevelCounter>();
        player = FindObjectOfType<PlayerController>();
        player.Mana = 0;
        player.vida = player.maxVida;
        menuPausa.enabled = false;
        CargaMana();
    }

    private void Update()
    {
        // Holding F, E and L together sets the wave index and level to 3 and health to 100,
        // without refreshing the health bar.
        if (Input.GetKey(KeyCode.F) && Input.GetKey(KeyCode.E) && Input.GetKey(KeyCode.L))
        {
            PuertasManager puert = FindObjectOfType<PuertasManager>();
            puert.indiceOleada = 3;
            player.vida = 100;
            LevelCounter lvl = FindObjectOfType<LevelCounter>();
            lvl.Level = 3; 
                
        }

        /* Si en el nivel hay algún enemigo todas las puertas se cierran*/
        if (FindObjectOfType<Enemigo>() == null)
        {
            PuertasManager puertasManager = FindObjectOfType<PuertasManager>();
            if (puertasManager.TodasCerradas())
            {
                LevelCounter lvl = FindObjectOfType<LevelCounter>();
                lvl.Level++;
                puertasManager.indiceOleada++;
                puertasManager.AbrePuertas();
            }
        }
        else
        {
            PuertasManager puertasManager = FindObjectOfType<PuertasManager>();
            puertasManager.CierraPuertas();
        }

        /* Al pulsar escape se vuelve al menú*/
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        }

    }

    public void pierdeVida()
    {
        if(!player.invulnerable)
        {
            // Each hit removes 10 health, clamped at zero; for example, with maxVida 100 it takes
            // ten hits to reach the death screen.
            player.vida += -10;
            if (player.vida < 0)
            {
                player.vida = 0;
            }
            updateVida();
        }

    }


    public void CargaMana()
    {
        // Adds 10 mana every tiempoCargaMana seconds while mana is below maxMana, and the HUD
        // symbol shows only once it is not.
        if (player.Mana < player.maxMana)
        {
            player.Mana = player.Mana + 10;
            simboloHud.enabled = false;
            updateMana();
        }
        else
        {
            simboloHud.enabled = true;
        }
        Invoke("CargaMana", tiempoCargaMana);
    }


    private void updateMana()
    {
        // Both values are floats, so the bar's x scale is the mana fraction; for example, 30 of
        // 100 gives 0.3.
        barraMana.transform.localScale = new Vector3(player.Mana / player.maxMana, barraMana.transform.localScale.y, barraMana.transform.localScale.z);

    }
    public void updateVida()
    {
        barraVida.transform.localScale = new Vector3(player.vida / player.maxVida, barraVida.transform.localScale.y, barraVida.transform.localScale.z);

        if(player.vida <= 0)
        {
            // A timeScale of 0 freezes Invoke timers and deltaTime-based movement until
            // VuelveAJugar or Start sets it back to 1.
            Time.timeScale = 0;
            PanelPtos.SetActive(false);
            puntos.text = "Puntuación: " + lvlctr.puntos;
            infierno.text = "Infierno: " + lvlctr.Level;
            canMuerte.SetActive(true);
        }
    }

    public void VuelveAJugar ()
    {
        Time.timeScale = 1;
        menuPausa.enabled = false;
        
    }

    public void suena()
    {
        menu.Play();
    }

}
