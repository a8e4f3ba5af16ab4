using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace MiroTro.Tests
{
    public class ArranqueTest
    {
        /// <summary>
        /// Start: the game loads its content and the scoreboard's, opens 1024x768 on Main with
        /// PruebaIndividual, and Escape there ends its run.
        /// </summary>
        [Fact]
        public void AbreElMenuPrincipalYEscapeLoCierra()
        {
            Juego.EnProceso("ArranqueTest.Arrancar");
        }

        static void Arrancar()
        {
            Juego.Jugar(j => Guion(j));
        }

        static IEnumerable<object> Guion(Juego j)
        {
            yield return j.Fotogramas(2);
            Assert.Equal(1024, j.Window.ClientBounds.Width);
            Assert.Equal(768, j.Window.ClientBounds.Height);
            Assert.Equal("Main", j.Pantalla);
            Assert.Equal("PruebaIndividual", j.Campo("mMainMenuOption").ToString());
            Assert.NotNull(Juego.Privado<object>(Ranking.getInstance(), "fondoPuntuaciones"));
            j.FinEsperado = true;
            yield return Juego.Pulsar(Keys.Escape);
            throw new Exception("the game still runs after Escape on Main");
        }
    }
}
