/*
 * Checks main-menu navigation by scripting key presses against the real game in a child process.
 * Each Pulsar returns only after one frame has seen the key down and another has seen it up, so
 * each assertion reads the menu field after the game has acted on that press.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MiroTro.Tests
{
    public class MenuTest
    {
        /// <summary>
        /// Up and Down wrap over the four rows of the main screen; Enter on Instrucciones opens
        /// it, Enter and Escape come back; Enter on ExitGame ends the game.
        /// </summary>
        [Fact]
        public void ElMenuDaLaVueltaYLasInstruccionesVuelvenAlPrincipal()
        {
            Juego.EnProceso("MenuTest.Navegar");
        }

        static void Navegar()
        {
            Juego.Jugar(j => Guion(j));
        }

        static IEnumerable<object> Guion(Juego j)
        {
            Func<string> fila = () => j.Campo("mMainMenuOption").ToString();
            // The game starts on PruebaIndividual, so Up wraps to ExitGame.
            yield return Juego.Pulsar(Keys.Up);
            Assert.Equal("ExitGame", fila());
            yield return Juego.Pulsar(Keys.Down);
            Assert.Equal("PruebaIndividual", fila());
            yield return Juego.Pulsar(Keys.Down);
            Assert.Equal("Torneo", fila());
            yield return Juego.Pulsar(Keys.Down);
            Assert.Equal("Instrucciones", fila());

            yield return Juego.Pulsar(Keys.Enter);
            Assert.Equal("Instrucciones", j.Pantalla);
            yield return Juego.Pulsar(Keys.Enter);
            Assert.Equal("Main", j.Pantalla);
            yield return Juego.Pulsar(Keys.Enter);
            Assert.Equal("Instrucciones", j.Pantalla);
            yield return Juego.Pulsar(Keys.Escape);
            Assert.Equal("Main", j.Pantalla);

            // Back on Main the row is still Instrucciones, so Up lands on Torneo.
            yield return Juego.Pulsar(Keys.Up);
            Assert.Equal("Torneo", fila());
            yield return Juego.Pulsar(Keys.Down);
            yield return Juego.Pulsar(Keys.Down);
            Assert.Equal("ExitGame", fila());
            // Set before the press, so the game ending on its own counts as expected rather than
            // as a script cut short.
            j.FinEsperado = true;
            yield return Juego.Pulsar(Keys.Enter);
            throw new Exception("the game still runs after ExitGame");
        }
    }
}
