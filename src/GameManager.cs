/*
 * Publishes the last awakened GameManager as a static Instance and keeps a life count; each
 * decrement greys the matching heart.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public UIManager inter;

    public int vidas;

    void Awake(){
        Instance = this;
    }

    public void PerderVidas(){
        vidas--;
        inter.RestaCorazones(vidas);
    }
}
