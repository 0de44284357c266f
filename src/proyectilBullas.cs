using UnityEngine;
public class proyectilBullas : MonoBehaviour 
{
	public float VelX;
	public float VelY;
	public float lifeT;
	public int Daño;

	private GameManager gm;

	// Use this for initialization
	void Start () 
	{
		//Comman de tipo Invoke, nos ayuda a ejecutar funciones después n número de segundos
		Invoke ("Muere", lifeT);
		gm = FindObjectOfType<GameManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Es lo mismo que translate
		transform.position += new Vector3(VelX, VelY, 0) * Time.deltaTime;
	}

	void Muere()
	{
		Destroy(gameObject);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.GetComponent<PlayerController>())
		{
			// Destroy takes effect at the end of the frame, so pierdeVida below still runs.
			Destroy(gameObject);
			gm.pierdeVida();
		}
	}
}
