using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public UIManager inter;

    public int vidas;

    public void PerderVidas(){
        inter.RestaCorazones(vidas);
        vidas--;
    }
}
