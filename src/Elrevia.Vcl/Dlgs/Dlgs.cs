/*
 * Runs the system unit's static constructor, then an empty Initialization hook.
 */
namespace Elrevia.Vcl.Dlgs
{
  public class Unit
  {
    static Unit()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      Initialization();
    }
    public static void Initialization()
    {
    }
  }
}
