using UnityEngine;

public class Subterraneo : MonoBehaviour 
{
	//Guarda el Animator
	private Animator animcito;
	
	private Vector3 posTarget;
	
	//Usamos el playerController y las variables declaradas en él
	private PlayerController Target;
		
	// Use this for initialization
	void Start () 
	{
		//Si usamos "FindObjectOfType", buscaremos el controlador del personaje segun las variables de "PlayerController', de lo contrario usaremos null
		Target = FindObjectOfType<PlayerController>();
		
		//Obtenemos el Animator
		animcito = gameObject.GetComponent<Animator>();
	}
	
	/// <summary>
	/// Not called from this script, so it is meant for an animation event that stores the player
	/// position.
	/// </summary>
	void Espera()
	{
		//Obtenemos la posición la posición x y la posición de y del jugador
		posTarget = new Vector3(Target.transform.position.x, Target.transform.position.y, Target.transform.position.z);
	}
	
	//Esta es la función que ejecutar el evento
	public void Mueve()
	{
		// Moves to the position saved by Espera; before that runs, posTarget is the zero vector.
		transform.position = posTarget;
	}
}
