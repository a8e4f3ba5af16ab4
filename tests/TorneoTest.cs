using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using MiroTro.VirtualPads;
using Xunit;

namespace MiroTro.Tests
{
    public class TorneoTest
    {
        /// <summary>
        /// Two players with no pads, after leaving HackIt's event screen with Escape: the sack
        /// race, its scoreboard, the CD throw, its scoreboard, then Main, since Hackit lacks
        /// pads; each scoreboard shows previous + won, and the totals add up both events.
        /// </summary>
        [Fact]
        public void ElTorneoSumaLasPruebasYSinMandosAcabaTrasElCd()
        {
            Juego.EnProceso("TorneoTest.Torneo");
        }

        static void Torneo()
        {
            Juego.Jugar(j => Guion(j), 120);
            Assert.Equal(new[] { 25, 25, 0, 0 }, Ranking.getInstance().puntuaciones);
        }

        /// <summary>
        /// Torneo on the main screen, then two players on its player screen, which opens on
        /// PlayerFour.
        /// </summary>
        static IEnumerable<object> ElegirTorneo()
        {
            yield return Juego.Pulsar(Keys.Down);
            yield return Juego.Pulsar(Keys.Enter);
            yield return Juego.Pulsar(Keys.Down);
            yield return Juego.Pulsar(Keys.Down);
            yield return Juego.Pulsar(Keys.Enter);
        }

        static IEnumerable<object> Guion(Juego j)
        {
            Ranking r = Ranking.getInstance();
            // HackIt, left with Escape on the event screen, does not grey the tournament's rows.
            yield return Juego.Pulsar(Keys.Enter);
            yield return Juego.Pulsar(Keys.Down);
            yield return Juego.Pulsar(Keys.Down);
            Assert.Equal("HackIt", j.Campo("mGameMenuOption").ToString());
            yield return Juego.Pulsar(Keys.Escape);
            Assert.Equal("Main", j.Pantalla);
            yield return ElegirTorneo();
            Assert.IsType<CarreraSacos>(j.Prueba);

            yield return CarreraSacosTest.Correr(j, 0, () => Juego.Pulsar(Keys.Q));
            yield return Juego.Hasta(() => j.Prueba == r);
            Assert.Equal(2, r.sigPrueba);
            Assert.Equal(new[] { 15, 10, 0, 0 }, r.puntosConseguidos);
            yield return CarreraSacosTest.PasarRanking(j, () => Juego.Pulsar(Keys.Enter));
            yield return Juego.Hasta(() => j.Prueba is LanzamientoCd);
            LanzamientoCd cd = (LanzamientoCd)j.Prueba;

            yield return LanzamientoCdTest.TirosQuietos(j, 1);
            yield return LanzamientoCdTest.Turno(j, 4400, 4500);
            Assert.True(Juego.Privado<float>(cd, "distanciaReal") > 0);
            Assert.True(Juego.Privado<float[][]>(cd, "puntuaciones")[0][1] > 0);
            yield return Juego.Pulsar(Keys.Enter);
            yield return LanzamientoCdTest.TirosQuietos(j, 4);

            yield return Juego.Hasta(() => j.Prueba == r);
            Assert.Equal(3, r.sigPrueba);
            Assert.Equal(new[] { 10, 15, 0, 0 }, r.puntosConseguidos);
            yield return CarreraSacosTest.PasarRanking(j, () => Juego.Pulsar(Keys.Enter));
            yield return Juego.Hasta(() => j.Pantalla == "Main");
        }

        /// <summary>
        /// Two players with two virtual pads: the race, the CD throw and Hackit, each played
        /// on the pads and each followed by its scoreboard, then Main, with all three summed.
        /// </summary>
        [Fact]
        public void ConMandosElTorneoLlegaAlHackitYSumaLasTresPruebas()
        {
            Juego.EnProceso("TorneoTest.TorneoConMandos");
        }

        static void TorneoConMandos()
        {
            Juego.Jugar(j => GuionConMandos(j), 120);
            Assert.Equal(new[] { 45, 35, 0, 0 }, Ranking.getInstance().puntuaciones);
        }

        static IEnumerable<object> GuionConMandos(Juego j)
        {
            Ranking r = Ranking.getInstance();
            Func<IEnumerable<object>> start = () => Juego.PulsarBoton(1, MandosVirtuales.Start);
            MandosVirtuales.Conectar(2);
            yield return Juego.Hasta(() => (int)j.Campo("numMandos") == 2);
            yield return ElegirTorneo();

            yield return CarreraSacosTest.Correr(j, 0, () => Juego.PulsarBoton(0, MandosVirtuales.A));
            yield return CarreraSacosTest.PasarRanking(j, start);
            yield return Juego.Hasta(() => j.Prueba is LanzamientoCd);
            yield return LanzamientoCdTest.TirosQuietos(j, 6, true);
            yield return CarreraSacosTest.PasarRanking(j, start);

            yield return Juego.Hasta(() => j.Prueba is Hackit);
            yield return HackitTest.LlenarBarra((Hackit)j.Prueba, 0);
            yield return Juego.Hasta(() => j.Prueba == r);
            Assert.Equal(4, r.sigPrueba);
            Assert.Equal(new[] { 15, 10, 0, 0 }, r.puntosConseguidos);
            yield return CarreraSacosTest.PasarRanking(j, start);
            yield return Juego.Hasta(() => j.Pantalla == "Main");
        }
    }
}
