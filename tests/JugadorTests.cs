using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JugadorTests
{
    [Fact]
    public void AndaUnaCasillaYLaParedLoPara()
    {
        Engine.Reset();
        var jugador = new GameObject("jugador").AddComponent<PlayerMovement>();
        jugador.speed = 4;
        jugador.solidObjectsLayer = 1 << 8;
        new GameObject("pared") { layer = 8 }.AddComponent<Collider2D>().transform.position = new Vector3(-1, 0, 0);
        Anda(jugador, "Horizontal", 1);
        Assert.Equal(1f, jugador.transform.position.x);
        Anda(jugador, "Horizontal", -1);
        Anda(jugador, "Horizontal", -1);
        Assert.Equal(0f, jugador.transform.position.x);
    }

    static void Anda(PlayerMovement jugador, string eje, float valor)
    {
        Input.axes[eje] = valor;
        Engine.Frame();
        Input.axes.Clear();
        for (int i = 0; i < 30; i++) Engine.Frame();
    }
}
