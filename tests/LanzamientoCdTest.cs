using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using MiroTro.VirtualPads;
using Xunit;

namespace MiroTro.Tests
{
    public class LanzamientoCdTest
    {
        /// <summary>
        /// One throw from the keyboard: alternates Z and X every frame to run, holds Space from
        /// the run's distance apuntar and releases it at soltar, then waits for the throw to
        /// end.
        /// </summary>
        internal static IEnumerable<object> Turno(Juego j, float apuntar, float soltar)
        {
            LanzamientoCd cd = (LanzamientoCd)j.Prueba;
            Func<float> distancia = () => Juego.Privado<float>(cd, "distanciaRecorrida");
            // The run goes on from whichever of Z and X the last turn left expected.
            bool z = !Juego.Privado<bool>(cd, "zPressed");
            while (distancia() < soltar)
            {
                if (distancia() >= apuntar && Keyboard.GetState().IsKeyUp(Keys.Space))
                {
                    Juego.Tecla(Keys.Space, true);
                }
                Juego.Tecla(Keys.Z, z);
                Juego.Tecla(Keys.X, !z);
                bool abajo = z;
                yield return Juego.Hasta(() => Keyboard.GetState().IsKeyDown(Keys.Z) == abajo);
                z = !z;
            }
            Juego.Tecla(Keys.Z, false);
            Juego.Tecla(Keys.X, false);
            yield return Juego.Subir(Keys.Space);
            yield return Juego.Hasta(() => Juego.Privado<bool>(cd, "tiroAcabado"));
        }

        /// <summary>
        /// That many throws standing still, each scored 0 and passed on: with Space and Enter,
        /// or with X and Start on the thrower's pad.
        /// </summary>
        internal static IEnumerable<object> TirosQuietos(Juego j, int tiros, bool mandos = false)
        {
            for (int i = 0; i < tiros; i++)
            {
                int jugador = Juego.Privado<int>(j.Prueba, "turno") - 1;
                yield return mandos ? Juego.PulsarBoton(jugador, MandosVirtuales.X) : Juego.Pulsar(Keys.Space);
                yield return Juego.Hasta(() => Juego.Privado<bool>(j.Prueba, "tiroAcabado"));
                yield return mandos ? Juego.PulsarBoton(jugador, MandosVirtuales.Start) : Juego.Pulsar(Keys.Enter);
            }
        }

        /// <summary>
        /// Two players, three throws each: a release past the line is a foul scored 0, a throw
        /// that lands short of the line scores 0, slots 3 and 4 are skipped with 0, and the
        /// equal bests share first place.
        /// </summary>
        [Fact]
        public void LaFaltaValeCeroYLosEmpatesCompartenElPuesto()
        {
            Juego.EnProceso("LanzamientoCdTest.Lanzar");
        }

        static void Lanzar()
        {
            Juego.Jugar(j => Guion(j));
            Assert.Equal(new[] { 15, 15, 0, 0 }, Ranking.getInstance().puntuaciones);
        }

        static IEnumerable<object> Guion(Juego j)
        {
            yield return CarreraSacosTest.ElegirPrueba(1);
            yield return Juego.Pulsar(Keys.Enter);
            LanzamientoCd cd = Assert.IsType<LanzamientoCd>(j.Prueba);
            float[][] puntuaciones = Juego.Privado<float[][]>(cd, "puntuaciones");

            yield return Turno(j, 0, 5200);
            Assert.True(Juego.Privado<bool>(cd, "falta"));
            Assert.False(Juego.Privado<bool>(cd, "CDlanzado"));
            Assert.Equal(0, puntuaciones[0][0]);
            yield return Juego.Pulsar(Keys.Enter);

            yield return Turno(j, 950, 1000);
            Assert.True(Juego.Privado<bool>(cd, "CDParado"));
            Assert.True(Juego.Privado<float>(cd, "distanciaReal") < 0);
            Assert.Equal(0, puntuaciones[0][1]);
            yield return Juego.Pulsar(Keys.Enter);
            Assert.Equal(0, puntuaciones[0][2]);
            Assert.Equal(0, puntuaciones[0][3]);
            Assert.Equal(1, Juego.Privado<int>(cd, "turno"));

            yield return TirosQuietos(j, 4);
            Assert.Equal(0, puntuaciones[2][1]);
            yield return Juego.Hasta(() => j.Prueba == Ranking.getInstance());
        }
    }
}
