using UnityEngine;

public class MovimientoGema : MonoBehaviour
{
    private Vector3 pos;
    private Vector3 posOrig;
    // Start is called before the first frame update
    void Start()
    {
        posOrig = pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Bobs ±0.3 units around the starting height, one cycle every π seconds.
        pos.y = posOrig.y + 0.3f * Mathf.Sin(Time.time * 2.0f);
        transform.position = pos;
    }
}
