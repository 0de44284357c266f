using UnityEngine;

public class MueveCreditos : MonoBehaviour
{
    public float velY;
    // Start is called before the first frame update
    void Start()
    {
        // Restores time scale because the death screen leaves it at 0.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // velY is in units per second.
        transform.Translate(new Vector3(0, velY * Time.deltaTime));
    }
}
