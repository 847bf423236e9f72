// Stand-in for the commercial grid/toolbar control library the client forms were built on,
// written from the callers only: a data grid on the standard DataGridView, bound to a DataTable
// or to the first table of a DataSet (its DefaultView, so RowFilter and list changes show at
// once). Rows and cells are views of the bound DataRows (one row object per DataRow until the
// grid is rebound); a DataSet relation from the first table shows as a second band in a child
// grid below the first. Value lists show display text; row filtering is a filter bar.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, NoEdit }
    public enum CellClickAction { RowSelect, EditAndSelectText }
    public enum HeaderClickAction { SortMulti, Select }
    public enum RowSelectorHeaderStyle { SeparateElement, ColumnChooserButton }
    public enum RowSelectorNumberStyle { RowIndex, VisibleIndex }
    public enum ScrollBounds { ScrollToFill, ScrollToLastItem }
    public enum ScrollStyle { Immediate }
    public enum SortIndicator { None, Ascending }
    public enum ViewStyleBand { OutlookGroupBy }

    public class DoubleClickCellEventArgs : EventArgs { }
    public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);
    public class InitializeLayoutEventArgs : EventArgs { }
    public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; }
    }
    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public class ColumnHeader
    {
        string caption;
        internal UltraGridColumn column;
        public string Caption { get => caption; set { caption = value; column?.Apply(); } }
        public int VisiblePosition { get; set; } = -1;
        public Appearance Appearance { get; set; }
    }

    public class UltraGridColumn
    {
        bool hidden;
        int width;
        Activation activation;
        IValueList valueList;
        Appearance cellAppearance;
        internal readonly object valueListRef;
        internal readonly SortIndicator sort;
        internal readonly int sortPosition;
        internal UltraGridBand band;
        internal DataGridViewColumn gridColumn;
        internal bool hasData;

        public UltraGridColumn(string key) { Key = key; Header.column = this; }
        public UltraGridColumn(string key, int index, object valueList) : this(key) { valueListRef = valueList; }
        public UltraGridColumn(string key, int index, object valueList, int sortPosition, SortIndicator sortIndicator, bool groupBy)
            : this(key, index, valueList) { sort = sortIndicator; this.sortPosition = sortPosition; }

        public string Key { get; }
        public ColumnHeader Header { get; } = new ColumnHeader();
        public int Index => band == null ? -1 : band.Columns.IndexOf(this);
        public bool Hidden { get => hidden; set { hidden = value; Apply(); } }
        public int Width { get => width; set { width = value; Apply(); } }
        public Activation CellActivation { get => activation; set { activation = value; Apply(); } }
        public Appearance CellAppearance
        {
            get => cellAppearance ?? (cellAppearance = new Appearance().Watch(Repaint));
            set { cellAppearance = value?.Watch(Repaint); Repaint(); }
        }
        void Repaint() => band?.grid?.Repaint();
        public IValueList ValueList { get => valueList; set { valueList = value; Repaint(); } }
        public Control EditorControl { get; set; }
        public string Format { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }

        internal ValueList List => valueList as ValueList
            ?? (valueListRef is int id && band?.grid != null ? band.grid.DisplayLayout.ValueLists.ById(id) : null);

        internal string Caption => Header.Caption ?? Key;

        internal void Apply()
        {
            if (gridColumn == null) return;
            gridColumn.HeaderText = Caption;
            try { gridColumn.Visible = !hidden; } catch (InvalidOperationException) { }
            if (width > 0) gridColumn.Width = width;
            gridColumn.ReadOnly = activation == Activation.NoEdit;
        }

        /// <summary>Display text of a value: value-list text, formatted value, or "" for null.</summary>
        internal string TextOf(object value)
        {
            if (value == null || value is DBNull) return "";
            var t = List?.TextOf(value);
            if (t != null) return t;
            if (!string.IsNullOrEmpty(Format) && Format != "*" && value is IFormattable f) return f.ToString(Format, null);
            return value.ToString();
        }
    }

    public class ColumnsCollection : IEnumerable
    {
        List<UltraGridColumn> columns = new List<UltraGridColumn>();
        readonly UltraGridBand band;
        internal ColumnsCollection(UltraGridBand band) { this.band = band; }

        public UltraGridColumn this[int index] => columns[index];
        public UltraGridColumn this[string key] => Find(key) ?? throw new ArgumentException("Key not found: " + key);
        public void AddRange(object[] range) { foreach (UltraGridColumn c in range) { c.band = band; columns.Add(c); } }
        internal UltraGridColumn Find(string key) => columns.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
        internal int IndexOf(UltraGridColumn c) => columns.IndexOf(c);
        internal void Set(List<UltraGridColumn> list) { columns = list; foreach (var c in list) c.band = band; }
        public IEnumerator GetEnumerator() => columns.GetEnumerator();
    }

    public class ColumnFiltersCollection
    {
        readonly UltraGridBand band;
        internal ColumnFiltersCollection(UltraGridBand band) { this.band = band; }
        public void ClearAllFilters() => band.grid?.ClearFilter();
    }

    public class UltraGridOverride
    {
        internal UltraGrid grid;
        DefaultableBoolean allowRowFiltering, allowUpdate, rowSelectors;
        int minRowHeight;
        Appearance headerAppearance, rowAppearance, rowSelectorAppearance, cellAppearance;

        Appearance Hook(Appearance a) => a?.Watch(() => grid?.ApplyLayout());
        Appearance Lazy(ref Appearance a) => a ?? (a = Hook(new Appearance()));
        void Set(ref Appearance field, Appearance value) { field = Hook(value); grid?.ApplyLayout(); }

        public DefaultableBoolean AllowRowFiltering { get => allowRowFiltering; set { allowRowFiltering = value; grid?.ApplyLayout(); } }
        public DefaultableBoolean AllowUpdate { get => allowUpdate; set { allowUpdate = value; grid?.ApplyLayout(); } }
        public DefaultableBoolean RowSelectors { get => rowSelectors; set { rowSelectors = value; grid?.ApplyLayout(); } }
        public int MinRowHeight { get => minRowHeight; set { minRowHeight = value; grid?.ApplyLayout(); } }
        public Appearance HeaderAppearance { get => Lazy(ref headerAppearance); set => Set(ref headerAppearance, value); }
        public Appearance RowAppearance { get => Lazy(ref rowAppearance); set => Set(ref rowAppearance, value); }
        public Appearance RowSelectorAppearance { get => Lazy(ref rowSelectorAppearance); set => Set(ref rowSelectorAppearance, value); }
        public Appearance CellAppearance { get => Lazy(ref cellAppearance); set => Set(ref cellAppearance, value); }
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
        public RowSelectorNumberStyle RowSelectorNumberStyle { get; set; }
        public int RowSelectorWidth { get; set; }
    }

    public class UltraGridBand
    {
        internal UltraGrid grid;
        internal DataTable table;

        public UltraGridBand(string key, int parentIndex)
        {
            Key = key;
            Columns = new ColumnsCollection(this);
            ColumnFilters = new ColumnFiltersCollection(this);
        }

        public string Key { get; }
        public int Index => grid == null ? 0 : grid.DisplayLayout.Bands.IndexOf(this);
        public ColumnsCollection Columns { get; }
        public ColumnFiltersCollection ColumnFilters { get; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public bool UseRowLayout { get; set; }

        internal void SetGrid(UltraGrid g) { grid = g; Override.grid = g; foreach (UltraGridColumn c in Columns) c.band = this; }

        /// <summary>Adds a row to the bound table, activates it and returns it.</summary>
        public UltraGridRow AddNew()
        {
            if (grid == null || table == null) throw new InvalidOperationException("The band is not bound to data.");
            var r = table.NewRow();
            table.Rows.Add(r);
            var row = grid.GetRow(r);
            grid.SetActive(row, true);
            return row;
        }

        /// <summary>Columns follow the data-column order; designer columns not in the data go last.</summary>
        internal void Attach(DataTable t)
        {
            table = t;
            var list = new List<UltraGridColumn>();
            foreach (DataColumn dc in t.Columns)
            {
                var c = Columns.Find(dc.ColumnName) ?? new UltraGridColumn(dc.ColumnName);
                c.hasData = true;
                list.Add(c);
            }
            foreach (UltraGridColumn c in Columns) if (!list.Contains(c)) { c.hasData = false; list.Add(c); }
            Columns.Set(list);
        }
    }

    public class BandsCollection
    {
        readonly List<UltraGridBand> bands = new List<UltraGridBand>();
        internal UltraGrid grid;
        public int Count => bands.Count;
        public UltraGridBand this[int index] => bands[index];
        internal int IndexOf(UltraGridBand b) => bands.IndexOf(b);
        internal void Add(UltraGridBand b) { b.SetGrid(grid); bands.Add(b); }
    }

    public class BandsSerializer
    {
        readonly BandsCollection bands;
        internal BandsSerializer(BandsCollection bands) { this.bands = bands; }
        public void Add(UltraGridBand band) => bands.Add(band);
    }

    public class GroupByBox
    {
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool Hidden { get; set; }
    }

    public class UltraGridLayout
    {
        internal UltraGridLayout(UltraGrid grid)
        {
            Bands = new BandsCollection { grid = grid };
            BandsSerializer = new BandsSerializer(Bands);
            Override.grid = grid;
            ValueLists.Changed += (s, e) => grid.Repaint();
        }

        public BandsCollection Bands { get; }
        public BandsSerializer BandsSerializer { get; }
        public UltraGridOverride Override { get; } = new UltraGridOverride();
        public ValueListsCollection ValueLists { get; } = new ValueListsCollection();
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        public Appearance Appearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }
    }

    public class UltraGridCell
    {
        readonly UltraGridRow row;
        object localValue;
        Appearance appearance;
        internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { this.row = row; Column = column; }

        public UltraGridColumn Column { get; }
        public object Value
        {
            get => Column.hasData ? row.DataRow[Column.Key] : (localValue ?? DBNull.Value);
            set { if (Column.hasData) row.DataRow[Column.Key] = value ?? DBNull.Value; else localValue = value; }
        }
        public string Text => Column.TextOf(Value);
        public bool Selected { get => row.grid.selectedCells.Contains(this); set => row.grid.SelectCell(this, value); }
        public Appearance Appearance => appearance ?? (appearance = new Appearance().Watch(row.grid.Repaint));
        internal Appearance AppearanceIfAny => appearance;
    }

    public class CellsCollection
    {
        readonly UltraGridRow row;
        readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();
        internal CellsCollection(UltraGridRow row) { this.row = row; }
        public UltraGridCell this[int index] => Of(row.Band.Columns[index]);
        public UltraGridCell this[string key] => Of(row.Band.Columns[key]);
        internal UltraGridCell Of(UltraGridColumn c)
        {
            if (!cells.TryGetValue(c, out var cell)) cells[c] = cell = new UltraGridCell(row, c);
            return cell;
        }
        internal UltraGridCell Existing(UltraGridColumn c) => cells.TryGetValue(c, out var cell) ? cell : null;
    }

    public class UltraGridRow
    {
        internal readonly UltraGrid grid;
        internal readonly DataRow DataRow;
        Appearance appearance;

        internal UltraGridRow(UltraGrid grid, UltraGridBand band, DataRow row)
        {
            this.grid = grid; Band = band; DataRow = row;
            Cells = new CellsCollection(this);
        }

        public UltraGridBand Band { get; }
        public CellsCollection Cells { get; }
        public int Index => grid.IndexOf(this);
        public UltraGridRow ParentRow => grid.ParentOf(this);
        public bool Selected { get => grid.selectedRows.Contains(this); set => grid.SelectRow(this, value); }
        public bool Activated { get => grid.ActiveRow == this; set { if (value) grid.SetActive(this, true); } }
        public Appearance Appearance => appearance ?? (appearance = new Appearance().Watch(grid.Repaint));
        internal Appearance AppearanceIfAny => appearance;

        internal bool Alive => DataRow.RowState != DataRowState.Detached && DataRow.RowState != DataRowState.Deleted && Index >= 0;

        public void Activate() => grid.SetActive(this, true);

        /// <summary>Deletes the data row (callers pass displayPrompt false: no prompt).</summary>
        public bool Delete(bool displayPrompt)
        {
            DataRow.Delete();
            grid.RowGone(this);
            return true;
        }

        /// <summary>Commits pending edits of the row to the data source.</summary>
        public bool Update()
        {
            if (DataRow.RowState != DataRowState.Detached && DataRow.RowState != DataRowState.Deleted) DataRow.EndEdit();
            return true;
        }
    }

    public class RowsCollection : IEnumerable
    {
        readonly UltraGrid grid;
        internal RowsCollection(UltraGrid grid) { this.grid = grid; }
        public int Count => grid.TopView?.Count ?? 0;
        public UltraGridRow this[int index] => grid.GetRow(grid.TopView[index].Row);
        public IEnumerator GetEnumerator()
        {
            var list = new List<UltraGridRow>();
            for (int i = 0; i < Count; i++) list.Add(this[i]);
            return list.GetEnumerator();
        }
    }

    public class SelectedRowsCollection : IEnumerable
    {
        readonly List<UltraGridRow> rows;
        internal SelectedRowsCollection(IEnumerable<UltraGridRow> rows) { this.rows = rows.ToList(); }
        public IEnumerator GetEnumerator() => rows.GetEnumerator();
    }

    public class SelectedCellsCollection
    {
        readonly List<UltraGridCell> cells;
        internal SelectedCellsCollection(IEnumerable<UltraGridCell> cells) { this.cells = cells.ToList(); }
        public int Count => cells.Count;
        public UltraGridCell this[int index] => cells[index];
    }

    public class Selected
    {
        readonly UltraGrid grid;
        internal Selected(UltraGrid grid) { this.grid = grid; }
        public SelectedRowsCollection Rows => new SelectedRowsCollection(grid.selectedRows);
        public SelectedCellsCollection Cells => new SelectedCellsCollection(grid.selectedCells);
    }

    /// <summary>The grid control: a DataGridView for band 0 and, with a relation, one for band 1.</summary>
    public class UltraGrid : Control, ISupportInitialize
    {
        readonly DataGridView view = NewView();
        readonly DataGridView childView = NewView();
        readonly Splitter splitter = new Splitter { Dock = DockStyle.Bottom, Visible = false };
        readonly Panel filterBar = new Panel { Dock = DockStyle.Top, Height = 26, Visible = false };
        readonly ComboBox filterColumn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 140, Left = 2, Top = 2 };
        readonly TextBox filterText = new TextBox { Width = 200, Left = 146, Top = 2 };
        readonly Dictionary<DataRow, UltraGridRow> rows = new Dictionary<DataRow, UltraGridRow>();
        internal readonly List<UltraGridRow> selectedRows = new List<UltraGridRow>();
        internal readonly List<UltraGridCell> selectedCells = new List<UltraGridCell>();
        object dataSource;
        DataView topView, childRowsView;
        DataRow childParent;
        DataRelation relation;
        UltraGridRow active;
        bool initializing;
        int quiet;
        string baseFilter;
        bool filtering, clearing, applying;

        public UltraGrid()
        {
            DisplayLayout = new UltraGridLayout(this);
            Rows = new RowsCollection(this);
            Selected = new Selected(this);
            childView.Dock = DockStyle.Bottom;
            childView.Visible = false;
            Controls.Add(view);
            Controls.Add(splitter);
            Controls.Add(childView);
            Controls.Add(filterBar);
            filterBar.Controls.Add(filterColumn);
            filterBar.Controls.Add(filterText);
            var clear = new Button { Text = "X", Width = 24, Height = 21, Left = 350, Top = 2 };
            clear.Click += (s, e) => ClearFilter();
            filterBar.Controls.Add(clear);
            filterText.TextChanged += (s, e) => ApplyFilter();
            filterColumn.SelectedIndexChanged += (s, e) => ApplyFilter();
            Hook(view);
            Hook(childView);
            Size = new Size(300, 200);
        }

        static DataGridView NewView() => new DataGridView
        {
            Dock = DockStyle.Fill,
            AutoGenerateColumns = false,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            RowHeadersWidth = 24,
            BackgroundColor = SystemColors.Window,
        };

        public event EventHandler AfterRowActivate;
        public event DoubleClickCellEventHandler DoubleClickCell;
        public event InitializeLayoutEventHandler InitializeLayout;
        public event InitializeRowEventHandler InitializeRow;

        public UltraGridLayout DisplayLayout { get; }
        public RowsCollection Rows { get; }
        public Selected Selected { get; }

        public object DataSource
        {
            get => dataSource;
            set
            {
                if (dataSource is DataSet old) old.Tables.CollectionChanged -= OnTablesChanged;
                dataSource = value;
                // a DataSet still being initialized adds its tables later
                if (value is DataSet ds) ds.Tables.CollectionChanged += OnTablesChanged;
                if (!initializing) Bind();
            }
        }

        public UltraGridRow ActiveRow => active != null && active.Alive ? active : null;

        internal DataView TopView => topView;

        // a DataTable still being initialized adds its columns later
        void OnColumnsChanged(object sender, CollectionChangeEventArgs e) { if (!initializing) Bind(); }

        void OnTablesChanged(object sender, CollectionChangeEventArgs e)
        {
            var ds = dataSource as DataSet;
            if (!initializing && ds != null && (topView == null || ds.Tables.Count == 0 || topView.Table != ds.Tables[0])) Bind();
        }

        /// <summary>Ends pending edits and commits them to the bound rows.</summary>
        public void UpdateData()
        {
            try { view.EndEdit(); childView.EndEdit(); } catch { }
            foreach (var dv in new[] { topView, childRowsView })
                if (dv != null)
                    foreach (DataRowView drv in dv) if (drv.IsEdit || drv.IsNew) drv.EndEdit();
        }

        void ISupportInitialize.BeginInit() => initializing = true;
        void ISupportInitialize.EndInit() { initializing = false; Bind(); }

        // ---- binding ----

        void Bind()
        {
            if (topView != null) { topView.ListChanged -= OnListChanged; topView.Table.Columns.CollectionChanged -= OnColumnsChanged; }
            rows.Clear();
            selectedRows.Clear();
            selectedCells.Clear();
            active = null;
            filtering = false;
            relation = null;
            childParent = null;
            childRowsView = null;
            DataTable table = dataSource as DataTable ?? ((dataSource as DataSet)?.Tables.Count > 0 ? ((DataSet)dataSource).Tables[0] : null);
            topView = table?.DefaultView;
            quiet++;
            try
            {
                view.DataSource = null;
                childView.DataSource = null;
                if (table == null) { ApplyLayout(); return; }
                var bands = DisplayLayout.Bands;
                if (bands.Count == 0) bands.Add(new UltraGridBand(table.TableName, -1));
                bands[0].Attach(table);
                if (table.ChildRelations.Count > 0)
                {
                    relation = bands.Count > 1 && table.ChildRelations.Contains(bands[1].Key) ? table.ChildRelations[bands[1].Key] : table.ChildRelations[0];
                    if (bands.Count < 2) bands.Add(new UltraGridBand(relation.RelationName, 0));
                    bands[1].Attach(relation.ChildTable);
                }
                ApplySort(bands[0], topView);
                BuildColumns(view, bands[0]);
                view.DataSource = topView;
                if (relation != null) BuildColumns(childView, bands[1]);
                topView.ListChanged += OnListChanged;
                table.Columns.CollectionChanged += OnColumnsChanged;
                ApplyLayout();
                SyncSelection();
            }
            finally { quiet--; }
            InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs());
            if (InitializeRow != null) foreach (UltraGridRow r in Rows) InitializeRow(this, new InitializeRowEventArgs(r));
        }

        static void ApplySort(UltraGridBand band, DataView dv)
        {
            var sorted = band.Columns.Cast<UltraGridColumn>().Where(c => c.hasData && c.sort != SortIndicator.None).OrderBy(c => c.sortPosition).ToList();
            if (sorted.Count > 0 && string.IsNullOrEmpty(dv.Sort))
                dv.Sort = string.Join(", ", sorted.Select(c => "[" + c.Key + "] ASC"));
        }

        static void BuildColumns(DataGridView dgv, UltraGridBand band)
        {
            foreach (UltraGridColumn c in band.Columns) c.gridColumn = null;
            dgv.Columns.Clear();
            // added in shown order (VisiblePosition, then index), so display order needs no DisplayIndex
            var shown = band.Columns.Cast<UltraGridColumn>().Where(c => c.hasData)
                .OrderBy(c => c.Header.VisiblePosition < 0 ? int.MaxValue : c.Header.VisiblePosition).ThenBy(c => c.Index).ToList();
            foreach (var c in shown)
            {
                var gc = new DataGridViewTextBoxColumn { Name = c.Key, DataPropertyName = c.Key, SortMode = DataGridViewColumnSortMode.Automatic };
                c.gridColumn = gc;
                dgv.Columns.Add(gc);
                c.Apply();
            }
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (InitializeRow != null)
            {
                if ((e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged) && e.NewIndex >= 0 && e.NewIndex < topView.Count)
                    InitializeRow(this, new InitializeRowEventArgs(GetRow(topView[e.NewIndex].Row)));
                else if (e.ListChangedType == ListChangedType.Reset)
                    foreach (UltraGridRow r in Rows) InitializeRow(this, new InitializeRowEventArgs(r));
            }
            if (e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.ItemDeleted)
                BeginInvokeSafe(SyncSelection);
        }

        void BeginInvokeSafe(Action a)
        {
            if (IsHandleCreated) BeginInvoke(a); else a();
        }

        internal void Repaint() { view.Invalidate(); childView.Invalidate(); }

        // ---- rows ----

        internal UltraGridRow GetRow(DataRow r)
        {
            if (r == null) return null;
            if (!rows.TryGetValue(r, out var row))
            {
                var bands = DisplayLayout.Bands;
                var band = relation != null && r.Table == relation.ChildTable && bands.Count > 1 ? bands[1] : bands[0];
                rows[r] = row = new UltraGridRow(this, band, r);
            }
            return row;
        }

        internal int IndexOf(UltraGridRow row)
        {
            if (row.Band.Index == 0)
            {
                if (topView == null) return -1;
                for (int i = 0; i < topView.Count; i++) if (topView[i].Row == row.DataRow) return i;
                return -1;
            }
            var parent = relation == null ? null : row.DataRow.GetParentRow(relation);
            return parent == null ? -1 : Array.IndexOf(parent.GetChildRows(relation), row.DataRow);
        }

        internal UltraGridRow ParentOf(UltraGridRow row) =>
            row.Band.Index == 0 || relation == null ? null : GetRow(row.DataRow.GetParentRow(relation));

        internal void RowGone(UltraGridRow row)
        {
            selectedRows.Remove(row);
            if (active == row) active = null;
            BeginInvokeSafe(SyncSelection);
        }

        internal void SelectRow(UltraGridRow row, bool on)
        {
            selectedRows.Remove(row);
            if (on) selectedRows.Add(row);
        }

        internal void SelectCell(UltraGridCell cell, bool on)
        {
            selectedCells.Remove(cell);
            if (on) selectedCells.Add(cell);
        }

        /// <summary>Makes row the active row and, when it changed, raises AfterRowActivate.</summary>
        internal void SetActive(UltraGridRow row, bool raise)
        {
            if (row == null || !row.Alive || row == ActiveRow) return;
            active = row;
            selectedRows.Clear();
            selectedRows.Add(row);
            SyncSelection();
            if (raise) AfterRowActivate?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Shows the active row as the current row of the views.</summary>
        void SyncSelection()
        {
            quiet++;
            try
            {
                var act = ActiveRow;
                var top = act == null ? null : act.Band.Index == 0 ? act : act.ParentRow;
                ShowChildren(top);
                Select(view, top);
                if (relation != null) Select(childView, act != null && act.Band.Index > 0 ? act : null);
            }
            catch { }
            finally { quiet--; }
        }

        static void Select(DataGridView dgv, UltraGridRow row)
        {
            int i = -1;
            if (row != null)
                for (int k = 0; k < dgv.Rows.Count; k++)
                    if ((dgv.Rows[k].DataBoundItem as DataRowView)?.Row == row.DataRow) { i = k; break; }
            if (i < 0) { try { dgv.CurrentCell = null; } catch { } dgv.ClearSelection(); return; }
            var col = dgv.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).FirstOrDefault();
            if (col != null && (dgv.CurrentCell == null || dgv.CurrentCell.RowIndex != i)) dgv.CurrentCell = dgv.Rows[i].Cells[col.Index];
            dgv.ClearSelection();
            dgv.Rows[i].Selected = true;
        }

        /// <summary>The child grid lists the band-1 rows of the active band-0 row.</summary>
        void ShowChildren(UltraGridRow top)
        {
            bool two = relation != null;
            childView.Visible = splitter.Visible = two;
            if (!two) return;
            if (childView.Height < 40) childView.Height = Math.Max(80, Height * 2 / 5);
            var parent = top?.DataRow;
            if (parent == childParent && childRowsView != null) return;
            childParent = parent;
            int i = top == null ? -1 : top.Index;
            childRowsView = i >= 0 ? topView[i].CreateChildView(relation) : null;
            childView.DataSource = childRowsView;
        }

        // ---- user input ----

        void Hook(DataGridView dgv)
        {
            dgv.CellMouseDown += (s, e) => { if (e.RowIndex >= 0) UserActivate(dgv, e.RowIndex); };
            dgv.KeyUp += (s, e) =>
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown || e.KeyCode == Keys.Home || e.KeyCode == Keys.End)
                    if (dgv.CurrentRow != null) UserActivate(dgv, dgv.CurrentRow.Index);
            };
            dgv.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
                DoubleClickCell?.Invoke(this, new DoubleClickCellEventArgs());
            };
            dgv.CellFormatting += (s, e) => Format(dgv, e);
            dgv.DataError += (s, e) => e.ThrowException = false;
            dgv.DataBindingComplete += (s, e) => BeginInvokeSafe(SyncSelection);
        }

        UltraGridRow RowAt(DataGridView dgv, int index) =>
            index >= 0 && index < dgv.Rows.Count ? GetRow((dgv.Rows[index].DataBoundItem as DataRowView)?.Row) : null;

        void UserActivate(DataGridView dgv, int index)
        {
            if (quiet > 0) return;
            var r = RowAt(dgv, index);
            if (r != null) SetActive(r, true);
        }

        void Format(DataGridView dgv, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var row = RowAt(dgv, e.RowIndex);
            var col = row?.Band.Columns.Find(dgv.Columns[e.ColumnIndex].Name);
            if (col == null) return;
            var text = col.TextOf(e.Value);
            if (col.Format == "*" && text.Length > 0)
                text = new string('*', text.Length);
            e.Value = text;
            e.FormattingApplied = true;
            Color fore = Color.Empty, back = Color.Empty;
            foreach (var a in new[] { row.Cells.Existing(col)?.AppearanceIfAny, row.AppearanceIfAny, col.CellAppearance, row.Band.Override.RowAppearance, DisplayLayout.Override.RowAppearance })
            {
                if (a == null) continue;
                if (fore.IsEmpty) fore = a.ForeColor;
                if (back.IsEmpty) back = a.BackColor;
            }
            if (!fore.IsEmpty) { e.CellStyle.ForeColor = fore; e.CellStyle.SelectionForeColor = fore == Color.Black ? SystemColors.HighlightText : fore; }
            if (!back.IsEmpty) e.CellStyle.BackColor = back;
        }

        // ---- layout and filtering ----

        static bool On(DefaultableBoolean band, DefaultableBoolean layout) =>
            band == DefaultableBoolean.True || (band == DefaultableBoolean.Default && layout == DefaultableBoolean.True);

        /// <summary>Applies the override settings that change behaviour or are simple to show.</summary>
        internal void ApplyLayout()
        {
            if (initializing || applying) return;
            applying = true;
            try { ApplyLayoutCore(); } finally { applying = false; }
        }

        void ApplyLayoutCore()
        {
            var lo = DisplayLayout.Override;
            var bo = DisplayLayout.Bands.Count > 0 ? DisplayLayout.Bands[0].Override : lo;
            bool filter = On(bo.AllowRowFiltering, lo.AllowRowFiltering) && DisplayLayout.Bands.Count > 0;
            if (!filter && filtering) ClearFilter();
            filterBar.Visible = filter;
            if (filter)
            {
                var keys = DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().Where(c => c.hasData && !c.Hidden).ToList();
                if (filterColumn.Items.Count != keys.Count || !keys.Select(k => k.Caption).SequenceEqual(filterColumn.Items.Cast<ColumnItem>().Select(i => i.ToString())))
                {
                    filterColumn.Items.Clear();
                    foreach (var c in keys) filterColumn.Items.Add(new ColumnItem(c));
                    if (filterColumn.Items.Count > 0) filterColumn.SelectedIndex = 0;
                }
            }
            bool readOnly = bo.AllowUpdate == DefaultableBoolean.False || (bo.AllowUpdate == DefaultableBoolean.Default && lo.AllowUpdate == DefaultableBoolean.False);
            view.ReadOnly = childView.ReadOnly = readOnly;
            int h = Math.Max(lo.MinRowHeight, bo.MinRowHeight);
            if (h > 0) view.RowTemplate.Height = childView.RowTemplate.Height = h;
            view.RowHeadersVisible = bo.RowSelectors != DefaultableBoolean.False && lo.RowSelectors != DefaultableBoolean.False;
            HeaderBack(view, bo.HeaderAppearance.BackColor.IsEmpty ? lo.HeaderAppearance.BackColor : bo.HeaderAppearance.BackColor);
            if (DisplayLayout.Bands.Count > 1) HeaderBack(childView, DisplayLayout.Bands[1].Override.HeaderAppearance.BackColor);
            Repaint();
        }

        static void HeaderBack(DataGridView dgv, Color back)
        {
            if (!back.IsEmpty) { dgv.EnableHeadersVisualStyles = false; dgv.ColumnHeadersDefaultCellStyle.BackColor = back; }
        }

        sealed class ColumnItem
        {
            internal readonly UltraGridColumn Column;
            internal ColumnItem(UltraGridColumn c) { Column = c; }
            public override string ToString() => Column.Caption;
        }

        /// <summary>Filters band-0 rows on the chosen column containing the typed text.</summary>
        void ApplyFilter()
        {
            if (clearing || topView == null || !(filterColumn.SelectedItem is ColumnItem item)) return;
            string text = filterText.Text;
            if (!filtering) { baseFilter = topView.RowFilter; filtering = true; }
            string f = null;
            if (text.Length > 0)
            {
                string like = text.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
                f = "CONVERT([" + item.Column.Key + "], 'System.String') LIKE '%" + like + "%'";
                var list = item.Column.List;
                if (list != null)
                {
                    var ids = list.ValueListItems.Cast<ValueListItem>().Where(v => v.ToString().IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0 && v.DataValue != null)
                        .Select(v => "'" + v.DataValue.ToString().Replace("'", "''") + "'").ToList();
                    if (ids.Count > 0) f = "(" + f + " OR CONVERT([" + item.Column.Key + "], 'System.String') IN (" + string.Join(",", ids) + "))";
                }
            }
            topView.RowFilter = f == null ? baseFilter : string.IsNullOrEmpty(baseFilter) ? f : "(" + baseFilter + ") AND " + f;
        }

        internal void ClearFilter()
        {
            if (filtering && topView != null) topView.RowFilter = baseFilter;
            filtering = false;
            clearing = true;
            filterText.Text = "";
            clearing = false;
        }
    }
}

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    using System.IO;
    using NPOI.HSSF.UserModel;

    /// <summary>
    /// Writes the grid's band-0 rows to an Excel (.xls, BIFF8) workbook through NPOI: the
    /// visible columns in their shown order, header captions, and each cell's display text
    /// (numbers stay numbers).
    /// </summary>
    public class UltraGridExcelExporter : Component
    {
        public UltraGridExcelExporter() { }

        public void Export(UltraGrid grid, string fileName)
        {
            var band = grid.DisplayLayout.Bands[0];
            var cols = band.Columns.Cast<UltraGridColumn>().Where(c => c.hasData && !c.Hidden)
                .OrderBy(c => c.gridColumn == null ? int.MaxValue : c.gridColumn.Index).ToList();
            var book = new HSSFWorkbook();
            var sheet = book.CreateSheet("Sheet1");
            var bold = book.CreateCellStyle();
            var font = book.CreateFont();
            font.Boldweight = (short)NPOI.SS.UserModel.FontBoldWeight.Bold;
            bold.SetFont(font);
            var head = sheet.CreateRow(0);
            for (int i = 0; i < cols.Count; i++)
            {
                var cell = head.CreateCell(i);
                cell.SetCellValue(cols[i].Caption);
                cell.CellStyle = bold;
            }
            int r = 1;
            foreach (UltraGridRow row in grid.Rows)
            {
                var line = sheet.CreateRow(r++);
                for (int i = 0; i < cols.Count; i++)
                {
                    var v = row.Cells[cols[i].Key].Value;
                    var cell = line.CreateCell(i);
                    if (cols[i].List == null && (v is int || v is long || v is short || v is decimal || v is double || v is float))
                        cell.SetCellValue(Convert.ToDouble(v));
                    else
                    {
                        var text = cols[i].TextOf(v);
                        cell.SetCellValue(cols[i].Format == "*" && text.Length > 0 ? new string('*', text.Length) : text);
                    }
                }
            }
            for (int i = 0; i < cols.Count; i++) sheet.SetColumnWidth(i, Math.Min(255, Math.Max(8, (cols[i].gridColumn?.Width ?? 80) / 7)) * 256);
            using (var fs = File.Create(fileName)) book.Write(fs);
        }
    }
}
