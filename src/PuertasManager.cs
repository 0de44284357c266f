using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spawns waves in bands by indiceOleada: easy, then medium, then hard, then a boss that resets the
/// cycle and raises lvlcntr.NG.
/// </summary>
public class PuertasManager : MonoBehaviour 
{
	public Transform TopCorner;
	public Transform BotCorner;

	//Puerta[] array
	private Puerta[] Puertas;
	public int indiceOleada;

	public GameObject[] EnemigosFaciles;
	public GameObject[] EnemigosDificiles;
	public GameObject[] EnemigosMedios;

	public GameObject Felipe;

	//Variables de "Dificultad"
	public int numFaciles;
	public int numMedios;
	public int numDificiles; 

	public int OlFaciles;		
	public int OlMedias;	//Oleada de dificultad media
	public int OlDificiles;
	
	private LevelCounter lvlcntr;


	// Use this for initialization
	void Start () {
		Puertas = FindObjectsOfType<Puerta>();
		lvlcntr = FindObjectOfType<LevelCounter>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Needs at least one Puerta found in Start; an empty array makes the last-door index -1.
	/// </summary>
	public void AbrePuertas()
	{

		bool huboAbierta = false;

		// The last door is skipped here and decided below, so at least one door always ends up
		// open.
		for(int i = 0; i < Puertas.Length-1; i++)
		{
			Puertas[i].Abierta = Random.Range(0,100) > 50;

			if(Puertas[i].Abierta)
			{
				huboAbierta = true;
			}
		}

		// If no other door opened, the last one is forced open; otherwise it opens on a roll of
		// 51..99 out of 0..99.
		if(!huboAbierta || Random.Range(0,100) > 50)
		{
			Puertas[Puertas.Length-1].Abierta = true;
		}

		else
		{
			Puertas[Puertas.Length-1].Abierta = false;			
		}

	}

	public void CierraPuertas()
	{
		for(int i = 0; i < Puertas.Length; i++)
		{
			Puertas[i].Abierta = false;
		}
	}

	public void SpawneaBichos ()
	{
		//Comentario Técnico, en realidad cuando los especifico de esta manera, no estoy viendo el "tipo de enemigo"
		//solo el valor del índice correspodiente
		int indiceEnemigo;
		int numEnemigosExtra;

		// Extra enemies range from 0 to NG-1, since the int overload of Random.Range excludes the
		// max; with NG 3 that gives 0, 1 or 2.
		numEnemigosExtra = Random.Range(0, lvlcntr.NG);

		Debug.Log("Se van a Spawnear " + numEnemigosExtra +"enemigos extras: " );
		if(indiceOleada < OlFaciles)
		{

			for(int i = 0; i < numFaciles + numEnemigosExtra; i++)
			{
				//Creamos aleatoriamente a los enemigos que queramos meter,

				indiceEnemigo = Random.Range(0, EnemigosFaciles.Length);
				
				// Spawn area is the box between the two corner transforms; the corners may be in
				// either order.
				float posx = Random.Range(TopCorner.position.x, BotCorner.position.x);
				float posy = Random.Range(TopCorner.position.y,BotCorner.position.y);
				
				// The prefab asset itself is moved before Instantiate, so the copy spawns at that
				// spot and the prefab keeps the last position.
				EnemigosFaciles[indiceEnemigo].transform.position = new Vector3(posx, posy,0);
				Instantiate(EnemigosFaciles[indiceEnemigo]);
			}
		}

		//En la sigueinte oleada moda de todos los enemigos es "Media" 
		else if(indiceOleada < OlMedias + OlFaciles)
		{
			//Aparecen enemigos de dificultad Faciles	

			for(int i = 0; i < numFaciles-1; i++)
			{

				indiceEnemigo = Random.Range(0, EnemigosFaciles.Length);
			
				//Obtenemos el rango de la posición donde se spawneará

				float posx = Random.Range(TopCorner.position.x, BotCorner.position.x);
				float posy = Random.Range(TopCorner.position.y, BotCorner.position.y);

				Debug.Log("Voy a spawnear en: " + posx + " " + posy);
		
				EnemigosFaciles[indiceEnemigo].transform.position = new Vector3(posx, posy,0);
				Instantiate(EnemigosFaciles[indiceEnemigo]);
			}

			//Aparecen enemigos de dificultad Medias
			for(int i = 0; i < numMedios+numEnemigosExtra; i++)
			{
				indiceEnemigo = Random.Range(0, EnemigosMedios.Length);

				float posx = Random.Range(TopCorner.position.x, BotCorner.position.x);
				float posy = Random.Range(TopCorner.position.y, BotCorner.position.y);
						
				Debug.Log("Voy a spawnear en: " + posx + " " + posy);
							
				EnemigosMedios[indiceEnemigo].transform.position = new Vector3(posx, posy,0);
				Instantiate(EnemigosMedios[indiceEnemigo]);
			}
		}
		//Aumenta la cantidad de enemigos, y se suma un enemigo Difícil
		else if (indiceOleada < OlMedias + OlFaciles + OlDificiles)
		{
			//Aparecen enemigos de dificultad Faciles	
			for(int i = 0; i < numFaciles-1; i++)
			{

				indiceEnemigo = Random.Range(0, EnemigosFaciles.Length);
			
				//Obtenemos el rango de la posición donde se spawneará

				float posx = Random.Range(TopCorner.position.x, BotCorner.position.x);
				float posy = Random.Range(TopCorner.position.y, BotCorner.position.y);

				Debug.Log("Voy a spawnear en: " + posx + " " + posy);
		
				EnemigosFaciles[indiceEnemigo].transform.position = new Vector3(posx, posy,0);
				Instantiate(EnemigosFaciles[indiceEnemigo]);
			}

			//Aparecen enemigos de dificultad Medias
			for(int i = 0; i < numMedios-1; i++)
			{
				indiceEnemigo = Random.Range(0, EnemigosMedios.Length);

				float posx = Random.Range(TopCorner.position.x, BotCorner.position.x);
				float posy = Random.Range(TopCorner.position.y, BotCorner.position.y);
						
				Debug.Log("Voy a spawnear en: " + posx + " " + posy);
							
				EnemigosMedios[indiceEnemigo].transform.position = new Vector3(posx, posy,0);
				Instantiate(EnemigosMedios[indiceEnemigo]);
			}
			for(int i = 0; i < numDificiles+numEnemigosExtra; i++)
			{
				indiceEnemigo = Random.Range(0, EnemigosDificiles.Length);
						
				float posx = Random.Range(TopCorner.position.x, BotCorner.position.x);
				float posy = Random.Range(TopCorner.position.y, BotCorner.position.y);
				
				Debug.Log("Voy a spawnear en: " + posx + " " + posy);
								
				EnemigosDificiles[indiceEnemigo].transform.position = new Vector3(posx, posy,0);
				Instantiate(EnemigosDificiles[indiceEnemigo]);
			}
		}

		
		else 
		{
			float posx = Random.Range(TopCorner.position.x, BotCorner.position.x);
			float posy = Random.Range(TopCorner.position.y, BotCorner.position.y);

			Debug.Log("Voy a spawnear en: " + posx + " " + posy);

			Felipe.transform.position = new Vector3(posx, posy, 0);
			Instantiate(Felipe);

			indiceOleada = 0;
			lvlcntr.NG++;

		}
	}
	
	/// <summary>
	/// True only when the loop runs to the end without finding an open door; also true with no
	/// doors.
	/// </summary>
	public bool TodasCerradas()
	{
		int i = 0;
		for(; i < Puertas.Length; i++)
		{
			if(Puertas[i].Abierta)
				break;
		}

		if(i == Puertas.Length)
			return true;

		else 
			return false;

	}
}
