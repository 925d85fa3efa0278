/*
 * Type modifier whose GetImplType reports System.Object as the runtime type behind Variant.
 */
namespace Elrevia.Vcl.Variants
{
	using Elrevia.Delphi.System;
	using System;
	
	public class Variant : TUniqueTypeModifier
	{
		#region Methods
		public static Type GetImplType()
		{
			return typeof(object);
		}
		#endregion
		
		#region Constructors
		public Variant()
		{
		}
		#endregion
	}
}
