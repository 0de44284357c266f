using UnityEngine;

public class Torreta : MonoBehaviour 
{
	public GameObject rayo;
	public GameObject ojoTorreta;
	
	//Instanciamos el Animacitor
	Animator anim;

	//En el Script manejé las animaciones usando booleanos...
	// Use this for initialization
	void Start () 
	{
		anim = gameObject.GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () 
	{
		//Para poder ocupar el método overlapcircleall tenemos que declarar un arreglo de la clase physics2D
		Collider2D[] objconaura = Physics2D.OverlapCircleAll(transform.position, 7);

		//1) Comenzamos en la posición 0
		//2) Hasta que i sea igual al la posición final del arreglo
		//3) Buscamos a los jugadores que esten mas en la posición primer paréntesis, con segundo parentesis especificamos que solo
		//sean los jugadores, en caso de que no los encuentre, nos detenemos.
		int i = 0;
		// Stops at the first collider with a PlayerController; i equals Length when none is in
		// range.
		for(; i < objconaura.Length && !objconaura[i].gameObject.GetComponent<PlayerController>(); i++);

		//Si efectivamente colisiona y cadena length no es igual a  i, significa que encontró a jugador en su ciclo
		if(i < objconaura.Length)
		{
			//Cuando se acerca el personaje, atacará.
			anim.SetBool("ataca", true);
		}
		
		//Cuando se aleja, deja de atacar
		else
		{
			//Cuando se aleja, dejará de atacar...
			anim.SetBool("ataca", false);
		}
	}
}
