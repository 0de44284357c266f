/*
 * Each frame, checks whether vida is at or below zero. If so, it adds punt plus 10 to the
 * LevelCounter score, spawns the drop prefab when a 0-99 roll is below Probabilidad, and destroys
 * itself.
 */
using UnityEngine;

public class Enemigo : MonoBehaviour
{

    public float daño;
    public float vida;
    public float Probabilidad;
    public GameObject drop;
    public int punt;
    // Update is called once per frame

    private void Update()
    {
        int suerte = Random.Range(0, 100);
        if(vida <= 0)
        {
            punt += 10;
            LevelCounter lvl = FindObjectOfType<LevelCounter>();
            lvl.puntos += punt;
            if(drop != null && suerte < Probabilidad)
            {
                drop.transform.position = this.transform.position;
                Instantiate(drop);
                Destroy(this.gameObject);
            }
            
            Destroy(this.gameObject);

        }
    }
}
