/*
 * Pickup that, when the player touches it, destroys itself and runs AumentaTam, which loops adding
 * Time.deltaTime to currentTime until it passes tiempoBufo, logging each value. Update resets the
 * counter once it reaches tiempoBufo.
 */
using UnityEngine;

public class PowerUpDisparoGrande : MonoBehaviour
{
    float currentTime = 0f;
    int tiempoBufo = 10;

    private void Update()
    {
        if (currentTime >= tiempoBufo)
        {
            currentTime = 0;
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
      
            if (coll.gameObject.GetComponent<PlayerController>() != null)
            {
            Destroy(gameObject);
            AumentaTam();
            }
        
    }

    private void AumentaTam()
    {
        Debug.Log("Voy a potenciarte");
        while (currentTime <= tiempoBufo)
        {
            currentTime += Time.deltaTime;
            Debug.Log(currentTime);
        }
    }

   
}
