/*
 * Tests for the zombie, the older zombie and the ghost: wandering, chasing, staying out of walls,
 * the player's hit, the bite with its cooldown, death, scoring and respawn. Most tests set
 * positions with Pon and let time pass with Paso or single frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ZombiTests : Juego
{
    float DistanciaAlJugador(Component zombi) => Vector2.Distance(zombi.transform.position, nivel.jugador.transform.position);

    /// <summary>
    /// Any wall or cactus box containing the zombie's centre, or within 0.2 of it, fails the test
    /// in that frame.
    /// </summary>
    static void NoEntraEnLasParedes(Component zombi, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            Assert.Null(Physics2D.OverlapCircle(zombi.transform.position, 0.2f, 1 << 8));
        }
    }

    [Fact]
    public void ElGolpeDañaAlZombiCercanoYNoSeRepiteAntesDelCooldown()
    {
        // At (42, 27) the zombie is one unit from the player, inside the 1.5 radius; the second
        // space comes 0.5 s later, under the 0.8 s cooldown.
        Pon(nivel.zombi, 42, 27);
        nivel.Paso("space");
        Assert.Equal(1, nivel.zombi.vida);
        Assert.Contains("sonido: golpe", consola.ToString());
        Assert.Equal(nivel.coloresJugador[1], nivel.ataque.GetComponent<SpriteRenderer>().color);
        nivel.Paso("space");
        Assert.Equal(1, nivel.zombi.vida);
        // Half a second after the hit, the player's colour is back to index 0.
        Assert.Equal(nivel.coloresJugador[0], nivel.ataque.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void ElZombiVagaSinCruzarParedesYPersigueAlJugador()
    {
        var inicio = nivel.zombi.transform.position;
        nivel.Paso("");
        Assert.NotEqual(inicio, nivel.zombi.transform.position);
        // Three units from the player; after 1.5 s it must be closer than 2.9.
        Pon(nivel.zombi, 44, 27);
        nivel.Paso("");
        nivel.Paso("");
        nivel.Paso("");
        Assert.True(DistanciaAlJugador(nivel.zombi) < 2.9f);
        // Tras el cactus, con el jugador al otro lado, va una y otra vez contra la pared sin entrar en ella.
        Pon(nivel.zombi, 47, 27);
        Pon(nivel.jugador, 44, 27);
        NoEntraEnLasParedes(nivel.zombi, 1200);
    }

    [Fact]
    public void ElZombiMuerdeAlTocarAlJugadorYNoAntesDeSuCooldown()
    {
        // Placing it on the player starts an overlap, which must bite; the overlap two frames
        // later falls inside the 1 s cooldown, while the one after two Paso calls does not.
        Pon(nivel.zombi, 41, 27);
        Engine.Frame();
        Assert.Contains("sonido: mordisco", consola.ToString());
        Assert.Contains("corazones on on off", nivel.Estado());
        Pon(nivel.zombi, 44, 27);
        Engine.Frame();
        Pon(nivel.zombi, 41, 27);
        Engine.Frame();
        Assert.Contains("corazones on on off", nivel.Estado());
        Pon(nivel.zombi, 44, 27);
        nivel.Paso("");
        nivel.Paso("");
        Pon(nivel.zombi, 41, 27);
        Engine.Frame();
        Assert.Contains("corazones on off off", nivel.Estado());
    }

    [Fact]
    public void ElZombiCambiaDeColorMuerePuntuaYVuelveASuSitio()
    {
        // The first hit takes vida from 2 to 1, giving colour index 3 − 1 = 2; the second, one
        // second later and past the cooldown, kills it and scores 200.
        Pon(nivel.zombi, 42, 27);
        nivel.Paso("space");
        Assert.Equal(nivel.coloresZombi[2], nivel.zombi.spriteRenderer.color);
        nivel.Paso("");
        nivel.Paso("space");
        Assert.Equal("200", nivel.puntos.text);
        nivel.zombi.TomarDaño(1); // otro golpe antes de volver no puntúa otra vez
        Assert.Equal("200", nivel.puntos.text);
        var muerto = nivel.zombi.transform.position;
        nivel.Paso("");
        Assert.Equal(muerto, nivel.zombi.transform.position);
        nivel.Paso("");
        // Its spawn cell from the map is (49, 23).
        Assert.True(Vector2.Distance(nivel.zombi.transform.position, new Vector2(49, 23)) < 0.5f);
        Assert.InRange(nivel.zombi.vida, 1, 3);
        Assert.Equal(nivel.coloresZombi[3 - (int)nivel.zombi.vida], nivel.zombi.spriteRenderer.color);
    }

    [Fact]
    public void ElZombiViejoVagaYPersigueAlJugador()
    {
        var inicio = nivel.zombiViejo.transform.position;
        nivel.Paso("");
        Assert.NotEqual(inicio, nivel.zombiViejo.transform.position);
        Pon(nivel.zombiViejo, 44, 27);
        nivel.Paso("");
        Assert.True(DistanciaAlJugador(nivel.zombiViejo) < 2.6f);
        // Tras el cactus, lejos del jugador, cambia de dirección en las paredes y sigue andando.
        Pon(nivel.zombiViejo, 48, 28);
        NoEntraEnLasParedes(nivel.zombiViejo, 300);
        var sitio = nivel.zombiViejo.transform.position;
        nivel.Paso("");
        Assert.NotEqual(sitio, nivel.zombiViejo.transform.position);
    }

    [Fact]
    public void ElFantasmaAndaAVelocidadYCambiaDeDireccion()
    {
        var direcciones = new HashSet<string>();
        for (int i = 0; i < 1200; i++)
        {
            var antes = nivel.fantasma.transform.position;
            Engine.Frame();
            // Displacement per frame times 60 / velocidad gives a unit direction, e.g. velocidad 2
            // going right moves 2/60 and prints "(1, 0)"; a frame without movement would give "(0,
            // 0)" and fail the Subset check.
            direcciones.Add(((nivel.fantasma.transform.position - antes) * (60 / nivel.fantasma.velocidad)).ToString());
        }
        Assert.Subset(new HashSet<string> { "(0, 1)", "(0, -1)", "(1, 0)", "(-1, 0)" }, direcciones);
        Assert.True(direcciones.Count > 1);
    }
}
