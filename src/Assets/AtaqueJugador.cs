using UnityEngine;

/// <summary>
/// Melee attack with a cooldown, plus buying Cactus zones by standing near them.
/// </summary>
public class AtaqueJugador : MonoBehaviour
{
    [SerializeField]
    public Transform controladorGolpe;
    public float radioGolpe;
    public float dañoGolpe;
    public float cooldownAtaque;
    public Color[] colores;
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip ataqueZombie;
    private bool puedeAtacar = true; // Variable de control para el cooldown

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        DesbloquearZona();
        if (Input.GetKey("space"))
        {
            if (puedeAtacar == false) return;
            Golpe();
            // ReactivarAtaque runs cooldownAtaque seconds later. puedeAtacar only turns false in
            // Golpe when an enemy is hit, so a swing at nothing leaves attacking open.
            Invoke("ReactivarAtaque", cooldownAtaque);
        }
    }

    /// <summary>
    /// colores needs at least two entries: index 1 marks the cooldown and index 0 the ready state.
    /// </summary>
    private void Golpe()
    {
        Collider2D[] objetos = Physics2D.OverlapCircleAll(controladorGolpe.position, radioGolpe);
        foreach (Collider2D colision in objetos)
        {
            if (colision.CompareTag("Enemigo"))
            {
                audioSource.PlayOneShot(ataqueZombie);
                // Every enemy inside the circle takes dañoGolpe, and the sound plays once per
                // enemy hit.
                colision.transform.GetComponent<MoveZombie>().TomarDaño(dañoGolpe);
                // Cambia el color del SpriteRenderer
                spriteRenderer.color = colores[1];
                // Desactiva la capacidad de atacar durante el cooldown
                puedeAtacar = false;
            }
        }
    }

    /// <summary>
    /// Runs every frame for each Cactus within 1.1 units. On the frame Return is pressed it tries
    /// to buy the Cactus, and on all other frames it shows the price.
    /// </summary>
    private void DesbloquearZona()
    {
        Collider2D[] objetos = Physics2D.OverlapCircleAll(controladorGolpe.position, 1.1f);
        foreach (Collider2D colision in objetos)
        {
            if (colision.CompareTag("Cactus"))
            {
                if (Input.GetKeyDown(KeyCode.Return))
                {
                    colision.transform.GetComponent<Cactus>().Eliminar();
                }
                else colision.transform.GetComponent<Cactus>().Informar();
            }
        }
    }
    // Función para reactivar la capacidad de atacar después del cooldown
    private void ReactivarAtaque()
    {
        puedeAtacar = true;
        // Restablece el color del SpriteRenderer al color original
        spriteRenderer.color = colores[0];
    }
}
