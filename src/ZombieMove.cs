/*
 * Steers a zombie that has no health or attack logic. Each frame it picks a direction if it has
 * none, then takes a step, then re-aims at the player when the player is within 5 units. A blocked
 * step uses the whole frame choosing a new direction. Every wall probe writes a log line.
 */
using UnityEngine;

public class ZombieMove : MonoBehaviour
{
    public float speed = 3f;
    public Vector2[] directions = { Vector2.up, Vector2.right, Vector2.down, Vector2.left };

    public Transform player;
    public LayerMask wallLayer;

    private Vector2 currentDirection;
    private Rigidbody2D rb;
    private bool chasing;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        currentDirection = Vector2.zero;
        chasing = false;
    }

    void Update()
    {
        if (currentDirection == Vector2.zero)
        {
            ChooseDirection();
        }

        Move();
        CheckPlayer();
    }

    private void ChooseDirection()
    {
        // Elegir una dirección aleatoria
        int randomIndex = Random.Range(0, directions.Length);
        // Si la dirección elegida es la misma que la dirección actual, elegir otra
        while (currentDirection == directions[randomIndex])
        {
            // Each reroll with four directions has a 3 in 4 chance of differing. When
            // currentDirection is zero or diagonal, it matches no entry, so the loop never
            // repeats.
            randomIndex = Random.Range(0, directions.Length);
        }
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
        Vector2 targetPosition = (Vector2)transform.position + currentDirection;

        // Si hay pared, elegir otra dirección
        if (isSolid(Vector2.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime)))
        {
            // Returning here means the zombie stands still for this frame, and it moves along the
            // new direction next frame if that direction was accepted.
            ChooseDirection();
            return;
        }
        transform.position = Vector2.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);
    }

    private void CheckPlayer()
    {
        // Verificar si el jugador está a menos de 5 bloques de distancia
        if (Vector2.Distance(transform.position, player.position) < 5f)
        {
            chasing = true;
            // CheckPlayer runs after Move every frame, so within 5 units it overwrites any
            // direction Move just picked with the heading toward the player.
            currentDirection = (player.position - transform.position).normalized;
        }
        else
        {
            chasing = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.CompareTag("Player"))
        {
        }
    }

    bool isSolid (Vector3 posicion) {

        if (Physics2D.OverlapCircle (posicion, 0.2f, wallLayer) != null) {
            Debug.Log("choco");
            return true;
        }
        Debug.Log("libre");
        return false;
    }

}
