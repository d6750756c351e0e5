/*
 * Health pickup: when the player touches it and RestaurarVida reports a refill, the three hearts
 * are redrawn and the pickup is destroyed.
 */
using UnityEngine;

public class Botiquines : MonoBehaviour
{
    [SerializeField]
    UIManager interfaz;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player") && other.gameObject.GetComponent<PlayerMovement>().RestaurarVida())
        {
            interfaz.VidaMaxima();
            Destroy(gameObject);
        }
    }
}
