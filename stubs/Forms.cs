// A plain stand-in for ScriptHookDotNet's GTA.Forms (the game is not here): just what ItemListForm,
// its example and its tests call. No drawing and no window.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GTA.Forms {
    public class Control {
        public Size Size { get; set; }
        public Point Location { get; set; }

        public event GTA.MouseEventHandler MouseDown;

        // A click with the mouse on this control
        public void Click(MouseButtons button) {
            if (MouseDown != null) MouseDown(this, new GTA.MouseEventArgs(button));
        }
    }

    public class Button : Control {
        public string Text { get; set; }
    }

    public class ListItem {
        public ListItem(string displayText) {
            DisplayText = displayText;
        }

        public string DisplayText { get; set; }
    }

    public class ListItemCollection : List<ListItem> {
        public void Add(string displayText) {
            Add(new ListItem(displayText));
        }
    }

    public class Listbox : Control {
        public Listbox() {
            Items = new ListItemCollection();
            Font = new GTA.Font { Height = 16f };
        }

        public bool Border { get; set; }
        public ListItemCollection Items { get; private set; }
        public GTA.Font Font { get; set; }
        // A plain int: Items.Clear() keeps it
        public int SelectedIndex { get; set; }

        public ListItem SelectedItem {
            get { return Items[SelectedIndex]; }
        }

        // A click on a row selects it first, as a list on screen does
        public void Click(int row, MouseButtons button) {
            SelectedIndex = row;
            Click(button);
        }
    }

    public class Form {
        public Form() {
            Controls = new List<Control>();
        }

        public List<Control> Controls { get; private set; }
        public GTA.FormStartPosition StartPosition { get; set; }
        public Size Size { get; set; }
        public Point Location { get; set; }

        // The title bar's height
        public int TitleSize {
            get { return 20; }
        }

        public event EventHandler Opened;
        public event EventHandler Closed;

        // The game raises Opened when a script opens a form
        public void Show() {
            if (Opened != null) Opened(this, EventArgs.Empty);
        }

        public void Close() {
            if (Closed != null) Closed(this, EventArgs.Empty);
        }
    }
}
