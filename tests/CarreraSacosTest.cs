using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MiroTro.Tests
{
    public class CarreraSacosTest
    {
        /// <summary>
        /// Jumps with the key until the runner crosses the line, pressing when the swinging
        /// indicator stands near the middle of its bar, as a player aiming for speed does.
        /// </summary>
        internal static IEnumerable<object> Correr(Juego j, int jugador, Func<IEnumerable<object>> saltar)
        {
            Saltador s = Juego.Privado<Saltador[]>(j.Prueba, "lSaltadores")[jugador];
            while (!s.terminado)
            {
                yield return Juego.Hasta(() => s.terminado || !s.saltando && Math.Abs(Juego.Privado<Vector2>(s, "posicionIndicador").X - 130) < 15);
                if (!s.terminado)
                {
                    yield return saltar();
                    yield return Juego.Hasta(() => !s.saltando || s.terminado);
                }
            }
        }

        /// <summary>
        /// From the main screen to the player screen of the event that many rows below the
        /// first, then down to PlayerTwo from Volver.
        /// </summary>
        public static IEnumerable<object> ElegirPrueba(int fila)
        {
            yield return Juego.Pulsar(Keys.Enter);
            for (int i = 0; i < fila; i++)
            {
                yield return Juego.Pulsar(Keys.Down);
            }
            yield return Juego.Pulsar(Keys.Enter);
            yield return Juego.Pulsar(Keys.Down);
        }

        /// <summary>
        /// Waits on the scoreboard until its prompt shows, checks a press did nothing before
        /// it, then continues with a press.
        /// </summary>
        internal static IEnumerable<object> PasarRanking(Juego j, Func<IEnumerable<object>> pasar)
        {
            Ranking r = Ranking.getInstance();
            yield return Juego.Hasta(() => j.Prueba == r);
            yield return pasar();
            Assert.Same(r, j.Prueba);
            Assert.Equal("Game", j.Pantalla);
            yield return Juego.Hasta(() => Juego.Privado<bool>(r, "mostrarPasar"));
            Assert.InRange(Juego.Privado<float>(r, "tiempoTotal"), 2.0f, 2.1f);
            yield return pasar();
        }

        /// <summary>
        /// Two players: after the countdown Q runs to the line and takes 15; Z, left alone on
        /// the track, takes place 2 and 10; a fresh Enter leaves the scoreboard for Main.
        /// </summary>
        [Fact]
        public void ElPrimeroEnLlegarGanaYElUltimoQuedaSegundo()
        {
            Juego.EnProceso("CarreraSacosTest.Carrera");
        }

        static void Carrera()
        {
            Juego.Jugar(j => Guion(j), 120);
            Assert.Equal(new[] { 15, 10, 0, 0 }, Ranking.getInstance().puntuaciones);
        }

        static IEnumerable<object> Guion(Juego j)
        {
            yield return ElegirPrueba(0);
            yield return Juego.Pulsar(Keys.Enter);
            CarreraSacos carrera = Assert.IsType<CarreraSacos>(j.Prueba);
            Assert.Equal(2, Ranking.getInstance().numJugadores);
            Saltador[] saltadores = Juego.Privado<Saltador[]>(carrera, "lSaltadores");

            // The countdown holds every runner.
            yield return Juego.Pulsar(Keys.Z);
            Assert.False(saltadores[1].saltando);
            yield return Juego.Hasta(() => !Juego.Privado<bool>(carrera, "cuentaAtras"));
            Assert.InRange(Juego.Privado<float>(carrera, "tiempoTotal"), 4.0f, 4.1f);

            yield return Juego.Pulsar(Keys.Z);
            Assert.True(saltadores[1].saltando);
            yield return Correr(j, 0, () => Juego.Pulsar(Keys.Q));
            Assert.Equal(1, saltadores[0].posicionMeta);
            yield return Juego.Hasta(() => saltadores[1].terminado);
            Assert.Equal(2, saltadores[1].posicionMeta);

            // Enter held over the 2 s leaves the scoreboard up; a fresh press passes it.
            Ranking r = Ranking.getInstance();
            yield return Juego.Hasta(() => j.Prueba == r);
            yield return Juego.Bajar(Keys.Enter);
            yield return Juego.Hasta(() => Juego.Privado<bool>(r, "mostrarPasar"));
            yield return j.Fotogramas(5);
            Assert.Equal("Game", j.Pantalla);
            yield return Juego.Subir(Keys.Enter);
            yield return Juego.Pulsar(Keys.Enter);
            yield return Juego.Hasta(() => j.Pantalla == "Main");
        }
    }
}
