/*
 * Spider enemy that starts two self-rescheduling Invoke loops in Start. Every tiempoMov seconds it
 * turns toward the player's diagonal quadrant and steps one unit in one of eight random
 * directions. Every tiempoDisp seconds it plays the GameManager spider sound and spawns a copy of
 * the telarana prefab at its own position. Both loops run until the object is destroyed.
 */
using UnityEngine;

public class Aranita : MonoBehaviour
{

    public Telarana telarana;

    private PlayerController player;
    
    public float tiempoMov;
    public float tiempoDisp;
    private int dirX;
    private int dirY;

    private GameManager gm;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerController>();
        gm = FindObjectOfType<GameManager>();
        movAra();
        Dispara();
    }

    public void movAra()
    {
        // Each branch needs strict inequalities on both axes, so if the player shares an x or y
        // coordinate with the spider, no branch matches and the last rotation is kept.
        if (player.transform.position.x < transform.position.x && player.transform.position.y < transform.position.y)
        {
            transform.rotation = Quaternion.Euler(0, 0, 135);
    
        }
        else if (player.transform.position.x < transform.position.x && player.transform.position.y > transform.position.y)
        {
            transform.rotation = Quaternion.Euler(0, 0, 45);
            
        }
        else if (player.transform.position.x > transform.position.x && player.transform.position.y > transform.position.y)
        {
            transform.rotation = Quaternion.Euler(0, 0, -45);
           
        }
        else if (player.transform.position.x > transform.position.x && player.transform.position.y < transform.position.y)
        {
            transform.rotation = Quaternion.Euler(0, 0, -135);
           
        }
        
        // The int overload of Random.Range excludes the upper bound, so val is 0 to 7, one per
        // direction clockwise from up; for example, 3 gives (1, -1), down-right.
        float val = Random.Range(0, 8);
        if (val == 0)
        {
            dirX = 0;
            dirY = 1;
        }
        else if (val == 1)
        {
            dirX = 1;
            dirY = 1;
        }
        else if (val == 2)
        {
            dirX = 1;
            dirY = 0;
        }
        else if (val == 3)
        {
            dirX = 1;
            dirY = -1;
        }
        else if (val == 4)
        {
            dirX = 0;
            dirY = -1;
        }
        else if (val == 5)
        {
            dirX = -1;
            dirY = -1;
        }
        else if (val == 6)
        {
            dirX = -1;
            dirY = 0;
        }
        else if (val == 7)
        {
            dirX = -1;
            dirY = 1;
        }
        transform.position += new Vector3(dirX, dirY, 0);
        Invoke("movAra",tiempoMov);
    }
    public void Dispara()
    {
        gm.sonidoAraña.Play();
        // The prefab asset is moved before Instantiate so that the clone appears where the spider
        // stands.
        telarana.transform.position = transform.position;
        Instantiate(telarana);
        Invoke("Dispara", tiempoDisp);
    }
}
