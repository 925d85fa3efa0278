/*
 * A typed view of a message whose WParam holds a character in its low word and a 16-bit flag in
 * its high word, with a menu handle in LParam. User, MenuFlag and Menu read and write those parts
 * through accessors inherited from TWMNoParams. The nested metaclass names the TWMNoParams
 * metaclass as its parent and builds instances either empty or from a TMessage.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Messages;
namespace Elrevia.Vcl.Messages
{
    // TWMMenuChar
    public class TWMMenuChar : TWMNoParams
    {
        public class TWMMenuCharClass : TWMNoParams.MetaTWMNoParams
        {
            public static TWMMenuCharClass Instance = new TWMMenuCharClass();
            public TWMMenuCharClass() 
            {
                this.FInstanceTypeHandle = typeof(TWMMenuChar).TypeHandle;
                this.FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
            }
            public override object __n44d8890f883820620ec58307()
            {
                return new TWMMenuChar();
            }
            public override object __n44d8890f883820620ec58307(TMessage Message)
            {
                return new TWMMenuChar(Message);
            }
        }

        protected internal Char GetChar()
        {
            // The low word of WParam is cast directly to a char.
            return (char)WParamLo;
        }

        protected internal void SetChar(Char Value)
        {
            WParamLo = Value;
        }

        /// <summary>
        /// Hidden from the designer's property browser, as are MenuFlag and Menu.
        /// </summary>
        [Browsable(false)]
        public Char User
        {
            get
            {
                return GetChar();
            }
            set
            {
                SetChar(value);
            }
        }

        [Browsable(false)]
        public UInt16 MenuFlag
        {
            get
            {
                return GetWParamHi();
            }
            set
            {
                SetWParamHi(value);
            }
        }

        [Browsable(false)]
        public UInt32 Menu
        {
            // The HMENU attributes mark this UInt32 as a menu handle.
            [return: Elrevia.Vcl.Windows.HMENU]
            get
            {
                return GetLParamHMENU();
            }
            [param: Elrevia.Vcl.Windows.HMENU]
            set
            {
                SetLParamHMENU(value);
            }
        }

        public TWMMenuChar() : base()
        {
        }

        public TWMMenuChar(TMessage Message) : base(Message)
        {
        }
    }
}
