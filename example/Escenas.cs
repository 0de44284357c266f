// The host's part, which the engine's scenes would do: builds each scene that the scripts load by
// name out of GameObjects carrying the real components, runs frames and tells what a player sees.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Static host that plays the engine's scene loading. Carga wipes the scene and builds one from
/// code, and Corre feeds keys and frames and builds any scene a script requests. Boton plays a UI
/// click, and Estado reports the result as one line.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// Name last given to Carga, set even when no scene matches it; Estado uses it to choose which
    /// details to report.
    /// </summary>
    public static string Actual;

    /// <summary>Removes the scene there is, builds the named one and runs its first frame.</summary>
    public static void Carga(string nombre)
    {
        // Every old object is marked removed first, so FindObjectOfType in the new scene can only
        // find what is built below.
        Motor.Limpia();
        // Releases every key, so a key held when the load was asked for is not still held in the
        // new scene.
        Motor.Teclas();
        Actual = nombre;
        switch (nombre)
        {
            case "Menu":
            case "Controles":
                Agrega<SceneManager>(Objeto("Botones"));
                break;
            case "Créditos":
                Agrega<SceneManager>(Objeto("Botones"));
                Agrega<MueveCreditos>(Objeto("Creditos", 0, -10), c => c.velY = 1);
                break;
            case "Nivel1":
                Nivel1();
                break;
            default:
                // An unknown name leaves an empty scene; the frame below still runs.
                Console.WriteLine("No hay escena " + nombre);
                break;
        }
        // This first frame starts every new behaviour, since Frame calls Start before anything
        // else, so fields set by Start are in place before the caller reads Estado.
        Motor.Frame();
    }

    /// <summary>Holds the keys for that many frames, and builds each scene the scripts ask for.</summary>
    public static void Corre(int frames, params KeyCode[] teclas)
    {
        // The same keys stay held for every frame of the call, but GetKeyDown is true only in the
        // first one; after a scene load within the loop, Carga has let all keys go for the frames
        // that are left.
        Motor.Teclas(teclas);
        // Stops early once a script calls Application.Quit.
        for (int i = 0; i < frames && !Motor.Salir; i++)
        {
            Motor.Frame();
            // When a load is pending, Frame has already emptied the scene, and the new one is
            // built here. Carga's own frame is not counted: Corre(3) with a load asked for on the
            // first frame runs four frames.
            if (Motor.EscenaPedida is string escena)
            {
                // Cleared first: left set, every later Frame would empty the scene again at its
                // end.
                Motor.EscenaPedida = null;
                Carga(escena);
            }
        }
    }

    /// <summary>A click on a button whose target is this public method of the scene's SceneManager or GameManager.</summary>
    public static bool Boton(string metodo)
    {
        // Tries the scene's SceneManager, then its GameManager; either may be absent, hence the
        // null-conditional below.
        foreach (var destino in new MonoBehaviour[] { Object.FindObjectOfType<SceneManager>(), Object.FindObjectOfType<GameManager>() })
        {
            // DeclaredOnly keeps to methods written on the class itself, so names inherited from
            // MonoBehaviour, such as Invoke, are never taken as buttons.
            var m = destino?.GetType().GetMethod(metodo, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // A method that needs arguments is passed over, and the next target is tried.
            if (m == null || m.GetParameters().Length > 0) continue;
            m.Invoke(destino, null);
            // One frame runs after the click, and Corre builds any scene that the method asked
            // for.
            Corre(1);
            return true;
        }
        // Neither object has such a method; the caller reports the word as unknown.
        return false;
    }

    /// <summary>
    /// The GameObject constructor adds the object to the scene at once; z is left at 0.
    /// </summary>
    static GameObject Objeto(string nombre, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(nombre) { tag = tag };
        go.transform.position = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// An inactive object is left out of Vivos, so it gets no messages and is not found, though
    /// fields still point at it; Estado reports whether it is active.
    /// </summary>
    static GameObject Inactivo(string nombre)
    {
        var go = Objeto(nombre);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// campos runs right after AddComponent and before any frame, so every value set here is in
    /// place when Start runs.
    /// </summary>
    static T Agrega<T>(GameObject go, Action<T> campos = null) where T : Component, new()
    {
        var c = go.AddComponent<T>();
        campos?.Invoke(c);
        return c;
    }

    /// <summary>
    /// offset and size are in the object's units. For example, R(0, 3.5, .8, 6) below gives a box
    /// 0.8 wide that runs from y 0.5 to 6.5 above the ray's position.
    /// </summary>
    static BoxCollider2D Caja(GameObject go, float ancho, float alto, float x = 0, float y = 0) =>
        Agrega<BoxCollider2D>(go, c => { c.size = new Vector2(ancho, alto); c.offset = new Vector2(x, y); });

    /// <summary>Each AudioSource field gets a sound object named as the field.</summary>
    static void Sonidos(object dueño)
    {
        // GetFields without flags gives public fields. Each AudioSource field gets its own object
        // named after the field, so AudioSource.Play prints that field's name.
        foreach (var f in dueño.GetType().GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            f.SetValue(dueño, Agrega<AudioSource>(Objeto(f.Name)));
    }

    /// <summary>The arena, within x ±8.3, with a door on each edge.</summary>
    static void Nivel1()
    {
        // The tag doubles as the name.
        GameObject Gema(string tag, float x, float y)
        {
            var g = Objeto(tag, x, y, tag);
            Caja(g, .6f, .6f);
            Agrega<MovimientoGema>(g);
            return g;
        }
        // The three gem prefabs serve as enemy drops below; Prefab takes them out of the scene, so
        // only their copies appear there.
        var botiquin = Motor.Prefab(Gema("botiquin", 0, 0));
        var mazapan = Motor.Prefab(Gema("mazapan", 0, 0));
        var bizcotela = Motor.Prefab(Gema("bizcotela", 0, 0));
        // The three gems placed in the room itself.
        Gema("botiquin", 3, -3);
        Gema("mazapan", -3, 3);
        Gema("bizcotela", 3, 3);

        var disparo = Motor.Prefab(Objeto("Disparo"));
        Agrega<SpriteRenderer>(disparo);
        Caja(disparo, .3f, .3f);
        // Fisica sends triggers only for pairs where one side has a Rigidbody2D, so this shot can
        // hit enemies that have none.
        Agrega<Rigidbody2D>(disparo);
        Agrega<MovimientoDisparoPrincipa>(disparo, d => { d.velX = d.velY = 10; d.DañoAEnemigo = 5; });

        var jugador = Objeto("Jugador");
        // The "ulti" clip plays while its bool is true. It sends activatriggers in its first frame
        // and desactivatriggers when it reaches 1 s, then repeats.
        Agrega<Animator>(jugador).AgregaClip("ulti", 1, (0, "activatriggers"), (1, "desactivatriggers"));
        Caja(jugador, 1, 1);
        Agrega<Rigidbody2D>(jugador);
        var rayo = Objeto("Rayo");
        // The parent setter keeps the ray's world position, here the player's, so the ray follows
        // the player with no offset.
        rayo.transform.parent = jugador.transform;
        Agrega<RayoCollider>(rayo);
        // With its own Rigidbody2D, the ray's boxes raise triggers against enemies, which have
        // none.
        Agrega<Rigidbody2D>(rayo);
        // Each ray box starts disabled, so Fisica and OverlapCircleAll ignore it until it is
        // enabled. All eight share the one Rayo object, so they never trigger against each other.
        BoxCollider2D R(float x, float y, float ancho, float alto)
        {
            var c = Caja(rayo, ancho, alto, x, y);
            c.enabled = false;
            return c;
        }
        var pc = Agrega<PlayerController>(jugador, p =>
        {
            p.disparoPricnipal = disparo;
            p.Rayo = rayo;
            p.velX = p.velY = 4;
            p.maxVida = p.maxMana = 100;
            Sonidos(p);
            // Estado reads this renderer's color to show yellow or white.
            p.player = Agrega<SpriteRenderer>(jugador);
            p.TextoEstado = Inactivo("TextoEstado");
            p.rayoNorte = R(0, 3.5f, .8f, 6);
            p.rayoNoreste = R(2.5f, 2.5f, 4, 4);
            p.rayoEste = R(3.5f, 0, 6, .8f);
            p.rayoSureste = R(2.5f, -2.5f, 4, 4);
            p.rayoSur = R(0, -3.5f, .8f, 6);
            p.rayoSurOeste = R(-2.5f, -2.5f, 4, 4);
            p.rayoOeste = R(-3.5f, 0, 6, .8f);
            p.rayoNoroeste = R(-2.5f, 2.5f, 4, 4);
        });
        var invencibilidad = Objeto("Invencibilidad", -3, -3);
        Caja(invencibilidad, .6f, .6f);
        // The pickup points at the scene's PlayerController itself, not at a prefab.
        Agrega<Invencibilidad>(invencibilidad, i => { i.player = pc; i.tiempoInvencible = 5; });
        var potenciador = Objeto("PowerUpDisparoGrande", -6, 0);
        Caja(potenciador, .6f, .6f);
        Agrega<PowerUpDisparoGrande>(potenciador);

        Image Imagen(string nombre) => Agrega<Image>(Objeto(nombre));
        Text Texto(string nombre) => Agrega<Text>(Objeto(nombre));
        // Each HUD image and text gets its own object. canMuerte starts inactive, and Estado shows
        // the death texts only once it is active.
        Agrega<GameManager>(Objeto("GameManager"), g =>
        {
            g.tiempoCargaMana = 1;
            g.barraMana = Imagen("barraMana");
            g.barraVida = Imagen("barraVida");
            g.simboloHud = Imagen("simboloHud");
            g.menuPausa = Agrega<Canvas>(Objeto("menuPausa"));
            Sonidos(g);
            g.canMuerte = Inactivo("canMuerte");
            g.PanelPtos = Objeto("PanelPtos");
            g.puntos = Texto("puntos");
            g.infierno = Texto("infierno");
        });
        Agrega<LevelCounter>(Objeto("LevelCounter"), l =>
        {
            l.Panel = Inactivo("PanelNivel");
            l.text = Texto("TextoNivel");
            l.Nivel = Texto("Nivel");
            l.Puntuacion = Texto("Puntuacion");
        });
        var camara = Objeto("Camara");
        camara.transform.position = new Vector3(0, 0, -10);
        Agrega<Camera>(camara);
        // GuiNegro starts inactive; Estado reports whether it is shown.
        Agrega<CameraController>(camara, c => c.GuiNegro = Inactivo("GuiNegro"));
        Agrega<MascaraController>(Objeto("Mascara"));
        Agrega<SceneManager>(Objeto("Botones"));

        // Entering a door leads into the next room, at the opposite edge.
        foreach (var (nombre, x, y) in new[] { ("PuertaNorte", 0f, 4.6f), ("PuertaSur", 0f, -4.6f), ("PuertaEste", 8.8f, 0f), ("PuertaOeste", -8.8f, 0f) })
        {
            var puerta = Objeto(nombre, x, y);
            Agrega<SpriteRenderer>(puerta);
            // North and south doors (x of 0) are 2 wide and 0.6 tall; east and west doors are the
            // other way round.
            Caja(puerta, x == 0 ? 2 : .6f, x == 0 ? .6f : 2);
            // The spawn lies near the opposite edge: PuertaNorte at (0, 4.6) gets (0, -3.496), and
            // PuertaEste at (8.8, 0) gets (-7.48, 0).
            var spawn = Objeto("Spawn" + nombre, -x * .85f, -y * .76f).transform;
            // Spawn and CameraEntrance share the same transform.
            Agrega<Puerta>(puerta, d => d.Spawn = d.CameraEntrance = spawn);
        }

        var proyectil = Motor.Prefab(Objeto("Proyectil"));
        Agrega<SpriteRenderer>(proyectil);
        Caja(proyectil, .3f, .3f);
        // The projectile has no Rigidbody2D, so it triggers only against objects that do, such as
        // the player, the shot and the ray.
        Agrega<Proyectil>(proyectil, s => { s.VelX = s.VelY = 5; s.lifeT = 3; s.Daño = 10; });
        // Every enemy prefab gets a 1×1 box, daño 10, Probabilidad 30 and one gem prefab as its
        // drop. None is in the scene; PuertasManager holds them.
        GameObject Bicho(string nombre, float vida, int punt, GameObject drop, string tag = "Untagged")
        {
            var e = Motor.Prefab(Objeto(nombre, 0, 0, tag));
            Caja(e, 1, 1);
            Agrega<Enemigo>(e, en => { en.vida = vida; en.daño = 10; en.Probabilidad = 30; en.drop = drop; en.punt = punt; });
            return e;
        }

        var torreta = Bicho("Torreta", 10, 10, botiquin);
        Agrega<Animator>(torreta).AgregaClip("ataca", 1, (.5f, "Dispara"));
        // ojoTorreta points at the prefab itself. Instantiate remaps such a field to the copy, so
        // each copy points at its own object.
        Agrega<Torreta>(torreta, t => t.ojoTorreta = torreta);
        // shot points at another prefab, outside the object being copied, so every copy shares the
        // same proyectil prefab.
        Agrega<DisparoInteligente>(torreta, d => d.shot = proyectil);

        GameObject Bala(string direccion, float x, float y)
        {
            var b = Motor.Prefab(Objeto("proyectilBullas" + direccion));
            Caja(b, .3f, .3f);
            // The four prefabs differ only in velocity: 5 units per second along one axis
            // direction each.
            Agrega<proyectilBullas>(b, p => { p.VelX = x; p.VelY = y; p.lifeT = 2; p.Daño = 10; });
            return b;
        }
        var bulla = Bicho("bullas", 10, 10, mazapan);
        Agrega<bullas>(bulla, b =>
        {
            b.proyectilNorte = Bala("Norte", 0, 5);
            b.proyerctilSur = Bala("Sur", 0, -5);
            b.proyectilEste = Bala("Este", 5, 0);
            b.proyectilOeste = Bala("Oeste", -5, 0);
            b.velx = 2;
        });

        var subterraneo = Bicho("Subterraneo", 10, 20, bizcotela);
        // A null parameter makes the clip play all the time: every 2 s it sends Dispara at 1 s and
        // Mueve at 1.5 s.
        Agrega<Animator>(subterraneo).AgregaClip(null, 2, (1, "Dispara"), (1.5f, "Mueve"));
        Agrega<Subterraneo>(subterraneo);
        Agrega<DisparoInteligente>(subterraneo, d => d.shot = proyectil);

        var telarana = Motor.Prefab(Objeto("Telarana"));
        Caja(telarana, .8f, .8f);
        var aranita = Bicho("Aranita", 10, 20, botiquin);
        Agrega<Aranita>(aranita, a =>
        {
            // The Telarana component is added inside this lambda; aranita holds the component, not
            // the object.
            a.telarana = Agrega<Telarana>(telarana, t => { t.Realentiza = 2; t.TiempoRealient = 3; t.TiempoDestruye = 4; });
            a.tiempoMov = 2;
            a.tiempoDisp = 3;
        });

        // Felipe alone has a tag, Llama, and has 50 life and 100 points.
        var felipe = Bicho("Felipe", 50, 100, mazapan, "Llama");
        Agrega<Animator>(felipe).AgregaClip(null, 2, (1, "Dispara"));
        Agrega<DisparoInteligente>(felipe, d => d.shot = proyectil);

        Agrega<PuertasManager>(Objeto("PuertasManager"), m =>
        {
            m.TopCorner = Objeto("TopCorner", -6, 3.5f).transform;
            m.BotCorner = Objeto("BotCorner", 6, -3.5f).transform;
            // bulla appears in both the easy and the medium lists, and subterraneo in both the
            // medium and the hard lists.
            m.EnemigosFaciles = new[] { torreta, bulla };
            m.EnemigosMedios = new[] { subterraneo, bulla };
            m.EnemigosDificiles = new[] { subterraneo, aranita };
            m.Felipe = felipe;
            m.numFaciles = m.numMedios = 2;
            m.numDificiles = 1;
            m.OlFaciles = m.OlMedias = m.OlDificiles = 2;
        });
    }

    /// <summary>
    /// Two decimals with a point, since Program sets the invariant culture.
    /// </summary>
    static string P(Component c) => $"({c.transform.position.x:0.00}, {c.transform.position.y:0.00})";
    static string Si(bool b) => b ? "sí" : "no";

    /// <summary>
    /// Groups are joined in the order given; when nothing is found, only the title remains.
    /// </summary>
    static string Lista(string titulo, params IEnumerable<Component>[] grupos) =>
        $" | {titulo}: " + string.Join(" ", grupos.SelectMany(g => g).Select(c => c.gameObject.name + P(c)));

    /// <summary>One line: the scene, the time and what a player sees.</summary>
    public static string Estado()
    {
        var linea = $"{Actual} t={Time.time:0.00}";
        // Credits report only the MueveCreditos object's position.
        if (Actual == "Créditos") return linea + " créditos " + P(Object.FindObjectOfType<MueveCreditos>());
        // Any other scene, an unknown name included, shows only its name and the time.
        if (Actual != "Nivel1") return linea;
        var j = Object.FindObjectOfType<PlayerController>();
        var gm = Object.FindObjectOfType<GameManager>();
        var lc = Object.FindObjectOfType<LevelCounter>();
        var cam = Object.FindObjectOfType<CameraController>();
        // Any color other than yellow shows as blanco.
        linea += $" | jugador {P(j)} vida {j.vida} Mana {j.Mana} invulnerable {j.invulnerable} ({(j.player.color == Color.yellow ? "amarillo" : "blanco")}"
            + $", TextoEstado {Si(j.TextoEstado.activeSelf)}) Ralentizado {j.Ralentizado} disparo x{j.disparoPricnipal.transform.localScale.x}"
            + $" | Level {lc.Level} puntos {lc.puntos} NG {lc.NG} indiceOleada {Object.FindObjectOfType<PuertasManager>().indiceOleada} | "
            + string.Join(" ", Object.FindObjectsOfType<Puerta>().Select(d => d.gameObject.name + (d.Abierta ? " abierta" : " cerrada")))
            + $" | cámara {P(cam)} | barras vida {gm.barraVida.transform.localScale.x:0.00} mana {gm.barraMana.transform.localScale.x:0.00}"
            + $" | símbolo {Si(gm.simboloHud.enabled)} negro {Si(cam.GuiNegro.activeSelf)} panel {(lc.Panel.activeSelf ? lc.text.text : "no")}";
        // The death texts appear only once canMuerte is active.
        if (gm.canMuerte.activeSelf) linea += $" | MUERTE {gm.puntos.text} {gm.infierno.text}";
        return linea + Lista("enemigos", Object.FindObjectsOfType<Enemigo>())
            + Lista("disparos", Object.FindObjectsOfType<MovimientoDisparoPrincipa>(), Object.FindObjectsOfType<Proyectil>(), Object.FindObjectsOfType<proyectilBullas>())
            + Lista("telarañas", Object.FindObjectsOfType<Telarana>())
            + Lista("pickups", Object.FindObjectsOfType<MovimientoGema>(), Object.FindObjectsOfType<Invencibilidad>(), Object.FindObjectsOfType<PowerUpDisparoGrande>());
    }
}
