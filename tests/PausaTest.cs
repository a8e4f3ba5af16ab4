using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MiroTro.Tests
{
    public class PausaTest
    {
        /// <summary>
        /// Escape in an event or a scoreboard opens the pause menu, whose rows don't wrap: the
        /// first resumes the same event where it stopped, the second returns to Main, the third
        /// ends the game.
        /// </summary>
        [Fact]
        public void LaPausaReanudaVuelveAlPrincipalOSale()
        {
            Juego.EnProceso("PausaTest.Pausar");
        }

        static void Pausar()
        {
            Juego.Jugar(j => Guion(j));
        }

        static IEnumerable<object> Guion(Juego j)
        {
            Func<string> fila = () => j.Campo("mCurrentMenuOption").ToString();
            yield return CarreraSacosTest.ElegirPrueba(0);
            yield return Juego.Pulsar(Keys.Enter);
            object carrera = j.Prueba;
            yield return j.Fotogramas(30);

            yield return Juego.Pulsar(Keys.Escape);
            Assert.Equal("Menu", j.Pantalla);
            float parado = Juego.Privado<float>(carrera, "tiempoTotal");
            yield return Juego.Pulsar(Keys.Up);
            Assert.Equal("Resume", fila());
            yield return j.Fotogramas(30);
            Assert.Equal(parado, Juego.Privado<float>(carrera, "tiempoTotal"));
            yield return Juego.Pulsar(Keys.Enter);
            Assert.Equal("Game", j.Pantalla);
            Assert.Same(carrera, j.Prueba);
            yield return j.Fotogramas(2);
            Assert.InRange(Juego.Privado<float>(carrera, "tiempoTotal"), parado + 0.01f, parado + 0.1f);

            yield return Juego.Pulsar(Keys.Escape);
            yield return Juego.Pulsar(Keys.Down);
            yield return Juego.Pulsar(Keys.Enter);
            Assert.Equal("Main", j.Pantalla);

            // Left from a scoreboard, the next event still ends on its scoreboard.
            for (int vez = 0; vez < 2; vez++)
            {
                // The event screen keeps its last row, so the second time it is already on the
                // CD throw.
                yield return CarreraSacosTest.ElegirPrueba(1 - vez);
                yield return Juego.Pulsar(Keys.Enter);
                yield return LanzamientoCdTest.TirosQuietos(j, 6);
                yield return Juego.Hasta(() => j.Prueba == Ranking.getInstance());
                if (vez == 0)
                {
                    yield return Juego.Pulsar(Keys.Escape);
                    Assert.Equal("Menu", j.Pantalla);
                    yield return Juego.Pulsar(Keys.Down);
                    yield return Juego.Pulsar(Keys.Enter);
                    Assert.Equal("Main", j.Pantalla);
                }
            }
            yield return Juego.Pulsar(Keys.Escape);
            yield return Juego.Pulsar(Keys.Down);
            yield return Juego.Pulsar(Keys.Down);
            yield return Juego.Pulsar(Keys.Down);
            Assert.Equal("ExitGame", fila());
            j.FinEsperado = true;
            yield return Juego.Pulsar(Keys.Enter);
            throw new Exception("the game still runs after the pause's third row");
        }
    }
}
