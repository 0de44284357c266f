// One test a job: each builds its scene with example/'s own code, holds keys and runs frames
// through the engine stand-in, and checks what a player would see.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test reloads a scene before it acts, but some state lives outside any scene, such as
/// Time.timeScale, Motor.Salir and Unity's Random seed. That is why test parallelization is
/// switched off for the assembly and why the tests that change such state put it back.
/// </summary>
public class JuegoTests
{
    /// <summary>
    /// The seed is set before the scene loads so that random choices made while the level starts
    /// are repeatable. The door test relies on seed 1 leaving at least one door open and one shut.
    /// </summary>
    static PlayerController Nivel1(int semilla = 0)
    {
        Random.InitState(semilla);
        Escenas.Carga("Nivel1");
        return Uno<PlayerController>();
    }

    static T Uno<T>() where T : Object => Object.FindObjectOfType<T>();
    static T[] Todos<T>() where T : Object => Object.FindObjectsOfType<T>();
    static PuertasManager Puertas => Uno<PuertasManager>();

    /// <summary>A copy of one of the level's prefabs at (x, y), made as the scripts make them.</summary>
    static GameObject Pon(GameObject prefab, float x, float y)
    {
        // The position is written on the prefab itself, so the copy from Instantiate starts there.
        // The prefab keeps that position afterward, which is why every call sets it again.
        prefab.transform.position = new Vector3(x, y);
        return Object.Instantiate(prefab);
    }

    /// <summary>An enemy shot lands on the player.</summary>
    static void Tiro(PlayerController p)
    {
        // The shot comes from the first easy enemy's DisparoInteligente and is placed right on the
        // player. One frame lets the hit register, and the health test shows it costs 10 life.
        Pon(Puertas.EnemigosFaciles[0].GetComponent<DisparoInteligente>().shot, p.transform.position.x, p.transform.position.y);
        Escenas.Corre(1);
    }

    static void Toca(PlayerController p, Component algo)
    {
        // The player is teleported onto the target and one frame runs so the contact takes effect.
        p.transform.position = algo.transform.position;
        Escenas.Corre(1);
    }

    [Fact]
    public void LosBotonesAbrenCadaEscenaYEscapeVuelveAlMenu()
    {
        Escenas.Carga("Menu");
        Escenas.Boton("Jugar");
        Assert.Equal("Nivel1", Escenas.Actual);
        // Holding Escape for a single frame is enough to leave the level.
        Escenas.Corre(1, KeyCode.Escape);
        Assert.Equal("Menu", Escenas.Actual);
        Escenas.Boton("Controles");
        Assert.Equal("Controles", Escenas.Actual);
        Escenas.Boton("Menu");
        Escenas.Boton("Creditos");
        // The button is named without the accent, but the scene name has it.
        Assert.Equal("Créditos", Escenas.Actual);
        Escenas.Boton("Salir");
        Assert.True(Motor.Salir);
        // The quit flag is cleared so later tests don't start with it set.
        Motor.Salir = false;
    }

    [Fact]
    public void LasFlechasMuevenAVelYEnDiagonalEntreRaizDeDos()
    {
        var p = Nivel1();
        // Sixty frames with right held move the player exactly velX, so velX is in units per
        // second.
        Escenas.Corre(60, KeyCode.RightArrow);
        Assert.Equal(p.velX, p.transform.position.x, 3);
        Escenas.Corre(60, KeyCode.RightArrow, KeyCode.UpArrow);
        // On a diagonal each axis is divided by √2. If velX were 5, x would end at 5 + 3.536 =
        // 8.536.
        Assert.Equal(p.velX + p.velX / Mathf.Sqrt(2), p.transform.position.x, 3);
        Assert.Equal(p.velY / Mathf.Sqrt(2), p.transform.position.y, 3);
        // With all four arrows held, the facing ends as (-1, 1): left wins over right, and up wins
        // over down.
        Escenas.Corre(1, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow);
        Assert.Equal((-1, 1), (p.dirX, p.dirY));
    }

