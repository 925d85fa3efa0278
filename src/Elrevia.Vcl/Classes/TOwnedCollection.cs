/*
 * Extends TCollection with a stored owner: the constructor keeps AOwner in FOwner, and GetOwner
 * returns it, so owner lookups made through the base collection reach that object.
 * MetaTOwnedCollection describes the class, chains to the TCollection metaclass as its parent and
 * builds instances through its factory method.
 */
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

		public TOwnedCollection(MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItemClass))] TCollectionItem.MetaTCollectionItem ItemClass) : base(ItemClass) => FOwner = AOwner;

		/// <summary>
		/// Forces the Unit type initializer to run before this class is first used.
		/// </summary>
		static TOwnedCollection() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaTOwnedCollection : TCollection.MetaTCollection
		{
			public static TOwnedCollection.MetaTOwnedCollection Instance = new MetaTOwnedCollection();

			public MetaTOwnedCollection()
			{
				FInstanceTypeHandle = typeof(TOwnedCollection).TypeHandle;
				FClassParent = TCollection.MetaTCollection.Instance;
			}

			static MetaTOwnedCollection() => RuntimeHelpers.RunClassConstructor(typeof(TOwnedCollection).TypeHandle);

			public virtual object __n44d8890f883820620ec58307(MarshalByRefObject AOwner, [TAliasType(typeof(TCollectionItemClass))] TCollectionItem.MetaTCollectionItem ItemClass) => new TOwnedCollection(AOwner, ItemClass);
		}
	}
}
