/*
 * Forces the system, messages, Windows and types units to initialize in that order, then calls an
 * Initialization hook with an empty body; it holds no state of its own.
 */
namespace Elrevia.Vcl.RichEdit
{
  public class Unit
  {
    static Unit()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
      Initialization();
    }
    public static void Initialization()
    {
    }
  }
}
