// Stand-in for game pads, a device these machines lack: attaches virtual SDL game controllers,
// which MonoGame's GamePad reads as it reads real ones, and presses their buttons.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MiroTro.VirtualPads
{
    public static class MandosVirtuales
    {
        // SDL button numbers of the mapping added in Conectar.
        public const int A = 0, B = 1, X = 2, Y = 3, Start = 6;

        const string Sdl = "libSDL2-2.0.so.0";

        [DllImport(Sdl)]
        static extern int SDL_JoystickAttachVirtual(int tipo, int ejes, int botones, int sombreros);

        [DllImport(Sdl)]
        static extern Guid SDL_JoystickGetDeviceGUID(int indice);

        [DllImport(Sdl)]
        static extern void SDL_JoystickGetGUIDString(Guid guid, byte[] texto, int longitud);

        [DllImport(Sdl)]
        static extern int SDL_GameControllerAddMapping(byte[] mapeo);

        [DllImport(Sdl)]
        static extern IntPtr SDL_JoystickOpen(int indice);

        [DllImport(Sdl)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr mando, int boton, byte pulsado);

        static IntPtr[] mandos = new IntPtr[0];

        /// <summary>
        /// Attaches that many pads, in PlayerIndex order, once MonoGame has started SDL; the game
        /// sees them from its next frame on.
        /// </summary>
        public static void Conectar(int numero)
        {
            mandos = new IntPtr[numero];
            for (int i = 0; i < numero; i++)
            {
                int indice = SDL_JoystickAttachVirtual(2, 6, 15, 0);
                if (indice < 0)
                {
                    throw new InvalidOperationException("SDL could not attach a virtual pad");
                }
                byte[] texto = new byte[33];
                SDL_JoystickGetGUIDString(SDL_JoystickGetDeviceGUID(indice), texto, texto.Length);
                string guid = Encoding.ASCII.GetString(texto, 0, 32);
                // SDL finds the mapping by the GUID with its CRC, characters 5 to 8, cleared.
                string mapeo = guid.Substring(0, 4) + "0000" + guid.Substring(8) + ",Mando virtual,a:b0,b:b1,x:b2,y:b3,back:b4,guide:b5,start:b6,leftstick:b7,rightstick:b8,leftshoulder:b9,rightshoulder:b10,dpup:b11,dpdown:b12,dpleft:b13,dpright:b14,";
                SDL_GameControllerAddMapping(Encoding.ASCII.GetBytes(mapeo + "\0"));
                mandos[i] = SDL_JoystickOpen(indice);
            }
        }

        /// <summary>Presses or releases a button of pad jugador (0 for PlayerIndex.One).</summary>
        public static void Boton(int jugador, int boton, bool pulsado)
        {
            SDL_JoystickSetVirtualButton(mandos[jugador], boton, (byte)(pulsado ? 1 : 0));
        }
    }
}
