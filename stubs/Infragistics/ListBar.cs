// Stand-in for the commercial grid/toolbar control library the client forms were built on,
// written from the callers only: a list bar showing the items of its groups in a ListBox, with
// ItemSelected raised when an item is clicked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListBar
{
    public enum Style { Button }

    public class Item
    {
        internal Item(string key, string text) { Key = key; Text = text; }
        public string Key { get; }
        public string Text { get; }
        public override string ToString() => Text;
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(Item item) { Item = item; }
        public Item Item { get; }
    }

    public delegate void ItemEventHandler(object sender, ItemEventArgs e);

    public class ItemsCollection : IEnumerable
    {
        readonly List<Item> items = new List<Item>();
        internal event EventHandler Changed;
        public Item Add(string key, string text) { var i = new Item(key, text); items.Add(i); Changed?.Invoke(this, EventArgs.Empty); return i; }
        public void Clear() { items.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Group
    {
        public Group() { }
        public Group(bool selected) { }
        public ItemsCollection Items { get; } = new ItemsCollection();
        public Style Style { get; set; }
        public string Text { get; set; }
    }

    public class GroupsCollection : IEnumerable
    {
        readonly List<Group> groups = new List<Group>();
        readonly UltraListBar bar;
        internal GroupsCollection(UltraListBar bar) { this.bar = bar; }
        public Group this[int index] => groups[index];
        public Group Add(Group group) { groups.Add(group); group.Items.Changed += (s, e) => bar.Fill(); bar.Fill(); return group; }
        public IEnumerator GetEnumerator() => groups.GetEnumerator();
    }

    /// <summary>List bar: the items of all groups in one list.</summary>
    public class UltraListBar : Control
    {
        readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public UltraListBar()
        {
            Groups = new GroupsCollection(this);
            Controls.Add(list);
            list.MouseClick += (s, e) =>
            {
                int i = list.IndexFromPoint(e.Location);
                if (i >= 0 && list.Items[i] is Item item) ItemSelected?.Invoke(this, new ItemEventArgs(item));
            };
        }

        public event ItemEventHandler ItemSelected;
        public GroupsCollection Groups { get; }
        public Icon DefaultIcon { get; set; }
        public Style DefaultStyle { get; set; }
        public bool FlatMode { get; set; }
        public bool GroupHeadersVisible { get; set; }

        internal void Fill()
        {
            list.BeginUpdate();
            list.Items.Clear();
            foreach (Group g in Groups)
                foreach (Item i in g.Items) list.Items.Add(i);
            list.EndUpdate();
        }
    }
}
