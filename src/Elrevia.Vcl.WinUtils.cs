/*
 * Declares a delegate for methods that take a TMessage by reference.
 */
using Elrevia.Vcl.Messages;

namespace Elrevia.Vcl.WinUtils
{
    public delegate void TWndMethod(ref TMessage Message);
}
