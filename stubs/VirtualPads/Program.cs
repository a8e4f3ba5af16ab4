// Stand-in for game pads: runs the real game with 1 to 4 virtual pads whose A, B, X, Y and
// Start buttons are pressed from keys the game itself never reads.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace MiroTro.VirtualPads
{
    class JuegoConMandos : Game1
    {
        // A, B, X, Y and Start of pads 1 to 4.
        static readonly Keys[][] teclas =
        {
            new[] { Keys.D1, Keys.D2, Keys.D3, Keys.D4, Keys.D5 },
            new[] { Keys.D6, Keys.D7, Keys.D8, Keys.D9, Keys.D0 },
            new[] { Keys.R, Keys.T, Keys.Y, Keys.U, Keys.I },
            new[] { Keys.F, Keys.G, Keys.H, Keys.J, Keys.K },
        };
        static readonly int[] botones = { MandosVirtuales.A, MandosVirtuales.B, MandosVirtuales.X, MandosVirtuales.Y, MandosVirtuales.Start };

        readonly int numMandos;

        JuegoConMandos(int numMandos)
        {
            this.numMandos = numMandos;
            MandosVirtuales.Conectar(numMandos);
        }

        protected override void Update(GameTime gameTime)
        {
            KeyboardState teclado = Keyboard.GetState();
            for (int i = 0; i < numMandos; i++)
            {
                for (int b = 0; b < botones.Length; b++)
                {
                    MandosVirtuales.Boton(i, botones[b], teclado.IsKeyDown(teclas[i][b]));
                }
            }
            base.Update(gameTime);
        }

        static int Main(string[] args)
        {
            int numero;
            if (args.Length != 1 || !int.TryParse(args[0], out numero) || numero < 1 || numero > 4)
            {
                Console.Error.WriteLine("usage: VirtualPads <number of pads, 1 to 4>");
                return 1;
            }
            using (JuegoConMandos juego = new JuegoConMandos(numero))
            {
                juego.Run();
            }
            return 0;
        }
    }
}
