/*
 * Holds three small positional style tables and, on type initialization, forces nine dependency
 * units to initialize in the listed order before calling an empty Initialization hook. Nothing in
 * the class reads the tables itself; they are indexed by position.
 */
namespace Elrevia.Vcl.ToolWin
{
  public class Unit
  {
    /// <summary>
    /// Three entries each, read by index; index 0 of both InnerStyles and OuterStyles is 0, so
    /// choosing it adds no bits.
    /// </summary>
    internal static readonly int[] InnerStyles = new int[]
      {0, 4, 8};
    internal static readonly int[] OuterStyles = new int[]
      {0, 1, 2};
    /// <summary>
    /// Two entries: index 0 gives a single set bit, index 1 gives 0.
    /// </summary>
    internal static readonly int[] Ctl3DStyles = new int[]
      {32768, 0};
    static Unit()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Types.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
      Initialization();
    }
    public static void Initialization()
    {
    }
  }
}
