// Stand-in for the commercial grid/toolbar control library the client forms were built on,
// written from the callers only: a toolbars manager that shows its toolbars as ToolStrips in
// the Top dock area of its container, shares caption/visibility/enabled state between the root
// tool and the toolbar instances of one key, raises ToolClick with the clicked tool, and reads a
// plain XML layout of this replacement's own (see LoadFromXml).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Left, Right, Top, Bottom }
    public enum ToolDisplayStyle { ImageAndText, TextOnlyAlways }
    public enum ToolbarStyle { Office2003 }

    /// <summary>Properties shared by every instance of one tool key.</summary>
    public class SharedProps
    {
        string caption;
        bool visible = true, enabled = true;
        internal event EventHandler Changed;
        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public string Caption { get => caption; set { caption = value; OnChanged(); } }
        public bool Visible { get => visible; set { visible = value; OnChanged(); } }
        public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
        public string Category { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public Shortcut Shortcut { get; set; }
    }

    /// <summary>Properties of one tool instance on a toolbar.</summary>
    public class InstanceProps
    {
        public bool IsFirstInGroup { get; set; }
    }

    public abstract class ToolBase
    {
        internal readonly SharedProps ownShared = new SharedProps();
        internal Func<UltraToolbarsManager> managerOf = () => null;

        protected ToolBase(string key) { Key = key; }

        public string Key { get; }
        public InstanceProps InstanceProps { get; } = new InstanceProps();

        /// <summary>The root tool's props when the manager has a root tool of this key.</summary>
        public SharedProps SharedProps
        {
            get
            {
                var root = managerOf()?.Tools.Find(Key);
                return root != null ? root.ownShared : ownShared;
            }
        }

        public override string ToString() => "[" + Key + "] - " + GetType().Name;
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }

    public class PopupMenuTool : ToolBase
    {
        public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(() => managerOf()); }
        public ToolsCollection Tools { get; }
    }

    public class ToolsCollection : IEnumerable
    {
        internal readonly List<ToolBase> tools = new List<ToolBase>();
        readonly Func<UltraToolbarsManager> owner;
        internal ToolsCollection(Func<UltraToolbarsManager> owner) { this.owner = owner; }

        public int Count => tools.Count;
        public ToolBase this[int index] => tools[index];
        public ToolBase this[string key] => Find(key) ?? throw new KeyNotFoundException(key);
        public void AddRange(ToolBase[] range) { foreach (var t in range) Add(t); }
        internal virtual void Add(ToolBase tool) { tool.managerOf = owner; tools.Add(tool); owner()?.Rebuild(); }
        internal ToolBase Find(string key) => tools.Find(t => t.Key == key);
        internal void Clear() => tools.Clear();
        public IEnumerator GetEnumerator() => tools.GetEnumerator();
    }

    public class RootToolsCollection : ToolsCollection
    {
        readonly UltraToolbarsManager manager;
        internal RootToolsCollection(UltraToolbarsManager manager) : base(() => manager) { this.manager = manager; }
        internal override void Add(ToolBase tool)
        {
            tool.ownShared.Changed += (s, e) => manager.RefreshItems();
            base.Add(tool);
        }
    }

    public class UltraToolbar
    {
        internal UltraToolbarsManager manager;
        public UltraToolbar(string key) { Key = key; Tools = new ToolsCollection(() => manager); }
        public string Key { get; }
        public string Text { get; set; }
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public ToolsCollection Tools { get; }
    }

    public class ToolbarsCollection : IEnumerable
    {
        readonly List<UltraToolbar> bars = new List<UltraToolbar>();
        readonly UltraToolbarsManager manager;
        internal ToolbarsCollection(UltraToolbarsManager manager) { this.manager = manager; }
        public int Count => bars.Count;
        public UltraToolbar this[int index] => bars[index];
        public void AddRange(UltraToolbar[] range)
        {
            foreach (var b in range) { b.manager = manager; bars.Add(b); }
            manager.Rebuild();
        }
        internal void Clear() => bars.Clear();
        public IEnumerator GetEnumerator() => bars.GetEnumerator();
    }

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    /// <summary>Strip at one side of the container; the Top one holds the manager's toolbars.</summary>
    public class UltraToolbarsDockArea : Control
    {
        DockedPosition position;
        UltraToolbarsManager manager;

        public DockedPosition DockedPosition
        {
            get => position;
            set
            {
                position = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom
                     : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
                manager?.Rebuild();
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get => manager;
            set { manager = value; value?.AddArea(this); }
        }
    }

    /// <summary>Owns the toolbars and root tools of a container and raises ToolClick.</summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        readonly List<UltraToolbarsDockArea> areas = new List<UltraToolbarsDockArea>();
        readonly List<KeyValuePair<ToolStripItem, ToolBase>> items = new List<KeyValuePair<ToolStripItem, ToolBase>>();
        readonly List<ToolStrip> strips = new List<ToolStrip>();
        Control container;
        bool initializing, visible = true;
        Form hookedForm;

        public UltraToolbarsManager(IContainer container) { Toolbars = new ToolbarsCollection(this); Tools = new RootToolsCollection(this); container?.Add(this); }

        public event ToolClickEventHandler ToolClick;
        public ToolbarsCollection Toolbars { get; }
        public RootToolsCollection Tools { get; }
        public int DesignerFlags { get; set; }
        public bool FlatMode { get; set; }
        public bool LockToolbars { get; set; }
        public bool MdiMergeable { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public bool ShowQuickCustomizeButton { get; set; }
        public ToolbarStyle Style { get; set; }
        public Control DockWithinContainer { get => container; set { container = value; Rebuild(); } }
        public bool Visible { get => visible; set { visible = value; Rebuild(); } }

        internal void AddArea(UltraToolbarsDockArea area) { if (!areas.Contains(area)) areas.Add(area); Rebuild(); }

        void ISupportInitialize.BeginInit() => initializing = true;
        void ISupportInitialize.EndInit() { initializing = false; Rebuild(); }

        /// <summary>
        /// Reads a layout of this replacement's own format:
        /// &lt;toolbarsLayout&gt;
        ///   &lt;tools&gt;&lt;tool key="k" category="c" caption="t" [type="popup"]&gt;...&lt;/tool&gt;&lt;/tools&gt;
        ///   &lt;toolbar key="k"&gt;&lt;tool key="k" [type="popup"]&gt;&lt;tool key="child"/&gt;&lt;/tool&gt;&lt;/toolbar&gt;
        /// &lt;/toolbarsLayout&gt;
        /// Elements under tools are root tools; those under a toolbar are its instances (popup
        /// menus hold their child tools nested). Any tool element with a caption also defines the
        /// root tool of its key if none exists yet. Existing tools and toolbars are replaced.
        /// </summary>
        public void LoadFromXml(Stream stream)
        {
            var doc = XDocument.Load(stream);
            Tools.Clear();
            Toolbars.Clear();
            var root = doc.Root;
            foreach (var section in root.Elements("tools"))
                foreach (var e in section.Elements("tool"))
                    Tools.Add(Create(e));
            var bars = new List<UltraToolbar>();
            foreach (var b in root.Elements("toolbar"))
            {
                var bar = new UltraToolbar((string)b.Attribute("key") ?? "");
                bar.Text = bar.Key;
                foreach (var e in b.Elements("tool")) bar.Tools.Add(Create(e));
                bars.Add(bar);
            }
            foreach (var e in root.Descendants("tool"))
                if (e.Attribute("caption") != null && Tools.Find((string)e.Attribute("key")) == null)
                    Tools.Add(Create(e, false));
            Toolbars.AddRange(bars.ToArray());
        }

        ToolBase Create(XElement e, bool children = true)
        {
            string key = (string)e.Attribute("key") ?? "";
            ToolBase tool = (string)e.Attribute("type") == "popup" ? new PopupMenuTool(key) : (ToolBase)new ButtonTool(key);
            tool.ownShared.Caption = (string)e.Attribute("caption");
            tool.ownShared.Category = (string)e.Attribute("category");
            if (children && tool is PopupMenuTool p)
                foreach (var c in e.Elements("tool")) p.Tools.Add(Create(c));
            return tool;
        }

        /// <summary>(Re)creates the ToolStrips of all toolbars in the Top dock area.</summary>
        internal void Rebuild()
        {
            if (initializing) return;
            foreach (var s in strips) { s.Parent?.Controls.Remove(s); s.Dispose(); }
            strips.Clear();
            items.Clear();
            var top = areas.Find(a => a.DockedPosition == DockedPosition.Top);
            Control host = (Control)top ?? container;
            if (host == null || !visible || Toolbars.Count == 0) { if (top != null) top.Height = 0; return; }
            int height = 0;
            foreach (UltraToolbar bar in Toolbars)
            {
                var strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Text = bar.Text, CanOverflow = true };
                AddItems(strip.Items, bar.Tools);
                strip.HandleCreated += (s, e) => HookShortcuts(strip.FindForm());
                strips.Add(strip);
                host.Controls.Add(strip);
                strip.BringToFront();
                height += strip.PreferredSize.Height;
            }
            if (top != null) top.Height = height;
            RefreshItems();
        }

        void AddItems(ToolStripItemCollection target, ToolsCollection tools)
        {
            foreach (ToolBase tool in tools)
            {
                if (tool.InstanceProps.IsFirstInGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                ToolStripItem item = new ToolStripButton();
                var t = tool;
                item.Click += (s, e) => RaiseToolClick(t);
                item.DisplayStyle = ToolStripItemDisplayStyle.Text;
                items.Add(new KeyValuePair<ToolStripItem, ToolBase>(item, tool));
                target.Add(item);
            }
        }

        /// <summary>Applies caption, visibility and enabled state from the shared props.</summary>
        internal void RefreshItems()
        {
            foreach (var p in items)
            {
                var sp = p.Value.SharedProps;
                p.Key.Text = sp.Caption ?? p.Value.Key;
                p.Key.Visible = sp.Visible;
                p.Key.Enabled = sp.Enabled;
            }
        }

        void RaiseToolClick(ToolBase tool)
        {
            var sp = tool.SharedProps;
            if (sp.Visible && sp.Enabled) ToolClick?.Invoke(this, new ToolClickEventArgs(tool));
        }

        void HookShortcuts(Form form)
        {
            if (form == null || form == hookedForm || !Tools.tools.Any(t => t.ownShared.Shortcut != Shortcut.None)) return;
            hookedForm = form;
            form.KeyPreview = true;
            form.KeyDown += (s, e) =>
            {
                if (!visible) return;
                foreach (ToolBase t in Tools)
                    if (t.ownShared.Shortcut != Shortcut.None && (Keys)t.ownShared.Shortcut == e.KeyData && t.ownShared.Visible && t.ownShared.Enabled)
                    {
                        e.Handled = true;
                        ToolClick?.Invoke(this, new ToolClickEventArgs(t));
                        return;
                    }
            };
        }
    }
}
