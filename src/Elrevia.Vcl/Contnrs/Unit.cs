/*
 * Holds a table of low-bit masks and, on first use of the type, runs the listed units' static
 * constructors before calling the empty Initialization method.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
namespace Elrevia.Vcl.Contnrs
{
	public class Unit
	{
		/// <summary>
		/// Entry n has the low n+1 bits set, so index 2 holds 7 (binary 111) and index 7 holds 255.
		/// </summary>
		internal static readonly byte[] cBucketMasks;
		static Unit()
		{
			cBucketMasks = new byte[] {
				1,
				3,
				7,
				15,
				31,
				63,
				127,
				255};
			// Running these constructors first means those units are already set up when
			// Initialization runs.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Math.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.RTLConsts.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
			Initialization();
		}
		public static void Initialization()
		{
		}
	}
}
