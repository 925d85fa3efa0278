/*
 * Provides a multi-line edit control built on a native edit window, plus a string list whose line
 * reads and writes go to that window through edit-control messages. TCustomMemo turns its
 * alignment, scroll-bar and word-wrap settings into window styles in CreateParams, and each setter
 * that changes one of them recreates the window so the new style takes effect. TMemoStrings holds
 * a back-reference to the memo, which the memo's constructor sets before the list is used. Its
 * Get, Put, Insert and Delete turn a line number into a character offset with EM_LINEINDEX, select
 * a range with EM_SETSEL and change it with EM_REPLACESEL.
 */
namespace Elrevia.Vcl.StdCtrls
{
    using System;
    using Elrevia.Vcl;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Windows;
    using Elrevia.Vcl.Messages;
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.Menus;
    using Elrevia.Vcl.Types;
    using Elrevia.Vcl.ImgList;
    using Elrevia.Vcl.WinUtils;
    using System.Runtime.InteropServices;
    
    public class TCustomMemo : TCustomEdit
    {
        /// <summary>
        /// Lets the default handler compute the dialog code, then sets or clears bit 2
        /// (DLGC_WANTTAB) from WantTabs and clears bit 4 (DLGC_WANTALLKEYS) when WantReturns is
        /// off, so the dialog manager decides whether Tab and Enter reach the memo.
        /// </summary>
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_GETDLGCODE)]
        public virtual void WMGetDlgCode(ref TWMNoParams Message)
        {
            // DefaultHandler takes an object by ref, so the message is boxed into a local and cast
            // back afterwards; without the cast back the caller would not see the Result the
            // handler wrote.
            object argMessage = Message as object;
            base.DefaultHandler(ref argMessage);
            Message = argMessage as TWMNoParams;
            if (FWantTabs)
                Message.Result = Message.Result | 2;
            else
                Message.Result = Message.Result & ~(2);
            if (!FWantReturns)
                Message.Result = Message.Result & ~(4);
        }
        
        [MessageMethod(Elrevia.Vcl.Messages.Unit.WM_NCDESTROY)]
        public virtual new void WMNCDestroy(ref TWMNoParams Message)
        {
            base.WMNCDestroy(ref Message);
        }
        
        protected internal new virtual TPoint GetCaretPos()
        {
            TPoint _result_ = default(TPoint);
            
            _result_.X = Unit.SendMessage(Handle, 176 /* EM_GETSEL */, 0, 0) >> 16 & 65535;
            
            _result_.Y = Unit.SendMessage(Handle, 201 /* EM_LINEFROMCHAR */, _result_.X, 0);
            
            _result_.X = _result_.X - Unit.SendMessage(Handle, 187 /* EM_LINEINDEX */, -1, 0);
            
            return _result_;
        }
        
        protected internal new virtual void SetCaretPos([In] TPoint Value)
        {
            int i = Unit.SendMessage(Handle, 187 /* EM_LINEINDEX */, Value.Y, 0) + Value.X;
            
            Unit.SendMessage(Handle, 177 /* EM_SETSEL */, i, i);
        }
        
        protected internal override void CreateParams(ref TCreateParams Params)
        {
            base.CreateParams(ref Params);
            
            // Because & binds tighter than |, only the MemoWordWraps entry for the current wrap
            // setting is masked out. ES_MULTILINE is then added along with the alignment entry,
            // chosen by right-to-left reading and FAlignment, and the scroll-bar entry.
            Params.Style = Params.Style & ~Unit.MemoWordWraps[FWordWrap ? 1 : 0] | 4u /* ES_MULTILINE */ | Unit.MemoAlignments[UseRightToLeftAlignment() ? 1 : 0, (int)(byte)FAlignment] | Unit.ScrollBar[(int)(byte)FScrollBars];
        }
        
        protected internal override void CreateWindowHandle([In] TCreateParams Params)
        {
            // With a Far East locale on a non-NT platform, a read-only memo is created without
            // ES_READONLY. It is made read-only afterwards with EM_SETREADONLY, and only if window
            // creation succeeded.
            if (SysUtils.Unit.SysLocale.FarEast && SysUtils.Unit.Win32Platform != Elrevia.Vcl.Windows.Unit.VER_PLATFORM_WIN32_NT && (Params.Style & 2048u /* ES_READONLY */) != 0)
            {
                WindowHandle = Windows.Unit.CreateWindowEx(Params.ExStyle, Params.WinClassName, "", Params.Style & ~2048u /* ES_READONLY */, Params.X, Params.Y, Params.Width, Params.Height, Params.WndParent, 0, WinUtils.Unit.HInstance(), Params.Param);
                if (WindowHandle != 0)
                    Unit.SendMessage(WindowHandle, 207 /* EM_SETREADONLY */, 1, 0);
            }
            else
                WindowHandle = Windows.Unit.CreateWindowEx(Params.ExStyle, Params.WinClassName, "", Params.Style, Params.X, Params.Y, Params.Width, Params.Height, Params.WndParent, 0, WinUtils.Unit.HInstance(), Params.Param);
            
            // The window is created with an empty title, and the caption is applied afterwards
            // with WM_SETTEXT.
            Messages.Unit.SendTextMessage(WindowHandle, Elrevia.Vcl.Messages.Unit.WM_SETTEXT, 0, Params.Caption);
        }
        
        protected internal override void KeyPress(ref char Key)
        {
            base.KeyPress(ref Key);
            // Runs after the base handling, so a carriage return is discarded only when
            // WantReturns is off, and Enter then adds no line.
            if (Key == '\r' && !FWantReturns)
                Key = '\0';
        }
        
        protected internal override void Loaded()
        {
            base.Loaded();
            // Resets Modified after loading so that text set while loading does not count as an
            // edit.
            Modified = false;
        }
        
        protected internal void SetAlignment(TAlignment Value)
        {
            // Alignment is a creation-time window style, so a change needs RecreateWnd. Equal
            // values return early to avoid recreating the window for nothing.
            if (FAlignment != Value)
            {
                FAlignment = Value;
                RecreateWnd();
            }
        }
        
        protected internal void SetLines(TStrings Value)
        {
            // Copies the contents into the existing list instead of replacing the reference, so
            // FLines stays bound to this memo's window.
            FLines.Assign(Value);
        }
        
        protected internal void SetScrollBars(TScrollStyle Value)
        {
            if (FScrollBars != Value)
            {
                FScrollBars = Value;
                RecreateWnd();
            }
        }
        
        protected internal void SetWordWrap(bool Value)
        {
            if (Value != FWordWrap)
            {
                FWordWrap = Value;
                RecreateWnd();
            }
        }
        
        protected internal TAlignment Alignment
        {
            get
            {
                return FAlignment;
            }
            set
            {
                SetAlignment(value);
            }
        }
        
        protected internal TScrollStyle ScrollBars
        {
            get
            {
                return FScrollBars;
            }
            set
            {
                SetScrollBars(value);
            }
        }
        
        /// <summary>
        /// WantReturns and WantTabs are only stored, because WMGetDlgCode and KeyPress read them
        /// when each message arrives; no window recreation is needed.
        /// </summary>
        protected internal bool WantReturns
        {
            get
            {
                return FWantReturns;
            }
            set
            {
                FWantReturns = value;
            }
        }
        
        protected internal bool WantTabs
        {
            get
            {
                return FWantTabs;
            }
            set
            {
                FWantTabs = value;
            }
        }
        
        protected internal bool WordWrap
        {
            get
            {
                return FWordWrap;
            }
            set
            {
                SetWordWrap(value);
            }
        }
        
        /// <summary>
        /// Sets the defaults: 185 by 89 pixels, no auto-size, word wrap and returns on. It creates
        /// the TMemoStrings and binds it to this memo, which must happen before any line access.
        /// </summary>
        public TCustomMemo(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            this.Width = 185;
            this.Height = 89;
            AutoSize = false;
            
            FWordWrap = true;
            
            FWantReturns = true;
            
            FLines = new TMemoStrings();
            
            (FLines as TMemoStrings).Memo = this;
            
            ParentBackground = false;
        }
        
        public override void Dispose()
        {
            // Frees the line list before base disposal; the Disposed_ flag turns repeated calls
            // into no-ops.
            if (!Disposed_)
            {
                FLines?.Free();
                
                base.Dispose();
                Disposed_ = true;
            }
        }
        
        public override TAlignment GetControlsAlignment()
        {
            return FAlignment;
        }
        
        #region Fields
        
        internal TStrings FLines;
        
        internal TAlignment FAlignment;
        
        internal TScrollStyle FScrollBars;
        
        internal bool FWordWrap;
        
        internal bool FWantReturns;
        
        internal bool FWantTabs;
        
        
        #endregion
        
        #region Properties
        
        /// <summary>
        /// Both accessors send messages through Handle, so they work on the live window rather than
        /// on a stored value.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public TPoint CaretPos
        {
            get
            {
                return GetCaretPos();
            }
            [param: In]
            set
            {
                SetCaretPos(value);
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        public TStrings Lines
        {
            get
            {
                return FLines;
            }
            set
            {
                SetLines(value);
            }
        }
        
        #endregion
        
        #region Nested Types
        
        /// <summary>
        /// Class-reference object that records the memo's type handle and its parent metaclass; its
        /// factory method creates a memo with the given owner.
        /// </summary>
        [ComVisible(false), CLSCompliant(false)]
        public class MetaTCustomMemo : TCustomEdit.MetaTCustomEdit
        {
            public static TCustomMemo.MetaTCustomMemo Instance = new TCustomMemo.MetaTCustomMemo();
            
            public MetaTCustomMemo()
            {
                FInstanceTypeHandle = typeof(TCustomMemo).TypeHandle;
                
                FClassParent = TCustomEdit.MetaTCustomEdit.Instance;
            }
            
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner)
            {
                var _result_ = new TCustomMemo(AOwner);
                return _result_;
            }
        }
        
        #endregion // Nested Types 
    }
    
    internal class TMemoStrings : TStrings
    {
        internal TCustomMemo Memo;
        
        protected internal override string Get(int Index)
        {
            string _result_ = default;
            
            // Reads line Index with EM_GETLINE directly from the window on every call; nothing is
            // cached.
            Messages.Unit.SendGetTextMessage(Memo.Handle, 196 /* EM_GETLINE */, Index, ref _result_, 8192, true);
            
            return _result_;
        }
        
        protected internal override int GetCount()
        {
            int _result_ = 0;
            
            // Returns 0 when there is no window and the window text is empty, without asking the
            // control.
            if (Memo.HandleAllocated() || !string.IsNullOrEmpty(Memo.WindowText))
            {
                _result_ = Unit.SendMessage(Memo.Handle, 186 /* EM_GETLINECOUNT */, 0, 0);
                
                // The edit control counts a trailing empty line, so the count drops by one when
                // the last line has length 0. For example, "a\r\nb\r\n" reports 3 lines, and the
                // third has length 0, so the result is 2. An empty memo gives 1 - 1 = 0.
                if (Unit.SendMessage(Memo.Handle, 193 /* EM_LINELENGTH */, Unit.SendMessage(Memo.Handle, 187 /* EM_LINEINDEX */, _result_ - 1, 0), 0) == 0)
                    _result_--;
            }
            return _result_;
        }
        
        protected internal override string GetTextStr()
        {
            return Memo.Text;
        }
        
        protected internal override void Put(int Index, [In] string S)
        {
            // An out-of-range Index makes EM_LINEINDEX return -1, and then nothing is changed.
            int i = Unit.SendMessage(Memo.Handle, 187 /* EM_LINEINDEX */, Index, 0);
            if (i < 0)
                return;
            
            // Selects only the characters of the line, without its line break, so the replacement
            // keeps the line count.
            Unit.SendMessage(Memo.Handle, 177 /* EM_SETSEL */, i, i + Unit.SendMessage(Memo.Handle, 193 /* EM_LINELENGTH */, i, 0));
            
            Messages.Unit.SendTextMessage(Memo.Handle, 194 /* EM_REPLACESEL */, 0, S);
        }
        
        protected internal override void SetTextStr([In] string Value)
        {
            // Converts line breaks to CRLF before comparing. The length check runs first, and the
            // text is compared only when the lengths match, so setting identical text sends no
            // WM_SETTEXT and no change notification.
            string s = SysUtils.Unit.AdjustLineBreaks(Value, TTextLineBreakStyle.tlbsCRLF);
            if ((s?.Length ?? 0) != Memo.GetTextLen() || (s ?? "") != (Memo.Text ?? ""))
            {
                // A zero result from WM_SETTEXT means the control rejected the text, and this
                // raises an exception.
                if (Messages.Unit.SendTextMessage(Memo.Handle, Elrevia.Vcl.Messages.Unit.WM_SETTEXT, 0, s) == 0)
                    throw new EInvalidOperation(Consts.Unit.SInvalidMemoSize);
                Memo.Perform(Elrevia.Vcl.Controls.Unit.CM_TEXTCHANGED, 0, 0);
            }
        }
        
        /// <summary>
        /// Turns off redrawing while an update is in progress. When the update ends, it turns
        /// redrawing back on, sends CM_TEXTCHANGED once and repaints. Without a window it does
        /// nothing.
        /// </summary>
        protected internal override void SetUpdateState(bool Updating)
        {
            if (Memo.HandleAllocated())
            {
                Unit.SendMessage(Memo.Handle, Elrevia.Vcl.Messages.Unit.WM_SETREDRAW, !Updating ? 1 : 0, 0);
                if (!Updating)
                {
                    Memo.Perform(Elrevia.Vcl.Controls.Unit.CM_TEXTCHANGED, 0, 0);
                    Memo.Refresh();
                }
            }
        }
        
        public override void Clear()
        {
            Memo.Clear();
        }
        
        public override void Delete(int Index)
        {
            int i = Unit.SendMessage(Memo.Handle, 187 /* EM_LINEINDEX */, Index, 0);
            if (i < 0)
                return;
            int i2;
            i2 = Unit.SendMessage(Memo.Handle, 187 /* EM_LINEINDEX */, Index + 1, 0);
            if (i2 < 0)
                i2 = i + Unit.SendMessage(Memo.Handle, 193 /* EM_LINELENGTH */, i, 0);
            Unit.SendMessage(Memo.Handle, 177 /* EM_SETSEL */, i, i2);
            
            Messages.Unit.SendTextMessage(Memo.Handle, 194 /* EM_REPLACESEL */, 0, "");
        }
        
        public override void Insert(int Index, [In] string S)
        {
            if (Index < 0)
                return;
            
            int i = Unit.SendMessage(Memo.Handle, 187 /* EM_LINEINDEX */, Index, 0);
            string s;
            // When line Index exists, S plus CRLF goes in at its start. Otherwise CRLF plus S is
            // appended to the end of line Index - 1. For example, with "ab", inserting "cd" at 1
            // puts "\r\ncd" at offset 2. This step returns without inserting when line Index - 1
            // is missing or empty.
            if (i >= 0)
                s = S + "\r\n";
            else
            {
                i = Unit.SendMessage(Memo.Handle, 187 /* EM_LINEINDEX */, Index - 1, 0);
                if (i < 0)
                    return;
                int i2;
                i2 = Unit.SendMessage(Memo.Handle, 193 /* EM_LINELENGTH */, i, 0);
                if (i2 == 0)
                    return;
                i = i + i2;
                s = "\r\n" + S;
            }
            
            Unit.SendMessage(Memo.Handle, 177 /* EM_SETSEL */, i, i);
            
            Messages.Unit.SendTextMessage(Memo.Handle, 194 /* EM_REPLACESEL */, 0, s);
        }
        
        public TMemoStrings()
        {
        }
        
        /// <summary>
        /// Class-reference object for TMemoStrings, linked to the TStrings metaclass; its factory
        /// method creates a list with no memo bound.
        /// </summary>
        [ComVisible(false), CLSCompliant(false)]
        protected internal class MetaTMemoStrings : TStrings.MetaTStrings
        {
            public static TMemoStrings.MetaTMemoStrings Instance = new TMemoStrings.MetaTMemoStrings();
            
            public MetaTMemoStrings()
            {
                FInstanceTypeHandle = typeof(TMemoStrings).TypeHandle;
                
                FClassParent = Elrevia.Vcl.Classes.TStrings.MetaTStrings.Instance;
            }
            
            public override object __n44d8890f883820620ec58307()
            {
                var _result_ = new TMemoStrings();
                return _result_;
            }
        }
    }
}
