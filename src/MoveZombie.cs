/*
 * Drives a zombie that wanders, hunts a nearby player, hurts the player on contact and respawns
 * after dying. Each frame it steps along currentDirection and picks a random wall-free direction
 * when blocked. Every cooldownCheckPlayer seconds it aims straight at the player if the player is
 * within 5 units. TomarDaño lowers vida and recolors the zombie; at zero or below, it awards
 * points, and one second later Morir returns the zombie to its start with a fresh vida.
 */
using UnityEngine;

public class MoveZombie : MonoBehaviour
{
    public float speed = 3f;
    public Vector2[] directions = { Vector2.up, Vector2.right, Vector2.down, Vector2.left };
    public bool vivo = true;
    private bool puedeAtacar = true;
    public float vida;
    public float cooldownAtaque;
    private bool puedeCheckPlayer = true;
    public float cooldownCheckPlayer;

    public Transform player;
    public LayerMask wallLayer;

    private int puntos;
    [SerializeField]
    private UIManager interfaz;

    private Vector2 currentDirection;
    private Rigidbody2D rb;
    private bool chasing;

    public Color[] colores;
    public SpriteRenderer spriteRenderer;

    [SerializeField]
    private AudioClip dannoJugador;

    [SerializeField]
    private AudioSource audioSource;

    private Vector3 posicionInicial;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        currentDirection = Vector2.zero;
        chasing = false;

        // Both the color and the point value come from the inspector's vida here; a vida outside 1
        // to 3 leaves puntos at 0.
        CambioColor();
        Puntuar();

        posicionInicial = transform.position;
    }

    void Update()
    {
        if (vivo == true)
        {
            if (currentDirection == Vector2.zero)
            {
                // If the random direction hits a wall within one unit, currentDirection stays zero
                // and the zombie tries again next frame.
                ChooseDirection();
            }

            Move();

            if (puedeCheckPlayer)
            {
                // The flag is cleared before the check and restored by Invoke, which limits the
                // distance test to once per cooldownCheckPlayer seconds.
                puedeCheckPlayer = false;
                CheckPlayer();
                Invoke("ReactivarCheckPlayer", cooldownCheckPlayer);
            }
        }
    }

    private void ChooseDirection()
    {
        // Elegir una dirección aleatoria
        int randomIndex = Random.Range(0, directions.Length);
        Vector2 randomDirection = directions[randomIndex];
        RaycastHit2D hit = Physics2D.Raycast(transform.position, randomDirection, 1f, wallLayer);
        // Comprobar si hay una pared en la dirección elegida
        if (hit.collider == null)
        {
            currentDirection = randomDirection;
        }
    }

    private void Move()
    {
        // The target is always one unit ahead along currentDirection, so MoveTowards yields a step
        // of speed * deltaTime; for example, 3 * 0.016 = 0.048 units per frame at 60 fps.
        Vector2 targetPosition = (Vector2)transform.position + currentDirection;

        // Comprobar si hay una pared en la posición objetivo
        if (!isSolid(Vector2.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime)))
        {
            // Si no hay pared, mover el zombie a la posición objetivo
            transform.position = Vector2.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
        }
        else
        {
            // Si hay pared, encontrar una nueva dirección aleatoria
            ChooseDirection();
            // Actualizar la posición objetivo
            targetPosition = (Vector2)transform.position + currentDirection;
            // Mover el zombie a la nueva dirección, si no hay pared
            if (!isSolid(Vector2.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime)))
                transform.position = Vector2.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
        }
    }

    private void CheckPlayer()
    {
        // Verificar si el jugador está a menos de 5 bloques de distancia
        if (Vector2.Distance(transform.position, player.position) < 5f)
        {
            chasing = true;
            // The heading is a unit vector pointing straight at the player, usually diagonal. It
            // stays in use until the next check or until a wall forces a new random choice.
            currentDirection = (player.position - transform.position).normalized;
        }
        else
        {
            chasing = false;
        }
    }
        private void OnTriggerEnter2D(Collider2D other) 
    {
        // Verificar si el objeto es el jugador
        if (other.gameObject.CompareTag("Player"))
        {
            // Returning while dead keeps a zombie that is waiting out the one second before Morir
            // from hurting the player.
            if (puedeAtacar == false || vivo == false) return;
            {
                // Desactivar la capacidad de atacar durante el cooldown
                puedeAtacar = false;

                audioSource.PlayOneShot(dannoJugador);
                other.gameObject.GetComponent<PlayerMovement>().Herido();
                Invoke("ReactivarAtaque", cooldownAtaque);
            }
        }
    }
    
    private void ReactivarAtaque()
    {
        puedeAtacar = true;
    }
    private void ReactivarCheckPlayer()
    {
        puedeCheckPlayer = true;
    }

    public void Morir()
    {
        transform.position = posicionInicial;
        // The int overload of Random.Range excludes its upper bound, so vida restarts at 1, 2 or
        // 3, and Puntuar then sets 100, 200 or 300 points.
        vida = Random.Range(1, 4);
        vivo = true;
        CambioColor();
        Puntuar();
    }

    private bool isSolid(Vector3 posicion) {

        if (Physics2D.OverlapCircle (posicion, 0.2f, wallLayer) != null) {
            return true;
        }
        return false;
    }
    public void TomarDaño(float daño)
    {
        if (vivo == false) return;
        vida -= daño;
        // CambioColor only matches the exact values 3, 2, 1 and 0. A vida left fractional or
        // negative keeps the previous color; for example, 2 minus 1.5 gives 0.5.
        CambioColor();
        if (vida <= 0)
        {
            // The reward is the puntos value set at spawn from the starting vida, not a value
            // based on the damage dealt.
            interfaz.SumarPuntos(puntos);
            vivo = false;
            Invoke("Morir", 1f);
        }
    }

    private void CambioColor()
    {
        if (vida == 3)
        {
            spriteRenderer.color = colores[0];
        }
        if (vida == 2)
        {
            spriteRenderer.color = colores[1];
        }
        if (vida == 1)
        {
            spriteRenderer.color = colores[2];
        }
        if (vida == 0)
        {
            spriteRenderer.color = colores[3];
        }
    }
    private void Puntuar()
    {
        if (vida == 3)
        {
            puntos = 300;
        }
        if (vida == 2)
        {
            puntos = 200;
        }
        if (vida == 1)
        {
            puntos = 100;
        }
    }
}
