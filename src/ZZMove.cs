/*
 * Moves a Rigidbody2D in one of four axis directions. A new random direction is chosen
 * immediately, then every tiempoEspera seconds, and also whenever the body touches a trigger
 * tagged "Pared". A random pick can repeat the current direction.
 */
using UnityEngine;

public class ZZMove : MonoBehaviour
{
    private Rigidbody2D rb2D;
    public float velocidad = 2f;
    public float tiempoEspera = 2f;

    private Vector2[] direccionesPosibles;
    private Vector2 direccionActual;
    private bool enMovimiento;

    void Start()           
        {
        rb2D = GetComponent<Rigidbody2D>();
    direccionesPosibles = new Vector2[] { Vector2.up, Vector2.down, Vector2.left, Vector2.right };
    InvokeRepeating("CambiarDireccion", 0f, tiempoEspera);
    enMovimiento = true;
        }

    void Update()
    {
        if (enMovimiento)
        {
            MoverFantasma();
        }
    }

    void MoverFantasma()
    {
        // Scaling by velocidad * deltaTime keeps the speed in units per second regardless of frame
        // rate.
        rb2D.MovePosition(rb2D.position + direccionActual * velocidad * Time.deltaTime);
    }

    void CambiarDireccion()
    {
        direccionActual = direccionesPosibles[Random.Range(0, direccionesPosibles.Length)];
    }

    private void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.CompareTag("Pared"))
        {
            CambiarDireccion();
        }
    }
}
