/*
 * Each public method loads one scene by name or, in Salir, quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneManager : MonoBehaviour 
{
	public void Jugar()
	{
		Application.LoadLevel("Nivel1");
	}
	public void Controles()
	{
		Application.LoadLevel("Controles");
	}

	public void Menu()
	{
		Application.LoadLevel("Menu");
	}
	public void Creditos()
	{
		// The name must match the scene's name exactly, accent included.
		Application.LoadLevel("Créditos");
	}
	public void Salir()
	{
		Application.Quit();
	}
}
