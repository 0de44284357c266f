using UnityEngine;

public class Telarana : MonoBehaviour 
{
	//variable en tipo del playerController
	private PlayerController player;
	
	public float Realentiza;
	public float TiempoRealient;
	public float TiempoDestruye;

	//estos 2 son estaticos para mantener el achivo después de haberse destruido
    private static float GuardoX;
    private static float GuardoY;


	// Use this for initialization
	void Start () 
	{
		//Destruye el Objeto
        Invoke("Destroy", TiempoDestruye);

		//Si usamos "FindObjectOfType", buscaremos el controlador del personaje segun las variables de "PlayerController', de lo contrario usaremos null
		player = FindObjectOfType<PlayerController> ();
	}

	//Handler del evento de OnTriggerEnter2d, se activa cuando algo entra en este componente 
	void OnTriggerEnter2D(Collider2D other)
	{
		//Si el player aun no ha sido ralentizado y el jugador si regada su velocidad 
		if(!player.Ralentizado && player.velX > 1.0f && player.velY > 1.0f)
		{
			//Si el GameObject con el que colisiona si contiene un script de Player
			if(other.gameObject.GetComponent<PlayerController>())
			{
				player.Ralentizado = true;

				GuardoX = player.velX;
				GuardoY = player.velY;

				player.velX += -Realentiza;
				player.velY += -Realentiza;

				//Cancela las invocaciones para evitar errores
				CancelInvoke();

				//Se invoca un SISTEMA, desde C#, buscara recuperar la velocidad del jugador
				Invoke("RecuperaVel", TiempoRealient);
			}
			
		}
	}

	void Update () 
	{
	}

	
	//Esta función recupera la velocidad, la cual estaba en variables estaticas
	//De igual forma, desactiva el ralentizado
	void RecuperaVel()
	{
		player.velX = GuardoX;
        player.velY = GuardoY;
       	player.Ralentizado = false;

       	// The web is consumed after restoring speed.
       	Destroy(gameObject);
	}

	//Destruye el componente
	void Destroy()
	{
		Destroy(gameObject);
	}

}
