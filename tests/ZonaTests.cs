/*
 * Tests for the cactus that closes the right part of the level and for the points text: the price
 * message, paying with enter, being blocked without enough points, singular and plural wording,
 * and the score after winning and spending.
 */
using UnityEngine;
using Xunit;

public class ZonaTests : Juego
{
    [Fact]
    public void ConPuntosBastantesElCactusSePagaYAbreLaZona()
    {
        nivel.ui.SumarPuntos(200);
        // The cactus is at (46, 27), one step to the right.
        Pon(nivel.jugador, 45, 27);
        nivel.Paso("");
        Assert.Equal("Desbloquear esta zona cuesta 200 puntos y tienes 200 puntos", nivel.info.text);
        nivel.Paso("enter");
        Assert.Equal("Nueva zona desbloqueada", nivel.info.text);
        Assert.DoesNotContain(nivel.cactus.gameObject, Engine.objects);
        nivel.Paso("d");
        Assert.Equal(new Vector3(46, 27, 0), nivel.jugador.transform.position);
        // After about 2.5 s more, the message must have been cleared.
        for (int i = 0; i < 5; i++) nivel.Paso("");
        Assert.Equal("", nivel.info.text);
    }

    [Fact]
    public void SinPuntosBastantesElCactusYLosPuntosSeQuedan()
    {
        Pon(nivel.jugador, 45, 27);
        nivel.Paso("enter");
        // With 0 points, enter must not remove the cactus, which still blocks the step right.
        nivel.Paso("d");
        Assert.Equal(new Vector3(45, 27, 0), nivel.jugador.transform.position);
        Assert.Contains(nivel.cactus.gameObject, Engine.objects);
        Assert.Equal("0", nivel.puntos.text);
        Assert.Equal("Desbloquear esta zona cuesta 200 puntos y tienes 0 puntos", nivel.info.text);
    }

    [Fact]
    public void ElPrecioDicePuntoOPuntos()
    {
        nivel.ui.SumarPuntos(1);
        nivel.ui.InformePuntos(1);
        Assert.Equal("Desbloquear esta zona cuesta 1 punto y tienes 1 punto", nivel.info.text);
        nivel.ui.InformePuntos(200);
        Assert.Equal("Desbloquear esta zona cuesta 200 puntos y tienes 1 punto", nivel.info.text);
        nivel.ui.SumarPuntos(1);
        nivel.ui.InformePuntos(1);
        Assert.Equal("Desbloquear esta zona cuesta 1 punto y tienes 2 puntos", nivel.info.text);
    }

    [Fact]
    public void LosPuntosSeVenDesdeElPrincipioYTrasGanarYPagar()
    {
        Assert.Equal("0", nivel.puntos.text);
        // Two damage kills the zombie, which has 2 life, for 200 points; removing the cactus
        // spends them, leaving "0".
        nivel.zombi.TomarDaño(2);
        Assert.Equal("200", nivel.puntos.text);
        nivel.cactus.Eliminar();
        Assert.Equal("0", nivel.puntos.text);
    }
}
