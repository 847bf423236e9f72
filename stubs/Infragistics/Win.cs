// Stand-in for the commercial grid/toolbar control library the client forms were built on,
// written from the callers only: shared appearance settings, enums and
// value lists. Appearance-only settings are kept and, where simple, applied; otherwise ignored.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum ButtonDisplayStyle { Always, Never, OnMouseEnterEditorOrDropDown }
    public enum DropDownStyle { DropDown, DropDownList }
    public enum GradientAlignment { Element }
    public enum GradientStyle { Horizontal, Vertical, VerticalBump }
    public enum HAlign { Left, Center }
    public enum HeaderStyle { Standard, XPThemed, WindowsXPCommand }
    public enum TextTrimming { EllipsisCharacter, EllipsisWord }
    public enum UIElementBorderStyle { None, Etched, Dotted, Solid, RaisedSoft }

    /// <summary>Appearance settings bag; Changed lets the owning control repaint.</summary>
    public class Appearance
    {
        Color backColor, foreColor;
        event EventHandler Changed;
        void Set(ref Color field, Color value) { field = value; Changed?.Invoke(this, EventArgs.Empty); }
        internal Appearance Watch(Action changed) { Changed += (s, e) => changed(); return this; }

        public Color BackColor { get => backColor; set => Set(ref backColor, value); }
        public Color ForeColor { get => foreColor; set => Set(ref foreColor, value); }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public HAlign TextHAlign { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public HAlign ImageHAlign { get; set; }
        public TextTrimming TextTrimming { get; set; }
    }

    /// <summary>What a grid column's ValueList accepts.</summary>
    public interface IValueList { }

    public class ValueListItem
    {
        public ValueListItem() { }
        internal ValueListItem(object dataValue, string displayText) { DataValue = dataValue; DisplayText = displayText; }
        public object DataValue { get; set; }
        public string DisplayText { get; set; }
        public override string ToString() => DisplayText ?? DataValue?.ToString() ?? "";
    }

    public class ValueListItemsCollection : IEnumerable
    {
        readonly List<ValueListItem> items = new List<ValueListItem>();
        internal event EventHandler Changed;
        void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public int Count => items.Count;
        public ValueListItem this[int index] => items[index];
        public ValueListItem Add(ValueListItem item) { items.Add(item); OnChanged(); return item; }
        public ValueListItem Add(object dataValue, string displayText) => Add(new ValueListItem(dataValue, displayText));
        public ValueListItem Add(object dataValue) => Add(dataValue, dataValue?.ToString() ?? "");
        public void Clear() { items.Clear(); OnChanged(); }
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        internal int IndexOfValue(object value)
        {
            for (int i = 0; i < items.Count; i++)
                if (SameValue(items[i].DataValue, value)) return i;
            return -1;
        }

        internal static bool SameValue(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull;
            if (b == null || b is DBNull) return false;
            return a.Equals(b) || a.ToString() == b.ToString();
        }
    }

    public class ValueList : IValueList
    {
        public ValueList() { }
        public ValueList(int id) { Id = id; }
        internal int Id { get; }
        internal string Key { get; set; }
        public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();

        /// <summary>Display text for a stored value, or null when no item carries it.</summary>
        internal string TextOf(object value)
        {
            int i = ValueListItems.IndexOfValue(value);
            return i < 0 ? null : ValueListItems[i].ToString();
        }
    }

    public class ValueListsCollection
    {
        readonly List<ValueList> lists = new List<ValueList>();
        internal event EventHandler Changed;

        public ValueList this[string key] => lists.Find(l => l.Key == key);
        public bool Exists(string key) => this[key] != null;
        public ValueList Add(string key)
        {
            var list = new ValueList { Key = key };
            AddRange(new[] { list });
            return list;
        }
        public void AddRange(ValueList[] values)
        {
            foreach (var v in values)
            {
                lists.Add(v);
                v.ValueListItems.Changed += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
            }
        }
        internal ValueList ById(int id) => lists.Find(l => l.Id == id);
    }
}
