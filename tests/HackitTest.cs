using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using MiroTro.VirtualPads;
using Xunit;

namespace MiroTro.Tests
{
    public class HackitTest
    {
        /// <summary>
        /// Two virtual pads: three players are more than the pads and start nothing; with two,
        /// after the countdown the bars are empty, a wrong button leaves 0 at 0 and takes 10
        /// off 15, the shown one adds 5 until the bar is over 1000, and the places give 15 and
        /// 10; any pad's Start leaves the scoreboard.
        /// </summary>
        [Fact]
        public void ConDosMandosElPrimeroEnLlenarLaBarraGana()
        {
            Juego.EnProceso("HackitTest.Hackear");
        }

        static void Hackear()
        {
            Juego.Jugar(j => Guion(j));
            Assert.Equal(new[] { 15, 10, 0, 0 }, Ranking.getInstance().puntuaciones);
        }

        /// <summary>
        /// The countdown is over and the button shown to this player has a while left before
        /// it changes, so a press now is read against it.
        /// </summary>
        static bool Estable(Hackit hackit, int jugador)
        {
            return !Juego.Privado<bool>(hackit, "cuentaAtras") && Juego.Privado<float[]>(hackit, "lCambios")[jugador] > 0.3f;
        }

        /// <summary>
        /// Presses the shown button on the player's pad, each press adding 5, until the bar
        /// is over hasta, or over 1000 and the player has a place.
        /// </summary>
        internal static IEnumerable<object> LlenarBarra(Hackit hackit, int jugador, float hasta = 1000)
        {
            float[] carga = Juego.Privado<float[]>(hackit, "lCarga");
            while (Juego.Privado<int[]>(hackit, "finalPos")[jugador] == 0 && carga[jugador] <= hasta)
            {
                float antes = carga[jugador];
                yield return Juego.Hasta(() => Estable(hackit, jugador));
                yield return Juego.PulsarBoton(jugador, Juego.Privado<int[]>(hackit, "lBotonAct")[jugador]);
                Assert.Equal(Math.Min(antes + 5, 1000), carga[jugador]);
            }
        }

        static IEnumerable<object> Guion(Juego j)
        {
            MandosVirtuales.Conectar(2);
            yield return Juego.Hasta(() => (int)j.Campo("numMandos") == 2);
            yield return CarreraSacosTest.ElegirPrueba(2);
            yield return Juego.Pulsar(Keys.Down);
            Assert.Equal("PlayerThree", j.Campo("mPlayerMenuOption").ToString());
            yield return Juego.Pulsar(Keys.Enter);
            Assert.Equal("PlayerSelect", j.Pantalla);
            Assert.Null(j.Prueba);
            yield return Juego.Pulsar(Keys.Up);
            yield return Juego.Pulsar(Keys.Enter);
            Hackit hackit = Assert.IsType<Hackit>(j.Prueba);
            float[] carga = Juego.Privado<float[]>(hackit, "lCarga");
            yield return Juego.Hasta(() => Estable(hackit, 0));
            yield return Juego.PulsarBoton(0, (Juego.Privado<int[]>(hackit, "lBotonAct")[0] + 1) % 4);
            Assert.Equal(0, carga[0]);
            yield return LlenarBarra(hackit, 0, 10);
            yield return Juego.Hasta(() => Estable(hackit, 0));
            yield return Juego.PulsarBoton(0, (Juego.Privado<int[]>(hackit, "lBotonAct")[0] + 1) % 4);
            Assert.Equal(5, carga[0]);
            yield return LlenarBarra(hackit, 0);
            Assert.Equal(new[] { 1, 2, 0, 0 }, Juego.Privado<int[]>(hackit, "finalPos"));
            Assert.Equal(0, carga[1]);

            yield return Juego.Hasta(() => j.Prueba == Ranking.getInstance());
            yield return Juego.Hasta(() => Juego.Privado<bool>(Ranking.getInstance(), "mostrarPasar"));
            yield return Juego.PulsarBoton(1, MandosVirtuales.Start);
            yield return Juego.Hasta(() => j.Pantalla == "Main");
        }

        /// <summary>
        /// With no pads the player screen of Hackit keeps Volver chosen, so Enter goes back to
        /// Main and no event starts.
        /// </summary>
        [Fact]
        public void SinMandosSoloSePuedeVolver()
        {
            Juego.EnProceso("HackitTest.SinMandos");
        }

        static void SinMandos()
        {
            Juego.Jugar(j => GuionSinMandos(j));
        }

        static IEnumerable<object> GuionSinMandos(Juego j)
        {
            yield return CarreraSacosTest.ElegirPrueba(2);
            yield return j.Fotogramas(2);
            Assert.Equal("Volver", j.Campo("mPlayerMenuOption").ToString());
            yield return Juego.Pulsar(Keys.Enter);
            Assert.Equal("Main", j.Pantalla);
            Assert.Null(j.Prueba);
        }
    }
}
