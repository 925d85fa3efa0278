/*
 * Sends window messages through user32 SendMessage, marshalling strings and structures into
 * unmanaged memory passed as the lParam pointer. Each Send helper allocates with AllocHGlobal or
 * StringToHGlobalAuto, sends, and frees the memory in a finally block, so the buffer is released
 * even when the send or the marshalling throws. The Get variants copy what the window wrote back
 * into the caller's ref argument before freeing. UnwrapMessage separately maps a message object to
 * its TMessage.
 */
#pragma warning disable CS0626
namespace Elrevia.Vcl.Messages
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Security;
    using Elrevia.Delphi;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Types;
    using Elrevia.Vcl.SysConst;

    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Windows;

        public partial class Unit
        {
            [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage", SetLastError = false, ThrowOnUnmappableChar = false)] [SuppressUnmanagedCodeSecurity] internal extern static int SendMessage([HWND] uint hWnd, uint Msg, int wParam, int lParam);
            /// <summary>
            /// Pointer overload; the helpers below pass their unmanaged buffers through it, while
            /// the int overload carries plain values.
            /// </summary>
            [DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "SendMessage", SetLastError = false, ThrowOnUnmappableChar = false)] [SuppressUnmanagedCodeSecurity] internal extern static int SendMessage([HWND] uint hWnd, uint Msg, int wParam, IntPtr lParam);

            static Unit()
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);

                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);

                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);

                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysConst.Unit).TypeHandle);

                Initialization();
            }

            /// <summary>
            /// A TMessageCracker yields the message it wraps; any other object is cast with as, so
            /// a non-TMessage or null argument gives null.
            /// </summary>
            public static TMessage UnwrapMessage(object Message)
            {
                if (Message is TMessageCracker)
                    return (Message as TMessageCracker).OriginalMessage;
                else
                    return Message as TMessage;
            }

            public static int SendTextMessage([HWND] uint hWnd, uint Msg, int wParam, string lParam)
            {
                int result;
                IntPtr buffer;

                // The string is copied with a terminating null in the platform's default character
                // width, matching the Auto entry point.
                buffer = Marshal.StringToHGlobalAuto(lParam);
                try
                {
                    result = Elrevia.Vcl.Messages.Unit.SendMessage(hWnd, Msg, wParam, buffer);
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }

                return result;
            }

            public static int SendGetTextMessage([HWND] uint hWnd, uint Msg, int wParam, ref string lParam, [DefaultParameterValue(1024)] int BufferSize, [DefaultParameterValue(true)] bool ResultIsLen)
            {
                int result;
                IntPtr buffer;

                // One extra character leaves room for the terminator; with the default 1024 and
                // two-byte characters this is 2050 bytes.
                buffer = Marshal.AllocHGlobal((BufferSize + 1) * Marshal.SystemDefaultCharSize);
                try
                {
                    // The capacity goes into the buffer's first 16-bit word for messages that read
                    // the size from there; values above 32767 do not fit a short and wrap.
                    Marshal.WriteInt16(buffer, 0, (short)BufferSize);
                    result = Elrevia.Vcl.Messages.Unit.SendMessage(hWnd, Msg, wParam, buffer);
                    // With ResultIsLen the return value is taken as the number of characters
                    // copied; otherwise the text is read up to the first null.
                    if (ResultIsLen)
                        lParam = Marshal.PtrToStringAuto(buffer, result);
                    else
                        lParam = Marshal.PtrToStringAuto(buffer);
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }

                return result;
            }

            public static int SendStructMessage([HWND] uint Handle, uint Msg, int WParam, [In] object LParam)
            {
                int result;
                IntPtr buffer;

                buffer = Marshal.AllocHGlobal(Marshal.SizeOf(LParam));
                try
                {
                    // fDeleteOld is false because the fresh buffer holds no earlier structure;
                    // DestroyStructure in finally frees anything StructureToPtr allocated inside
                    // it, such as string fields.
                    Marshal.StructureToPtr(LParam, buffer, false);
                    result = Elrevia.Vcl.Messages.Unit.SendMessage(Handle, Msg, WParam, buffer);
                }
                finally
                {
                    Marshal.DestroyStructure(buffer, LParam.GetType());
                    Marshal.FreeHGlobal(buffer);
                }

                return result;
            }

            public static int SendGetStructMessage([HWND] uint Handle, uint Msg, int WParam, ref object LParam, [DefaultParameterValue(false)] bool InitFromLParam)
            {
                int result;
                uint size;
                IntPtr buffer;

                // The size comes from the current LParam's runtime type, so LParam must be a
                // non-null marshalable object of the expected structure.
                size = (uint)(Marshal.SizeOf(LParam));
                buffer = Marshal.AllocHGlobal((int)(size));
                try
                {
                    if (InitFromLParam)
                        Marshal.StructureToPtr(LParam, buffer, false);
                    result = Elrevia.Vcl.Messages.Unit.SendMessage(Handle, Msg, WParam, buffer);
                    // A new object of the same type is built from what the window wrote and
                    // replaces the caller's value.
                    LParam = Marshal.PtrToStructure(buffer, LParam.GetType());
                }
                finally
                {
                    Marshal.DestroyStructure(buffer, LParam.GetType());
                    Marshal.FreeHGlobal(buffer);
                }

                return result;
            }
            public static void Initialization()
            {
            }
        }
}

#pragma warning restore CS0626
