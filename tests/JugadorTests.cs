/*
 * Player tests: each one gets a fresh level from Juego, plays commands or calls scripts directly,
 * and checks position, hearts, texts, timeScale, scene membership and logged sounds. Parallel runs
 * are off because Engine, Time, Input and Console.Out are shared statics.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a new level of example/; the console, where the sounds are logged, is kept.
public abstract class Juego
{
    /// <summary>
    /// Field initializers run before the constructor body, so the level is built before the console
    /// is redirected.
    /// </summary>
    protected readonly Nivel nivel = new Nivel();
    protected readonly StringWriter consola = new StringWriter();

    /// <summary>
    /// A new StringWriter per test keeps sounds from earlier tests out of the checks.
    /// </summary>
    protected Juego() => Console.SetOut(consola);

    /// <summary>
    /// Moves an object directly, with no wall check; a trigger fires on the next frame if a new
    /// overlap begins.
    /// </summary>
    protected static void Pon(Component objeto, float x, float y) => objeto.transform.position = new Vector3(x, y, 0);
}

public class JugadorTests : Juego
{
    [Fact]
    public void AndaUnaCasillaYLaParedLoPara()
    {
        // The player starts at (41, 27) with a wall at x = 40, so "a" leaves x at 41 and "d" then
        // moves exactly one unit.
        nivel.Paso("a");
        Assert.Equal(new Vector3(41, 27, 0), nivel.jugador.transform.position);
        nivel.Paso("d");
        Assert.Equal(new Vector3(42, 27, 0), nivel.jugador.transform.position);
    }

    [Fact]
    public void En48_27GanaYElTiempoSePara()
    {
        // One step right reaches (48, 27); after the win, timeScale 0 makes deltaTime 0, so the
        // zombie must not move.
        Pon(nivel.jugador, 47, 27);
        nivel.Paso("d");
        Assert.Equal("VICTORIA :)", nivel.infoMuerto.text);
        Assert.Equal(0, Time.timeScale);
        var zombi = nivel.zombi.transform.position;
        nivel.Paso("");
        Assert.Equal(zombi, nivel.zombi.transform.position);
    }

    [Fact]
    public void CadaHeridaApagaUnCorazonYSinVidasMuere()
    {
        // Hearts go off from the right, one per wound; the third wound ends the game.
        nivel.jugador.Herido();
        Assert.Contains("corazones on on off", nivel.Estado());
        Assert.Equal("", nivel.infoMuerto.text);
        nivel.jugador.Herido();
        nivel.jugador.Herido();
        Assert.Contains("corazones off off off", nivel.Estado());
        Assert.Equal("HAS MUERTO :C", nivel.infoMuerto.text);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void GameManagerEsLaInstanciaYPierdeUnaVida()
    {
        Assert.Same(nivel.gameManager, GameManager.Instance);
        nivel.gameManager.PerderVidas();
        Assert.Equal(2, nivel.gameManager.vidas);
        Assert.Contains("corazones on on off", nivel.Estado());
    }

    [Fact]
    public void ElBotiquinCuraAlHeridoYConVidaLlenaSeQueda()
    {
        // The medkit is at (41, 28), directly above the player; at full life it must stay, but
        // after one wound stepping on it heals and removes it.
        nivel.Paso("w");
        nivel.Paso("s");
        Assert.Contains(nivel.botiquin.gameObject, Engine.objects);
        nivel.jugador.Herido();
        nivel.Paso("w");
        Assert.Equal(3, nivel.jugador.vidaPersonaje);
        Assert.Contains("corazones on on on", nivel.Estado());
        Assert.DoesNotContain(nivel.botiquin.gameObject, Engine.objects);
    }

    [Fact]
    public void LaMinaSeArmaConEnterYEstallaBajoElJugador()
    {
        // The mine is at (41, 26), below the player: enter arms it, the step on it lights it, and
        // leaving and coming back sets it off under the player.
        nivel.Paso("enter");
        nivel.Paso("s");
        Assert.Equal("minaOn", nivel.mina.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("sonido: activacion", consola.ToString());
        nivel.Paso("w");
        nivel.Paso("s");
        Assert.Contains("corazones on on off", nivel.Estado());
        Assert.DoesNotContain(nivel.mina.gameObject, Engine.objects);
        // The clone must appear at the mine's own cell and be gone within the next second.
        Assert.Contains(Engine.objects, o => o.name == "explosion(Clone)" && o.transform.position.Equals(new Vector3(41, 26, 0)));
        nivel.Paso("");
        nivel.Paso("");
        Assert.DoesNotContain(Engine.objects, o => o.name == "explosion(Clone)");
    }

    [Fact]
    public void SinArmarNoDañaANadieYArmadaEstallaBajoUnZombi()
    {
        // An unarmed mine hurts no one; the zombie is moved away at (44, 24) and back so a new
        // overlap begins once estadoBomba is set.
        nivel.Paso("s");
        Assert.Contains("corazones on on on", nivel.Estado());
        nivel.Paso("w");
        Pon(nivel.zombi, 41, 26);
        nivel.Paso("");
        Assert.Equal(2, nivel.zombi.vida);
        Assert.Contains(nivel.mina.gameObject, Engine.objects);
        Pon(nivel.zombi, 44, 24);
        nivel.Paso("");
        nivel.mina.estadoBomba = true;
        Pon(nivel.zombi, 41, 26);
        nivel.Paso("");
        Assert.Equal(1, nivel.zombi.vida);
        Assert.DoesNotContain(nivel.mina.gameObject, Engine.objects);
    }
}
