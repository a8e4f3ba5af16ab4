/*
 * Runs one CD-throw event for up to four players sharing the screen. Each turn the player mashes
 * two buttons alternately to build run speed, holds an aim button to raise the arrow, and releases
 * it before the throw line to launch the disc. Update moves the run-up, then the flight under
 * gravity, then records the throw. Draw renders that same shared state every frame. pasarTurno
 * resets the per-throw fields between turns, and once all three rounds are done, puntuar ranks
 * each player's best throw and sends points to the shared Ranking. LoadContent must run before the
 * first Update or Draw, because it builds the score table and the animation frames.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MiroTro
{
    class LanzamientoCd : IPrueba
    {
        
        /// <summary>
        /// Current round, 1 to 3, used as the row of puntuaciones (minus one).
        /// </summary>
        int numLanzamiento = 1;
        /// <summary>
        /// Counts turns including skipped empty slots; it advances together with turno, so turno is
        /// 3 when contLanzamientos % 4 == 3 and turno is 4 when contLanzamientos % 4 == 0.
        /// </summary>
        int contLanzamientos = 1;
        /// <summary>
        /// Active slot, 1 to 4. It selects the score column, the runner sheet, the gamepad and the
        /// usePad entry.
        /// </summary>
        int turno = 1;
        /// <summary>
        /// Set when a throw ends by landing or by a foul; only then does Enter/Start advance the
        /// game.
        /// </summary>
        bool tiroAcabado;
        SpriteBatch spriteBatch;
        GameWindow window;
        Texture2D cielo;
        Texture2D cielo2;
        Texture2D fondo;
        Texture2D fondo2;
        Texture2D saltador;
        Texture2D saltador2;
        Texture2D saltador3;
        Texture2D saltador4;
        Texture2D barraFondo;
        /// <summary>
        /// Run speed, kept in 0..vMax. Update lowers it by 1 on every call and adds 7 for each
        /// correct alternate press.
        /// </summary>
        float velocidad;
        Texture2D barraFondoR;
        /// <summary>
        /// Records which of the two mash buttons is due next: false expects Z/A, true expects X/B.
        /// </summary>
        bool zPressed;
        /// <summary>
        /// Ground scrolled during the run-up, in the same units as the sign x positions; the throw
        /// line sits at 5150.
        /// </summary>
        float distanciaRecorrida;
        float[][] distacias=new float[4][];
        Vector2 posCielo1 = new Vector2(0, 0);
        Vector2 posCielo2 = new Vector2(1200, 0);
        Vector2 posicionFondo = new Vector2(0, 0);
        Vector2 posicionFondo2 = new Vector2(1200, 0);
        Vector2 posicionSaltador = new Vector2(50, 250);
        Vector2 posicionBarra = new Vector2(25, 500);
        float vMax = 100;
        Vector2 posicionBarraR = new Vector2(27, 501);
        /// <summary>
        /// Latched by the first aim-button press; released afterwards, it triggers the launch or
        /// the foul. Reset only by pasarTurno.
        /// </summary>
        bool tirando;
        /// <summary>
        /// Six track signs; index 5 is the throw line, the others are drawn at 0.7 scale.
        /// </summary>
        Texture2D[] lCarteles;
        Vector2[] lposicionCarteles;
        bool spacePressed;
        Texture2D anguloFondo;
        Vector2 anguloFondoPos;
        Texture2D anguloFlecha;
        Vector2 anguloFlechaPos;
        /// <summary>
        /// Arrow rotation in radians, from 0 down to -π/2; the launch angle is its negation, so
        /// more negative means a steeper throw.
        /// </summary>
        float anguloFlechaRotacion;
        /// <summary>
        /// Switches Update from the run-up phase to the flight phase.
        /// </summary>
        bool CDlanzado;
        /// <summary>
        /// Horizontal distance the disc has flown so far.
        /// </summary>
        float distanciaDelCd;
        /// <summary>
        /// Disc velocity per second: fuerzaX is constant, and fuerzaY starts negative (upward on
        /// screen) and gains 300 per second.
        /// </summary>
        float fuerzaX;
        float fuerzaY;
        private Ranking mRanking;
        Texture2D cd;
        Vector2 cdPos;
        float velocidadCd;
        float tiempoTotal;
        /// <summary>
        /// Set when the disc touches the ground line; the flight code then stops moving anything.
        /// </summary>
        bool CDParado;
        /// <summary>
        /// Shows "Falta!"; set by crossing the line and cleared only by pasarTurno.
        /// </summary>
        bool falta;
        SpriteFont Font1;
        Vector2 FontPos;
        /// <summary>
        /// Distance past the throw line: run-up plus flight minus 5150.
        /// </summary>
        float distanciaReal;
        /// <summary>
        /// Running-animation period in milliseconds; Update recomputes it from velocidad.
        /// </summary>
        int msPerFrame;
        int cdMsPerFrame;
        /// <summary>
        /// Milliseconds carried toward the next animation frame, so frame timing does not depend on
        /// the update rate.
        /// </summary>
        int msElapsed;
        int cdMsElapsed;
        /// <summary>
        /// Scores as [round][slot]. LoadContent sets every cell to -1 for "not thrown"; a foul or a
        /// skipped slot stores 0.
        /// </summary>
        float[][] puntuaciones=new float[3][];
        /// <summary>
        /// Eight 168-pixel slices of a runner sheet: 0–5 are the run cycle, 6 the aiming pose and 7
        /// the throw pose.
        /// </summary>
        Rectangle[] frames;
        /// <summary>
        /// Four equal slices of the disc texture, used to animate its spin.
        /// </summary>
        Rectangle[] discoFrames;
        int currentFrame;
        int cdCurrentFrame;
        /// <summary>
        /// Gamepad read for the current slot; pasarTurno keeps it matched to turno.
        /// </summary>
        PlayerIndex padIndex;
        /// <summary>
        /// One flag per slot, fixed at construction: true reads that slot's gamepad, false falls
        /// back to the keyboard.
        /// </summary>
        bool[] usePad;
        bool gameFinished;
        Texture2D panel;
        Vector2 posPanel = new Vector2(650, 500);

        /// <summary>
        /// Only stores the drawing objects and probes the gamepads; no textures are touched here. A
        /// pad connected after construction is not used for its slot.
        /// </summary>
        public LanzamientoCd(SpriteBatch sB, GameWindow w)
        {
            mRanking = Ranking.getInstance();
            spriteBatch=sB;
            window = w;
            msPerFrame = 62;
            cdMsPerFrame = 40;
            msElapsed = 0;
            frames = new Rectangle[8];
            discoFrames = new Rectangle[4];
            padIndex = PlayerIndex.One;
            usePad = new bool[4];
            // Maps loop index i to PlayerIndex One..Four and records whether that pad is connected
            // right now.
            for (int i = 0; i < 4; i++)
            {
                switch (i)
                {
                    case 0:
                        padIndex = PlayerIndex.One;
                        break;
                    case 1:
                        padIndex = PlayerIndex.Two;
                        break;
                    case 2:
                        padIndex = PlayerIndex.Three;
                        break;
                    case 3:
                        padIndex = PlayerIndex.Four;
                        break;
                }
                if (GamePad.GetState(padIndex).IsConnected)
                {
                    usePad[i] = true;
                }
                else
                {
                    usePad[i] = false;
                }
            }
            // The probe loop leaves padIndex on Four; it is reset here because turn 1 belongs to
            // slot One.
            padIndex = PlayerIndex.One;
            gameFinished = false;
        }
        private double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }
        /// <summary>
        /// Used only for the launch-angle console log.
        /// </summary>
        private double RadianToDegree(double angle)
        {
             return angle * (180.0 / Math.PI);
        }

        public void LoadContent(Microsoft.Xna.Framework.Content.ContentManager Content)
        {
            // Must run before any Update, which writes straight into these rows.
            for (int i = 0; i < 3; i++)
            {
                puntuaciones[i] = new float[4];
                for (int k = 0; k < 4; k++)
                {
                    puntuaciones[i][k] = -1;
                }
            }
            fondo = Content.Load<Texture2D>("fondoCd");
            fondo2 = Content.Load<Texture2D>("fondoCd");
            cielo = Content.Load<Texture2D>("cielo");
            cielo2 = Content.Load<Texture2D>("cielo");
            saltador = Content.Load<Texture2D>("corredor");
            saltador2 = Content.Load<Texture2D>("corredor2");
            saltador3 = Content.Load<Texture2D>("corredor3");
            saltador4 = Content.Load<Texture2D>("corredor4");
            barraFondo = Content.Load<Texture2D>("barraCorrer");
            barraFondoR = Content.Load<Texture2D>("barraCorrerLLena");
            panel = Content.Load<Texture2D>("panelLanzamientos");
            lCarteles = new Texture2D[6];
            lposicionCarteles = new Vector2[6];
            // Signs sit 1000 units apart from x = 150, so the throw line (i = 5) lands at 150 +
            // 5000 = 5150. That is the same value Update uses for the foul limit and subtracts in
            // distanciaReal.
            for (int i = 0; i < 6; i++)
            {
                if (i == 0)
                {
                    lCarteles[i] = Content.Load<Texture2D>("cartel500");

                }
                if (i == 1)
                {
                    lCarteles[i] = Content.Load<Texture2D>("cartel400");
                }
                if (i == 2)
                {
                    lCarteles[i] = Content.Load<Texture2D>("cartel300");
                }
                if (i == 3)
                {
                    lCarteles[i] = Content.Load<Texture2D>("cartel200");
                }
                if (i == 4)
                {
                    lCarteles[i] = Content.Load<Texture2D>("cartel100");
                }
                if (i == 5)
                {
                    lCarteles[i] = Content.Load<Texture2D>("lineaTirar");
                }
                if (i != 5)
                {
                    lposicionCarteles[i] = new Vector2(150 + (1000 * i), 260);
                }
                else
                {
                    lposicionCarteles[i] = new Vector2(150 + (1000 * i), 262);
                }
            }

            anguloFondo = Content.Load<Texture2D>("fonfoAngulo");
            anguloFlecha = Content.Load<Texture2D>("flechaAngulo");
            anguloFondoPos = new Vector2(400, 550);
            anguloFlechaPos= new Vector2(400, 700);
            cd = Content.Load<Texture2D>("cd");
            Font1 = Content.Load<SpriteFont>("SpriteFont1");
            // Screen centre at load time; the distance and foul texts are placed relative to it.
            FontPos = new Vector2(window.ClientBounds.Width / 2,window.ClientBounds.Height/2);
            for(int i=0;i<8;i++)
            {
                // The height of the first runner sheet is used for all four sheets.
                frames[i] = new Rectangle(i * 168, 0, 168, saltador.Height);
            }
            for (int i = 0; i < 4; i++)
            {
                discoFrames[i] = new Rectangle(i * (cd.Width/4), 0, cd.Width/4, cd.Height);
            }
        }
        /// <summary>
        /// Each call runs either the run-up phase (disc not launched) or the flight phase, then
        /// checks the foul line, then handles Enter/Start for the next turn or the final scoring.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Milliseconds is only the sub-second part of the frame time, so a step of one second
            // or more is undercounted.
            float elapsed = (float)gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
            tiempoTotal += elapsed;
            if (!CDlanzado)
            {
                // The decay is per call, not per second, so a higher update rate drains speed
                // faster.
                velocidad -= 1;
                if (usePad[turno-1])
                {
                    // Speed is only gained by alternating. A press counts only while the other
                    // button is up, and holding one button adds nothing after its first +7.
                    if (!zPressed && GamePad.GetState(padIndex).IsButtonDown(Buttons.A) && !GamePad.GetState(padIndex).IsButtonDown(Buttons.B))
                    {
                        zPressed = true;
                        velocidad += 7;
                    }
                    if (zPressed && !GamePad.GetState(padIndex).IsButtonDown(Buttons.A) && GamePad.GetState(padIndex).IsButtonDown(Buttons.B))
                    {
                        zPressed = false;
                        velocidad += 7;
                    }
                }
                else
                {
                    if (!zPressed && Keyboard.GetState().IsKeyDown(Keys.Z) && !Keyboard.GetState().IsKeyDown(Keys.X))
                    {
                        zPressed = true;
                        velocidad += 7;
                    }
                    if (zPressed && !Keyboard.GetState().IsKeyDown(Keys.Z) && Keyboard.GetState().IsKeyDown(Keys.X))
                    {
                        zPressed = false;
                        velocidad += 7;
                    }
                }

                // The clamp follows the press handling, so speed stays in 0..100 even after the −1
                // and +7 steps.
                if (velocidad > vMax)
                {
                    velocidad = vMax;
                }
                if (velocidad < 0)
                {
                    velocidad = 0;
                }

                // Frame period shrinks as speed rises: speed 0 gives 2500 ms (no animation then),
                // 24 gives 100 ms and 100 gives 24 ms. The +1 keeps the divisor from being zero.
                msPerFrame = 2500 / ((int)velocidad + 1);
                if (velocidad != 0)
                {
                    msElapsed += gameTime.ElapsedGameTime.Milliseconds;

                    // The while loop drops as many frames as have elapsed, so the animation keeps
                    // pace on a long frame.
                    while (msElapsed > msPerFrame)
                    {
                        // Wraps at 6 so that the pose frames 6 and 7 are never shown while
                        // running.
                        currentFrame = (currentFrame + 1) % 6;
                        msElapsed -= msPerFrame;
                    }
                }

               

                // The ground and distanciaRecorrida use the same 0.2 factor, so the signs, drawn
                // at their x minus distanciaRecorrida, move with the ground. The sky moves at a
                // quarter of that rate.
                posicionFondo.X -= velocidad * 0.2f;
                posicionFondo2.X -= velocidad * 0.2f;
                posCielo1.X -= velocidad * 0.05f;
                posCielo2.X -= velocidad * 0.05f;

                distanciaRecorrida += velocidad * 0.2f;
                // The two 1200-wide tiles leapfrog: a tile that scrolls fully off the left jumps
                // 2400 to the right, behind the other tile.
                if (posicionFondo.X < -1200)
                {
                    posicionFondo.X += 1200 * 2;
                }
                if (posicionFondo2.X < -1200)
                {
                    posicionFondo2.X += 1200 * 2;
                }
                if (posCielo1.X < -1200)
                {
                    posCielo1.X += 1200 * 2;
                }
                if (posCielo2.X < -1200)
                {
                    posCielo2.X += 1200 * 2;
                }

                if (usePad[turno-1])
                {
                    spacePressed = GamePad.GetState(padIndex).IsButtonDown(Buttons.X);
                }
                else
                {
                    spacePressed = Keyboard.GetState().IsKeyDown(Keys.Space);
                }


                // One press is enough to start aiming; from then on, releasing the button ends the
                // run-up.
                if (!tirando && spacePressed)
                {
                    tirando = true;
                }
                if (tirando)
                {
                    if (spacePressed && !CDlanzado)
                    {
                        float anguloVelocidad = 1.7f;
                        // While held, the arrow rises 1.7 rad per second. Holding it 0.5 s gives
                        // −0.85 rad, about 49°, and it stops at −π/2 (straight up) after about
                        // 0.92 s.
                        anguloFlechaRotacion -= anguloVelocidad * gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
                        if (anguloFlechaRotacion <= -Math.PI / 2.0)
                        {
                            anguloFlechaRotacion = (float)-Math.PI / 2.0f;
                        }
                    }
                   
                    else if(distanciaRecorrida<5150)
                    {
                        // Release before the line launches the disc from (120, 330) with the
                        // current run speed, and flight takes over on the next call.
                        CDlanzado = true;
                        cdPos = new Vector2(120, 330);
                        velocidadCd = velocidad;
                        // Launch speed is run speed × 20, split by the angle. At speed 100 and 0°,
                        // fuerzaX = 2000 and fuerzaY = 0; at 45°, both are about 1414, with
                        // fuerzaY negative so the disc rises.
                        fuerzaX = (float)Math.Cos(-anguloFlechaRotacion) * velocidadCd*20;
                        fuerzaY = -(float)Math.Sin(-anguloFlechaRotacion) * velocidadCd*20;
                        Console.Out.WriteLine("lanzado! angulo:" + RadianToDegree(-anguloFlechaRotacion));
                        Console.Out.WriteLine("cos:" + Math.Cos(-anguloFlechaRotacion) + " sin:" + Math.Sin(-anguloFlechaRotacion));
                        Console.Out.WriteLine("velocidad" + velocidad + "fuerzaX:" + fuerzaX + " fuerzaY:" + fuerzaY);
                    }
                    else
                    { 
                        // Release at or past the line is a foul: the throw ends and scores 0. This
                        // branch repeats on every later call until the turn is passed.
                        falta = true;
                        tiroAcabado = true;
                        puntuaciones[numLanzamiento - 1][turno - 1] = 0;
                    }
                }
            }
            else
            {
                if (!CDParado)
                {
                    // Spin frames advance every 40 ms through the four disc slices.
                    cdMsElapsed += gameTime.ElapsedGameTime.Milliseconds;

                    while (cdMsElapsed > cdMsPerFrame)
                    {
                        cdCurrentFrame = (cdCurrentFrame + 1) % 4;
                        cdMsElapsed -= cdMsPerFrame;
                    }
                    // The disc keeps a fixed screen x. Its horizontal motion is shown by scrolling
                    // the ground, runner and signs by fuerzaX, and the sky at a quarter of that
                    // rate.
                    distanciaDelCd += fuerzaX * elapsed;
                    posicionFondo.X -= fuerzaX * elapsed;
                    posicionFondo2.X -= fuerzaX * elapsed;
                    posCielo1.X -= (fuerzaX * elapsed) * 0.25f;
                    posCielo2.X -= (fuerzaX * elapsed) * 0.25f;
                    posicionSaltador.X -= fuerzaX * elapsed;
                    // For example, a release at distanciaRecorrida 5000 with a 1265-unit flight
                    // gives 5000 + 1265 − 5150 = 1115.
                    distanciaReal = distanciaRecorrida + distanciaDelCd-5150;
                    for (int i = 0; i < 6; i++)
                    {
                        lposicionCarteles[i].X -= fuerzaX * elapsed;
                    }
                    // Position is updated before velocity, with gravity at 300 per second². A 0°
                    // throw falls the 60 units from y 330 to 390 in about 0.63 s, so at fuerzaX
                    // 2000 it flies about 1265.
                    cdPos.Y += fuerzaY * elapsed;
                    fuerzaY += 300 * elapsed;
                    
                    
                    if (posicionFondo.X < -1200)
                    {
                        posicionFondo.X += 1200 * 2;
                    }
                    if (posicionFondo2.X < -1200)
                    {
                        posicionFondo2.X += 1200 * 2;
                    }
                    if (posCielo1.X < -1200)
                    {
                        posCielo1.X += 1200 * 2;
                    }
                    if (posCielo2.X < -1200)
                    {
                        posCielo2.X += 1200 * 2;
                    }

                    // y 390 is the ground line. The throw is scored once here, and a result behind
                    // the line is stored as 0, not as a negative.
                    if (cdPos.Y >= 390)
                    {
                        CDParado = true;
                        tiroAcabado = true;
                        if (distanciaReal > 0)
                        {
                            puntuaciones[numLanzamiento - 1][turno - 1] = distanciaReal;
                        }
                        else
                        {
                            puntuaciones[numLanzamiento - 1][turno - 1] = 0;
                        }
                    }
                }
                else
                {
                    currentFrame = 0;
                }
            }
            // Running past the line only shows the message. The throw itself ends as a foul when
            // the aim button is released.
            if (distanciaRecorrida > 5150)
            {
                falta = true;

            }
            
            // The pad branch accepts Start or the keyboard's Enter; the keyboard branch accepts
            // only Enter.
            if (usePad[turno-1])
            {
                if (tiroAcabado && (GamePad.GetState(padIndex).IsButtonDown(Buttons.Start) || Keyboard.GetState().IsKeyDown(Keys.Enter)))
                {
                    // 8 + numJugadores is the count of the last real turn: round 3 fills slots
                    // 9–12, so with 2 players the last throw is count 10 and with 4 players it is
                    // 12.
                    if (contLanzamientos < 8 + mRanking.numJugadores)
                    {
                        pasarTurno();
                        // Empty slots are skipped and scored 0. With 2 players, passing from slot
                        // 2 lands on count 3 (slot 3, skipped), then count 4 (slot 4, skipped),
                        // then count 5 (round 2, slot 1).
                        if (mRanking.numJugadores < 3 && contLanzamientos % 4 == 3)
                        {
                            puntuaciones[numLanzamiento - 1][turno - 1] = 0;
                            pasarTurno();
                        }

                        if (mRanking.numJugadores < 4 && contLanzamientos % 4 == 0)
                        {
                            puntuaciones[numLanzamiento - 1][turno - 1] = 0;
                            pasarTurno();
                        }
                        // Returning here keeps the same key press from also reaching the
                        // final-scoring check below.
                        return;
                    }
                }
                if(tiroAcabado && contLanzamientos>=8+mRanking.numJugadores)
                {
                    if (GamePad.GetState(padIndex).IsButtonDown(Buttons.Start)||Keyboard.GetState().IsKeyDown(Keys.Enter))
                    {
                        puntuar();
                        // Blocks the game thread for one second after scoring.
                        System.Threading.Thread.Sleep(1000);
                        return;
                    }
                }
            }
            else
            {
                if (tiroAcabado && Keyboard.GetState().IsKeyDown(Keys.Enter) && contLanzamientos < 8 + mRanking.numJugadores)
                {
                    pasarTurno();
                    if (mRanking.numJugadores < 3 && contLanzamientos % 4 == 3)
                    {
                        puntuaciones[numLanzamiento - 1][turno - 1] = 0;
                        pasarTurno();
                    }

                    if (mRanking.numJugadores < 4 && contLanzamientos % 4 == 0)
                    {
                        puntuaciones[numLanzamiento - 1][turno - 1] = 0;
                        pasarTurno();
                    }
                    return;
                }
                if (tiroAcabado && contLanzamientos >= 8 + mRanking.numJugadores)
                {
                    if (Keyboard.GetState().IsKeyDown(Keys.Enter))
                    {
                        puntuar();
                        System.Threading.Thread.Sleep(1000);
                    }
                }
            }
        }
        /// <summary>
        /// Moves to the next slot and round and resets every per-throw field (speed, scroll, angle,
        /// disc state, sign positions) to its starting value. The slot's gamepad is chosen here
        /// too.
        /// </summary>
        public void pasarTurno()
        {
            turno++;
            falta = false;
            contLanzamientos++;
            // After slot 4 the turn wraps to slot 1 and the round number goes up.
            if (turno > 4)
            {
                turno = 1;
                numLanzamiento++;
            }
            switch (turno)
            {
                case 1:
                    padIndex = PlayerIndex.One;
                    break;
                case 2:
                    padIndex = PlayerIndex.Two;
                    break;
                case 3:
                    padIndex = PlayerIndex.Three;
                    break;
                case 4:
                    padIndex = PlayerIndex.Four;
                    break;
            }
            tiroAcabado = false;
            tirando = false;
            distanciaDelCd = 0;
            distanciaRecorrida = 0;
            distanciaReal = 0;
            CDlanzado = false;
            anguloFlechaRotacion = 0;
            posicionFondo = new Vector2(0, 0);
            posicionFondo2 = new Vector2(1200, 0);
            posCielo1 = new Vector2(0, 0);
            posCielo2 = new Vector2(1200, 0);
            posicionSaltador = new Vector2(50, 250);
            CDParado = false;
            velocidad = 0;
            // Rebuilds the sign positions the same way LoadContent does, since the flight phase
            // shifted them.
            for (int i = 0; i < 6; i++)
            {
                if (i != 5)
                {
                    lposicionCarteles[i] = new Vector2(150 + (1000 * i), 260);
                }
                else
                {
                    lposicionCarteles[i] = new Vector2(150 + (1000 * i), 262);
                }
            }


        }
        /// <summary>
        /// Only issues Draw calls; Begin and End on spriteBatch must be called around it.
        /// </summary>
        public void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(fondo, posicionFondo, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0f);
            spriteBatch.Draw(fondo2, posicionFondo2, null, Color.White, 0, new Vector2(0, 0), 1,SpriteEffects.None, 0f);
            spriteBatch.Draw(cielo, posCielo1, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.3f);
            spriteBatch.Draw(cielo2, posCielo2, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.3f);
            spriteBatch.Draw(barraFondo, posicionBarra, null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.5f);
            // The filled bar is cropped to the speed's share of 196 pixels; speed 50 shows 98.
            spriteBatch.Draw(barraFondoR, posicionBarraR, new Rectangle(0, 0, (int)(velocidad / vMax * 196), 23), Color.White,0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
            spriteBatch.Draw(panel, posPanel, null, Color.White, 0, new Vector2(0, 0), 0.75f, SpriteEffects.None, 0.9f);
            for (int i = 0; i < 6; i++)
            {
                float tam=0.7f;
                if (i == 5)
                {
                    tam = 1;
                }
                // Sign x is shifted by distanciaRecorrida at draw time, while flight scrolling
                // changes the stored positions directly.
                spriteBatch.Draw(lCarteles[i], new Vector2(lposicionCarteles[i].X-distanciaRecorrida,lposicionCarteles[i].Y), null, Color.White, 0, new Vector2(0, 0), tam, SpriteEffects.None, 0.9f);
            }
            spriteBatch.Draw(anguloFondo, anguloFondoPos, null, Color.White, 0, new Vector2(0, 0), 0.5f,SpriteEffects.None, 0.9f);
            // The π/2 offset makes rotation 0 draw the arrow turned a quarter turn, so aiming
            // straight up (−π/2) draws the texture unrotated around the pivot (25, 300).
            spriteBatch.Draw(anguloFlecha, anguloFlechaPos, null, Color.White, (float)Math.PI / 2 + anguloFlechaRotacion, new Vector2(25, 300), 0.5f, SpriteEffects.None, 1);
            if (CDlanzado)
            {
                Vector2 PosDisco;
                // Above y = 5 the disc is drawn pinned at y = 5, so a high throw stays on screen.
                if (cdPos.Y < 5)
                {
                    PosDisco = new Vector2(cdPos.X, 5);
                }
                else
                {
                    PosDisco = new Vector2(cdPos.X, cdPos.Y);
                }


                // After launch the runner is frozen in the throw pose, frame 7.
                switch (turno)
                {
                    case 1:
                        spriteBatch.Draw(saltador, posicionSaltador, frames[7], Color.White, 0, new Vector2(0, 0), 1,SpriteEffects.None, 1);
                        break;
                    case 2:
                        spriteBatch.Draw(saltador2, posicionSaltador, frames[7], Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                        break;
                    case 3:
                        spriteBatch.Draw(saltador3, posicionSaltador, frames[7], Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                        break;
                    case 4:
                        spriteBatch.Draw(saltador4, posicionSaltador, frames[7], Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                        break;
                }
                spriteBatch.Draw(cd, new Vector2(PosDisco.X, PosDisco.Y), discoFrames[cdCurrentFrame], Color.White, 0, new Vector2(0, 0), 0.3f, SpriteEffects.None, 1);
                string textoCasi;
                float tam = 2;
                // The distance is shown as a whole number while the disc flies and as the full
                // value once it lands.
                if (CDParado)
                {
                    textoCasi = "Distancia :" + distanciaReal;
                }
                else
                {
                    textoCasi = "Distancia :" + (int)distanciaReal;
                }
                Vector2 FontOrigin = Font1.MeasureString(textoCasi) / 2;
                spriteBatch.DrawString(Font1, textoCasi, new Vector2(FontPos.X, FontPos.Y + 40), Color.Green, 0, FontOrigin, tam, SpriteEffects.None, 0.5f);
            }
            else
            {
                // Standing still with the aim button held shows the aiming pose (frame 6);
                // otherwise the current run-cycle frame is shown.
                if (velocidad != 0 || !spacePressed)
                {
                    switch (turno)
                    {
                        case 1:
                            spriteBatch.Draw(saltador, posicionSaltador, frames[currentFrame], Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                            break;
                        case 2:
                            spriteBatch.Draw(saltador2, posicionSaltador, frames[currentFrame], Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                            break;
                        case 3:
                            spriteBatch.Draw(saltador3, posicionSaltador, frames[currentFrame], Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                            break;
                        case 4:
                            spriteBatch.Draw(saltador4, posicionSaltador, frames[currentFrame], Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                            break;
                    }
                }
                else
                {
                    switch (turno)
                    {
                        case 1:
                            spriteBatch.Draw(saltador, posicionSaltador, frames[6], Color.White, 0,new Vector2(0,0),1,SpriteEffects.None, 1);
                            break;
                        case 2:
                            spriteBatch.Draw(saltador2, posicionSaltador, frames[6], Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                            break;
                        case 3:
                            spriteBatch.Draw(saltador3, posicionSaltador, frames[6], Color.White, 0, new Vector2(0, 0), 1 ,SpriteEffects.None, 1);
                            break;
                        case 4:
                            spriteBatch.Draw(saltador4, posicionSaltador, frames[6], Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                            break;
                    }
                }
                     
            }
            if (falta)
            {
                string texto = "Falta!";
                float tam = 4;
                Vector2 FontOrigin = Font1.MeasureString(texto) / 2;
                spriteBatch.DrawString(Font1, texto, new Vector2(FontPos.X, FontPos.Y - 50), Color.Red, 0, FontOrigin, tam, SpriteEffects.None, 0.5f);

            }
            string texto2 = "Turno: Jugador "+turno.ToString();
            Vector2 FontOrigin2 = Font1.MeasureString(texto2) / 2;
            spriteBatch.DrawString(Font1, texto2, new Vector2((Font1.MeasureString(texto2).X/2)+5, 20), Color.DarkGreen, 0, FontOrigin2, 1, SpriteEffects.None, 0.5f);
            if (tiroAcabado)
            {
                string texto3 = "Pulsa Enter/Start para pasar de turno";
                Vector2 FontOrigin3 = Font1.MeasureString(texto3) / 2;
                spriteBatch.DrawString(Font1, texto3, new Vector2(FontPos.X, 250), Color.Orange, 0, FontOrigin3, 1, SpriteEffects.None, 0.5f);

            }
            // Score table: one row per active player and one column per round. Cells still at −1
            // (not thrown) are left blank.
            for (int i = 0; i < mRanking.numJugadores; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (puntuaciones[j][i] != -1)
                        {
                            string texto4 = "" + ((int)puntuaciones[j][i]);
                            Vector2 FontOrigin4 = Font1.MeasureString(texto4) / 2;
                            spriteBatch.DrawString(Font1, texto4 , new Vector2(850 + 75 * j, 565 + (32 * i)), Color.Black, 0, FontOrigin4, 0.6f, SpriteEffects.None, 1);
                        }
                    }
                }
           
            
        }
        /// <summary>
        /// Takes each slot's best throw, ranks the bests in descending order and awards 15, 10 or 5
        /// points to the top three positions. Only the first numJugadores slots get points, and the
        /// rest stay 0.
        /// </summary>
        private void puntuar()
        {
            int[] mejores = new int[4];
            int[] jugadores = new int[4];
            int[] puntos = new int[4];
            
            for (int i = 0; i < 4; i++)
            {
                mejores[i] = 0;
                jugadores[i] = 0;
                for (int k = 0; k < 3; k++)
                {
                    
                    // Starting from 0 means −1 cells and fouls never raise the best, so a slot
                    // with no valid throw has best 0.
                    if(mejores[i] < (int)puntuaciones[k][i])
                    {
                        mejores[i] = (int)puntuaciones[k][i];
                        jugadores[i] = (int)puntuaciones[k][i];
                    }
                }
            }
            // jugadores holds the same bests as mejores; sorting it and reversing it gives
            // descending order, and each player's rank is then found by value.
            Array.Sort(jugadores);
            Array.Reverse(jugadores);
            for (int i = 0; i < mRanking.numJugadores; i++)
            {
                // IndexOf returns the first match, so tied players share the higher rank. Bests
                // [300, 120, 300, 0] sort to [300, 300, 120, 0], giving players 1 and 3 fifteen
                // points each and player 2 five.
                int result = Array.IndexOf(jugadores, mejores[i]);
                switch (result)
                {
                    case 0:
                        puntos[i] = 15;
                        break;
                    case 1:
                        puntos[i] = 10;
                        break;
                    case 2:
                        puntos[i] = 5;
                        break;
                    case 3:
                        puntos[i] = 0;
                        break;
                    default:
                        puntos[i] = 0;
                        break;

                }
            }
            mRanking.actualizarPuntos(puntos);
            // Polled by isTestFinished; nothing in this class resets it.
            gameFinished = true;
        }
        public bool isTestFinished()
        {
            return gameFinished;
        }
    }
}
