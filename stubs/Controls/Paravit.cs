// Stands in for the object list-view library (namespace Paravit): a WinForms ListView whose rows
// are plain objects, each column showing the field or property its AspectName names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Paravit
{
    /// <summary>Gives the image of a row's cell: an image key (string), an index (int, -1 for none) or null.</summary>
    public delegate object ImageGetterDelegate(object rowObject);

    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }
        public string ImageAspectName { get; set; }
        public ImageGetterDelegate ImageGetter { get; set; }
        /// <summary>The column takes the width the other columns leave free.</summary>
        public bool FillsFreeSpace { get; set; }
        public int ButtonMaxWidth { get; set; }
        public bool Groupable { get; set; } = true;
        public bool Sortable { get; set; } = true;
        public bool HeaderCheckBox { get; set; }
        public Color HeaderForeColor { get; set; }
        public string HeaderImageKey { get; set; }
        public string ToolTipText { get; set; }

        internal bool HasImage => ImageGetter != null || !string.IsNullOrEmpty(ImageAspectName);
        internal string GetText(object row) => Convert.ToString(Aspect(row, AspectName)) ?? "";
        internal object GetImage(object row) => ImageGetter != null ? ImageGetter(row) : Aspect(row, ImageAspectName);

        // A public property or field of the row object; an empty or unknown name gives null.
        private static object Aspect(object row, string name)
        {
            if (row == null || string.IsNullOrEmpty(name)) return null;
            var p = row.GetType().GetProperty(name);
            if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(row, null);
            return row.GetType().GetField(name)?.GetValue(row);
        }
    }

    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject) { RowObject = rowObject; }
        public object RowObject { get; }
        internal object[] Images = new object[0]; // per column, drawn by the list when ShowImagesOnSubItems
    }

    public class ObjectListView : ListView, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>Columns added here show once rows are added or the list is created, if not already in Columns.</summary>
        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public bool CellEditUseWholeCell { get; set; }
        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }
        /// <summary>Only stored: the rows are always real items here, so Items, SelectedItems and check boxes work.</summary>
        public new bool VirtualMode { get; set; }

        public IEnumerable Objects => Items.Cast<OLVListItem>().Select(i => i.RowObject).ToList();
        /// <summary>The row objects whose check box is ticked (none unless CheckBoxes is set).</summary>
        public IList CheckedObjects => new ArrayList(CheckBoxes ? CheckedItems.Cast<OLVListItem>().Select(i => i.RowObject).ToArray() : new object[0]);
        public object SelectedObject => SelectedItem?.RowObject;

        public OLVListItem SelectedItem
        {
            get => SelectedItems.Count > 0 ? (OLVListItem)SelectedItems[0] : null;
            set
            {
                SelectedIndices.Clear();
                if (value == null) return;
                value.Selected = value.Focused = true;
                value.EnsureVisible();
            }
        }

        public int SelectedIndex
        {
            get => SelectedIndices.Count > 0 ? SelectedIndices[0] : -1;
            set => SelectedItem = value >= 0 && value < Items.Count ? (OLVListItem)Items[value] : null;
        }

        public static ArrayList EnumerableToArray(IEnumerable collection, bool copy)
        {
            if (!copy && collection is ArrayList list) return list;
            var result = new ArrayList();
            foreach (var o in collection) result.Add(o);
            return result;
        }

        // The changing calls may come from a worker thread; they run on the list's own thread.
        private void OnUi(Action a) { if (InvokeRequired) Invoke(a); else a(); }

        public void AddObject(object rowObject) => AddObjects(new[] { rowObject });

        public void AddObjects(ICollection rowObjects) => OnUi(() =>
        {
            BeginUpdate();
            SyncColumns();
            foreach (var o in rowObjects) Items.Add(Fill(new OLVListItem(o)));
            EndUpdate();
        });

        public void ClearObjects() => OnUi(() => Items.Clear());

        public void RefreshObject(object rowObject) => OnUi(() => { var i = Find(rowObject); if (i != null) Fill(i); });

        public void UncheckObjects(IEnumerable rowObjects) => OnUi(() =>
        {
            foreach (var o in rowObjects) { var i = Find(o); if (i != null) i.Checked = false; }
        });

        private OLVListItem Find(object rowObject) => Items.Cast<OLVListItem>().FirstOrDefault(i => Equals(i.RowObject, rowObject));

        private OLVListItem Fill(OLVListItem item)
        {
            item.Images = new object[Columns.Count];
            for (int c = 0; c < Columns.Count; c++)
            {
                var col = Columns[c] as OLVColumn;
                string text = col?.GetText(item.RowObject) ?? "";
                if (c == 0) item.Text = text;
                else if (c < item.SubItems.Count) item.SubItems[c].Text = text;
                else item.SubItems.Add(text);
                if (col == null || !col.HasImage) continue;
                var img = col.GetImage(item.RowObject);
                if (c > 0) item.Images[c] = img;
                else if (img is string key) item.ImageKey = key;
                else if (img is int index) item.ImageIndex = index;
            }
            return item;
        }

        private void SyncColumns()
        {
            foreach (var c in AllColumns) if (c.ListView == null) Columns.Add(c);
            OwnerDraw = ShowImagesOnSubItems && Columns.OfType<OLVColumn>().Any(c => c.Index > 0 && c.HasImage);
        }

        private void FillFreeSpace()
        {
            var fill = Columns.OfType<OLVColumn>().FirstOrDefault(c => c.FillsFreeSpace);
            if (fill == null) return;
            int rest = ClientSize.Width - Columns.Cast<ColumnHeader>().Where(c => c != fill).Sum(c => c.Width) - 4;
            if (rest > 30 && rest != fill.Width) fill.Width = rest;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SyncColumns();
            FillFreeSpace();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FillFreeSpace();
        }

        // Owner drawing is on only while some sub-item column has images: those cells get their image, the rest draw as usual.
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e) => e.DrawDefault = true;

        protected override void OnDrawItem(DrawListViewItemEventArgs e) { if (View != View.Details) e.DrawDefault = true; }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            var item = e.Item as OLVListItem;
            var img = item != null && e.ColumnIndex > 0 && e.ColumnIndex < item.Images.Length ? item.Images[e.ColumnIndex] : null;
            var list = SmallImageList;
            int index = list == null ? -1 : img is string key ? list.Images.IndexOfKey(key) : img is int n ? n : -1;
            if (index < 0 || index >= list.Images.Count) { e.DrawDefault = true; return; }
            if (e.Item.Selected) e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds); else e.DrawBackground();
            list.Draw(e.Graphics, e.Bounds.Left + 2, e.Bounds.Top + (e.Bounds.Height - list.ImageSize.Height) / 2, index);
        }
    }

    /// <summary>The same list; the rows are real items here too.</summary>
    public class FastObjectListView : ObjectListView
    {
    }
}
