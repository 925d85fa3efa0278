/*
 * Wraps the Windows registry API in an object that holds one root key, one open current key with
 * its path, and an access mask. Paths go through IsRelative and GetBaseKey: absolute ones start
 * from RootKey, and relative ones start from the open key when there is one. Every typed Write
 * method, and the Read methods that fetch data, end in PutData or GetData, which always act on
 * CurrentKey. Helpers such as CopyValue, CopyKeys and DeleteKey therefore swap the current handle
 * with SetCurrentKey and put it back in finally blocks. Handles returned by GetKey must be closed
 * by the caller, while the current key is closed by CloseKey, ChangeKey or Dispose.
 */
using Elrevia.Delphi.System;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Registry
{
	public class TRegistry : IDisposable
	{
		/// <summary>
		/// Metaclass for TRegistry, with factory methods that build instances through either the
		/// parameterless constructor or the constructor that takes an access mask.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaTRegistry : TMetaClass
		{
			public static MetaTRegistry Instance;

			public MetaTRegistry()
			{
				FInstanceTypeHandle = typeof(TRegistry).TypeHandle;
			}

			/// <summary>
			/// Creates the shared Instance first, then forces TRegistry's static constructor to
			/// run, so that type is initialised before the metaclass is used.
			/// </summary>
			static MetaTRegistry()
			{
				Instance = new MetaTRegistry();
				RuntimeHelpers.RunClassConstructor(typeof(TRegistry).TypeHandle);
			}

			public virtual object __n44d8890f883820620ec58307()
			{
				TRegistry Result = default(TRegistry);
				Result = new TRegistry();
				return Result;
			}

			/// <summary>
			/// Builds a registry object whose FAccess is AAccess instead of the default
			/// KEY_ALL_ACCESS.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(uint AAccess)
			{
				TRegistry Result = default(TRegistry);
				Result = new TRegistry(AAccess);
				return Result;
			}
		}

		private const uint HKEY_CURRENT_USER = 0x80000001u;
		private const uint KEY_ALL_ACCESS = 0xF003Fu;
		private const uint KEY_READ = 0x20019u;
		private const uint KEY_READ_NO_NOTIFY = 0x20009u;
		private const uint KEY_QUERY_VALUE = 0x1u;

		/// <summary>
		/// Holds the handle of the open key together with its LazyWrite flag. A handle of 0 means
		/// no key is open.
		/// </summary>
		internal TRegKeyHandle FCurrentKey;
		internal uint FRootKey;
		internal string FCurrentPath;
		/// <summary>
		/// Set only by RegistryConnect. It tells SetRootKey that the current root handle came from
		/// a connection and must be closed before it is replaced.
		/// </summary>
		internal bool FCloseRootKey;
		/// <summary>
		/// Access mask that GetKey and OpenKey pass when opening keys. OpenKeyReadOnly overwrites
		/// it with whichever read mask worked.
		/// </summary>
		internal uint FAccess;
		protected internal bool Disposed_;

		/// <summary>
		/// Makes sure the class constructor of Unit has run before any TRegistry member is used.
		/// </summary>
		static TRegistry()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[return: Windows.HKEY]
		internal uint GetCurrentKey()
		{
			uint Result = 0;
			Result = FCurrentKey.Handle;
			return Result;
		}

		internal bool GetLazyWrite()
		{
			bool Result = false;
			Result = FCurrentKey.LazyWrite;
			return Result;
		}

		internal void SetLazyWrite(bool Value)
		{
			FCurrentKey.LazyWrite = Value;
		}

		/// <summary>
		/// When the root changes, a root handle obtained by RegistryConnect is closed first. The
		/// open key is then closed, because it was resolved against the old root. Setting the same
		/// value again does nothing.
		/// </summary>
		internal void SetRootKey([Windows.HKEY] uint Value)
		{
			if (RootKey != Value)
			{
				if (FCloseRootKey)
				{
					Windows.Unit.RegCloseKey(RootKey);
					FCloseRootKey = false;
				}
				FRootKey = Value;
				CloseKey();
			}
		}

		/// <summary>
		/// Takes ownership of the handle Value. The previous key is closed first, so it is flushed
		/// or released before being replaced. Callers must build Path beforehand, because CloseKey
		/// clears FCurrentPath.
		/// </summary>
		protected internal void ChangeKey([Windows.HKEY] uint Value, [In] string Path)
		{
			CloseKey();
			FCurrentKey.Handle = Value;
			FCurrentPath = Path;
		}

		[return: Windows.HKEY]
		protected internal uint GetBaseKey(bool Relative)
		{
			uint Result = 0;
			if ((CurrentKey == 0) || !Relative)
			{
				Result = RootKey;
			}
			else
			{
				Result = CurrentKey;
			}
			return Result;
		}

		/// <summary>
		/// Reads value Name from CurrentKey into Buffer. On entry BufSize is the capacity, and the
		/// API replaces it with the byte count actually written, which is returned. Any non-zero
		/// status raises ERegistryException naming the value. RegData receives the stored type,
		/// mapped to TRegDataType.
		/// </summary>
		protected internal int GetData([In] string Name, byte[] Buffer, uint BufSize, ref TRegDataType RegData)
		{
			int Result = 0;
			uint dwDataType = 0;
			if (Windows.Unit.RegQueryValueEx(CurrentKey, Name, IntPtr.Zero, out dwDataType, Buffer, ref BufSize) != 0)
			{
				throw ERegistryException.CreateFmt(ERegistryException.MetaERegistryException.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SRegGetDataFailed"), new object[] { Name });
			}
			Result = (int)BufSize;
			RegData = Registry.Unit.DataTypeToRegData((int)dwDataType);
			return Result;
		}

		[return: Windows.HKEY]
		protected internal uint GetKey([In] string Key)
		{
			uint Result = 0;
			bool Relative = false;
			string sKey = Key;
			Relative = Unit.IsRelative(sKey);
			if (!Relative)
			{
				Elrevia.Delphi.System.Unit.Delete(ref sKey, 1, 1);
			}
			Result = 0;
			Windows.Unit.RegOpenKeyEx(GetBaseKey(Relative), sKey, 0, FAccess, out Result);
			return Result;
		}

		/// <summary>
		/// Writes BufSize bytes of Buffer to Name under CurrentKey, with the registry type mapped
		/// from RegData. A failing status raises ERegistryException.
		/// </summary>
		protected internal void PutData([In] string Name, byte[] Buffer, int BufSize, TRegDataType RegData)
		{
			int dwType = Registry.Unit.RegDataToDataType(RegData);
			if (Windows.Unit.RegSetValueEx(CurrentKey, Name, 0, (uint)dwType, Buffer, (uint)BufSize) != 0)
			{
				throw ERegistryException.CreateFmt(ERegistryException.MetaERegistryException.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SRegSetDataFailed"), new object[] { Name });
			}
		}

		/// <summary>
		/// Replaces the handle without closing the previous one. The copy and delete helpers use it
		/// to borrow a handle for a moment, so every use must restore the saved handle.
		/// </summary>
		protected internal void SetCurrentKey([Windows.HKEY] uint Value)
		{
			FCurrentKey.Handle = Value;
		}

		public TRegistry()
		{
			// FCurrentKey must exist before RootKey is assigned, because SetRootKey calls
			// CloseKey, which reads CurrentKey.
			FCurrentKey = new TRegKeyHandle();
			RootKey = HKEY_CURRENT_USER;
			FAccess = KEY_ALL_ACCESS;
			LazyWrite = true;
		}

		public TRegistry(uint AAccess) : this()
		{
			FAccess = AAccess;
		}

		/// <summary>
		/// Runs once: it closes any open key and then stops finalisation of the handle wrapper.
		/// Later calls do nothing.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				CloseKey();
				GC.SuppressFinalize(FCurrentKey);
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Flushes before closing only when LazyWrite is false. It then resets the handle to 0 and
		/// the path to empty. If no key is open, it does nothing.
		/// </summary>
		public void CloseKey()
		{
			if (CurrentKey != 0)
			{
				if (LazyWrite)
				{
					Windows.Unit.RegCloseKey(CurrentKey);
				}
				else
				{
					Windows.Unit.RegFlushKey(CurrentKey);
					Windows.Unit.RegCloseKey(CurrentKey);
				}
				FCurrentKey.Handle = 0;
				FCurrentPath = "";
			}
		}

		/// <summary>
		/// Creates Key, including any missing parents the API creates, with KEY_ALL_ACCESS. It
		/// closes the new handle at once, so the current key is unchanged. It returns true on
		/// success and raises ERegistryException on failure, so false is never returned.
		/// </summary>
		public bool CreateKey([In] string Key)
		{
			bool Result = false;
			uint Key2 = 0;
			bool Relative = false;
			string sKey = Key;
			Relative = Unit.IsRelative(sKey);
			if (!Relative)
			{
				Elrevia.Delphi.System.Unit.Delete(ref sKey, 1, 1);
			}
			uint dwDummy;
			Result = Windows.Unit.RegCreateKeyEx(GetBaseKey(Relative), sKey, 0, IntPtr.Zero, 0, KEY_ALL_ACCESS, IntPtr.Zero, out Key2, out dwDummy) == 0;
			if (Result)
			{
				Windows.Unit.RegCloseKey(Key2);
			}
			else
			{
				throw ERegistryException.CreateFmt(ERegistryException.MetaERegistryException.Instance, Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), "Elrevia.Vcl.RTLConsts:SRegCreateFailed"), new object[] { Key });
			}
			return Result;
		}

		/// <summary>
		/// Deletes Key and everything below it. While each child is deleted, the key is made
		/// current so that child names resolve relative to it. The original current key is restored
		/// in the finally block before the key itself is removed.
		/// </summary>
		public bool DeleteKey([In] string Key)
		{
			bool Result = false;
			bool Relative = false;
			int I = 0;
			uint Len = 0;
			uint CurKey = 0;
			uint SaveKey = 0;
			string S = Key;
			Relative = Unit.IsRelative(S);
			if (!Relative)
			{
				Elrevia.Delphi.System.Unit.Delete(ref S, 1, 1);
			}
			SaveKey = CurrentKey;
			CurKey = GetKey(Key);
			TRegKeyInfo Info = new TRegKeyInfo();
			if (CurKey != 0)
			{
				try
				{
					SetCurrentKey(CurKey);
					if (GetKeyInfo(ref Info))
					{
						StringBuilder Buffer = new StringBuilder((int)(Info.MaxSubKeyLen + 1));
						// Subkeys are enumerated from the last index down to 0. Deleting a child
						// then never shifts the index of a child still to be visited.
						for (I = (int)(Info.NumSubKeys - 1); I >= 0; I--)
						{
							// RegEnumKeyEx overwrites Len with the length it read, so the capacity
							// is reloaded on every pass.
							Len = (uint)Buffer.Capacity;
							if (Windows.Unit.RegEnumKeyEx(CurKey, (uint)I, Buffer, ref Len, IntPtr.Zero, null, IntPtr.Zero, IntPtr.Zero) == 0)
							{
								DeleteKey(Buffer.ToString());
							}
						}
					}
				}
				finally
				{
					SetCurrentKey(SaveKey);
					Windows.Unit.RegCloseKey(CurKey);
				}
			}
			Result = Windows.Unit.RegDeleteKey(GetBaseKey(Relative), S) == 0;
			return Result;
		}

		public bool DeleteValue([In] string Name)
		{
			bool Result = false;
			Result = Windows.Unit.RegDeleteValue(CurrentKey, Name) == 0;
			return Result;
		}

		/// <summary>
		/// Queries with no data buffer, so only the type and the required size come back.
		/// Value.RegData is set even when the query fails. Value.DataSize goes in as the buffer
		/// size, which is 0 for a freshly constructed record.
		/// </summary>
		public bool GetDataInfo([In] string ValueName, ref TRegDataInfo Value)
		{
			bool Result = false;
			uint dwType = 0;
			Result = Windows.Unit.RegQueryValueEx(CurrentKey, ValueName, IntPtr.Zero, out dwType, IntPtr.Zero, ref Value.DataSize) == 0;
			Value.RegData = Registry.Unit.DataTypeToRegData((int)dwType);
			return Result;
		}

		/// <summary>
		/// Returns -1 when the value cannot be queried, so a missing value can be told apart from
		/// one of length 0.
		/// </summary>
		public int GetDataSize([In] string ValueName)
		{
			int Result = 0;
			TRegDataInfo Info = new TRegDataInfo();
			if (GetDataInfo(ValueName, ref Info))
			{
				Result = (int)Info.DataSize;
			}
			else
			{
				Result = -1;
			}
			return Result;
		}

		public TRegDataType GetDataType([In] string ValueName)
		{
			TRegDataType Result = default(TRegDataType);
			TRegDataInfo Info = new TRegDataInfo();
			if (GetDataInfo(ValueName, ref Info))
			{
				Result = Info.RegData;
			}
			else
			{
				Result = TRegDataType.rdUnknown;
			}
			return Result;
		}

		/// <summary>
		/// Fills Value from RegQueryInfoKey on CurrentKey. When SysLocale.FarEast is set and
		/// Win32Platform equals 2, both maximum name lengths are doubled: for example, MaxSubKeyLen
		/// 10 becomes 20.
		/// </summary>
		public bool GetKeyInfo(ref TRegKeyInfo Value)
		{
			bool Result = false;
			Result = Windows.Unit.RegQueryInfoKey(CurrentKey, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, ref Value.NumSubKeys, ref Value.MaxSubKeyLen, IntPtr.Zero, out Value.NumValues, out Value.MaxValueLen, out Value.MaxDataLen, IntPtr.Zero, out Value.FileTime) == 0;
			if (SysUtils.Unit.SysLocale.FarEast)
			{
				if (SysUtils.Unit.Win32Platform == 2)
				{
					Value.MaxSubKeyLen = Value.MaxSubKeyLen + Value.MaxSubKeyLen;
					Value.MaxValueLen = Value.MaxValueLen + Value.MaxValueLen;
				}
			}
			return Result;
		}

		/// <summary>
		/// Clears Strings first, so the list stays empty if the key cannot be queried. The buffer
		/// holds one character more than the longest subkey name reported.
		/// </summary>
		public void GetKeyNames(Classes.TStrings Strings)
		{
			Strings.Clear();
			StringBuilder Buffer = null;
			int I = 0;
			int Cnt = 0;
			uint L = 0;
			TRegKeyInfo Info = new TRegKeyInfo();
			if (GetKeyInfo(ref Info))
			{
				Buffer = new StringBuilder((int)(Info.MaxSubKeyLen + 1));
				Cnt = (int)Info.NumSubKeys;
				for (I = 0; I < Cnt; I++)
				{
					L = (uint)Buffer.Capacity;
					Windows.Unit.RegEnumKeyEx(CurrentKey, (uint)I, Buffer, ref L, IntPtr.Zero, null, IntPtr.Zero, IntPtr.Zero);
					Strings.Add(Buffer.ToString());
				}
			}
		}

		/// <summary>
		/// Works like GetKeyNames, but lists value names sized by MaxValueLen.
		/// </summary>
		public void GetValueNames(Classes.TStrings Strings)
		{
			Strings.Clear();
			StringBuilder Buffer = null;
			int I = 0;
			int Cnt = 0;
			uint L = 0;
			TRegKeyInfo Info = new TRegKeyInfo();
			if (GetKeyInfo(ref Info))
			{
				Buffer = new StringBuilder((int)(Info.MaxValueLen + 1));
				Cnt = (int)Info.NumValues;
				for (I = 0; I < Cnt; I++)
				{
					L = (uint)Buffer.Capacity;
					Windows.Unit.RegEnumValue(CurrentKey, (uint)I, Buffer, ref L, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
					Strings.Add(Buffer.ToString());
				}
			}
		}

		public bool HasSubKeys()
		{
			TRegKeyInfo Info = new TRegKeyInfo();
			return GetKeyInfo(ref Info) && (Info.NumSubKeys > 0);
		}

		/// <summary>
		/// Tests for Key by opening it with KEY_READ_NO_NOTIFY instead of FAccess. The mask is
		/// restored in finally, even if GetKey throws.
		/// </summary>
		public bool KeyExists([In] string Key)
		{
			bool Result = false;
			uint SaveKeyType = FAccess;
			try
			{
				FAccess = KEY_READ_NO_NOTIFY;
				uint Key2 = 0;
				Key2 = GetKey(Key);
				if (Key2 != 0)
				{
					Windows.Unit.RegCloseKey(Key2);
				}
				Result = Key2 != 0;
			}
			finally
			{
				FAccess = SaveKeyType;
			}
			return Result;
		}

		/// <summary>
		/// Always loads under RootKey, even for a relative path, and does not change the current
		/// key.
		/// </summary>
		public bool LoadKey([In] string Key, [In] string FileName)
		{
			bool Result = false;
			string sKey = Key;
			if (!Unit.IsRelative(sKey))
			{
				Elrevia.Delphi.System.Unit.Delete(ref sKey, 1, 1);
			}
			Result = Windows.Unit.RegLoadKey(RootKey, sKey, FileName) == 0;
			return Result;
		}

		/// <summary>
		/// Does nothing unless OldName exists and NewName does not. It copies the values first and
		/// then the subkeys recursively into the created key, and deletes OldName only when Delete
		/// is true. Both temporary handles are closed in finally blocks.
		/// </summary>
		public void MoveKey([In] string OldName, [In] string NewName, bool Delete)
		{
			if (KeyExists(OldName) && !KeyExists(NewName))
			{
				uint Src = 0;
				Src = GetKey(OldName);
				if (Src != 0)
				{
					try
					{
						CreateKey(NewName);
						uint Dest = 0;
						Dest = GetKey(NewName);
						if (Dest != 0)
						{
							try
							{
								CopyValues(this, Src, Dest);
								CopyKeys(this, Src, Dest);
								if (Delete)
								{
									DeleteKey(OldName);
								}
							}
							finally
							{
								Windows.Unit.RegCloseKey(Dest);
							}
						}
					}
					finally
					{
						Windows.Unit.RegCloseKey(Src);
					}
				}
			}
		}

		/// <summary>
		/// Opens Key as the new current key, creating it only when CanCreate is true and the path
		/// is not empty. An empty path always goes through RegOpenKeyEx.
		/// </summary>
		public bool OpenKey([In] string Key, bool CanCreate)
		{
			bool Result = false;
			uint dwDummy = 0;
			bool Relative = false;
			string sKey = Key;
			Relative = Unit.IsRelative(sKey);
			if (!Relative)
			{
				Elrevia.Delphi.System.Unit.Delete(ref sKey, 1, 1);
			}
			uint Key2 = 0;
			if (!CanCreate || (Elrevia.Delphi.System.Unit.WStrCmp(sKey, "") == 0))
			{
				Result = Windows.Unit.RegOpenKeyEx(GetBaseKey(Relative), sKey, 0, FAccess, out Key2) == 0;
			}
			else
			{
				Result = Windows.Unit.RegCreateKeyEx(GetBaseKey(Relative), sKey, 0, IntPtr.Zero, 0, FAccess, IntPtr.Zero, out Key2, out dwDummy) == 0;
			}
			if (Result)
			{
				// The full path must be built before ChangeKey, which clears CurrentPath. For
				// example, with "Software" open, the relative key "App" becomes "Software\App".
				if ((CurrentKey != 0) && Relative)
				{
					sKey = CurrentPath + "\\" + sKey;
				}
				ChangeKey(Key2, sKey);
			}
			return Result;
		}

		/// <summary>
		/// Tries three masks in turn, KEY_READ, then KEY_READ_NO_NOTIFY, then KEY_QUERY_VALUE. The
		/// first mask that opens the key is stored in FAccess, so later GetKey calls use the same
		/// rights. If all three fail, the current key is left untouched.
		/// </summary>
		public bool OpenKeyReadOnly([In] string Key)
		{
			bool Result = false;
			uint LHKey = 0;
			bool Relative = false;
			string LKey = Key;
			Relative = Unit.IsRelative(LKey);
			if (!Relative)
			{
				Elrevia.Delphi.System.Unit.Delete(ref LKey, 1, 1);
			}
			Result = Windows.Unit.RegOpenKeyEx(GetBaseKey(Relative), LKey, 0, KEY_READ, out LHKey) == 0;
			if (Result)
			{
				FAccess = KEY_READ;
				if ((CurrentKey != 0) && Relative)
				{
					LKey = CurrentPath + "\\" + LKey;
				}
				ChangeKey(LHKey, LKey);
			}
			else
			{
				Result = Windows.Unit.RegOpenKeyEx(GetBaseKey(Relative), LKey, 0, KEY_READ_NO_NOTIFY, out LHKey) == 0;
				if (Result)
				{
					FAccess = KEY_READ_NO_NOTIFY;
					if ((CurrentKey != 0) && Relative)
					{
						LKey = CurrentPath + "\\" + LKey;
					}
					ChangeKey(LHKey, LKey);
				}
				else
				{
					Result = Windows.Unit.RegOpenKeyEx(GetBaseKey(Relative), LKey, 0, KEY_QUERY_VALUE, out LHKey) == 0;
					if (Result)
					{
						FAccess = KEY_QUERY_VALUE;
						if ((CurrentKey != 0) && Relative)
						{
							LKey = CurrentPath + "\\" + LKey;
						}
						ChangeKey(LHKey, LKey);
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// Reads exactly 8 bytes. A value whose type is not rdBinary or whose size is not 8 is
		/// passed to ReadError.
		/// </summary>
		public Currency ReadCurrency([In] string Name)
		{
			Currency Result = default(Currency);
			int Size = 0;
			byte[] Buffer = new byte[8];
			TRegDataType RegData = default(TRegDataType);
			Size = GetData(Name, Buffer, 8, ref RegData);
			Result = Currency.FromBytes(Buffer);
			if ((RegData != TRegDataType.rdBinary) || (Size != 8))
			{
				Registry.Unit.ReadError(Name);
			}
			return Result;
		}

		/// <summary>
		/// Returns the size the value reports, or 0 if it cannot be queried. Only rdBinary or
		/// rdUnknown data that fits in BufSize is copied. For example, a 20-byte value with BufSize
		/// 16 goes to ReadError.
		/// </summary>
		public int ReadBinaryData([In] string Name, byte[] Buffer, int BufSize)
		{
			int Result = 0;
			TRegDataInfo Info = new TRegDataInfo();
			if (GetDataInfo(Name, ref Info))
			{
				Result = (int)Info.DataSize;
				TRegDataType RegData = Info.RegData;
				if (((RegData == TRegDataType.rdBinary) || (RegData == TRegDataType.rdUnknown)) && (Result <= BufSize))
				{
					GetData(Name, Buffer, (uint)Result, ref RegData);
				}
				else
				{
					Registry.Unit.ReadError(Name);
				}
			}
			else
			{
				Result = 0;
			}
			return Result;
		}

		public bool ReadBool([In] string Name)
		{
			bool Result = false;
			// Any non-zero stored integer reads as true. For example, 2 gives true.
			Result = ReadInteger(Name) != 0;
			return Result;
		}

		public TDateTime ReadDate([In] string Name)
		{
			TDateTime Result = default(TDateTime);
			Result = ReadDateTime(Name);
			return Result;
		}

		public TDateTime ReadDateTime([In] string Name)
		{
			TDateTime Result = default(TDateTime);
			Result = (TDateTime)ReadFloat(Name);
			return Result;
		}

		public double ReadFloat([In] string Name)
		{
			double Result = 0;
			int Size = 0;
			byte[] Buffer = new byte[8];
			TRegDataType RegData = default(TRegDataType);
			Size = GetData(Name, Buffer, 8, ref RegData);
			Result = BitConverter.ToDouble(Buffer, 0);
			if ((RegData != TRegDataType.rdBinary) || (Size != 8))
			{
				Registry.Unit.ReadError(Name);
			}
			return Result;
		}

		/// <summary>
		/// Only the type is checked, not the size. A value that is not rdInteger is passed to
		/// ReadError.
		/// </summary>
		public int ReadInteger([In] string Name)
		{
			int Result = 0;
			byte[] Buffer = new byte[4];
			TRegDataType RegData = default(TRegDataType);
			GetData(Name, Buffer, 4, ref RegData);
			Result = BitConverter.ToInt32(Buffer, 0);
			if (RegData != TRegDataType.rdInteger)
			{
				Registry.Unit.ReadError(Name);
			}
			return Result;
		}

		/// <summary>
		/// An empty or missing value gives "". Otherwise one byte is trimmed from the end of the
		/// data before it is converted with PlatformStringOf.
		/// </summary>
		public string ReadString([In] string Name)
		{
			string Result = "";
			int Size = GetDataSize(Name);
			if (Size > 0)
			{
				byte[] Buffer = new byte[Size];
				TRegDataType RegData = default(TRegDataType);
				GetData(Name, Buffer, (uint)Size, ref RegData);
				if ((RegData == TRegDataType.rdString) || (RegData == TRegDataType.rdExpandString))
				{
					Array.Resize(ref Buffer, Size - 1);
					Result = Elrevia.Delphi.System.Unit.PlatformStringOf(Buffer);
				}
				else
				{
					Registry.Unit.ReadError(Name);
				}
			}
			else
			{
				Result = "";
			}
			return Result;
		}

		public TDateTime ReadTime([In] string Name)
		{
			TDateTime Result = default(TDateTime);
			Result = ReadDateTime(Name);
			return Result;
		}

		/// <summary>
		/// Connects to the named machine's hive for the current RootKey and makes the returned
		/// handle the new root. FCloseRootKey is set after the assignment, so a later root change
		/// closes this remote handle.
		/// </summary>
		public bool RegistryConnect([In] string UNCName)
		{
			bool Result = false;
			Result = Windows.Unit.RegConnectRegistry(UNCName, RootKey, out uint TempKey) == 0;
			if (Result)
			{
				RootKey = TempKey;
				FCloseRootKey = true;
			}
			return Result;
		}

		/// <summary>
		/// Works only when OldName exists and NewName does not. A value with no data is left as it
		/// is. The data is read, the old value is deleted, and the data is then written under
		/// NewName with the same type.
		/// </summary>
		public void RenameValue([In] string OldName, [In] string NewName)
		{
			int Len = 0;
			TRegDataType RegData = default(TRegDataType);
			byte[] Data = null;
			if (ValueExists(OldName) && !ValueExists(NewName))
			{
				Len = GetDataSize(OldName);
				if (Len > 0)
				{
					Data = new byte[Len];
					Len = GetData(OldName, Data, (uint)Len, ref RegData);
					DeleteValue(OldName);
					PutData(NewName, Data, Len, RegData);
				}
			}
		}

		public bool ReplaceKey([In] string Key, [In] string FileName, [In] string BackUpFileName)
		{
			bool Result = false;
			bool Relative = false;
			string sKey = Key;
			Relative = Unit.IsRelative(sKey);
			if (!Relative)
			{
				Elrevia.Delphi.System.Unit.Delete(ref sKey, 1, 1);
			}
			Result = Windows.Unit.RegReplaceKey(GetBaseKey(Relative), sKey, FileName, BackUpFileName) == 0;
			return Result;
		}

		/// <summary>
		/// Opens Key with FAccess, restores the file into it, and closes the handle in finally. If
		/// Key cannot be opened, it returns false without calling the API.
		/// </summary>
		public bool RestoreKey([In] string Key, [In] string FileName)
		{
			bool Result = false;
			uint Key2 = 0;
			Result = false;
			Key2 = GetKey(Key);
			if (Key2 != 0)
			{
				try
				{
					Result = Windows.Unit.RegRestoreKey(Key2, FileName, 0) == 0;
				}
				finally
				{
					Windows.Unit.RegCloseKey(Key2);
				}
			}
			return Result;
		}

		public bool SaveKey([In] string Key, [In] string FileName)
		{
			bool Result = false;
			uint Key2 = 0;
			Result = false;
			Key2 = GetKey(Key);
			if (Key2 != 0)
			{
				try
				{
					Result = Windows.Unit.RegSaveKey(Key2, FileName, IntPtr.Zero) == 0;
				}
				finally
				{
					Windows.Unit.RegCloseKey(Key2);
				}
			}
			return Result;
		}

		/// <summary>
		/// Like LoadKey, this always acts under RootKey and not under the open key.
		/// </summary>
		public bool UnLoadKey([In] string Key)
		{
			bool Result = false;
			string sKey = Key;
			if (!Unit.IsRelative(sKey))
			{
				Elrevia.Delphi.System.Unit.Delete(ref sKey, 1, 1);
			}
			Result = Windows.Unit.RegUnLoadKey(RootKey, sKey) == 0;
			return Result;
		}

		public bool ValueExists([In] string Name)
		{
			bool Result = false;
			TRegDataInfo Info = new TRegDataInfo();
			Result = GetDataInfo(Name, ref Info);
			return Result;
		}

		public void WriteCurrency([In] string Name, Currency Value)
		{
			PutData(Name, Currency.ToBytes(Value), 8, TRegDataType.rdBinary);
		}

		public void WriteBinaryData([In] string Name, byte[] Buffer, int BufSize)
		{
			PutData(Name, Buffer, BufSize, TRegDataType.rdBinary);
		}

		public void WriteBool([In] string Name, bool Value)
		{
			WriteInteger(Name, Value ? 1 : 0);
		}

		public void WriteDate([In] string Name, TDateTime Value)
		{
			WriteDateTime(Name, Value);
		}

		public void WriteDateTime([In] string Name, TDateTime Value)
		{
			WriteFloat(Name, (double)Value);
		}

		public void WriteFloat([In] string Name, double Value)
		{
			PutData(Name, BitConverter.GetBytes(Value), 8, TRegDataType.rdBinary);
		}

		public void WriteInteger([In] string Name, int Value)
		{
			PutData(Name, BitConverter.GetBytes(Value), 4, TRegDataType.rdInteger);
		}

		public void WriteString([In] string Name, [In] string Value)
		{
			byte[] Buffer = Elrevia.Delphi.System.Unit.PlatformBytesOf(Value);
			// A null byte array is written as a value of length 0.
			PutData(Name, Buffer, Buffer != null ? Buffer.Length : 0, TRegDataType.rdString);
		}

		public void WriteExpandString([In] string Name, [In] string Value)
		{
			byte[] Buffer = Elrevia.Delphi.System.Unit.PlatformBytesOf(Value);
			PutData(Name, Buffer, Buffer != null ? Buffer.Length : 0, TRegDataType.rdExpandString);
		}

		public void WriteTime([In] string Name, TDateTime Value)
		{
			WriteDateTime(Name, Value);
		}

		[Browsable(false)]
		public uint CurrentKey
		{
			[return: Windows.HKEY]
			get { return GetCurrentKey(); }
		}

		[Browsable(false)]
		public string CurrentPath
		{
			get { return FCurrentPath; }
		}

		[Browsable(false)]
		public bool LazyWrite
		{
			get { return GetLazyWrite(); }
			set { SetLazyWrite(value); }
		}

		[Browsable(false)]
		public uint RootKey
		{
			[return: Windows.HKEY]
			get { return FRootKey; }
			[param: Windows.HKEY]
			set { SetRootKey(value); }
		}

		[Browsable(false)]
		public uint Access
		{
			get { return FAccess; }
			set { FAccess = value; }
		}

		/// <summary>
		/// Copies one value between two handles by pointing CurrentKey first at SrcKey for GetData
		/// and then at DestKey for PutData. Each switch is undone in its own finally block. Values
		/// with no data are not copied.
		/// </summary>
		private static void CopyValue([In] TRegistry Self, [Windows.HKEY] uint SrcKey, [Windows.HKEY] uint DestKey, [In] string Name)
		{
			int Size = 0;
			uint Save = 0;
			uint Save2 = 0;
			byte[] Data = null;
			TRegDataType DataType = default(TRegDataType);
			Save = Self.CurrentKey;
			Self.SetCurrentKey(SrcKey);
			try
			{
				Size = Self.GetDataSize(Name);
				if (Size > 0)
				{
					Data = new byte[Size];
					Size = Self.GetData(Name, Data, (uint)Size, ref DataType);
					Save2 = Self.CurrentKey;
					Self.SetCurrentKey(DestKey);
					try
					{
						Self.PutData(Name, Data, Size, DataType);
					}
					finally
					{
						Self.SetCurrentKey(Save2);
					}
				}
			}
			finally
			{
				Self.SetCurrentKey(Save);
			}
		}

		/// <summary>
		/// Copies the default value, named by the empty string, first, and then each enumerated
		/// value name. A name whose enumeration call fails is skipped. The caller's current key is
		/// restored on exit.
		/// </summary>
		private static void CopyValues([In] TRegistry Self, [Windows.HKEY] uint SrcKey, [Windows.HKEY] uint DestKey)
		{
			int I = 0;
			StringBuilder Buffer = null;
			int Cnt = 0;
			uint Save = 0;
			uint L = 0;
			TRegKeyInfo Info = new TRegKeyInfo();
			Save = Self.CurrentKey;
			Self.SetCurrentKey(SrcKey);
			try
			{
				if (Self.GetKeyInfo(ref Info))
				{
					CopyValue(Self, SrcKey, DestKey, "");
					Buffer = new StringBuilder((int)(Info.MaxValueLen + 1));
					Cnt = (int)Info.NumValues;
					for (I = 0; I < Cnt; I++)
					{
						L = (uint)Buffer.Capacity;
						if (Windows.Unit.RegEnumValue(SrcKey, (uint)I, Buffer, ref L, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) == 0)
						{
							CopyValue(Self, SrcKey, DestKey, Buffer.ToString());
						}
					}
				}
			}
			finally
			{
				Self.SetCurrentKey(Save);
			}
		}

		/// <summary>
		/// Recursively copies the subkeys of SrcKey. Each child is opened relative to SrcKey while
		/// it is current, and then created and opened under DestKey while that is current. Its
		/// values and children are then copied, and both child handles are closed in finally
		/// blocks.
		/// </summary>
		private static void CopyKeys([In] TRegistry Self, [Windows.HKEY] uint SrcKey, [Windows.HKEY] uint DestKey)
		{
			int I = 0;
			StringBuilder Buffer = null;
			int Cnt = 0;
			uint Key = 0;
			uint Save = 0;
			uint Save2 = 0;
			uint Len;
			TRegKeyInfo Info = new TRegKeyInfo();
			Save = Self.CurrentKey;
			Self.SetCurrentKey(SrcKey);
			try
			{
				if (Self.GetKeyInfo(ref Info))
				{
					Buffer = new StringBuilder((int)(Info.MaxSubKeyLen + 1));
					Cnt = (int)Info.NumSubKeys;
					for (I = 0; I < Cnt; I++)
					{
						// Reset on each pass, because the enumeration call overwrites Len with the
						// length of the name it returned.
						Len = Info.MaxSubKeyLen + 1;
						if (Windows.Unit.RegEnumKeyEx(SrcKey, (uint)I, Buffer, ref Len, IntPtr.Zero, null, IntPtr.Zero, IntPtr.Zero) == 0)
						{
							Key = Self.GetKey(Buffer.ToString());
							if (Key != 0)
							{
								try
								{
									Save2 = Self.CurrentKey;
									Self.SetCurrentKey(DestKey);
									try
									{
										Self.CreateKey(Buffer.ToString());
										uint Dest = 0;
										Dest = Self.GetKey(Buffer.ToString());
										try
										{
											CopyValues(Self, Key, Dest);
											CopyKeys(Self, Key, Dest);
										}
										finally
										{
											Windows.Unit.RegCloseKey(Dest);
										}
									}
									finally
									{
										Self.SetCurrentKey(Save2);
									}
								}
								finally
								{
									Windows.Unit.RegCloseKey(Key);
								}
							}
						}
					}
				}
			}
			finally
			{
				Self.SetCurrentKey(Save);
			}
		}

		/// <summary>
		/// These members forward object-model services such as class name, parent, type info,
		/// method and field lookup and message dispatch to TObjectHelper.
		/// </summary>
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasType(typeof(TClass))]
		public TMetaClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		public static string ClassName(MetaTRegistry Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(MetaTRegistry Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: TAliasType(typeof(TClass))]
		public static TMetaClass ClassParent(MetaTRegistry Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static Type ClassInfo(MetaTRegistry Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(MetaTRegistry Self, TMetaClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static MemberInfo MethodAddress(MetaTRegistry Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(MetaTRegistry Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
