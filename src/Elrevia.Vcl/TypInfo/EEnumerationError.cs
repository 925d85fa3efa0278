/*
 * Declares two exception classes, each paired with a nested Meta class. The static constructor of
 * each exception forces the TypInfo Unit class to initialize. The static constructor of each Meta
 * first sets the shared Instance, which records the exception type and the parent's meta Instance,
 * and then forces the exception's own static constructor. The three __n44d8890f883820620ec58307
 * overrides mirror the three constructors. Code that holds a Meta can therefore create the
 * matching exception with no message, with a message, or with a message and an inner exception.
 */
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.TypInfo
{
  /// <summary>Raised when a name or value is not an element of an enumeration or set type.</summary>
  public class EEnumerationError : EPropertyError
  {
    /// <summary>
    /// Runs the TypInfo Unit initialization before the first EEnumerationError is built or any of
    /// its static members is touched.
    /// </summary>
    static EEnumerationError()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
    }
    public EEnumerationError(): base()
    {
    }

    public EEnumerationError(System.String message): base(message)
    {
    }

    public EEnumerationError(System.String message, System.Exception innerException): base(message, innerException)
    {
    }

    [ComVisible(false), CLSCompliant(false)]
    public class Meta : EPropertyError.MetaEPropertyError {
      public static Meta Instance;
      /// <summary>
      /// FClassParent points at EPropertyError's meta Instance, matching the C# base class, so the
      /// chain of meta objects follows the exception hierarchy.
      /// </summary>
      public Meta() : base() { this.FInstanceTypeHandle = typeof(EEnumerationError).TypeHandle; this.FClassParent = EPropertyError.MetaEPropertyError.Instance; }
      static Meta()
      {
        // Assigns Instance first and only then forces the exception's static constructor, which in
        // turn runs the TypInfo Unit's.
        Instance = new Meta();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (EEnumerationError).TypeHandle);
      }
      /// <summary>
      /// Each override calls the constructor with the same parameters, so the message and the inner
      /// exception pass through unchanged.
      /// </summary>
      public override object __n44d8890f883820620ec58307() { return new EEnumerationError(); }
      public override object __n44d8890f883820620ec58307(System.String message) { return new EEnumerationError(message); }
      public override object __n44d8890f883820620ec58307(System.String message, System.Exception innerException) { return new EEnumerationError(message, innerException); }
    }
  }

  /// <summary>Raised when a method property's value cannot be made into a delegate of the event's type.</summary>
  public class EMethodPropertyDelegateError : EMethodPropertyError
  {
    /// <summary>
    /// Like EEnumerationError, this class forces the TypInfo Unit initialization on first use.
    /// </summary>
    static EMethodPropertyDelegateError()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
    }
    public EMethodPropertyDelegateError(): base()
    {
    }

    public EMethodPropertyDelegateError(System.String message): base(message)
    {
    }

    public EMethodPropertyDelegateError(System.String message, System.Exception innerException): base(message, innerException)
    {
    }

    [ComVisible(false), CLSCompliant(false)]
    public class Meta : EMethodPropertyError.MetaEMethodPropertyError {
      public static Meta Instance;
      /// <summary>
      /// Same pattern as EEnumerationError.Meta, except that the parent link is
      /// EMethodPropertyError's meta Instance.
      /// </summary>
      public Meta() : base() { this.FInstanceTypeHandle = typeof(EMethodPropertyDelegateError).TypeHandle; this.FClassParent = EMethodPropertyError.MetaEMethodPropertyError.Instance; }
      static Meta()
      {
        Instance = new Meta();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (EMethodPropertyDelegateError).TypeHandle);
      }
      /// <summary>
      /// These overrides mirror the three EMethodPropertyDelegateError constructors.
      /// </summary>
      public override object __n44d8890f883820620ec58307() { return new EMethodPropertyDelegateError(); }
      public override object __n44d8890f883820620ec58307(System.String message) { return new EMethodPropertyDelegateError(message); }
      public override object __n44d8890f883820620ec58307(System.String message, System.Exception innerException) { return new EMethodPropertyDelegateError(message, innerException); }
    }
  }
}
