/*
 * Keeps the sub-item strings of one list item together with a parallel list of image indices, and
 * pushes changes to the native list view. Adding, inserting, deleting and clearing update both
 * lists in step, and new entries get image index -1. After a string changes, RefreshItem sets the
 * matching column text to callback and asks for that column's width to be updated. Sub-item i sits
 * in column i + 1 because column 0 holds the item caption.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.ComCtrls {
    internal partial class TSubItems : Elrevia.Vcl.Classes.TStringList, IDisposable {
        internal TListItem FOwner;
        internal Elrevia.Vcl.Classes.TList FImageIndices;
        protected internal bool Disposed_;

        /// <summary>
        /// An Index beyond the column count is skipped, because the short-circuit stops before
        /// tCustomListView[Index] is read.
        /// </summary>
        internal void SetColumnWidth(int Index) {
            TCustomListView tCustomListView = Owner.ListView;
            if (tCustomListView.ColumnsShowing() && tCustomListView.Columns.Count > Index && tCustomListView[Index].WidthType == (TWidth)(-1))
                tCustomListView.UpdateColumn(Index);
        }

        internal void RefreshItem(int Index) {
            // Passing -1 as the text pointer, the common-controls callback value, makes the
            // control query the text when it needs it rather than store a copy.
            Elrevia.Vcl.CommCtrl.Unit.ListView_SetItemText(Handle, Owner.Index, Index, new IntPtr(-1));
            SetColumnWidth(Index);
        }

        internal void SetImageIndex(int Index, [In][Elrevia.Vcl.ImgList.TImageIndex] int Value) => FImageIndices[Index] = Value;

        [return:Elrevia.Vcl.Windows.HWND]
        protected internal uint GetHandle() => Owner.Owner.Handle;

        protected internal override void Put(int Index, [In] string S) {
            base.Put(Index, S);
            // Put takes a zero-based sub-item index; the +1 shifts it past the caption column, so
            // sub-item 0 refreshes column 1.
            RefreshItem(Index + 1);
        }

        protected internal override void SetUpdateState(bool Updating) => Owner.Owner.SetUpdateState(Updating);

        public TSubItems(TListItem AOwner) {
            FOwner = AOwner;
            FImageIndices = new Elrevia.Vcl.Classes.TList();
        }

        /// <summary>
        /// Disposed_ makes a second Dispose do nothing, so FImageIndices is freed at most once.
        /// </summary>
        public virtual void Dispose() {
            if (!Disposed_) {
                FImageIndices?.Free();
                Disposed_ = true;
            }
        }

        public override int Add([In] string S) {
            int num = base.Add(S);
            FImageIndices.Add(-1);
            RefreshItem(num + 1);
            return num;
        }

        public override int AddObject([In] string S, object AObject) {
            int num = base.AddObject(S, AObject);
            FImageIndices.Add(-1);
            RefreshItem(num + 1);
            return num;
        }

        /// <summary>
        /// Clear empties both lists without refreshing any column.
        /// </summary>
        public override void Clear() {
            base.Clear();
            FImageIndices.Clear();
        }

        /// <summary>
        /// Instead of refreshing single columns, Delete calls Owner.Update on the whole list item.
        /// </summary>
        public override void Delete(int Index) {
            base.Delete(Index);
            FImageIndices.Delete(Index);
            Owner.Update();
        }

        /// <summary>
        /// Every sub-item at or after Index has moved right, so columns Index + 1 through Count are
        /// refreshed; inserting at 1, which leaves Count at 3, refreshes columns 2 and 3.
        /// </summary>
        public override void Insert(int Index, [In] string S) {
            base.Insert(Index, S);
            FImageIndices.Insert(Index, -1);
            int num = Index + 1;
            int count = Count;
            int num2 = num;
            if (count >= num2) {
                count++;
                do {
                    RefreshItem(num2);
                    num2++;
                } while (count != num2);
            }
        }

        [Browsable(false)]
        public uint Handle {
            [return:Elrevia.Vcl.Windows.HWND] get => GetHandle();
        }

        [Browsable(false)]
        public TListItem Owner {
            get => FOwner;
        }

        [IndexerName("ImageIndex")]
        [Browsable(false)]
        public int this[int Index] {
            [return:Elrevia.Vcl.ImgList.TImageIndex] get => GetImageIndex(Index);
            [param:In]
            [param:Elrevia.Vcl.ImgList.TImageIndex] set => SetImageIndex(Index, value);
        }

        static TSubItems() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        [CLSCompliant(false)]
        [ComVisible(false)]
        protected internal class MetaTSubItems : Elrevia.Vcl.Classes.TStringList.MetaTStringList {
            public static MetaTSubItems Instance = new MetaTSubItems();

            public MetaTSubItems() {
                FInstanceTypeHandle = typeof(TSubItems).TypeHandle;
                FClassParent = Elrevia.Vcl.Classes.TStringList.MetaTStringList.Instance;
            }

            static MetaTSubItems() => RuntimeHelpers.RunClassConstructor(typeof(TSubItems).TypeHandle);

            public virtual object __n44d8890f883820620ec58307(TListItem AOwner) => new TSubItems(AOwner);
        }
    }
}
