// The start: opens the Menu scene, then reads standard input a line at a time (see README) and
// prints the state after each line.
using System.Linq;
using UnityEngine;

System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
Escenas.Carga("Menu");
System.Console.WriteLine(Escenas.Estado());
string linea;
while (!Motor.Salir && (linea = System.Console.ReadLine()) != null)
{
    var palabras = linea.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
    if (palabras.Length == 0) continue;
    var teclas = palabras[..^1].Select(p => char.IsLetter(p[0]) && System.Enum.TryParse(p, out KeyCode k) ? k : (KeyCode?)null).ToArray();
    if (int.TryParse(palabras[^1], out int frames) && teclas.All(k => k != null))
        Escenas.Corre(frames, teclas.Select(k => k.Value).ToArray());
    else
        foreach (var p in palabras)
            if (!Escenas.Boton(p)) System.Console.WriteLine("Desconocido: " + p);
    System.Console.WriteLine(Escenas.Estado());
}