    [Fact]
    public void ElDisparoVuelaHaciaDondeSeMiraYDañaAlEnemigo()
    {
        var p = Nivel1();
        Escenas.Corre(1, KeyCode.DownArrow, KeyCode.Space);
        var disparo = Uno<MovimientoDisparoPrincipa>();
        Escenas.Corre(10);
        // A shot fired while facing down keeps the player's x and, after 10 frames, is more than
        // one unit below.
        Assert.Equal(p.transform.position.x, disparo.transform.position.x);
        Assert.True(disparo.transform.position.y < p.transform.position.y - 1);
        Escenas.Corre(1, KeyCode.Space);
        // Firing again one frame later still leaves exactly one main shot in the scene.
        Assert.Single(Todos<MovimientoDisparoPrincipa>());

        var torreta = Pon(Puertas.EnemigosFaciles[0], 3, 0).GetComponent<Enemigo>();
        // Clearing the drop keeps pickups out of this first kill.
        torreta.drop = null;
        int punt = torreta.punt;
        var oido = new StringWriter();
        var consola = Console.Out;
        // Console output is captured around the hit so the test can check that "muerteTorre" is
        // written.
        Console.SetOut(oido);
        Escenas.Corre(1);
        Escenas.Corre(1, KeyCode.RightArrow, KeyCode.Space);
        Escenas.Corre(30);
        Console.SetOut(consola);
        // One hit takes DañoAEnemigo from a starting life of 10. The second volley below finishes
        // the turret.
        Assert.Equal(10 - disparo.DañoAEnemigo, torreta.vida);
        Assert.Contains("muerteTorre", oido.ToString());
        Escenas.Corre(1, KeyCode.RightArrow, KeyCode.Space);
        Escenas.Corre(30);
        Assert.False(torreta);
        // A kill adds the enemy's punt plus 10 to the level score.
        Assert.Equal(punt + 10, Uno<LevelCounter>().puntos);

        // One that drops its pickup scores as well.
        var conDrop = Pon(Puertas.EnemigosFaciles[0], 3, 0).GetComponent<Enemigo>();
        conDrop.Probabilidad = 100;
        // Probabilidad 100 forces a drop, and life 0 kills the enemy on the next frame without any
        // shot.
        conDrop.vida = 0;
        int gemas = Todos<MovimientoGema>().Length;
        Escenas.Corre(1);
        Assert.Equal(gemas + 1, Todos<MovimientoGema>().Length);
        // The second kill, which drops a gem, adds punt + 10 again, for twice that in total.
        Assert.Equal(2 * (punt + 10), Uno<LevelCounter>().puntos);
    }

    [Fact]
    public void ElAtaqueEspecialConManaLlenoBorraLoQueTocanLosRayos()
    {
        var p = Nivel1();
        p.Mana = p.maxMana - 10;
        // With mana 10 short of the maximum, Return fires nothing.
        Escenas.Corre(1, KeyCode.Return);
        Assert.False(p.rayoNorte.enabled);

        p.Mana = p.maxMana;
        var norte = Pon(Puertas.EnemigosFaciles[0], 0, 3);
        var noreste = Pon(Puertas.EnemigosFaciles[0], 3, 2);
        Escenas.Corre(1);
        // The targets get a frame to settle first. The rays then run for two frames with Return
        // held.
        Escenas.Corre(2, KeyCode.Return);
        Assert.True(p.rayoNorte.enabled && p.rayoNoroeste.enabled);
        // Destroyed Unity objects compare as false, so this checks that both the northern target
        // and the one at (3, 2) are gone.
        Assert.False(norte || noreste);
        Assert.Equal(0, p.Mana);
        Escenas.Corre(60);
        // The rays switch off again within a second and mana stays spent.
        Assert.False(p.rayoNorte.enabled || p.rayoNoroeste.enabled);
    }

    [Fact]
    public void ElManaSubeDiezCadaTiempoCargaManaHastaElMaximo()
    {
        var p = Nivel1();
        var gm = Uno<GameManager>();
        // This is one charging period in frames, since the tests count 60 frames as one second.
        int segundo = (int)(60 * gm.tiempoCargaMana);
        Escenas.Corre(segundo);
        // One period raises mana from 10 to 20, and the bar then shows 0.2 of its width.
        Assert.Equal(20, p.Mana);
        Assert.Equal(.2f, gm.barraMana.transform.localScale.x, 3);
        Assert.False(gm.simboloHud.enabled);
        // Nine more periods add up to 90. Mana has to stop at maxMana with the bar at full width,
        // and the HUD symbol only shows once mana is full.
        Escenas.Corre(9 * segundo);
        Assert.Equal(p.maxMana, p.Mana);
        Assert.Equal(1, gm.barraMana.transform.localScale.x, 3);
        Assert.True(gm.simboloHud.enabled);
    }

