/*
 * Views a message as one that carries a point in its LParam. XPos and YPos read and write the low
 * and high 16-bit halves as signed shorts, and Pos packs both into a TSmallPoint. Every access
 * goes to the LParam, so nothing is cached.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Types;
using AppString = System.String;

namespace Elrevia.Vcl.Messages
{
	public class TWMPosition : TWMNoParams
	{
		protected internal TSmallPoint GetSmallPoint()
		{
			TSmallPoint TReturn;
			TReturn.X = XPos;
			TReturn.Y = YPos;
			return TReturn;
		}

		/// <summary>
		/// Writes X and then Y, each touching only its own half of the LParam.
		/// </summary>
		protected internal void SetSmallPoint(TSmallPoint Value)
		{
			XPos = Value.X;
			YPos = Value.Y;
		}

		[Browsable(false)]
		public short XPos
		{
			get
			{
				return GetLParamLoSmall();
			}

			[param: In]
			set
			{
				SetLParamLoSmall(value);
			}
		}

		[Browsable(false)]
		public short YPos
		{
			get
			{
				return GetLParamHiSmall();
			}

			[param: In]
			set
			{
				SetLParamHiSmall(value);
			}
		}

		[Browsable(false)]
		public TSmallPoint Pos
		{
			get
			{
				return GetSmallPoint();
			}

			set
			{
				SetSmallPoint(value);
			}
		}

		public TWMPosition() : base()
		{
		}

		public TWMPosition(TMessage Message) : base(Message)
		{
		}

		/// <summary>
		/// Metaclass with a shared instance parented to TWMNoParams; its factories create an empty
		/// message or one wrapping an existing TMessage.
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class TMetaclass : TWMNoParams.MetaTWMNoParams
		{
			public static TMetaclass __o__TWMPosition;
			public TMetaclass()
			{
				FInstanceTypeHandle = typeof(TWMPosition).TypeHandle;
				FClassParent = TWMNoParams.MetaTWMNoParams.Instance;
			}

			static TMetaclass()
			{
				__o__TWMPosition = new TMetaclass();
			}

			public override object __n44d8890f883820620ec58307()
			{
				return new TWMPosition();
			}

			public override object __n44d8890f883820620ec58307(TMessage Message)
			{
				return new TWMPosition(Message);
			}
		}
	}
}
