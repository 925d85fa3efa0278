/*
 * Alias type whose GetOriginalType reports TMetaClass as the underlying type.
 */
namespace Elrevia.Vcl.Classes
{
	using Elrevia.Delphi.System;
	using System;
	
	public class TPersistentClass : TAliasTypeBase
	{
		#region Methods
		public Type GetOriginalType()
		{
			return typeof(TMetaClass);
		}
		#endregion
		
		#region Constructors
		public TPersistentClass()
		{
		}
		#endregion
	}
}
