using Elrevia.Delphi.System;
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;

namespace Elrevia.Vcl.Classes
{
	public class TOwnedCollection : TCollection
	{
		internal MarshalByRefObject FOwner;

		protected internal override MarshalByRefObject GetOwner() => FOwner;

		public TOwnedCollection(MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItemClass))] TCollectionItem.fy ItemClass) : base(ItemClass) => FOwner = AOwner;

		static TOwnedCollection() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class pl : TCollection.fx
		{
			public static TOwnedCollection.pl aoi = new pl();

			public pl()
			{
				FInstanceTypeHandle = typeof(TOwnedCollection).TypeHandle;
				FClassParent = TCollection.fx.afc;
			}

			static pl() => RuntimeHelpers.RunClassConstructor(typeof(TOwnedCollection).TypeHandle);

			public virtual object __n44d8890f883820620ec58307(MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItemClass))] TCollectionItem.fy ItemClass) => new TOwnedCollection(AOwner, ItemClass);
		}
	}
}
