using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MiroTro.VirtualPads;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MiroTro.Tests
{
    /// <summary>
    /// The real Game1, run as Program.Main runs it, with a per-frame script before base.Update.
    /// The script yields conditions; each is awaited, one check a frame, before it goes on.
    /// Keys reach the game as a player's do: SDL events that MonoGame polls on its next frame.
    /// </summary>
    class Juego : Game1
    {
        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_PushEvent(ref EventoTecla evento);

        [StructLayout(LayoutKind.Explicit, Size = 56)]
        struct EventoTecla
        {
            [FieldOffset(0)] public uint tipo;
            [FieldOffset(12)] public byte estado;
            [FieldOffset(20)] public int sym;
        }

        static readonly Dictionary<Keys, int> simbolos = new Dictionary<Keys, int>
        {
            { Keys.Enter, 13 }, { Keys.Escape, 27 }, { Keys.Space, 32 },
            { Keys.Up, 0x40000052 }, { Keys.Down, 0x40000051 },
        };

        readonly Stack<IEnumerator<object>> guion = new Stack<IEnumerator<object>>();
        Func<bool> espera = () => true;
        bool guionAcabado;
        Exception fallo;
        readonly Stopwatch reloj = Stopwatch.StartNew();
        readonly double limite;
        public int Fotograma;
        public bool FinEsperado;

        Juego(Func<Juego, IEnumerable<object>> guion, double segundos)
        {
            // Under Xvfb no window manager gives the window focus, and an inactive game sleeps
            // between frames; a player's window is active, with one Update a frame.
            InactiveSleepTime = TimeSpan.Zero;
            this.guion.Push(guion(this).GetEnumerator());
            limite = segundos;
        }

        /// <summary>
        /// Runs one test's game in a process of its own, as Program.Main would: MonoGame can't
        /// open a second game in one process, and every run starts with a new Ranking. The
        /// name is "Class.Method" of a static method of this assembly.
        /// </summary>
        public static void EnProceso(string metodo)
        {
            ProcessStartInfo inicio = new ProcessStartInfo("dotnet", "\"" + typeof(Juego).Assembly.Location + "\" " + metodo);
            inicio.RedirectStandardError = true;
            using (Process proceso = Process.Start(inicio))
            {
                string errores = proceso.StandardError.ReadToEnd();
                proceso.WaitForExit();
                Assert.True(proceso.ExitCode == 0, metodo + " failed:\n" + errores);
            }
        }

        public static int Main(string[] args)
        {
            string[] nombre = args[0].Split('.');
            try
            {
                typeof(Juego).Assembly.GetType("MiroTro.Tests." + nombre[0]).GetMethod(nombre[1], BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return 1;
            }
        }

        /// <summary>
        /// Runs the game until it exits. The script yields conditions, each awaited one check a
        /// frame, and steps of other scripts, run in place. The harness closes the game when the
        /// script ends; the game may end on its own only once the script set FinEsperado.
        /// </summary>
        public static void Jugar(Func<Juego, IEnumerable<object>> guion, double segundos = 60)
        {
            using (Juego juego = new Juego(guion, segundos))
            {
                juego.Run();
                if (juego.fallo != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(juego.fallo).Throw();
                }
                Assert.True(juego.guionAcabado || juego.FinEsperado, "the game ended before its script did");
            }
        }

        protected override void Update(GameTime gameTime)
        {
            Fotograma++;
            try
            {
                if (reloj.Elapsed.TotalSeconds > limite)
                {
                    throw new TimeoutException("the script waited too long at frame " + Fotograma);
                }
                while (espera())
                {
                    if (guion.Count == 0)
                    {
                        guionAcabado = true;
                        Exit();
                        return;
                    }
                    if (!guion.Peek().MoveNext())
                    {
                        guion.Pop();
                    }
                    else if (guion.Peek().Current is IEnumerable<object> pasos)
                    {
                        guion.Push(pasos.GetEnumerator());
                    }
                    else
                    {
                        espera = (Func<bool>)guion.Peek().Current;
                    }
                }
            }
            catch (Exception e)
            {
                fallo = e;
                Exit();
                return;
            }
            base.Update(gameTime);
        }

        public object Campo(string nombre)
        {
            return typeof(Game1).GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);
        }

        public string Pantalla { get { return Campo("mCurrentScreen").ToString(); } }

        public object Prueba { get { return Campo("mPrueba"); } }

        public static T Privado<T>(object objeto, string nombre)
        {
            return (T)objeto.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(objeto);
        }

        public static void Tecla(Keys tecla, bool abajo)
        {
            int sym = simbolos.ContainsKey(tecla) ? simbolos[tecla] : char.ToLower((char)tecla);
            EventoTecla evento = new EventoTecla { tipo = abajo ? 0x300u : 0x301u, estado = (byte)(abajo ? 1 : 0), sym = sym };
            Assert.Equal(1, SDL_PushEvent(ref evento));
        }

        /// <summary>Presses a key and waits for the frame that sees it down.</summary>
        public static IEnumerable<object> Bajar(Keys tecla)
        {
            Tecla(tecla, true);
            yield return Hasta(() => Keyboard.GetState().IsKeyDown(tecla));
        }

        /// <summary>Releases a key and waits for the frame that sees it up.</summary>
        public static IEnumerable<object> Subir(Keys tecla)
        {
            Tecla(tecla, false);
            yield return Hasta(() => Keyboard.GetState().IsKeyUp(tecla));
        }

        /// <summary>One press: a frame with the key down, then a frame with it up.</summary>
        public static IEnumerable<object> Pulsar(Keys tecla)
        {
            yield return Bajar(tecla);
            yield return Subir(tecla);
        }

        /// <summary>
        /// One press of a virtual pad's button (MandosVirtuales' numbering): a frame that reads
        /// it down, then one that reads it up.
        /// </summary>
        public static IEnumerable<object> PulsarBoton(int jugador, int boton)
        {
            Buttons boton2 = new Buttons[] { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, 0, 0, Buttons.Start }[boton];
            MandosVirtuales.Boton(jugador, boton, true);
            yield return Hasta(() => GamePad.GetState(jugador).IsButtonDown(boton2));
            MandosVirtuales.Boton(jugador, boton, false);
            yield return Hasta(() => GamePad.GetState(jugador).IsButtonUp(boton2));
        }

        public static Func<bool> Hasta(Func<bool> condicion)
        {
            return condicion;
        }

        public Func<bool> Fotogramas(int n)
        {
            int fin = Fotograma + n;
            return () => Fotograma >= fin;
        }
    }
}
