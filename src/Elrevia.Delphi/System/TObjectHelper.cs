/*
 * Gives any CLR object TObject's class methods, taking the object as Self; a TMetaClass passed as
 * Self stands for the class it names, through ClassInfo and ClassOfSelf. Dispatch reads the
 * message number from the record. It looks up the handler through FindMessageMethod's cache and
 * calls it through Invoke, which unwraps reflection's exception wrapper.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Elrevia.Delphi.System
{
	/// <summary>Base of the class helpers: the helped instance is FInstance.</summary>
	public class TClassHelperBase
	{
		public object FInstance;

		public TClassHelperBase()
		{
		}
	}

	/// <summary>TObject's methods for any CLR object or metaclass.</summary>
	public class TObjectHelper : TClassHelperBase
	{
		/// <summary>
		/// Maps a type handle and message number to the handler MethodInfo. A null entry is cached
		/// too, and ContainsKey tells it apart from a missing key.
		/// </summary>
		private static readonly Hashtable FMessageMethods = new Hashtable();

		public TObjectHelper()
		{
		}

		private static TMetaClass ClassOfSelf(object Self)
		{
			return Self as TMetaClass ?? TMetaClass.ClassOf(Self?.GetType());
		}

		public static void Free(object Self)
		{
			(Self as IDisposable)?.Dispose();
		}

		public static TMetaClass ClassType(object Self)
		{
			// Unlike ClassInfo and ClassParent, this uses Self's own runtime type, so a metaclass
			// passed as Self gives the metaclass of its own metaclass type.
			return TMetaClass.ClassOf(Self.GetType());
		}

		public static string ClassName(object Self)
		{
			return ClassInfo(Self).Name;
		}

		public static bool ClassNameIs(object Self, string Name)
		{
			// Ordinal and case-insensitive, so "tobject" matches "TObject".
			return string.Compare(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase) == 0;
		}

		public static TMetaClass ClassParent(object Self)
		{
			return ClassOfSelf(Self).Parent();
		}

		public static Type ClassInfo(object Self)
		{
			return Self is TMetaClass ? ((TMetaClass)Self).InstanceType() : Self.GetType();
		}

		public static bool InheritsFrom(object Self, TMetaClass AClass)
		{
			if ((object)AClass == null || Self == null)
				return false;
			Type Ancestor = AClass.InstanceType();
			Type Current = ClassInfo(Self);
			// Covers the same class, a subclass, or an interface the class implements; for example
			// a List<int> inherits from a metaclass naming IList.
			return Current == Ancestor || Current.IsSubclassOf(Ancestor) || (Ancestor.IsInterface && Ancestor.IsAssignableFrom(Current));
		}

		public static MemberInfo MethodAddress(object Self, string AName)
		{
			return ClassInfo(Self).GetMethod(AName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase);
		}

		public static string MethodName(object Self, MemberInfo ACode)
		{
			return ACode != null ? ACode.Name : "";
		}

		public static object FieldAddress(object Self, string AName)
		{
			return ClassInfo(Self).GetField(AName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
		}

		/// <summary>
		/// Calls the method marked [MessageMethod] with the message's number, the most derived first,
		/// building the message record its parameter asks for; with none, the object's DefaultHandler.
		/// </summary>
		public static void Dispatch(object Self, ref object Message)
		{
			// Reads the number from a Msg field first, then a Msg property. With neither, Id is
			// null and Convert.ToInt32 gives 0, so the handler for message 0 is looked up.
			object Id = Message.GetType().GetField("Msg")?.GetValue(Message) ?? Message.GetType().GetProperty("Msg")?.GetValue(Message, null);
			MethodInfo Handler = FindMessageMethod(Self.GetType(), Convert.ToInt32(Id));
			object[] Args = new object[] { Message };
			if (Handler != null)
			{
				// A ref parameter has a by-ref type, whose element type is the record type; a
				// plain parameter has no element type, so the type itself is used.
				Type Param = Handler.GetParameters()[0].ParameterType.GetElementType() ?? Handler.GetParameters()[0].ParameterType;
				if (!Param.IsInstanceOfType(Message))
					Args[0] = Activator.CreateInstance(Param, Message);
				Invoke(Handler, Self, Args);
				// Only a handler that received the caller's own record type writes its changes
				// back; a converted record is dropped.
				if (Param.IsInstanceOfType(Message))
					Message = Args[0];
				return;
			}
			MethodInfo Default = Self.GetType().GetMethod("DefaultHandler", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
				new Type[] { typeof(object).MakeByRefType() }, null);
			if (Default != null)
			{
				Invoke(Default, Self, Args);
				Message = Args[0];
			}
		}

		private static void Invoke(MethodInfo Method, object Self, object[] Args)
		{
			try
			{
				Method.Invoke(Self, Args);
			}
			catch (TargetInvocationException E)
			{
				// Rethrows the handler's own exception with its stack trace kept, so callers never
				// see TargetInvocationException.
				global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(E.InnerException).Throw();
			}
		}

		private static MethodInfo FindMessageMethod(Type AType, int Msg)
		{
			object Key = AType.TypeHandle.Value.ToString() + ":" + Msg;
			lock (FMessageMethods)
			{
				if (FMessageMethods.ContainsKey(Key))
					return FMessageMethods[Key] as MethodInfo;
			}
			MethodInfo Result = null;
			// Starts at the most derived type and stops at the first match. Because the attribute
			// is read with inherit set, an override in a subclass is found before the method it
			// overrides.
			for (Type T = AType; T != null && Result == null; T = T.BaseType)
				foreach (MethodInfo M in T.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					MessageMethodAttribute A = Attribute.GetCustomAttribute(M, typeof(MessageMethodAttribute), true) as MessageMethodAttribute;
					if (A != null && A.ID == Msg && M.GetParameters().Length == 1)
					{
						Result = M;
						break;
					}
				}
			// Two threads may both search the same key; each stores the same result, so the later
			// write changes nothing.
			lock (FMessageMethods)
				FMessageMethods[Key] = Result;
			return Result;
		}
	}
}
