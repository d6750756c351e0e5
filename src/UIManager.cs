/*
 * Owns the on-screen hearts, the score and two text lines. Hearts switch between an active and an
 * inactive sprite by index. The score is a float shown without decimals. The info line shows
 * unlock prices or confirmations and is cleared by VaciarInfo three seconds after each message.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> listaCorazones;
    [SerializeField]
    private Sprite corazonDesactivado;
    [SerializeField]
    private Sprite corazonActivado;

    private int bombas;

    [SerializeField]
    private float puntos;
    [SerializeField]
    private TextMeshProUGUI textMesh;
    [SerializeField]
    private TextMeshProUGUI info;
    [SerializeField]
    private TextMeshProUGUI infoMuerto;


    void Start()
    {
        textMesh.text = puntos.ToString("0");
    }

    public void RestaCorazones(int indice)
    {
        // indice must lie between 0 and listaCorazones.Count - 1; callers pass the remaining
        // lives, so 2 lives greys the third heart.
        listaCorazones[indice].GetComponent<Image>().sprite = corazonDesactivado;
    }

    public void SumarPuntos(int punto)
    {
        puntos += punto;
        textMesh.text = puntos.ToString("0");
    }

    public void VidaMaxima()
    {
        listaCorazones[0].GetComponent<Image>().sprite = corazonActivado;
        listaCorazones[1].GetComponent<Image>().sprite = corazonActivado;
        listaCorazones[2].GetComponent<Image>().sprite = corazonActivado;
    }

    public bool RestarPuntos(int punto)
    {
        // Points are spent only when puntos covers the cost; on failure nothing changes and no
        // message is shown.
        if (punto > puntos)
        {
            return false;
        }
        else
        {
            puntos -= punto;
            textMesh.text = puntos.ToString("0");
            info.text = "Nueva zona desbloqueada";
            Invoke("VaciarInfo", 3f);
            return true;
        }
    }

    public void InformePuntos(int punto)
    {
        // The four checks choose singular or plural for both the price and the balance; for
        // example, a cost of 1 with 250 points reads "1 punto y tienes 250 puntos".
        if (punto == 1 && puntos == 1)
        {
            info.text = "Desbloquear esta zona cuesta " + punto.ToString() + " punto y tienes " + puntos.ToString() + " punto";
        }
        if (punto != 1 && puntos == 1)
        {
             info.text = "Desbloquear esta zona cuesta " + punto.ToString() + " puntos y tienes " + puntos.ToString() + " punto";
        }
        if (punto == 1 && puntos != 1)
        {
             info.text = "Desbloquear esta zona cuesta " + punto.ToString() + " punto y tienes " + puntos.ToString() + " puntos";
        }
        if (punto != 1 && puntos != 1)
        {
             info.text = "Desbloquear esta zona cuesta " + punto.ToString() + " puntos y tienes " + puntos.ToString() + " puntos";
        }
        // Each call queues its own clear, and a cactus calls this every frame while the player
        // stands beside it.
        Invoke("VaciarInfo", 3f);
    }
    private void VaciarInfo()
    {
        info.text = "";
    }

    public void InfoMuerte()
    {
        infoMuerto.text = "HAS MUERTO :C";
    }
    public void Victoria(){
        infoMuerto.text = "VICTORIA :)";
    }
}
