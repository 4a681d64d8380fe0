// Stand-in for the command bars of Microsoft.Office.Core (assembly "office"): CommandBars, CommandBar,
// CommandBarControls, CommandBarControl, CommandBarButton, CommandBarPopup and the button Click delegate.
// An in-memory menu model. Office's built-in bars ("Cell", "Task Pane", "Worksheet Menu Bar", ...) come into
// being the first time they are asked for by name and start without controls. A host shows a bar's controls
// (the "Cell" bar is the right-click menu of a cell) and calls Execute on the button the user picks, which
// raises its Click event.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars : IEnumerable
    {
        private readonly List<CommandBar> bars = new List<CommandBar>();

        // A bar name (any case) or a 1-based position.
        public CommandBar this[object Index]
        {
            get
            {
                string name = Index as string;
                if (name == null) return bars[Convert.ToInt32(Index) - 1];
                foreach (CommandBar bar in bars)
                {
                    if (string.Equals(bar.Name, name, StringComparison.OrdinalIgnoreCase)) return bar;
                }
                CommandBar builtIn = new CommandBar(name);
                bars.Add(builtIn);
                return builtIn;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new List<CommandBar>(bars).GetEnumerator();
        }
    }

    public class CommandBar
    {
        public CommandBar(string name)
        {
            Name = name;
            Controls = new CommandBarControls();
        }

        public string Name { get; set; }
        private bool visible;
        private int width;

        // A host that shows the bar (the "Task Pane" is the document's pane) follows its width and visibility.
        public event EventHandler VisibleChanged, WidthChanged;

        public bool Visible { get { return visible; } set { visible = value; if (VisibleChanged != null) VisibleChanged(this, EventArgs.Empty); } }
        public int Width { get { return width; } set { width = value; if (WidthChanged != null) WidthChanged(this, EventArgs.Empty); } }
        public int Height { get; set; }
        public MsoBarPosition Position { get; set; }
        public CommandBarControls Controls { get; private set; }

        // Back to the built-in state: the stand-in's bars have no built-in controls, so every added one goes.
        public void Reset()
        {
            Controls.Clear();
        }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly List<CommandBarControl> controls = new List<CommandBarControl>();

        // Type is an MsoControlType (a button when missing); Before is the 1-based position to insert at (the end
        // when missing). Id, Parameter and Temporary are accepted as Office does; nothing outlives the process.
        public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            CommandBarControl control;
            if (Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlPopup)
                control = new CommandBarPopup();
            else
                control = new CommandBarButton();
            if (Parameter is string) control.Parameter = (string)Parameter;
            control.Parent = this;
            if (Before is int && (int)Before >= 1 && (int)Before <= controls.Count)
                controls.Insert((int)Before - 1, control);
            else
                controls.Add(control);
            return control;
        }

        internal void Remove(CommandBarControl control)
        {
            controls.Remove(control);
        }

        internal void Clear()
        {
            controls.Clear();
        }

        // Enumerates a copy, so that a caller may delete controls while it walks them.
        public IEnumerator GetEnumerator()
        {
            return new List<CommandBarControl>(controls).GetEnumerator();
        }
    }

    public abstract class CommandBarControl
    {
        protected CommandBarControl()
        {
            Enabled = true;
            Visible = true;
        }

        internal CommandBarControls Parent;

        public string Caption { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public string Tag { get; set; }
        public string TooltipText { get; set; }
        public string Parameter { get; set; }

        // Takes the control off its bar or popup.
        public void Delete(object Temporary = null)
        {
            if (Parent != null) Parent.Remove(this);
            Parent = null;
        }
    }

    public class CommandBarButton : CommandBarControl
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        // What Office does when the user picks the button: raises Click, each handler seeing whether an earlier
        // one set CancelDefault.
        public void Execute()
        {
            bool cancelDefault = false;
            _CommandBarButtonEvents_ClickEventHandler click = Click;
            if (click == null) return;
            foreach (_CommandBarButtonEvents_ClickEventHandler handler in click.GetInvocationList())
            {
                handler(this, ref cancelDefault);
            }
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        public CommandBarPopup()
        {
            Controls = new CommandBarControls();
        }

        public CommandBarControls Controls { get; private set; }
    }
}
