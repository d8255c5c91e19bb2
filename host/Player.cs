/*
 * Runs the game from text commands: the constructor builds scene Start, and Run turns each command
 * line into engine frames, input, messages to objects or method calls. Input commands go through
 * Frame, which sets the input for one frame and then clears the buttons, escape and touches. After
 * each frame and each command, PrintMessages compares the game's message slots with seenMsg, so
 * each queued message prints once. Bad arguments or unknown names are printed as "[host]" lines
 * rather than ending the run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host {

    /// <summary>
    /// Plays the engine player's part: builds scene Start, runs frames, feeds the player's input from
    /// commands, and prints each scene change, each Debug.Log line and each message the game queues
    /// with CommonData.InputMsg.
    /// </summary>
    public class Player {
        /// <summary>
        /// Per slot, the key of the message last seen (start time plus text), or null while the
        /// slot is empty.
        /// </summary>
        readonly string[] seenMsg = new string[Common.MSG_MAX];

        public Player(string dataFolder) {
            EngineLoop.Reset(dataFolder);
            SceneTable.Register();
            EngineLoop.LoadFirstScene("Start");
        }

        /// <summary>Runs one command; false at "quit".</summary>
        public bool Run(string line) {
            // Repeated spaces give no empty words, so "  tap 10  20 " becomes tap, 10, 20; blank
            // lines and lines starting with # do nothing and print no messages.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) {
                return true;
            }
            try {
                Command(w, line);
            } catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
                EngineLoop.Output("[host] " + e.Message + ": " + line);
            }
            // Runs even after a failed command, so messages queued before the failure still print.
            PrintMessages();
            // Also stops once the game has called Application.Quit, which sets QuitRequested.
            return w[0] != "quit" && !EngineLoop.QuitRequested;
        }

        void Command(string[] w, string line) {
            switch (w[0]) {
                case "frames": Frames(int.Parse(w[1])); break;
                // At 30 frames a second, matching Time.deltaTime: "seconds 1.5" runs 45 frames.
                case "seconds": Frames((int)Math.Round(Float(w[1]) * 30)); break;
                case "tap": Tap(Float(w[1]), Float(w[2])); break;
                case "drag": Drag(Float(w[1]), Float(w[2]), Float(w[3]), Float(w[4]), int.Parse(w[5]), w.Length > 6 ? int.Parse(w[6]) : 0); break;
                case "pinch": Pinch(Float(w[1]), Float(w[2])); break;
                case "key": Key(w[1]); break;
                case "click": Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 0); break;
                case "collide": EngineLoop.SendCollision(Named(w[1]), Named(w[2])); break;
                case "trigger": EngineLoop.SendTrigger(Named(w[1]), Named(w[2])); break;
                case "press": Press(w[1], w.Length > 2 ? w[2] : null); break;
                case "show": Show(); break;
                case "quit": break;
                default: EngineLoop.Output("[host] unknown command: " + line); break;
            }
        }

        /// <summary>
        /// The invariant culture makes "0.5" parse the same on any machine.
        /// </summary>
        static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        public void Frames(int count) {
            // Stops early on quit; printing after each frame shows a message even if the game
            // clears it within the same command.
            for (int i = 0; i < count && !EngineLoop.QuitRequested; i++) {
                EngineLoop.Frame();
                PrintMessages();
            }
        }

        /// <summary>
        /// The mouse position is kept after the frame, so GetButtonDown and GetKeyDown are true for
        /// exactly one frame.
        /// </summary>
        void Frame(Vector3 mouse, bool down, bool held, bool up, bool escape, params Touch[] touches) {
            Input.Set(mouse, down, held, up, escape, touches);
            Frames(1);
            Input.Set(mouse, false, false, false, false);
        }

        void Tap(float x, float y) {
            Vector3 at = new Vector3(x, y, 0);
            // A tap takes two frames: press with Began, then release with Ended.
            Frame(at, true, true, false, false, new Touch(at, TouchPhase.Began));
            Frame(at, false, false, true, false, new Touch(at, TouchPhase.Ended));
        }

        /// <summary>A drag, then the finger held still for HOLD frames before it is lifted.</summary>
        void Drag(float x1, float y1, float x2, float y2, int frames, int hold) {
            Vector3 from = new Vector3(x1, y1, 0);
            Vector3 to = new Vector3(x2, y2, 0);
            Frame(from, true, true, false, false, new Touch(from, TouchPhase.Began));
            // Steps i/frames of the way: from (0,0) to (100,0) over 4 frames moves to 25, 50, 75,
            // 100. A drag takes 2 + frames + hold frames in all.
            for (int i = 1; i <= frames; i++) {
                Vector3 at = Vector3.Lerp(from, to, (float)i / frames);
                Frame(at, false, true, false, false, new Touch(at, TouchPhase.Moved));
            }
            for (int i = 0; i < hold; i++) {
                Frame(to, false, true, false, false, new Touch(to, TouchPhase.Stationary));
            }
            Frame(to, false, false, true, false, new Touch(to, TouchPhase.Ended));
        }

        /// <summary>Two fingers about the screen's centre, from d1 apart to d2 apart over ten frames, then lifted.</summary>
        void Pinch(float d1, float d2) {
            Vector3 centre = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);
            // Twelve frames: Began at d1, ten Moved frames, then Ended at d2. With d1 100 and d2
            // 300, half is 50, then 60 up to 150, and 150 again on Ended. No mouse button is
            // pressed, so only the touches are seen.
            for (int i = 0; i <= 11; i++) {
                float half = (d1 + (d2 - d1) * Math.Min(i, 10) / 10f) * 0.5f;
                TouchPhase phase = i == 0 ? TouchPhase.Began : i == 11 ? TouchPhase.Ended : TouchPhase.Moved;
                Frame(centre, false, false, false, false,
                    new Touch(centre - new Vector3(half, 0, 0), phase), new Touch(centre + new Vector3(half, 0, 0), phase));
            }
        }

        void Key(string key) {
            if (key != "escape") {
                EngineLoop.Output("[host] unknown key: " + key);
                return;
            }
            // Escape was released after the previous frame, so Input.Set makes GetKeyDown true for
            // this one frame.
            Frame(Input.mousePosition, false, false, false, true);
        }

        /// <summary>OnMouseDown and OnMouseUp on the object of that name; N picks the Nth active one of that name (from 0).</summary>
        void Click(string name, int n) {
            // N past the number of matches throws ArgumentOutOfRangeException, an
            // ArgumentException, which Run prints.
            GameObject go = n == 0 ? Named(name)
                : new List<GameObject>(EngineLoop.Objects).FindAll(o => o.name == name && o.activeInHierarchy)[n];
            EngineLoop.Send(go, "OnMouseDown");
            EngineLoop.Send(go, "OnMouseUp");
        }

        /// <summary>
        /// A UI button: calls the public handler on the scene's component (or on the object of that
        /// name, for a button whose handler many objects share), with an int or an object's name.
        /// </summary>
        void Press(string target, string arg) {
            // "Panel.Open" splits into Panel and Open; with no dot, Substring(0, -1) throws and
            // Run prints the error.
            int dot = target.IndexOf('.');
            string typeName = target.Substring(0, dot);
            string methodName = target.Substring(dot + 1);
            foreach (GameObject go in EngineLoop.Objects) {
                foreach (Component c in EngineLoop.ComponentsOf(go)) {
                    // When the object's name matches, every component of that object is searched.
                    if (c.GetType().Name != typeName && go.name != typeName) {
                        continue;
                    }
                    foreach (MethodInfo m in c.GetType().GetMethods()) {
                        ParameterInfo[] ps = m.GetParameters();
                        // The first public method with that name that takes no argument (or one,
                        // when arg is given) is called. An int parameter gets the number; any
                        // other gets the object found by Named.
                        if (m.Name == methodName && ps.Length == (arg == null ? 0 : 1)) {
                            object[] args = arg == null ? new object[0]
                                : new object[] { ps[0].ParameterType == typeof(int) ? int.Parse(arg) : (object)Named(arg) };
                            EngineLoop.Call(c, methodName, args);
                            return;
                        }
                    }
                }
            }
            EngineLoop.Output("[host] no handler " + target);
        }

        void Show() {
            foreach (GameObject go in EngineLoop.Objects) {
                if (!go.activeInHierarchy) {
                    continue;
                }
                Text text = go.GetComponent<Text>();
                TextMesh mesh = go.GetComponent<TextMesh>();
                // A text faded out to nothing is not seen.
                string shown = text != null && text.color.a > 0 ? text.text : mesh != null ? mesh.text : null;
                if (!string.IsNullOrEmpty(shown)) {
                    EngineLoop.Output("[show] " + go.name + ": " + shown);
                }
            }
        }

        /// <summary>The active object of that name, else any of the scene's objects of that name.</summary>
        public static GameObject Named(string name) {
            GameObject found = GameObject.Find(name);
            if (found != null) {
                return found;
            }
            foreach (GameObject go in EngineLoop.Objects) {
                if (go.name == name) {
                    return go;
                }
            }
            throw new ArgumentException("no object named " + name);
        }

        void PrintMessages() {
            for (int i = 0; i < Common.MSG_MAX; i++) {
                // The key holds the start time, so the same text queued again at a new time prints
                // again: 12.5 and "Hi" give "12.500Hi".
                string msg = CommonData.msgIsMsg[i] ? CommonData.msgStartTime[i].ToString("F3") + CommonData.msgString[i] : null;
                if (msg != null && msg != seenMsg[i]) {
                    EngineLoop.Output("[msg] " + CommonData.msgString[i]);
                }
                // An emptied slot is reset to null, so a message later placed in that slot counts
                // as new.
                seenMsg[i] = msg;
            }
        }
    }
}
