/*
 * Follows the player in FixedUpdate, moving 5% of the remaining distance each step with z fixed at
 * -10. MueveDetras stops the following and shows the black overlay and level text, and
 * EmpiezaSala, invoked 0.75 s later, hides them and resumes following.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private PlayerController Player;
    private Vector3 fixedPlayer;
    public Transform PlayerDetras;
    public GameObject GuiNegro;
    private bool mueve = true;

    void Start()
    {
        Player = FindObjectOfType<PlayerController>();
        fixedPlayer = new Vector3(Player.transform.position.x, Player.transform.position.y, -10.0f);
    }

    void FixedUpdate()
    {
        fixedPlayer = new Vector3(Player.transform.position.x, Player.transform.position.y, -10.0f);
        if (mueve)
        {
            transform.position = Vector3.Lerp(transform.position, fixedPlayer, 0.05f);
        }
    }

    public void MueveDetras()
    {
        GuiNegro.SetActive(true);
        LevelCounter text = FindObjectOfType<LevelCounter>();
        text.DisplayText();
        mueve = false;
        Invoke("EmpiezaSala", .75f);
    }

    void EmpiezaSala()
    {
        LevelCounter text = FindObjectOfType<LevelCounter>();
        text.ExitText();
        GuiNegro.SetActive(false);
        mueve = true;
    }
}
