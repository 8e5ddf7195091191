// A plain stand-in for ScriptHookDotNet's GTA API (the game is not here): just what ItemListForm,
// its example and its tests call. No drawing and no window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GTA {
    public static class Game {
        // The keys held on the stand-in's keyboard; the example and the tests fill it.
        public static readonly HashSet<Keys> PressedKeys = new HashSet<Keys>();

        public static bool isKeyPressed(Keys key) {
            return PressedKeys.Contains(key);
        }

        /// <summary>
        /// This is fixed at 1280 x 720 in this stub; the game reports its own screen size.
        /// </summary>
        public static Size Resolution {
            get { return new Size(1280, 720); }
        }

        public static void DisplayText(string text, int duration) {
            Console.WriteLine(text);
        }
    }

    public enum FormStartPosition { CenterScreen }

    public class MouseEventArgs : EventArgs {
        public MouseEventArgs(MouseButtons button) {
            Button = button;
        }

        public MouseButtons Button { get; private set; }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public class Font {
        public float Height { get; set; }
    }
}
