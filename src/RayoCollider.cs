using UnityEngine;

public class RayoCollider : MonoBehaviour 
{
	//OnTriggerEnter llama, la función regresa algo llamado "other" lo cual es el objeto con el que colisionamos
	void OnTriggerEnter2D(Collider2D other)
	{
		// Only objects carrying Enemigo are destroyed; anything else is ignored.
		if(other.gameObject.GetComponent<Enemigo>())
        	Destroy (other.gameObject);
	}
}
