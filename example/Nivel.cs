/*
 * Builds a whole playable level in code from a character map, then plays it from commands typed on
 * standard input, one per line. The constructor empties the engine and makes the interface: three
 * heart images, three texts, a UIManager and a GameManager. It then turns each map character into
 * an object with a collider and the scripts it needs, fills their fields by name through Con, and
 * runs one frame so Awake and Start happen. Paso holds one key or axis for a single frame and lets
 * half a second pass, and Estado turns the resulting state into one line. The public fields let
 * tests reach every piece.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// El anfitrión: monta en código el nivel que haría una escena de Unity y lo juega con órdenes escritas.
public class Nivel
{
    // Fila de arriba y = 30, columna de la izquierda x = 40; la victoria está en (48,27), tras el cactus C.
    static readonly string[] mapa =
    {
        "###########",
        "#.....#...#",
        "#B....#...#",
        "#P....C...#",
        "#M....#...#",
        "#.....#####",
        "#....F....#",
        "#....V...Z#",
        "###########",
    };
    /// <summary>
    /// Only these four commands move the player; any other text falls through to Paso's key check
    /// or presses nothing.
    /// </summary>
    static readonly Dictionary<string, (string eje, float valor)> teclas = new()
    {
        ["w"] = ("Vertical", 1), ["s"] = ("Vertical", -1), ["a"] = ("Horizontal", -1), ["d"] = ("Horizontal", 1),
    };

    /// <summary>
    /// Estado calls a heart "on" only when its Image holds this very Sprite object, so the "off"
    /// sprite must be a different instance.
    /// </summary>
    public readonly Sprite corazon = new Sprite { name = "corazon" };
    /// <summary>
    /// Index 0 is the player's colour at creation, and the same array is handed to the attack
    /// script.
    /// </summary>
    public readonly Color[] coloresJugador = { new Color(1, 1, 1), new Color(1, 0, 0) };
    /// <summary>
    /// Four colours for the zombie; the tests pick the expected one as coloresZombi[3 - vida].
    /// </summary>
    public readonly Color[] coloresZombi = { new Color(0, 1, 0), new Color(1, 1, 0), new Color(1, 0.5f, 0), new Color(1, 0, 0) };
    /// <summary>
    /// Each of these is filled while the map is read; a character missing from the map leaves its
    /// field null.
    /// </summary>
    public GameObject[] corazones;
    public TextMeshProUGUI puntos, info, infoMuerto;
    public UIManager ui;
    public PlayerMovement jugador;
    public AtaqueJugador ataque;
    public MoveZombie zombi;
    public ZombieMove zombiViejo;
    public ZZMove fantasma;
    public Minas mina;
    public Botiquines botiquin;
    public Cactus cactus;
    public GameManager gameManager;

    public Nivel()
    {
        // Reset comes first so a new level starts with no objects, timers or triggers from an
        // earlier one, and with timeScale back at 1 after a win or a death set it to 0.
        Engine.Reset();
        // 1 << 8 is 256, the bit of layer 8, which walls and the cactus are put on below.
        LayerMask muros = 1 << 8;
        // Three hearts, matching the three lives given to GameManager and to the player.
        corazones = new[] { Corazon(), Corazon(), Corazon() };
        // Each text is stored in its field by the assignment inside the tuple and also handed to
        // the UIManager.
        ui = Con(new GameObject("interfaz").AddComponent<UIManager>(), ("listaCorazones", corazones.ToList()),
            ("corazonActivado", corazon), ("corazonDesactivado", new Sprite { name = "corazon apagado" }),
            ("textMesh", puntos = Texto()), ("info", info = Texto()), ("infoMuerto", infoMuerto = Texto()));
        gameManager = Con(new GameObject("gameManager").AddComponent<GameManager>(), ("inter", ui), ("vidas", 3));

        // Rows are read top to bottom, so y falls by one per row while x grows by one per column.
        for (int fila = 0; fila < mapa.Length; fila++)
            for (int columna = 0; columna < mapa[fila].Length; columna++)
            {
                // 'P' at row 3, column 1 lands at (41, 27); 'C' at column 6 of that row at (46,
                // 27); 'Z' at row 7, column 9 at (49, 23).
                var sitio = new Vector3(40 + columna, 30 - fila, 0);
                // '.' and any other character create nothing, so floor cells are empty space.
                switch (mapa[fila][columna])
                {
                    // Walls are solid (non-trigger) colliders on layer 8, the layer the movement
                    // and wall masks test.
                    case '#': Objeto("pared", "Pared", sitio, false).layer = 8; break;
                    case 'C':
                        // The cactus sits on the wall layer too, so it blocks like a wall until
                        // its object is removed.
                        var c = Objeto("cactus", "Cactus", sitio, false);
                        c.layer = 8;
                        cactus = Con(c.AddComponent<Cactus>(), ("precioDesbloqueo", 200), ("interfaz", ui));
                        break;
                    case 'P':
                        // Player, zombie and pickups get trigger colliders, because the engine
                        // only sends OnTriggerEnter2D for pairs where at least one collider is a
                        // trigger.
                        var p = Objeto("jugador", "Player", sitio, true);
                        p.AddComponent<SpriteRenderer>().color = coloresJugador[0];
                        // Both "datos" and "interfaz" get the same UIManager.
                        jugador = Con(p.AddComponent<PlayerMovement>(), ("speed", 4f), ("datos", ui), ("interfaz", ui),
                            ("vidaPersonaje", 3), ("solidObjectsLayer", muros));
                        // The hit is centred on the player's own transform, with radius 1.5, 1
                        // damage and 0.8 s between hits.
                        ataque = Con(p.AddComponent<AtaqueJugador>(), ("controladorGolpe", p.transform), ("radioGolpe", 1.5f),
                            ("dañoGolpe", 1f), ("cooldownAtaque", 0.8f), ("colores", coloresJugador),
                            ("audioSource", p.AddComponent<AudioSource>()), ("ataqueZombie", new AudioClip { name = "golpe" }));
                        break;
                    case 'Z':
                        // The zombies take jugador.transform, so 'P' must come earlier in the map
                        // than 'Z' and 'V'; if it came later, jugador would still be null here and
                        // this would throw.
                        var z = Objeto("zombi", "Enemigo", sitio, true);
                        z.AddComponent<SpriteRenderer>();
                        zombi = Con(z.AddComponent<MoveZombie>(), ("speed", 1f), ("vida", 2f), ("cooldownAtaque", 1f),
                            ("cooldownCheckPlayer", 0.5f), ("player", jugador.transform), ("wallLayer", muros), ("interfaz", ui),
                            ("colores", coloresZombi), ("audioSource", z.AddComponent<AudioSource>()),
                            ("dannoJugador", new AudioClip { name = "mordisco" }));
                        break;
                    case 'V':
                        zombiViejo = Con(Objeto("zombi viejo", "Untagged", sitio, true).AddComponent<ZombieMove>(),
                            ("speed", 1f), ("player", jugador.transform), ("wallLayer", muros));
                        break;
                    case 'F':
                        var f = Objeto("fantasma", "Untagged", sitio, true);
                        f.AddComponent<Rigidbody2D>();
                        // The ghost gets no fields set, only a Rigidbody2D next to its collider.
                        fantasma = f.AddComponent<ZZMove>();
                        break;
                    case 'M':
                        var m = Objeto("mina", "Untagged", sitio, true);
                        m.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "mina" };
                        // Its constructor put it in Engine.objects, and it has no collider; it
                        // serves only as the source for Instantiate, whose copies are named
                        // "explosion(Clone)".
                        var explosion = new GameObject("explosion");
                        explosion.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "explosion" };
                        Engine.objects.Remove(explosion); // un prefab, fuera de la escena
                        mina = Con(m.AddComponent<Minas>(), ("interfaz", ui), ("explosion", explosion),
                            ("minaOn", new Sprite { name = "minaOn" }), ("activacion", new AudioClip { name = "activacion" }),
                            ("audioSource", m.AddComponent<AudioSource>()), ("soundexplosion", new AudioClip { name = "explosion" }));
                        break;
                    case 'B':
                        botiquin = Con(Objeto("botiquin", "Untagged", sitio, true).AddComponent<Botiquines>(), ("interfaz", ui));
                        break;
                }
            }
        // One frame so every script has had Awake and Start before the first state is printed;
        // Time.time is then 1/60.
        Engine.Frame();
    }

    // Una orden: su tecla pulsada durante un frame, y luego los frames de medio segundo.
    public string Paso(string orden)
    {
        // "enter" becomes "return" because Input.GetKeyDown lowercases the KeyCode name Return.
        if (teclas.TryGetValue(orden, out var tecla)) Input.axes[tecla.eje] = tecla.valor;
        else if (orden == "space" || orden == "enter") Input.keys.Add(orden == "enter" ? "return" : orden);
        // At timeScale 1, 30 frames of 1/60 s make half a second of game time; at timeScale 0,
        // deltaTime is 0 and time stands still.
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
            // Input is cleared after the first frame, so a key or axis is held for exactly one
            // frame.
            Input.keys.Clear();
            Input.axes.Clear();
        }
        return Estado();
    }

    /// <summary>
    /// Positions print with up to two decimals and no z, e.g. "(41, 27)".
    /// </summary>
    public string Estado() =>
        $"jugador {jugador.transform.position} | corazones {string.Join(" ", corazones.Select(c => c.GetComponent<Image>().sprite == corazon ? "on" : "off"))}" +
        $" | puntos {puntos.text} | info \"{info.text}\" | \"{infoMuerto.text}\"" +
        $" | zombi {zombi.transform.position} vida {zombi.vida} | zombi viejo {zombiViejo.transform.position}";

    public static void Main()
    {
        // The first line shows the state after the opening frame, before any command.
        var nivel = new Nivel();
        Console.WriteLine(nivel.Estado());
        // Reading stops at end of input; sound lines printed during the frames appear before each
        // state line.
        for (string orden; (orden = Console.ReadLine()) != null;)
            Console.WriteLine(nivel.Paso(orden.Trim()));
    }

    // Lo que la escena guarda en los campos [SerializeField] y públicos de un script.
    static T Con<T>(T script, params (string campo, object valor)[] campos)
    {
        // The field is looked up on T, public or not; a name not found gives null from GetField,
        // and SetValue on it then throws.
        foreach (var (campo, valor) in campos)
            typeof(T).GetField(campo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, valor);
        return script;
    }

    /// <summary>
    /// Every placed object gets the default 1×1 box collider centred on its cell.
    /// </summary>
    static GameObject Objeto(string nombre, string tag, Vector3 sitio, bool trigger)
    {
        var objeto = new GameObject(nombre) { tag = tag };
        objeto.transform.position = sitio;
        objeto.AddComponent<Collider2D>().isTrigger = trigger;
        return objeto;
    }

    /// <summary>
    /// An instance method because it needs the corazon field; every heart starts "on".
    /// </summary>
    GameObject Corazon()
    {
        var objeto = new GameObject("corazon");
        objeto.AddComponent<Image>().sprite = corazon;
        return objeto;
    }

    /// <summary>
    /// Each text starts as "", which Estado and the tests read until a script writes to it.
    /// </summary>
    static TextMeshProUGUI Texto() => new GameObject("texto").AddComponent<TextMeshProUGUI>();
}
