using System;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Windows
{
	/// <summary>Handle to a menu: marks a uint as an HMENU.</summary>
	public class HMENU : TUniqueTypeModifier
	{
		public new static Type GetImplType()
		{
			return typeof(uint);
		}
	}

	/// <summary>Handle to a bitmap: marks a uint as an HBITMAP.</summary>
	public class HBITMAP : TUniqueTypeModifier
	{
		public new static Type GetImplType()
		{
			return typeof(uint);
		}
	}

	/// <summary>Handle to a logical palette: marks a uint as an HPALETTE.</summary>
	public class HPALETTE : TUniqueTypeModifier
	{
		public new static Type GetImplType()
		{
			return typeof(uint);
		}
	}

	/// <summary>Handle to a registry key: marks a uint as an HKEY.</summary>
	public class HKEY : TUniqueTypeModifier
	{
		public new static Type GetImplType()
		{
			return typeof(uint);
		}
	}

	/// <summary>Handle to a region: marks a uint as an HRGN.</summary>
	public class HRGN : TUniqueTypeModifier
	{
		public new static Type GetImplType()
		{
			return typeof(uint);
		}
	}

	/// <summary>Handle to a enhanced metafile: marks a uint as an HENHMETAFILE.</summary>
	public class HENHMETAFILE : TUniqueTypeModifier
	{
		public new static Type GetImplType()
		{
			return typeof(uint);
		}
	}

	/// <summary>Handle to a pen: marks a uint as an HPEN.</summary>
	public class HPEN : TUniqueTypeModifier
	{
		public new static Type GetImplType()
		{
			return typeof(uint);
		}
	}
}
