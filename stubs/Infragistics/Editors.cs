// Stand-in for the commercial grid/toolbar control library the client forms were built on,
// written from the callers only: text editor with editor buttons, combo editor over a value
// list, check editor and date editor, each on the matching standard WinForms control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class EditorButtonBase
    {
        public string Key { get; set; }
    }

    public class EditorButton : EditorButtonBase
    {
        public EditorButton() { }
        public EditorButton(string key) { Key = key; }
        public string Text { get; set; }
    }

    public class EditorButtonEventArgs : EventArgs
    {
        public EditorButtonEventArgs(EditorButtonBase button) { Button = button; }
        public EditorButtonBase Button { get; }
    }

    public delegate void EditorButtonEventHandler(object sender, EditorButtonEventArgs e);

    public class EditorButtonsCollection : IEnumerable
    {
        readonly List<EditorButtonBase> buttons = new List<EditorButtonBase>();
        internal event EventHandler Changed;
        public EditorButtonBase Add(EditorButtonBase button) { buttons.Add(button); Changed?.Invoke(this, EventArgs.Empty); return button; }
        public IEnumerator GetEnumerator() => buttons.GetEnumerator();
    }

    /// <summary>Common frame: an inner standard control plus editor buttons on the right.</summary>
    public abstract class EditorControlBase : Control, ISupportInitialize
    {
        protected readonly Control inner;
        Appearance appearance;

        protected EditorControlBase(Control inner)
        {
            this.inner = inner;
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            inner.Click += (s, e) => OnClick(e);
            ButtonsRight.Changed += (s, e) => BuildButtons();
            Size = new Size(100, 21);
        }

        public EditorButtonsCollection ButtonsRight { get; } = new EditorButtonsCollection();
        public event EditorButtonEventHandler EditorButtonClick;
        public bool FlatMode { get; set; }
        public Appearance Appearance
        {
            get => appearance ?? (appearance = new Appearance());
            set
            {
                appearance = value;
                if (value != null && !value.BackColor.IsEmpty) inner.BackColor = value.BackColor;
            }
        }

        public override string Text { get => inner == null ? base.Text : inner.Text; set { if (inner == null) base.Text = value; else inner.Text = value ?? ""; } }
        public override Color BackColor { get => inner == null ? base.BackColor : inner.BackColor; set { if (inner == null) base.BackColor = value; else inner.BackColor = value; } }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); inner.Focus(); }

        void BuildButtons()
        {
            foreach (Control c in new ArrayList(Controls)) if (c != inner) { Controls.Remove(c); c.Dispose(); }
            foreach (EditorButtonBase b in ButtonsRight)
            {
                var eb = b;
                var btn = new Button { Text = (b as EditorButton)?.Text ?? "...", Width = 24, Dock = DockStyle.Right, FlatStyle = FlatStyle.Flat, TabStop = false };
                btn.Click += (s, e) => EditorButtonClick?.Invoke(this, new EditorButtonEventArgs(eb));
                Controls.Add(btn);
            }
            inner.SendToBack();
            inner.BringToFront();
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraTextEditor : EditorControlBase
    {
        public UltraTextEditor() : base(new TextBox()) { }
        TextBox Box => (TextBox)inner;
        public char PasswordChar { get => Box.PasswordChar; set => Box.PasswordChar = value; }
        public bool ReadOnly { get => Box.ReadOnly; set => Box.ReadOnly = value; }
    }

    /// <summary>Combo box whose items carry a data value and a display text.</summary>
    public class UltraComboEditor : EditorControlBase
    {
        DropDownStyle dropDownStyle = Infragistics.Win.DropDownStyle.DropDown;

        public UltraComboEditor() : base(new ComboBox())
        {
            Combo.SelectedIndexChanged += (s, e) => SelectionChanged?.Invoke(this, EventArgs.Empty);
            Items.Changed += (s, e) => RefillItems();
        }

        ComboBox Combo => (ComboBox)inner;
        public event EventHandler SelectionChanged;
        public ValueListItemsCollection Items { get; } = new ValueListItemsCollection();
        public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }

        public DropDownStyle DropDownStyle
        {
            get => dropDownStyle;
            set
            {
                dropDownStyle = value;
                Combo.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        public int SelectedIndex
        {
            get => Combo.SelectedIndex;
            set { Combo.SelectedIndex = value; if (value < 0 && dropDownStyle == Infragistics.Win.DropDownStyle.DropDown) Combo.Text = ""; }
        }

        public ValueListItem SelectedItem => Combo.SelectedIndex < 0 ? null : Items[Combo.SelectedIndex];

        /// <summary>DataValue of the selected item; free text when nothing is selected in a DropDown.</summary>
        public object Value
        {
            get
            {
                if (Combo.SelectedIndex >= 0) return Items[Combo.SelectedIndex].DataValue;
                if (dropDownStyle == Infragistics.Win.DropDownStyle.DropDown && Combo.Text.Length > 0) return Combo.Text;
                return null;
            }
            set
            {
                int i = value == null || value is DBNull ? -1 : Items.IndexOfValue(value);
                if (i >= 0 || dropDownStyle == Infragistics.Win.DropDownStyle.DropDownList || value == null || value is DBNull)
                    SelectedIndex = i;
                else
                {
                    Combo.SelectedIndex = -1;
                    Combo.Text = value.ToString();
                }
            }
        }

        public override string Text
        {
            get => Combo.Text;
            set
            {
                value = value ?? "";
                int i = -1;
                for (int k = 0; k < Items.Count; k++) if (Items[k].ToString() == value) { i = k; break; }
                Combo.SelectedIndex = i;
                if (i < 0 && dropDownStyle == Infragistics.Win.DropDownStyle.DropDown) Combo.Text = value;
            }
        }

        void RefillItems()
        {
            Combo.BeginUpdate();
            Combo.Items.Clear();
            foreach (ValueListItem item in Items) Combo.Items.Add(item);
            Combo.EndUpdate();
        }
    }

    public class UltraCheckEditor : CheckBox
    {
        bool flat;
        public object CheckedValue { get => Checked; set => Checked = value is bool b ? b : Convert.ToBoolean(value); }
        public bool FlatMode { get => flat; set { flat = value; FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard; } }
    }

    /// <summary>Date picker: DateTime is the chosen date, Text is it as yyyy-MM-dd.</summary>
    public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        public UltraDateTimeEditor()
        {
            Format = DateTimePickerFormat.Custom;
            CustomFormat = "yyyy-MM-dd";
            Value = System.DateTime.Today;
        }
        public DateTime DateTime { get => Value.Date; set => Value = value; }
        public string FormatString { get; set; }
        public string MaskInput { get; set; }
        public override string Text { get => Value.ToString("yyyy-MM-dd"); set => base.Text = value; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