    [Fact]
    public void UnTiroEnemigoQuitaDiezSalvoInvulnerableYEnCeroSeParaElTiempo()
    {
        var p = Nivel1();
        var gm = Uno<GameManager>();
        Tiro(p);
        Assert.Equal(90, p.vida);
        // The shot takes life from 100 to 90, and the life bar shrinks to 0.9 to match.
        Assert.Equal(.9f, gm.barraVida.transform.localScale.x, 3);
        p.invulnerable = true;
        Tiro(p);
        Assert.Equal(90, p.vida);
        p.invulnerable = false;
        p.vida = 10;
        Tiro(p);
        // A hit that brings life to 0 freezes time and shows the death panel with the score and
        // the level.
        Assert.Equal(0, Time.timeScale);
        Assert.True(gm.canMuerte.activeSelf);
        Assert.Equal(("Puntuación: 0", "Infierno: 1"), (gm.puntos.text, gm.infierno.text));
        Escenas.Boton("VuelveAJugar");
        // The restart button sets timeScale back to 1, which later tests need in order to move.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CadaPickupDaSuEfecto()
    {
        var p = Nivel1();
        // Gems are told apart by tag.
        MovimientoGema Gema(string tag) => Todos<MovimientoGema>().First(g => g.CompareTag(tag));
        Toca(p, Gema("bizcotela"));
        Assert.Equal(2, p.disparoPricnipal.transform.localScale.x);
        Escenas.Corre(5 * 60);
        // The bizcotela pickup doubles the shot's scale for five seconds.
        Assert.Equal(1, p.disparoPricnipal.transform.localScale.x);

        Toca(p, Gema("mazapan"));
        Assert.True(p.invulnerable && p.TextoEstado.activeSelf);
        Assert.Equal(Color.yellow, p.player.color);
        Escenas.Corre(7 * 60);
        // The mazapan pickup makes the player invulnerable, yellow and labelled for seven seconds.
        Assert.False(p.invulnerable);

        p.vida = 60;
        Toca(p, Gema("botiquin"));
        // The botiquin pickup heals 25, taking life from 60 to 85.
        Assert.Equal(85, p.vida);
        Toca(p, Pon(Puertas.EnemigosFaciles[0].GetComponent<Enemigo>().drop, 5, 0).transform);
        // The turret's drop, placed and touched, brings life to 100.
        Assert.Equal(100, p.vida);

        var invencibilidad = Uno<Invencibilidad>();
        int frames = (int)(invencibilidad.tiempoInvencible * 60);
        Toca(p, invencibilidad);
        Assert.True(p.invulnerable && p.TextoEstado.activeSelf);
        Tiro(p);
        Assert.Equal(100, p.vida);
        // Toca and Tiro take one frame each, so after frames - 2 more the full invincible time has
        // passed and the player is still protected.
        Escenas.Corre(frames - 2);
        Assert.True(p.invulnerable);
        Escenas.Corre(1);
        // One frame later protection has ended. The colour is back to white and the shot costs 10.
        Tiro(p);
        Assert.Equal(Color.white, p.player.color);
        Assert.Equal(90, p.vida);

        var potenciador = Uno<PowerUpDisparoGrande>();
        Toca(p, potenciador);
        // The power-up destroys itself when it is touched.
        Assert.False(potenciador);
    }

    [Fact]
    public void UnaPuertaAbiertaTraeUnaOleadaYAlAcabarlaSubeElNivel()
    {
        var p = Nivel1(semilla: 1);
        var lc = Uno<LevelCounter>();
        var puertas = Todos<Puerta>();
        Assert.Equal(1, lc.Level);
        Toca(p, puertas.First(d => !d.Abierta));
        // A closed door does nothing.
        Assert.Empty(Todos<Enemigo>());

        var abierta = puertas.First(d => d.Abierta);
        Toca(p, abierta);
        Assert.NotEmpty(Todos<Enemigo>());
        // Entering the open door spawns a wave and closes every door.
        Assert.All(puertas, d => Assert.False(d.Abierta));
        Assert.True(Uno<CameraController>().GuiNegro.activeSelf && lc.Panel.activeSelf);
        Assert.Equal("Infierno 1", lc.text.text);
        Escenas.Corre(45);
        Assert.False(Uno<CameraController>().GuiNegro.activeSelf || lc.Panel.activeSelf);
        // After 45 frames the black screen and the level panel are gone, and the player is
        // standing at the door's Spawn point.
        Assert.Equal(abierta.Spawn.position, p.transform.position);
        Assert.True(p.invulnerable);
        Escenas.Corre(3 * 60 - 45);
        // The entrance protection lasts three seconds in total.
        Assert.False(p.invulnerable);

        foreach (var e in Todos<Enemigo>()) e.vida = 0;
        // Two frames after every enemy dies, the level rises to 2 and a door reopens.
        Escenas.Corre(2);
        Assert.Equal(2, lc.Level);
        Assert.Contains(puertas, d => d.Abierta);
    }

    [Fact]
    public void LasOleadasVanDeFacilesAMediasADificilesYAlJefe()
    {
        var p = Nivel1();
        var pm = Puertas;
        var lc = Uno<LevelCounter>();
        // Each of the cuantas calls resets indiceOleada before spawning and collects the names of
        // the enemies that appear. The names are then made unique and sorted ordinally, which puts
        // "bullas" after the capitalised names.
        string[] Oleadas(int indice, int cuantas = 5) => Enumerable.Range(0, cuantas).SelectMany(_ =>
        {
            var antes = Todos<Enemigo>();
            pm.indiceOleada = indice;
            pm.SpawneaBichos();
            return Todos<Enemigo>().Except(antes).Select(e => e.gameObject.name);
        }).Distinct().OrderBy(n => n, StringComparer.Ordinal).ToArray();

        Assert.Equal(new[] { "Torreta", "bullas" }, Oleadas(0));
        Assert.Equal(new[] { "Subterraneo", "Torreta", "bullas" }, Oleadas(pm.OlFaciles));
        Assert.Equal(new[] { "Aranita", "Subterraneo", "Torreta", "bullas" }, Oleadas(pm.OlFaciles + pm.OlMedias));
        // Starting at the boss index, one call brings only Felipe.
        Assert.Equal(new[] { "Felipe" }, Oleadas(pm.OlFaciles + pm.OlMedias + pm.OlDificiles, 1));
        // After the boss wave the index wraps to 0 and NG becomes 1.
        Assert.Equal((0, 1), (pm.indiceOleada, lc.NG));

        p.vida = 50;
        Escenas.Corre(1, KeyCode.F, KeyCode.E, KeyCode.L);
        // Holding F, E and L together for one frame sets the wave index and the level to 3 and
        // restores life from 50 to 100.
        Assert.Equal((3, 3, 100f), (pm.indiceOleada, lc.Level, p.vida));
    }

    [Fact]
    public void LaTorretaDisparaApuntadoSoloConElJugadorCerca()
    {
        var p = Nivel1();
        Pon(Puertas.EnemigosFaciles[0], 3, 0);
        Escenas.Corre(40);
        // A turret three units to the player's right fires within 40 frames, with the shot aimed
        // straight left.
        Assert.Equal(-1, Uno<Proyectil>().transform.right.x, 3);
        p.transform.position = new Vector3(-5, 0);
        Escenas.Corre(4 * 60);
        // With the player eight units away, four seconds pass with no shot in the scene.
        Assert.Empty(Todos<Proyectil>());
    }

    [Fact]
    public void ElSubterraneoDisparaYLuegoVaDondeEstabaElJugador()
    {
        var p = Nivel1();
        var subterraneo = Pon(Puertas.EnemigosMedios[0], 4, 3);
        p.transform.position = new Vector3(-2, 1);
        Escenas.Corre(62);
        Assert.NotNull(Uno<Proyectil>());
        p.transform.position = new Vector3(-4, -2);
        Escenas.Corre(30);
        // The burrower moves to (-2, 1), where the player stood when it fired, and not to the
        // player's new spot.
        Assert.Equal(new Vector3(-2, 1, 0), subterraneo.transform.position);
    }

    [Fact]
    public void LaBullaLanzaCuatroCadaCincoSegundosYSeVuelvePasado8_3()
    {
        var p = Nivel1();
        Pon(Puertas.EnemigosFaciles[1], 0, 2);
        Escenas.Corre(1);
        // One frame after placement, four shots leave along the axes at speed 5.
        Assert.Equal(new[] { (-5f, 0f), (0f, -5f), (0f, 5f), (5f, 0f) }, Todos<proyectilBullas>().Select(t => (t.VelX, t.VelY)).OrderBy(v => v));
        Escenas.Corre(30);
        // The shot heading down from (0, 2) reaches the player within 30 frames and costs 10.
        Assert.Equal(90, p.vida);
        Escenas.Corre(5 * 60 - 31);
        Assert.Empty(Todos<proyectilBullas>());
        Escenas.Corre(1);
        // Counting frames 1 + 30 + 269 = 300, none of the old shots are left. The next frame, the
        // 301st, brings a fresh volley of four.
        Assert.Equal(4, Todos<proyectilBullas>().Length);

        var otra = Pon(Puertas.EnemigosFaciles[1], 8.25f, -3).GetComponent<bullas>();
        otra.dir = -1;
        float maxima = 0;
        for (int i = 0; i < 60; i++)
        {
            Escenas.Corre(1);
            maxima = Math.Max(maxima, otra.transform.position.x);
        }
        // Started at x 8.25 with dir -1, the bulla's x peaks between 8.3 and 8.4 within a second.
        Assert.InRange(maxima, 8.3f, 8.4f);

        // Just past the line and already heading back in, as after the timed flip: it comes back.
        var fuera = Pon(Puertas.EnemigosFaciles[1], 8.32f, 3).GetComponent<bullas>();
        fuera.dir = 1;
        Escenas.Corre(30);
        Assert.True(fuera.transform.position.x < 8.3f);
    }

    [Fact]
    public void LaAranitaMiraAlJugadorSaltaYSuTelaranaLoRalentiza()
    {
        var p = Nivel1();
        var aranita = Pon(Puertas.EnemigosDificiles[1], -4, -2);
        Escenas.Corre(1);
        // One frame after it appears, the spider faces -45 degrees. It has jumped at most one unit
        // on each axis, and its web sits where it landed.
        Assert.Equal(Mathf.Sqrt(.5f), aranita.transform.right.x, 3);
        Assert.Equal(-Mathf.Sqrt(.5f), aranita.transform.right.y, 3);
        Assert.NotEqual(new Vector3(-4, -2, 0), aranita.transform.position);
        Assert.True(Math.Abs(aranita.transform.position.x + 4) <= 1 && Math.Abs(aranita.transform.position.y + 2) <= 1);
        var telarana = Uno<Telarana>();
        Assert.Equal(aranita.transform.position, telarana.transform.position);

        float velX = p.velX;
        Toca(p, telarana);
        // The player is moved away so the web touches them only once.
        p.transform.position = new Vector3(5, 0);
        Assert.True(p.Ralentizado);
        Assert.Equal(velX - telarana.Realentiza, p.velX);
        Escenas.Corre((int)(telarana.TiempoRealient * 60));
        Assert.False(p.Ralentizado);
        // Touching the web lowers velX by Realentiza, and velX is restored after TiempoRealient
        // seconds.
        Assert.Equal(velX, p.velX);
    }

    [Fact]
    public void FelipeDisparaCincoEnAbanico()
    {
        Nivel1();
        Pon(Puertas.Felipe, 3, 3);
        Escenas.Corre(61);
        var angulos = Todos<Proyectil>().Select(t => Math.Round(Math.Atan2(t.transform.right.y, t.transform.right.x) * 180 / Math.PI));
        // The middle angle, -135 degrees, points from (3, 3) to the origin. The five shots are
        // spaced 15 degrees apart around it.
        Assert.Equal(new double[] { -165, -150, -135, -120, -105 }, angulos.OrderBy(a => a));
    }

    [Fact]
    public void LaCamaraYLaMascaraSiguenAlJugadorLaGemaFlotaYLosCreditosSuben()
    {
        var p = Nivel1();
        var camara = Uno<CameraController>().transform;
        var gema = Uno<MovimientoGema>().transform;
        // baja starts high and alta starts low, so the first sample replaces both.
        float x = gema.position.x, baja = 9, alta = -9;
        Escenas.Corre(30, KeyCode.RightArrow);
        Escenas.Corre(1);
        // The camera follows the player but lags behind: it has moved, yet it sits at least 0.1
        // short of the player's x.
        Assert.InRange(camara.position.x, .1f, p.transform.position.x - .1f);
        // The mask sits exactly on the player at z 10.
        Assert.Equal(new Vector3(p.transform.position.x, p.transform.position.y, 10), Uno<MascaraController>().transform.position);
        for (int i = 0; i < 190; i++)
        {
            Escenas.Corre(1);
            (baja, alta) = (Math.Min(baja, gema.position.y), Math.Max(alta, gema.position.y));
        }
        // The gem bobs only vertically, over a range of 0.6 units.
        Assert.Equal((x, .6f), (gema.position.x, (float)Math.Round(alta - baja, 2)));

        Escenas.Carga("Créditos");
        var creditos = Uno<MueveCreditos>().transform;
        float y = creditos.position.y;
        Escenas.Corre(60);
        // The credits rise velY units per second.
        Assert.Equal(y + Uno<MueveCreditos>().velY, creditos.position.y, 3);
    }
}
