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
        /// after the countdown a wrong button takes 10 off, the shown one adds 5 until the bar
        /// is over 1000, and the places give 15 and 10; any pad's Start leaves the scoreboard.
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
            int[] boton = Juego.Privado<int[]>(hackit, "lBotonAct");
            float[] cambio = Juego.Privado<float[]>(hackit, "lCambios");
            // Each press waits until the shown button has a while left before it changes.
            Func<bool> estable = () => !Juego.Privado<bool>(hackit, "cuentaAtras") && cambio[0] > 0.3f;

            yield return Juego.Hasta(estable);
            yield return Juego.PulsarBoton(0, (boton[0] + 1) % 4);
            Assert.Equal(985, carga[0]);
            while (carga[0] < 1000)
            {
                float antes = carga[0];
                yield return Juego.Hasta(estable);
                yield return Juego.PulsarBoton(0, boton[0]);
                Assert.Equal(antes + 5, carga[0]);
            }
            yield return Juego.Hasta(estable);
            yield return Juego.PulsarBoton(0, boton[0]);
            Assert.Equal(new[] { 1, 2, 0, 0 }, Juego.Privado<int[]>(hackit, "finalPos"));
            Assert.Equal(995, carga[1]);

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
