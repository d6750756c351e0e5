/*
 * Blocks a zone until it is paid for. Eliminar spends precioDesbloqueo points through the UI and
 * destroys the cactus only if the spend succeeded. Informar shows the price and the current
 * points.
 */
using UnityEngine;

public class Cactus : MonoBehaviour
{
    [SerializeField]
    int precioDesbloqueo;
    [SerializeField]
    UIManager interfaz;

    public void Eliminar()
    {
        if (interfaz.RestarPuntos(precioDesbloqueo))
        {
            Destroy(gameObject);
        }
    }

    public void Informar()
    {
        interfaz.InformePuntos(precioDesbloqueo);
    }
}
