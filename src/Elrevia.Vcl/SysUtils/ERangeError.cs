using System;

namespace Elrevia.Vcl.SysUtils
{
    /// <summary>Raised when a value is out of the range of its type.</summary>
    public class ERangeError : Exception
    {
        public ERangeError()
        {
        }

        public ERangeError(string message) : base(message)
        {
        }

        public ERangeError(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
