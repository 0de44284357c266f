using UnityEngine;

public class bullas : MonoBehaviour 
{
	//Proyectiles
	public GameObject proyectilNorte;
	public GameObject proyectilEste;
	public GameObject proyectilOeste;
	public GameObject proyerctilSur;
	
	//velocidad horizontal
	public int velx;
	
	//velocidad vertircal
	public int vely;
	
	/// <summary>
	/// Starts at 1, but Start calls cambiaDir at once, so the first move uses -1.
	/// </summary>
	public int dir = 1;
	
	private GameManager gm;
	
	// Use this for initialization
	void Start () 
	{
		cambiaDir();
		// gm must be set before dispara, which uses it for the sound.
		gm = FindObjectOfType<GameManager>();
		dispara();
	}
	
	// Update is called once per frame
	void Update () 
	{

		//no existe un horizonte por lo que sólo se mueve entre 8.3 y-8.3 en X
		if((gameObject.transform.position.x > 8.3 && dir*velx > 0) || (transform.position.x < -8.3 && dir*velx < 0))
		{
			//cambiamos la direccion
			dir = -dir;
			
		}
		
		// Translate is in local space, so a rotated object moves along its own axes.
		gameObject.transform.Translate(new Vector3(dir*velx*Time.deltaTime, vely*Time.deltaTime,0));
		
	}
	
	//Contamos el tiempo para que la Bulla cambie de dirección
	void cambiaDir()
	{
		//cambiamos la direccion
		dir = -dir;
		// Reschedules itself, so the direction flips every 1.5 seconds for as long as the object
		// lives.
		Invoke("cambiaDir", 1.5f);
	}
	
	void dispara()
	{
		gm.sonidoBulla.Play();
		
		proyectilNorte.transform.position = gameObject.transform.position;
		Instantiate(proyectilNorte);
		
		proyerctilSur.transform.position = gameObject.transform.position;
		Instantiate(proyerctilSur);
		
		proyectilEste.transform.position = gameObject.transform.position;
		Instantiate(proyectilEste);
		
		proyectilOeste.transform.position = gameObject.transform.position;
		Instantiate(proyectilOeste);
		
		// Fires four projectiles every 5 seconds, starting the moment the object starts.
		Invoke("dispara", 5f);
	}
}
