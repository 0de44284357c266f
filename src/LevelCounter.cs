using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the level number and score. The score label is rewritten every frame.
/// </summary>
public class LevelCounter : MonoBehaviour
{
    public int Level;
    public int NG;
    public GameObject Panel;

    public Text text;
    public Text Nivel;
    public Text Puntuacion;
    public int puntos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Puntuacion.text = "Puntuacíon: " + puntos;
    }

    /// <summary>
    /// Writes the level to two labels, the panel one and the HUD one.
    /// </summary>
    public void DisplayText()
    {
        Panel.SetActive(true);
        Nivel.text = "Infierno: " + Level;
        text.text = "Infierno " + Level;
    }

    public void ExitText()
    {
        Panel.SetActive(false);
    }
}
