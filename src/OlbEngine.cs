/*
 * Declares P/Invoke bindings to the native OlbEng.dll for backups, restores, rule and index
 * enumeration, account login, settings and callback registration, all using the Cdecl convention
 * and Unicode strings. Most entry points are exposed directly as public static externs, while the
 * login and settings imports are private and reached only through small wrappers. Native calls
 * that fill in text take a StringBuilder plus a size passed by ref. GetErrStr and GetKeyValue call
 * once more with a larger buffer when the first call returns the too-small status. Callback
 * delegates are handed to the Set...Callback functions so that native code can call back into
 * managed code.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace Velbeza.Shared
{
	public class OlbEngine
	{
		/// <summary>
		/// Every DllImport in the class resolves against this one library name, so renaming or
		/// relocating the DLL means changing only this constant.
		/// </summary>
		const string DLL_NAME = "OlbEng.dll";

		/// <summary>
		/// GetErrStr and GetKeyValue compare the native result against this status to decide
		/// whether to enlarge the StringBuilder and call again. It is declared uint so it matches
		/// the uint results directly.
		/// </summary>
		const uint ERR_BUFFER_TOO_SMALL = 0x2000089A;

		/// <summary>
		/// The callback signatures carry UnmanagedFunctionPointer with Cdecl so the marshalled
		/// function pointer matches the convention of the native imports. On 32-bit x86 a mismatch
		/// would unbalance the stack on return.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.U4)]
		public delegate uint CancelCheckDelegate();

		/// <summary>
		/// The delegate passed here becomes a native function pointer. Managed code has to keep a
		/// reference to it while the callback stays registered, because the pointer alone does not
		/// stop the garbage collector from collecting the delegate.
		/// </summary>
		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint SetCancelCheckCallback( CancelCheckDelegate cb);

		/// <summary>
		/// reason is a signed 32-bit code and directory and file arrive as wide strings. byteCount
		/// is unsigned 64-bit, while deltaByteCount is signed 64-bit and so can carry a negative
		/// value.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.U4)]
		public delegate uint ScanDelegate([MarshalAs(UnmanagedType.I4)] int reason,
			[MarshalAs(UnmanagedType.LPWStr)] string directory,
			[MarshalAs(UnmanagedType.LPWStr)] string file,
			[MarshalAs(UnmanagedType.U8)] ulong byteCount,
			[MarshalAs(UnmanagedType.I8)] long deltaByteCount);
		/// <summary>
		/// Public field that can hold a ScanDelegate instance; a field like this keeps a delegate
		/// reachable after it is passed to SetScanCallback.
		/// </summary>
		public ScanDelegate ScanEvent;

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint SetScanCallback(ScanDelegate cb);

		/// <summary>
		/// Both byte counters are unsigned 64-bit, so sizes above 4 GB pass through without
		/// truncation.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.U4)]
		public delegate uint TransferDelegate([MarshalAs(UnmanagedType.I4)] int phase,
			[MarshalAs(UnmanagedType.U8)] ulong bytesToTransfer,
			[MarshalAs(UnmanagedType.U8)] ulong bytesCompleted);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint SetTransferCallback(TransferDelegate cb);

		/// <summary>
		/// Receives a path and a native uint error code, which can be passed to GetErrStr to get
		/// its text.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
		[return: MarshalAs(UnmanagedType.U4)]
		public delegate uint FailedFileDelegate([MarshalAs(UnmanagedType.LPWStr)] string pathname,
			[MarshalAs(UnmanagedType.U4)] uint errcode);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint SetFailedFileCallback(FailedFileDelegate cb);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint RunBackup();

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint GetBackupProfileCount(ref uint count);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint GetBackupProfile(uint index, ref string name);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern ulong GetBackupFileCount();

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint RunRestore(string path);

		/// <summary>
		/// Without a MarshalAs attribute, the bool marshals as a 4-byte Win32 BOOL, so the native
		/// side must expect a 32-bit value.
		/// </summary>
		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint RunOverwriteRestore(string path, bool overwrite);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint RestoreListReset();

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint RestoreListAdd(ulong fileId, uint fileRev);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint RuleAdd(int type, string path);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint RuleResetEnumeration();

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint RuleGetNext(ref int type,
			[MarshalAs(UnmanagedType.LPWStr)] StringBuilder path,
			ref int pathAmt);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint RuleStat(ref ulong fileCount, ref ulong byteCount, ref ulong deltaByteCount);

		/// <summary>
		/// The file record comes back through ref parameters. shortName alone is marshalled as
		/// LPStr, an 8-bit ANSI string, while the long name and directory are wide strings, and
		/// directorySize carries the directory buffer length by ref.
		/// </summary>
		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint IndexGetNextFile(ref ulong index,
			ref uint fileAttributes,
			ref ulong createDateTime,
			ref ulong accessDateTime,
			ref ulong writeDateTime,
			ref ulong size,
			[MarshalAs(UnmanagedType.LPStr)] StringBuilder shortName,
			[MarshalAs(UnmanagedType.LPWStr)] StringBuilder longFileName,
			ref ulong backupDateTime,
			ref int fileState,
			[MarshalAs(UnmanagedType.LPWStr)] StringBuilder directory,
			ref int directorySize);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint IndexResetEnumeration();

		/// <summary>
		/// Kept private; callers reach it through AcctLogin.
		/// </summary>
		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern uint AccountLogin(string username, string password);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint UnpackRestorePackage([MarshalAs(UnmanagedType.LPWStr)] string packagePath,
			[MarshalAs(UnmanagedType.LPWStr)] string unpackPath);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint GetErrorString(uint error,
			[MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer,
			ref int bufferSize);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint SetRegistryPath([MarshalAs(UnmanagedType.LPWStr)] string path);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint SetAppDataPath([MarshalAs(UnmanagedType.LPWStr)] string path);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint SetBackupUrl([MarshalAs(UnmanagedType.LPWStr)] string url);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint SetWebServicesHost([MarshalAs(UnmanagedType.LPWStr)] string host);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint SetWebServicesUrl([MarshalAs(UnmanagedType.LPWStr)] string url);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern uint SetBackupSetName([MarshalAs(UnmanagedType.LPWStr)] string name);

		/// <summary>
		/// Private like AccountLogin; GetKeyValue wraps its buffer handling, and SetKeyValue
		/// forwards to SetSettings.
		/// </summary>
		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern uint GetSettings([MarshalAs(UnmanagedType.LPWStr)] string section,
			[MarshalAs(UnmanagedType.LPWStr)] string key,
			[MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer,
			ref int bufferSize);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		private static extern void SetSettings([MarshalAs(UnmanagedType.LPWStr)] string section,
			[MarshalAs(UnmanagedType.LPWStr)] string key,
			[MarshalAs(UnmanagedType.LPWStr)] string value);

		[DllImport(DLL_NAME, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
		public static extern void SetBandwidthThrottle(uint bwThrottle);

		/// <summary>
		/// Starts with a 500-character buffer and passes its size by ref. When the native call
		/// returns ERR_BUFFER_TOO_SMALL, the code relies on bufferSize having been updated, grows
		/// Capacity to it and calls once more. For example, a reported size of 800 gives an
		/// 800-character buffer for the second call. The second status is not inspected, and
		/// whatever the buffer holds is returned.
		/// </summary>
		public static string GetErrStr(uint code)
		{
			int bufferSize = 500;
			StringBuilder buffer = new StringBuilder(bufferSize);
			uint result = GetErrorString(code, buffer, ref bufferSize);
			if (result == ERR_BUFFER_TOO_SMALL)
			{
				buffer.Capacity = bufferSize;
				result = GetErrorString(code, buffer, ref bufferSize);
			}
			return buffer.ToString();
		}

		/// <summary>
		/// Uses the same two-attempt pattern as GetErrStr, reading the value stored under the given
		/// section and key. The status of the second call is likewise not examined before the
		/// buffer text is returned.
		/// </summary>
		public static string GetKeyValue(string section, string key)
		{
			int bufferSize = 500;
			StringBuilder buffer = new StringBuilder(bufferSize);
			uint result = GetSettings(section, key, buffer, ref bufferSize);
			if (result == ERR_BUFFER_TOO_SMALL)
			{
				buffer.Capacity = bufferSize;
				result = GetSettings(section, key, buffer, ref bufferSize);
			}
			return buffer.ToString();
		}

		/// <summary>
		/// Thin forwarder; SetSettings returns nothing, so there is no status for the caller to
		/// check.
		/// </summary>
		public static void SetKeyValue(string section, string key, string value)
		{
			SetSettings(section, key, value);
		}

		/// <summary>
		/// Public entry point for the private AccountLogin import, returning its uint status
		/// unchanged.
		/// </summary>
		public static uint AcctLogin(string username, string password)
		{
			return AccountLogin(username, password);
		}

		/// <summary>
		/// Returns the default object hash, so hashing stays identical to the base class.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
