/*
 * Moves the player one grid unit per key press and tracks the player's life. While no step is
 * running, Update reads the axes, keeps a single axis and probes the target cell for
 * solidObjectsLayer. If the cell is free, it starts the Move coroutine, and isMoving blocks new
 * input until the coroutine snaps onto the target. Reaching (48, 27) shows victory and pauses
 * time. Mines, zombies and pickups call Herido and RestaurarVida.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

    public float speed;
    public UIManager datos;

    [SerializeField]
    private int bombas;
    [SerializeField]
    private GameObject minaOn;

    public int vidaPersonaje;

    private bool isMoving;
    private Vector2 input;

    public LayerMask solidObjectsLayer;

    [SerializeField]
    UIManager interfaz;

    void Awake() {}

    void Update() {
        if (transform.position.x == 48 && transform.position.y == 27) {
            interfaz.Victoria();
            Time.timeScale = 0;
        }

        if (!isMoving) {

            input.x = Input.GetAxisRaw ("Horizontal");
            input.y = Input.GetAxisRaw ("Vertical");

            // Horizontal input wins over vertical, so each step lies along one axis; for example,
            // input (1, 1) becomes (1, 0).
            if (input.x != 0) input.y = 0;

            if (input != Vector2.zero) {

                var playerPos = transform.position;
                playerPos.x += input.x;
                playerPos.y += input.y;

                if (isSolid (playerPos) == false) {
                    StartCoroutine (Move (playerPos));
                }
            }
        }
    }

    IEnumerator Move(Vector3 playerPos) {
        isMoving = true;

        while ((playerPos - transform.position).sqrMagnitude > Mathf.Epsilon) {
            transform.position = Vector3.MoveTowards (transform.position, playerPos, speed * Time.deltaTime);
            yield return null;
        }
        
        transform.position = playerPos;
        isMoving = false;
    }

    private bool isSolid(Vector3 playerPos) {

        Vector3 offset = new Vector2(0.25f, -0.25f);
        playerPos += offset;

        if (Physics2D.OverlapCircle (playerPos, 0.1f, solidObjectsLayer) != null) {
            return true;
        }
        return false;
    }

    public void Herido() {
        if (vidaPersonaje > 0) {
            vidaPersonaje--;
            // The new life count is used as the index of the heart to grey out; for example,
            // dropping from 3 to 2 disables heart index 2, the third heart.
            datos.RestaCorazones(vidaPersonaje);
        }
        if (vidaPersonaje == 0) {
            interfaz.InfoMuerte();
            Time.timeScale = 0;
        }
    }

    public bool RestaurarVida() {
        if (vidaPersonaje == 3) return false;
        vidaPersonaje = 3;
        return true;
    }

}
