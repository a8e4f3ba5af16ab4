using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MiroTro.Tests
{
    public class TorneoTest
    {
        /// <summary>
        /// Two players with no pads: the sack race, its scoreboard, the CD throw, its
        /// scoreboard, then Main, since Hackit lacks pads; each scoreboard shows previous + won,
        /// and the totals add up both events.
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

        static IEnumerable<object> Guion(Juego j)
        {
            Ranking r = Ranking.getInstance();
            yield return Juego.Pulsar(Keys.Down);
            yield return Juego.Pulsar(Keys.Enter);
            yield return Juego.Pulsar(Keys.Down);
            yield return Juego.Pulsar(Keys.Down);
            yield return Juego.Pulsar(Keys.Enter);
            Assert.IsType<CarreraSacos>(j.Prueba);

            yield return CarreraSacosTest.Correr(j, 0, Keys.Q);
            yield return Juego.Hasta(() => j.Prueba == r);
            Assert.Equal(2, r.sigPrueba);
            Assert.Equal(new[] { 15, 10, 0, 0 }, r.puntosConseguidos);
            yield return CarreraSacosTest.PasarRanking(j);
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
            yield return CarreraSacosTest.PasarRanking(j);
            yield return Juego.Hasta(() => j.Pantalla == "Main");
        }
    }
}
