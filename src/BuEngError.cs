/*
 * Defines the program's shared integer error codes and turns any code into message text or a
 * resource key. Each custom code is NonMicrosoftBit OR'd with a small offset, so custom values
 * start at 0x20000000 and values below it are left to operating system error numbers. The offsets
 * come in blocks per subsystem, with unused numbers between blocks. GetString and GetFormattedCode
 * split a code the same way: zero, a value below NonMicrosoftBit, or a custom value whose offset
 * becomes the decimal suffix of a "BuEng_" key. GetString turns that split into text through the
 * BuEngStrings resources or Win32Exception, while GetFormattedCode only builds the identifier, so
 * the two agree for every code.
 */
namespace Velbeza.Shared
{
	using System.Collections.Generic;
	using System.Text;
	using System.Resources;
	using System.ComponentModel;

	/// <summary>
	/// Holds only constants and static methods, with no instance state, so it can be used without
	/// creating an instance. Every offset OR'd with NonMicrosoftBit is far below 0x20000000 and
	/// never has that bit set, so the OR works like addition, and subtracting NonMicrosoftBit gives
	/// the offset back. GetString depends on that to find each code's "BuEng_&lt;offset&gt;"
	/// resource entry.
	/// </summary>
	public class BuEngError
	{

		// custom error code that designates that
		// the facility code is not derived from Microsoft
		// see 'code' parameter of SetError() function
		public const int NonMicrosoftBit          = 0x20000000;

		// predefined flags
		//
		public const int NoError				  = (NonMicrosoftBit | 0x0000);
		/// <summary>
		/// Offsets 1 through 8 of this flag group are consecutive. Displayed is 0x20000001
		/// (536870913) and turns into the key "BuEng_1", and UnknownError at the end of the group
		/// turns into "BuEng_8". NoError above has offset 0, so its key is "BuEng_0", the same key
		/// GetString and GetFormattedCode use for a plain zero.
		/// </summary>
		public const int Displayed				  = (NonMicrosoftBit | 0x0001);
		public const int UserCancel				  = (NonMicrosoftBit | 0x0002);
		public const int Test					  = (NonMicrosoftBit | 0x0003);
		public const int Literal				  = (NonMicrosoftBit | 0x0004);
		/// <summary>
		/// IsHResult is 0x20000005 (536870917), key "BuEng_5". Like every constant here it is a
		/// plain number, and nothing in this class checks it or treats it differently from the
		/// other custom codes.
		/// </summary>
		public const int IsHResult				  = (NonMicrosoftBit | 0x0005);
		/// <summary>
		/// BadErrorCode (offset 6, key "BuEng_6") and BadErrCode in the general group (offset 0x65,
		/// key "BuEng_101") are two different values despite their similar names, so swapping one
		/// for the other picks a different message.
		/// </summary>
		public const int BadErrorCode			  = (NonMicrosoftBit | 0x0006);
		public const int BadHResult				  = (NonMicrosoftBit | 0x0007);
		public const int UnknownError			  = (NonMicrosoftBit | 0x0008);

		// general error codes
		//
		public const int NoMemory				  = (NonMicrosoftBit | 0x0064);   // 536871012
		public const int BadErrCode				  = (NonMicrosoftBit | 0x0065);   // 536871013
		public const int SignedChar				  = (NonMicrosoftBit | 0x0066);   // 536871014
		/// <summary>
		/// The general group runs from 0x64 (100) to 0x66 (102) and then resumes at 0x68 (104). No
		/// constant uses offset 103, so these constants never produce the key "BuEng_103".
		/// </summary>
		public const int NotImplemented			  = (NonMicrosoftBit | 0x0068);
		public const int BadParam				  = (NonMicrosoftBit | 0x0069);
		/// <summary>
		/// BadRegistryKey is 0x2000006a (536871018) and maps to "BuEng_106". The resource key uses
		/// the decimal form of the offset, never the hex digits in the source.
		/// </summary>
		public const int BadRegistryKey			  = (NonMicrosoftBit | 0x006a);
		public const int BadPathname			  = (NonMicrosoftBit | 0x006b);
		public const int InitCriticalSection	  = (NonMicrosoftBit | 0x006c);
		public const int RegRead				  = (NonMicrosoftBit | 0x006d);
		public const int RegWrite				  = (NonMicrosoftBit | 0x006e);
		/// <summary>
		/// Offsets 0x6d to 0x72 (109 to 114) cover the registry failures. The Server and Redirector
		/// blocks further down declare their own registry-related codes with different offsets.
		/// </summary>
		public const int RegElementNotFound		  = (NonMicrosoftBit | 0x006f);
		public const int RegInvalidRootKey		  = (NonMicrosoftBit | 0x0070);
		public const int RegInvalidHost			  = (NonMicrosoftBit | 0x0071);
		public const int RegConnectFailed		  = (NonMicrosoftBit | 0x0072);
		/// <summary>
		/// ShouldNotGetHere ends the dense part of the general group at 0x73 (115). The next three
		/// codes jump to 0xaf (175), so offsets 116 to 174 are not used by any constant in this
		/// group.
		/// </summary>
		public const int ShouldNotGetHere		  = (NonMicrosoftBit | 0x0073);
		/// <summary>
		/// IniEntryNotFound (offset 175, key "BuEng_175") differs from Ini_EntryNotFound in the Ini
		/// block (offset 1200, key "BuEng_1200"). The two names differ only by an underscore.
		/// </summary>
		public const int IniEntryNotFound		  = (NonMicrosoftBit | 0x00af);
		public const int IniEntryOutOfRange		  = (NonMicrosoftBit | 0x00b0);
		/// <summary>
		/// RenameFailed is 0x200000b1 (536871089), key "BuEng_177". Ini_Rename in the Ini block is
		/// a separate value (offset 1210).
		/// </summary>
		public const int RenameFailed			  = (NonMicrosoftBit | 0x00b1);

		// standard library error codes
		//
		public const int Std_UnexpectedException  = (NonMicrosoftBit | 0x029a);
		/// <summary>
		/// The standard library block starts at 0x29a (666) and runs without breaks to Std_BadAlloc
		/// at 0x2a5 (677). Std_Exception is 0x2000029b, which is 536871579 in decimal, and looks up
		/// "BuEng_667".
		/// </summary>
		public const int Std_Exception			  = (NonMicrosoftBit | 0x029b);
		public const int Std_LogicError			  = (NonMicrosoftBit | 0x029c);
		public const int Std_DomainError		  = (NonMicrosoftBit | 0x029d);
		public const int Std_InvalidArgument	  = (NonMicrosoftBit | 0x029e);
		public const int Std_LengthError		  = (NonMicrosoftBit | 0x029f);
		/// <summary>
		/// Std_OutOfRange is offset 0x2a0 (672), key "BuEng_672". It has no link to
		/// IniEntryOutOfRange in the general group, which is offset 176.
		/// </summary>
		public const int Std_OutOfRange			  = (NonMicrosoftBit | 0x02a0);
		public const int Std_RuntimeError		  = (NonMicrosoftBit | 0x02a1);
		public const int Std_OverflowError		  = (NonMicrosoftBit | 0x02a2);
		public const int Std_UnderflowError		  = (NonMicrosoftBit | 0x02a3);
		public const int Std_RangeError			  = (NonMicrosoftBit | 0x02a4);
		/// <summary>
		/// Std_BadAlloc (offset 677) is one of several out-of-memory style codes. NoMemory is 100,
		/// ENG_NotEnoughMemory 2202, BCV_NotEnoughMemory 2401 and SETUP_OutOfMemory 4154, and each
		/// looks up its own resource entry.
		/// </summary>
		public const int Std_BadAlloc			  = (NonMicrosoftBit | 0x02a5);

		// communications error codes
		//
		public const int Comm_LostLink                              = (NonMicrosoftBit | 0x03e9);
		/// <summary>
		/// The communications block starts at 0x3e9 (1001) with Comm_LostLink. Comm_Timeout follows
		/// at 0x3ea (1002) with key "BuEng_1002". Offsets 1003 and 1004 are not assigned, so the
		/// next constant is 1005.
		/// </summary>
		public const int Comm_Timeout                               = (NonMicrosoftBit | 0x03ea);
		public const int Comm_ReceivedFilenameMismatch              = (NonMicrosoftBit | 0x03ed);
		public const int Comm_HangUp                                = (NonMicrosoftBit | 0x03ee);
		public const int Comm_PortInit                              = (NonMicrosoftBit | 0x03ef);
		/// <summary>
		/// Comm_ConnectionNotAllowed jumps to 0x3f2 (1010), leaving 1008 and 1009 unassigned. The
		/// block then runs without breaks to Comm_BadCmdState2 at 0x3f7 (1015).
		/// </summary>
		public const int Comm_ConnectionNotAllowed                  = (NonMicrosoftBit | 0x03f2);	// the current tcp/ip connection type is different then the one that data will be remitted on
		public const int Comm_RemoteError							= (NonMicrosoftBit | 0x03f3);	// installation error
		public const int Comm_CPFileNotFound						= (NonMicrosoftBit | 0x03f4);	// unable to open cp file
		public const int Comm_GetOSVersion							= (NonMicrosoftBit | 0x03f5);	// unable to get os
		/// <summary>
		/// Comm_BadCmdState1 and Comm_BadCmdState2 (offsets 1014 and 1015) differ only by their
		/// numeric suffix. Their trailing comments give the only difference, so each needs its own
		/// resource text.
		/// </summary>
		public const int Comm_BadCmdState1							= (NonMicrosoftBit | 0x03f6);	// unexpected cmd state - file id not yet valid
		public const int Comm_BadCmdState2							= (NonMicrosoftBit | 0x03f7);	// unexpected cmd state - attempting to read beyond file

		// Telnet related error codes
		//
		public const int Comm_TelnetLoginTimeout                    = (NonMicrosoftBit | 0x041a);
		/// <summary>
		/// The Telnet block begins at 0x41a (1050). Comm_TelnetLogin is 0x41b (1051), key
		/// "BuEng_1051". It keeps the Comm_ prefix even though it sits in a separate numeric block.
		/// </summary>
		public const int Comm_TelnetLogin                           = (NonMicrosoftBit | 0x041b);
		public const int Comm_TelnetUserName                        = (NonMicrosoftBit | 0x041c);
		/// <summary>
		/// Offset 0x41d (1053) is not assigned, so Comm_TelnetBackupServer is 0x41e (1054) directly
		/// after Comm_TelnetUserName at 1052.
		/// </summary>
		public const int Comm_TelnetBackupServer                    = (NonMicrosoftBit | 0x041e);
		/// <summary>
		/// Comm_MultInstance is 0x41f (1055) and sits inside the Telnet block, although its name
		/// does not mention Telnet.
		/// </summary>
		public const int Comm_MultInstance                          = (NonMicrosoftBit | 0x041f);
		public const int Comm_TelnetRegServer                       = (NonMicrosoftBit | 0x0420);
		public const int Comm_TelnetRegServerBusy                   = (NonMicrosoftBit | 0x0421);
		public const int Comm_TelnetBackupServerBusy                = (NonMicrosoftBit | 0x0422);
		public const int Comm_NewAccount                            = (NonMicrosoftBit | 0x0423);
		/// <summary>
		/// Comm_InvalidAccountID (1060) and Comm_InvalidMachineID (1061) have counterparts with the
		/// same wording in the RPC block (RPC_InvalidAccountID 2010, RPC_InvalidMachineID 2012) and
		/// in the engine block (ENG_InvalidMachineID 2254). All are different values.
		/// </summary>
		public const int Comm_InvalidAccountID                      = (NonMicrosoftBit | 0x0424);
		public const int Comm_InvalidMachineID                      = (NonMicrosoftBit | 0x0425);
		public const int Comm_TelnetNotAllowed						= (NonMicrosoftBit | 0x0426);
		/// <summary>
		/// Comm_ConnectionType ends the Telnet block at 0x427 (1063). The Ini block has a similar
		/// Ini_BadConnectionType at 1211.
		/// </summary>
		public const int Comm_ConnectionType						= (NonMicrosoftBit | 0x0427);

		// Web RPC error codes
		//
		public const int WRPC_BeginThreadFailed                     = (NonMicrosoftBit | 0x044c);
		/// <summary>
		/// The Web RPC block fills every offset from 0x44c (1100) to 0x46a (1130), 31 codes with no
		/// breaks. WRPC_WebLibOpenFailed is 0x2000044d, key "BuEng_1101".
		/// </summary>
		public const int WRPC_WebLibOpenFailed                      = (NonMicrosoftBit | 0x044d);
		public const int WRPC_UrlOpenFailed                         = (NonMicrosoftBit | 0x044e);
		public const int WRPC_InternetReadFailed                    = (NonMicrosoftBit | 0x044f);
		public const int WRPC_InvalidReturnedData                   = (NonMicrosoftBit | 0x0450);
		/// <summary>
		/// WRPC_MissingData_ID (1105), WRPC_MissingData_Upgrade (1116) and
		/// WRPC_MissingData_GetProducts (1127) share a prefix but are separate values, each with
		/// its own resource entry.
		/// </summary>
		public const int WRPC_MissingData_ID                        = (NonMicrosoftBit | 0x0451);
		public const int WRPC_RegWriteFailed                        = (NonMicrosoftBit | 0x0452);
		public const int WRPC_AccountNameExists                     = (NonMicrosoftBit | 0x0453);
		public const int WRPC_UnspecifiedDbError                    = (NonMicrosoftBit | 0x0454);
		public const int WRPC_ServiceNotFound                       = (NonMicrosoftBit | 0x0455);
		public const int WRPC_BadPassword                           = (NonMicrosoftBit | 0x0456);
		public const int WRPC_ServiceInactive                       = (NonMicrosoftBit | 0x0457);
		public const int WRPC_InvalidMigSource                      = (NonMicrosoftBit | 0x0458);
		public const int WRPC_CreateDLFileFailed                    = (NonMicrosoftBit | 0x0459);
		/// <summary>
		/// WRPC_BadParam is offset 0x45a (1114), not the general BadParam (0x69, 105). A caller
		/// that switches between them changes which "BuEng_" entry is shown.
		/// </summary>
		public const int WRPC_BadParam                              = (NonMicrosoftBit | 0x045a);
		public const int WRPC_WriteDLFileFailed                     = (NonMicrosoftBit | 0x045b);
		public const int WRPC_MissingData_Upgrade                   = (NonMicrosoftBit | 0x045c);
		public const int WRPC_UnknownSerialNumber                   = (NonMicrosoftBit | 0x045d);
		public const int WRPC_UsedSerialNumber                      = (NonMicrosoftBit | 0x045e);
		/// <summary>
		/// WRPC_InvalidSerialNumber is offset 0x45f (1119). The DBLibrary block's
		/// SQL_InvalidSerialNum is a separate value at 0xb59 (2905).
		/// </summary>
		public const int WRPC_InvalidSerialNumber                   = (NonMicrosoftBit | 0x045f);
		public const int WRPC_AccountNotFoundForHint                = (NonMicrosoftBit | 0x0460);
		public const int WRPC_EmailFailedForHint                    = (NonMicrosoftBit | 0x0461);
		public const int WRPC_GetContentLengthFailed                = (NonMicrosoftBit | 0x0462);
		public const int WRPC_UnknownOpNum                          = (NonMicrosoftBit | 0x0463);
		public const int WRPC_NoProductsReturned                    = (NonMicrosoftBit | 0x0464);
		public const int WRPC_AllProductsRequireSn                  = (NonMicrosoftBit | 0x0465);
		public const int WRPC_AllProductsFiltered                   = (NonMicrosoftBit | 0x0466);
		public const int WRPC_MissingData_GetProducts               = (NonMicrosoftBit | 0x0467);
		public const int WRPC_CCNotAccepted                         = (NonMicrosoftBit | 0x0468);
		public const int WRPC_NotAbleToProcessCC                    = (NonMicrosoftBit | 0x0469);
		/// <summary>
		/// WRPC_CCInvalidAddress closes the Web RPC block at 0x46a (1130). The next block starts at
		/// 1200, so offsets 1131 to 1199 are not assigned.
		/// </summary>
		public const int WRPC_CCInvalidAddress                      = (NonMicrosoftBit | 0x046a);

		// Ini file error codes
		//
		public const int Ini_EntryNotFound                          = (NonMicrosoftBit | 0x04b0);
		/// <summary>
		/// The Ini block starts at 0x4b0 (1200) and runs without breaks to 0x4bd (1213).
		/// Ini_PositiveNumberExpected is 0x200004b1, key "BuEng_1201".
		/// </summary>
		public const int Ini_PositiveNumberExpected                 = (NonMicrosoftBit | 0x04b1);
		public const int Ini_EntryTooLong                           = (NonMicrosoftBit | 0x04b2);
		public const int Ini_ModemGeneral_BadFlowControl            = (NonMicrosoftBit | 0x04b3);
		public const int Ini_ModemGeneral_BadParity                 = (NonMicrosoftBit | 0x04b4);
		public const int Ini_ModemGeneral_BadDOS16550FifoLevel      = (NonMicrosoftBit | 0x04b5);
		public const int Ini_PhoneNumber                            = (NonMicrosoftBit | 0x04b6);
		public const int Ini_PaymentMethod                          = (NonMicrosoftBit | 0x04b7);
		/// <summary>
		/// Ini_Write, Ini_Delete and Ini_Rename take offsets 1208, 1209 and 1210 in a row.
		/// </summary>
		public const int Ini_Write                                  = (NonMicrosoftBit | 0x04b8);
		public const int Ini_Delete                                 = (NonMicrosoftBit | 0x04b9);
		public const int Ini_Rename                                 = (NonMicrosoftBit | 0x04ba);
		public const int Ini_BadConnectionType						= (NonMicrosoftBit | 0x04bb);
		/// <summary>
		/// Ini_DUNLoginDecrypt (1212) and Ini_DUNLoginEncrypt (1213) are the last two Ini codes.
		/// The Cryptograph block near the end has its own codes at 3950 and 3951.
		/// </summary>
		public const int Ini_DUNLoginDecrypt						= (NonMicrosoftBit | 0x04bc);
		public const int Ini_DUNLoginEncrypt						= (NonMicrosoftBit | 0x04bd);

		// Queue-related exceptions
		//
		public const int Q_MakeShutdownEvent                        = (NonMicrosoftBit | 0x06a4);
		/// <summary>
		/// The queue block starts at 0x6a4 (1700) with Q_MakeShutdownEvent. Q_MakeSema is 0x6a5
		/// (1701), key "BuEng_1701". The block ends at Q_RecTooBig, 0x6ab (1707).
		/// </summary>
		public const int Q_MakeSema                                 = (NonMicrosoftBit | 0x06a5);
		public const int Q_Full                                     = (NonMicrosoftBit | 0x06a6);
		public const int Q_ReleaseSema                              = (NonMicrosoftBit | 0x06a7);
		public const int Q_RemoveShutdown                           = (NonMicrosoftBit | 0x06a8);
		public const int Q_RemoveWait                               = (NonMicrosoftBit | 0x06a9);
		public const int Q_BadRecSeq                                = (NonMicrosoftBit | 0x06aa);
		/// <summary>
		/// Q_RecTooBig is the largest queue offset, 1707. The server block resumes at 1800.
		/// </summary>
		public const int Q_RecTooBig                                = (NonMicrosoftBit | 0x06ab);

		// Server error codes
		//
		public const int Server_ReadingDHKeyFile                    = (NonMicrosoftBit | 0x0708);
		/// <summary>
		/// The server block starts at 0x708 (1800) with Server_ReadingDHKeyFile.
		/// Server_InitEventLog is 0x709 (1801) and maps to "BuEng_1801".
		/// </summary>
		public const int Server_InitEventLog                        = (NonMicrosoftBit | 0x0709);
		/// <summary>
		/// Server_TooManyUsers1 (0x70a, 1802) and Server_TooManyUsers2 (0x710, 1808) are distinct
		/// codes with separate resource keys, even though their names differ only by the suffix.
		/// </summary>
		public const int Server_TooManyUsers1                       = (NonMicrosoftBit | 0x070a);
		public const int Server_SocketInit                          = (NonMicrosoftBit | 0x070b);
		public const int Server_ConfigIniFile                       = (NonMicrosoftBit | 0x070c);
		public const int Server_LogRemoverThread                    = (NonMicrosoftBit | 0x070d);
		public const int Server_BadRegistryAddr                     = (NonMicrosoftBit | 0x070e);
		public const int Server_BadRegistryKey                      = (NonMicrosoftBit | 0x070f);
		public const int Server_TooManyUsers2                       = (NonMicrosoftBit | 0x0710);
		/// <summary>
		/// The server block jumps from 0x710 (1808) to 0x71c (1820), so offsets 1809 to 1819 are
		/// not assigned.
		/// </summary>
		public const int Server_StartSCDisp                         = (NonMicrosoftBit | 0x071c);   // Service Control Dispatcher
		public const int Server_SetServiceStatus                    = (NonMicrosoftBit | 0x071d);

		// RPC level error codes
		public const int RPC_AlreadyLoggedIn                        = (NonMicrosoftBit | 0x07d0);
		/// <summary>
		/// The RPC block starts at 0x7d0 (2000) with RPC_AlreadyLoggedIn. RPC_APIVersionMismatch is
		/// 0x7d1 (2001), key "BuEng_2001". That differs from RPC_APIVersionMismatch_New at 0x7f5
		/// (2037).
		/// </summary>
		public const int RPC_APIVersionMismatch                     = (NonMicrosoftBit | 0x07d1);
		public const int RPC_MustBeLoggedIn                         = (NonMicrosoftBit | 0x07d2);
		public const int RPC_UploadFile                             = (NonMicrosoftBit | 0x07d3);
		public const int RPC_DownloadFile                           = (NonMicrosoftBit | 0x07d4);
		public const int RPC_FileSize                               = (NonMicrosoftBit | 0x07d5);
		public const int RPC_WrongPassword                          = (NonMicrosoftBit | 0x07d6);
		public const int RPC_CreateDir                              = (NonMicrosoftBit | 0x07d7);
		/// <summary>
		/// Offset 0x7d8 (2008) is not assigned, so RPC_BadEncryptionCookie is 0x7d9 (2009), right
		/// after RPC_CreateDir at 2007.
		/// </summary>
		public const int RPC_BadEncryptionCookie                    = (NonMicrosoftBit | 0x07d9);
		public const int RPC_InvalidAccountID                       = (NonMicrosoftBit | 0x07da);
		public const int RPC_MachineAlreadyLoggedIn                 = (NonMicrosoftBit | 0x07db);
		public const int RPC_InvalidMachineID                       = (NonMicrosoftBit | 0x07dc);
		public const int RPC_UnknownCmdCode                         = (NonMicrosoftBit | 0x07dd);
		public const int RPC_AccountDisabled                        = (NonMicrosoftBit | 0x07de);
		public const int RPC_UploadFileInUse                        = (NonMicrosoftBit | 0x07df);
		public const int RPC_UpgradeDirEmpty                        = (NonMicrosoftBit | 0x07e0);
		public const int RPC_UpgradeDirTooManyFiles                 = (NonMicrosoftBit | 0x07e1);
		public const int RPC_WrongOEMProductClass                   = (NonMicrosoftBit | 0x07e2);
		public const int RPC_UpgradeVerComp1                        = (NonMicrosoftBit | 0x07e3);
		public const int RPC_UpgradeVerComp2                        = (NonMicrosoftBit | 0x07e4);
		public const int RPC_MustDoBackupFirst                      = (NonMicrosoftBit | 0x07e5);
		public const int RPC_CPFFileDelete                          = (NonMicrosoftBit | 0x07e6);
		public const int RPC_PublicCPFFileMissing                   = (NonMicrosoftBit | 0x07e7);
		public const int RPC_DownloadFileNotFound                   = (NonMicrosoftBit | 0x07e8);
		public const int RPC_HSWrongSupervisorMachineID             = (NonMicrosoftBit | 0x07e9);
		public const int RPC_UserTableCorrupt                       = (NonMicrosoftBit | 0x07ea);
		public const int RPC_CorruptMRXFile                         = (NonMicrosoftBit | 0x07eb);
		public const int RPC_TimedOutKillingDuplicateMachineID      = (NonMicrosoftBit | 0x07ec);
		public const int RPC_BadRPCStartSignature                   = (NonMicrosoftBit | 0x07ed);
		public const int RPC_CmdSizeTooBig                          = (NonMicrosoftBit | 0x07ee);
		public const int RPC_FileSizeMismatch                       = (NonMicrosoftBit | 0x07ef);
		/// <summary>
		/// RPC_Encrypt (0x7f0, 2032) and RPC_Decrypt (0x7f1, 2033) are separate from
		/// ENG_EncryptError (2207), ENG_DecryptError (2208) and the Cryptograph codes. Each pair
		/// resolves to different "BuEng_" entries.
		/// </summary>
		public const int RPC_Encrypt                                = (NonMicrosoftBit | 0x07f0);
		public const int RPC_Decrypt                                = (NonMicrosoftBit | 0x07f1);
		public const int RPC_BadRPCSequenceNum                      = (NonMicrosoftBit | 0x07f2);
		public const int RPC_BadRPCCRC                              = (NonMicrosoftBit | 0x07f3);
		/// <summary>
		/// RPC_VersionMismatch_New is 0x7f4 (2036) and RPC_APIVersionMismatch_New is 0x7f5 (2037).
		/// The older RPC_APIVersionMismatch at 2001 keeps its own value.
		/// </summary>
		public const int RPC_VersionMismatch_New                    = (NonMicrosoftBit | 0x07f4);
		public const int RPC_APIVersionMismatch_New                 = (NonMicrosoftBit | 0x07f5);
		public const int RPC_BadOSTypeCode                          = (NonMicrosoftBit | 0x07f6);
		public const int RPC_InitialRPCOrder                        = (NonMicrosoftBit | 0x07f7);
		public const int RPC_RestoreInProgress						= (NonMicrosoftBit | 0x07f8);
		public const int RPC_BackupSetPastRollDate                  = (NonMicrosoftBit | 0x07f9);  // There are no previous backups
		/// <summary>
		/// RPC_BuildRevOlderThanLastBackup ends the RPC block at 0x7fa (2042). Offsets 2043 to 2099
		/// are not assigned.
		/// </summary>
		public const int RPC_BuildRevOlderThanLastBackup            = (NonMicrosoftBit | 0x07fa);  // Backups exist with a higher build rev

		// SQL/DBLib-related errors
		//
		public const int SQL_SQLCommNotLoaded                       = (NonMicrosoftBit | 0x0834);
		/// <summary>
		/// The first SQL block starts at 0x834 (2100). SQL_OpenDatabase is 0x835 (2101), key
		/// "BuEng_2101". SQL codes appear again from 2900 in the DBLibrary block, so the prefix
		/// alone does not show which block a code is in.
		/// </summary>
		public const int SQL_OpenDatabase                           = (NonMicrosoftBit | 0x0835);
		public const int SQL_DuplicateAccountID                     = (NonMicrosoftBit | 0x0836);
		public const int SQL_Query                                  = (NonMicrosoftBit | 0x0837);
		public const int SQL_AddAccountRec                          = (NonMicrosoftBit | 0x0838);
		public const int SQL_AddTransferRec                         = (NonMicrosoftBit | 0x0839);
		public const int SQL_DuplicateCSLID                         = (NonMicrosoftBit | 0x083a);
		public const int SQL_AddCSLRec                              = (NonMicrosoftBit | 0x083b);
		public const int SQL_DatabaseLogin                          = (NonMicrosoftBit | 0x083c);
		public const int SQL_CantAccessTable                        = (NonMicrosoftBit | 0x083d);
		/// <summary>
		/// Offset 0x83e (2110) is not assigned, so SQL_DuplicateMachineID is 0x83f (2111) after
		/// SQL_CantAccessTable at 2109.
		/// </summary>
		public const int SQL_DuplicateMachineID						= (NonMicrosoftBit | 0x083f);
		public const int SQL_BadAsciiDateTime						= (NonMicrosoftBit | 0x0840);
		/// <summary>
		/// SQL_SWVersions1 to SQL_SWVersions7 are not consecutive. Versions 1 to 3 are 2113 to
		/// 2115, version 4 is 2120, versions 5 and 6 are 2174 and 2175, and version 7 is 2190. A
		/// new numbered variant needs a free offset, not the next number in sequence.
		/// </summary>
		public const int SQL_SWVersions1                            = (NonMicrosoftBit | 0x0841);
		public const int SQL_SWVersions2                            = (NonMicrosoftBit | 0x0842);
		public const int SQL_SWVersions3                            = (NonMicrosoftBit | 0x0843);
		public const int SQL_DupSWVersions1                         = (NonMicrosoftBit | 0x0844);
		public const int SQL_DupSWVersions2                         = (NonMicrosoftBit | 0x0845);
		public const int SQL_BadSWReleaseState                      = (NonMicrosoftBit | 0x0846);
		public const int SQL_Machines1                              = (NonMicrosoftBit | 0x0847);
		public const int SQL_SWVersions4                            = (NonMicrosoftBit | 0x0848);
		/// <summary>
		/// SQL_UpdateAccount1 to SQL_UpdateAccount8 take 0x849 to 0x850 (2121 to 2128). Offset
		/// 0x851 (2129) is left unassigned before the machine codes.
		/// </summary>
		public const int SQL_UpdateAccount1                         = (NonMicrosoftBit | 0x0849);
		public const int SQL_UpdateAccount2                         = (NonMicrosoftBit | 0x084a);
		public const int SQL_UpdateAccount3                         = (NonMicrosoftBit | 0x084b);
		public const int SQL_UpdateAccount4                         = (NonMicrosoftBit | 0x084c);
		public const int SQL_UpdateAccount5                         = (NonMicrosoftBit | 0x084d);
		public const int SQL_UpdateAccount6                         = (NonMicrosoftBit | 0x084e);
		public const int SQL_UpdateAccount7                         = (NonMicrosoftBit | 0x084f);
		public const int SQL_UpdateAccount8                         = (NonMicrosoftBit | 0x0850);
		/// <summary>
		/// SQL_UpdateMachine1 starts at 0x852 (2130) and the series ends at 0x856 (2134). Offsets
		/// 2135 to 2137 are not assigned.
		/// </summary>
		public const int SQL_UpdateMachine1                         = (NonMicrosoftBit | 0x0852);
		public const int SQL_UpdateMachine2                         = (NonMicrosoftBit | 0x0853);
		public const int SQL_UpdateMachine3                         = (NonMicrosoftBit | 0x0854);
		public const int SQL_UpdateMachine4                         = (NonMicrosoftBit | 0x0855);
		public const int SQL_UpdateMachine5                         = (NonMicrosoftBit | 0x0856);
		/// <summary>
		/// SQL_PassKeyUpdate is 0x85a (2138), key "BuEng_2138". The registration-info codes follow
		/// at 2139 and 2140.
		/// </summary>
		public const int SQL_PassKeyUpdate                          = (NonMicrosoftBit | 0x085a);
		public const int SQL_UpdateRegInfo1                         = (NonMicrosoftBit | 0x085b);
		public const int SQL_UpdateRegInfo2                         = (NonMicrosoftBit | 0x085c);
		/// <summary>
		/// SQL_UpdateProducts1 starts a fresh run at 0x866 (2150), after unassigned offsets 2141 to
		/// 2149. The product series runs to 2155.
		/// </summary>
		public const int SQL_UpdateProducts1                        = (NonMicrosoftBit | 0x0866);
		public const int SQL_UpdateProducts2                        = (NonMicrosoftBit | 0x0867);
		public const int SQL_UpdateProducts3                        = (NonMicrosoftBit | 0x0868);
		public const int SQL_UpdateProducts4                        = (NonMicrosoftBit | 0x0869);
		public const int SQL_UpdateProducts5                        = (NonMicrosoftBit | 0x086a);
		public const int SQL_UpdateProducts6                        = (NonMicrosoftBit | 0x086b);
		/// <summary>
		/// SQL_AddAccount1 starts at 0x870 (2160). The eight numbered variants take 2160 to 2167
		/// with no breaks.
		/// </summary>
		public const int SQL_AddAccount1                            = (NonMicrosoftBit | 0x0870);
		public const int SQL_AddAccount2                            = (NonMicrosoftBit | 0x0871);
		public const int SQL_AddAccount3                            = (NonMicrosoftBit | 0x0872);
		public const int SQL_AddAccount4                            = (NonMicrosoftBit | 0x0873);
		public const int SQL_AddAccount5                            = (NonMicrosoftBit | 0x0874);
		public const int SQL_AddAccount6                            = (NonMicrosoftBit | 0x0875);
		public const int SQL_AddAccount7                            = (NonMicrosoftBit | 0x0876);
		public const int SQL_AddAccount8                            = (NonMicrosoftBit | 0x0877);
		public const int SQL_StatsSelectFailure                     = (NonMicrosoftBit | 0x0878);
		public const int SQL_DuplicateStatsEntry                    = (NonMicrosoftBit | 0x0879);
		public const int SQL_StatisticsUpload                       = (NonMicrosoftBit | 0x087a);
		public const int SQL_InvalidGroupAccountID                  = (NonMicrosoftBit | 0x087b);
		public const int SQL_InvalidGroupName                       = (NonMicrosoftBit | 0x087c);
		public const int SQL_OEMNameFormat                          = (NonMicrosoftBit | 0x087d);
		public const int SQL_SWVersions5                            = (NonMicrosoftBit | 0x087e);
		public const int SQL_SWVersions6                            = (NonMicrosoftBit | 0x087f);
		public const int SQL_TooManyGroupMembers                    = (NonMicrosoftBit | 0x0880);
		public const int SQL_OEMProductClass1                       = (NonMicrosoftBit | 0x0881);
		public const int SQL_OEMProductClass2                       = (NonMicrosoftBit | 0x0882);
		public const int SQL_OEMProductClass3                       = (NonMicrosoftBit | 0x0883);
		public const int SQL_TooManyDBProcesses                     = (NonMicrosoftBit | 0x0884);
		/// <summary>
		/// SQL_LogEvent1 to SQL_LogEvent7 take 0x885 to 0x88b (2181 to 2187). Offsets 2188 and 2189
		/// are not assigned before SQL_SWVersions7 at 2190.
		/// </summary>
		public const int SQL_LogEvent1                              = (NonMicrosoftBit | 0x0885);
		public const int SQL_LogEvent2                              = (NonMicrosoftBit | 0x0886);
		public const int SQL_LogEvent3                              = (NonMicrosoftBit | 0x0887);
		public const int SQL_LogEvent4                              = (NonMicrosoftBit | 0x0888);
		public const int SQL_LogEvent5                              = (NonMicrosoftBit | 0x0889);
		public const int SQL_LogEvent6                              = (NonMicrosoftBit | 0x088a);
		public const int SQL_LogEvent7                              = (NonMicrosoftBit | 0x088b);
		public const int SQL_SWVersions7                            = (NonMicrosoftBit | 0x088e);
		public const int SQL_ExecuteSP                              = (NonMicrosoftBit | 0x088f);
		public const int SQL_DocDownloadComplete1                   = (NonMicrosoftBit | 0x0890);
		public const int SQL_DocDownloadComplete2                   = (NonMicrosoftBit | 0x0891);
		public const int SQL_DocDownloadComplete3                   = (NonMicrosoftBit | 0x0892);
		public const int SQL_DocDownloadComplete4                   = (NonMicrosoftBit | 0x0893);
		/// <summary>
		/// Offset 0x894 (2196) is not assigned, so SQL_MutexTimeout is 0x895 (2197).
		/// </summary>
		public const int SQL_MutexTimeout                           = (NonMicrosoftBit | 0x0895);
		public const int SQL_MutexError                             = (NonMicrosoftBit | 0x0896);
		/// <summary>
		/// SQL_SetParam is 0x897 (2199), the last offset below the engine block that starts at
		/// 2200.
		/// </summary>
		public const int SQL_SetParam						        = (NonMicrosoftBit | 0x0897);

		// Comm engine related errors
		//
		public const int ENG_FileError                              = (NonMicrosoftBit | 0x0898);
		/// <summary>
		/// The engine block starts at 0x898 (2200) with ENG_FileError. ENG_TrailerFound is 0x899
		/// (2201), key "BuEng_2201". The block continues with no breaks up to 0x8f2 (2290).
		/// </summary>
		public const int ENG_TrailerFound                           = (NonMicrosoftBit | 0x0899);
		/// <summary>
		/// ENG_NotEnoughMemory is offset 2202. It is distinct from NoMemory (100) and
		/// BCV_NotEnoughMemory (2401), so each has its own message entry.
		/// </summary>
		public const int ENG_NotEnoughMemory                        = (NonMicrosoftBit | 0x089a);
		public const int ENG_InvalidMd5                             = (NonMicrosoftBit | 0x089b);
		public const int ENG_NoMatchFound                           = (NonMicrosoftBit | 0x089c);
		public const int ENG_FileExists                             = (NonMicrosoftBit | 0x089d);
		public const int ENG_EofEarlyError                          = (NonMicrosoftBit | 0x089e);
		public const int ENG_EncryptError                           = (NonMicrosoftBit | 0x089f);
		public const int ENG_DecryptError                           = (NonMicrosoftBit | 0x08a0);
		public const int ENG_CompressError                          = (NonMicrosoftBit | 0x08a1);
		public const int ENG_DecompressError                        = (NonMicrosoftBit | 0x08a2);
		public const int ENG_CantCreateDirError                     = (NonMicrosoftBit | 0x08a3);
		public const int ENG_EndOfDigests                           = (NonMicrosoftBit | 0x08a4);
		public const int ENG_FileSharingError                       = (NonMicrosoftBit | 0x08a5);
		public const int ENG_InvalidDrive                           = (NonMicrosoftBit | 0x08a6);
		public const int ENG_TooManyEntries                         = (NonMicrosoftBit | 0x08a7);
		public const int ENG_DatabaseLimitExceeded                  = (NonMicrosoftBit | 0x08a8);
		public const int ENG_CommError                              = (NonMicrosoftBit | 0x08a9);
		public const int ENG_FileFindError                          = (NonMicrosoftBit | 0x08aa);
		public const int ENG_SortInputTooLarge                      = (NonMicrosoftBit | 0x08ab);
		public const int ENG_InvalidRPCParameters                   = (NonMicrosoftBit | 0x08ac);
		public const int ENG_FileNotFoundError                      = (NonMicrosoftBit | 0x08ad);
		public const int ENG_BackupServiceTimeout                   = (NonMicrosoftBit | 0x08ae);
		public const int ENG_NoRPCPending                           = (NonMicrosoftBit | 0x08af);
		public const int ENG_NoSharedMemory                         = (NonMicrosoftBit | 0x08b0);
		public const int ENG_EndOfJournals                          = (NonMicrosoftBit | 0x08b1);
		public const int ENG_BadPartialMergeFile                    = (NonMicrosoftBit | 0x08b2);
		public const int ENG_BadFullMergeFile                       = (NonMicrosoftBit | 0x08b3);
		public const int ENG_EndOfTimeWindow                        = (NonMicrosoftBit | 0x08b4);
		public const int ENG_EngineCancelled                        = (NonMicrosoftBit | 0x08b5);
		/// <summary>
		/// ENG_InvalidDataFormat is 0x8b6 (2230). The numbered ENG_InvalidDataFormat0 to
		/// ENG_InvalidDataFormat14 further down are a different range starting at 4100, and none of
		/// them equals this value.
		/// </summary>
		public const int ENG_InvalidDataFormat                      = (NonMicrosoftBit | 0x08b6);
		public const int ENG_InvalidIniSettings                     = (NonMicrosoftBit | 0x08b7);
		public const int ENG_AlreadyInitialized                     = (NonMicrosoftBit | 0x08b8);
		public const int ENG_CantStartEvent                         = (NonMicrosoftBit | 0x08b9);
		public const int ENG_NoPreviousJobs                         = (NonMicrosoftBit | 0x08ba);
		public const int ENG_NoDiskSpace                            = (NonMicrosoftBit | 0x08bb);
		public const int ENG_ServerNotDone                          = (NonMicrosoftBit | 0x08bc);
		public const int ENG_NoRestorePending                       = (NonMicrosoftBit | 0x08bd);
		public const int ENG_EmptyRestoreList                       = (NonMicrosoftBit | 0x08be);
		/// <summary>
		/// ENG_RemoteUpgradeStarted is offset 0x8bf (2239). Like every code in this class it is
		/// just an integer; this class gives it no special handling.
		/// </summary>
		public const int ENG_RemoteUpgradeStarted                   = (NonMicrosoftBit | 0x08bf);   // start the remote upgrade program
		public const int ENG_OpenArchiveFile                        = (NonMicrosoftBit | 0x08c0);
		public const int ENG_NoCslMemberFound                       = (NonMicrosoftBit | 0x08c1);
		public const int ENG_BackupStatusUnknown                    = (NonMicrosoftBit | 0x08c2);
		public const int ENG_JobNameConflict                        = (NonMicrosoftBit | 0x08c3);
		public const int ENG_PreviousJobExists                      = (NonMicrosoftBit | 0x08c4);
		public const int ENG_CantGetMutex                           = (NonMicrosoftBit | 0x08c5);
		public const int ENG_UnknownCommandCode                     = (NonMicrosoftBit | 0x08c6);
		public const int ENG_CantStartCommEngine                    = (NonMicrosoftBit | 0x08c7);
		public const int ENG_ToolHelpError                          = (NonMicrosoftBit | 0x08c8);
		public const int ENG_NoJobsOnBattery                        = (NonMicrosoftBit | 0x08c9);
		public const int ENG_CorruptHpFile                          = (NonMicrosoftBit | 0x08ca);
		public const int ENG_CorruptXpFile                          = (NonMicrosoftBit | 0x08cb);
		public const int ENG_CorruptCpFile                          = (NonMicrosoftBit | 0x08cc);
		public const int ENG_NoAccountInfoOnServer                  = (NonMicrosoftBit | 0x08cd);
		public const int ENG_InvalidMachineID                       = (NonMicrosoftBit | 0x08ce);
		public const int ENG_InvalidBookmark                        = (NonMicrosoftBit | 0x08cf);
		public const int ENG_IncompatibleMergePair                  = (NonMicrosoftBit | 0x08d0);
		public const int ENG_WrongMachineIdInDb                     = (NonMicrosoftBit | 0x08d1);
		public const int ENG_NoModemFound                           = (NonMicrosoftBit | 0x08d2);
		public const int ENG_RegIncomplete                          = (NonMicrosoftBit | 0x08d3);
		/// <summary>
		/// ENG_IniCapValue is 0x8d4 (2260) and ENG_CapExceeded is 0x8d5 (2261). UI_CapExceeded is a
		/// separate code at 0x1047 (4167).
		/// </summary>
		public const int ENG_IniCapValue							= (NonMicrosoftBit | 0x08d4);
		public const int ENG_CapExceeded							= (NonMicrosoftBit | 0x08d5);
		public const int ENG_PrivateNotAllowed						= (NonMicrosoftBit | 0x08d6);
		public const int ENG_BufferTooSmall							= (NonMicrosoftBit | 0x08d7);
		public const int ENG_UserRestoreCancel						= (NonMicrosoftBit | 0x08d8);
		public const int ENG_SystemRestoreCancel					= (NonMicrosoftBit | 0x08d9);
		public const int ENG_RestoreError							= (NonMicrosoftBit | 0x08da);
		public const int ENG_StatusLoggingTimeout					= (NonMicrosoftBit | 0x08db);
		public const int ENG_ManditoryUpgrade						= (NonMicrosoftBit | 0x08dc);
        /// <summary>
        /// ENG_InvalidFileSize is 0x8dd (2269), key "BuEng_2269". It continues the engine block,
        /// although this run of lines is indented differently.
        /// </summary>
        public const int ENG_InvalidFileSize                        = (NonMicrosoftBit | 0x08dd);
        public const int ENG_NoFilesSelected                        = (NonMicrosoftBit | 0x08de);
        public const int ENG_MultipleRoots                          = (NonMicrosoftBit | 0x08df);
        public const int ENG_IncompleteArchive                      = (NonMicrosoftBit | 0x08e0);
        public const int ENG_OverAgedBlock                          = (NonMicrosoftBit | 0x08e1);
        public const int ENG_PrefetchFileNotFoundError              = (NonMicrosoftBit | 0x08e2);
        public const int ENG_CantGetDiskSpace                       = (NonMicrosoftBit | 0x08e3);
		/// <summary>
		/// ENG_FileWriteError (0x8e4, 2276) and ENG_FileReadError (0x8e5, 2277) differ from
		/// UI_FileWriteError (4013) and UI_FileReadError (4012).
		/// </summary>
		public const int ENG_FileWriteError							= (NonMicrosoftBit | 0x08e4);
		public const int ENG_FileReadError							= (NonMicrosoftBit | 0x08e5);
		public const int ENG_InvalidSetupParams						= (NonMicrosoftBit | 0x08e6);   // required setup vars are missing or invalid
		public const int ENG_InvalidCommandLine						= (NonMicrosoftBit | 0x08e7);   // the command line for a spawned process is invalid, e.g. W needs 3 parms
		public const int ENG_CantLaunchWebPage						= (NonMicrosoftBit | 0x08e8);   // browser was unable to open a web page
		public const int ENG_UnsupportedR1function					= (NonMicrosoftBit | 0x08e9);   // call to backup service for restore doesn't support r1 function (or not yet)
		public const int ENG_NoMoreAtLevel							= (NonMicrosoftBit | 0x08ea);   // all files at this sr folder level have already been accounted for
		public const int ENG_TooManyRestoreSets						= (NonMicrosoftBit | 0x08eb);   // WVPC too many restore sets configured
		public const int ENG_CantWriteRegistry						= (NonMicrosoftBit | 0x08ec);
		public const int ENG_OutOfSyncDB							= (NonMicrosoftBit | 0x08ed);   // DB out of sync
		public const int ENG_MaxChunksPresent						= (NonMicrosoftBit | 0x08ee);   // Cannot generate chunk digest because max chunk count present
		public const int ENG_MaxDiskSpaceReached					= (NonMicrosoftBit | 0x08ef);   // max disk space reached		
		/// <summary>
		/// ENG_MaxPathExceeded is 0x8f0 (2288). VDCM_MaxPathExceeded at 0x1fc4 (8132) is a separate
		/// code.
		/// </summary>
		public const int ENG_MaxPathExceeded						= (NonMicrosoftBit | 0x08f0);
		public const int ENG_DirPathBufferExceeded					= (NonMicrosoftBit | 0x08f1);
		/// <summary>
		/// ENG_MaxServerRestoreMegExceeded at 0x8f2 (2290) is followed by unassigned offsets 2291
		/// to 2294.
		/// </summary>
		public const int ENG_MaxServerRestoreMegExceeded			= (NonMicrosoftBit | 0x08f2);
		/// <summary>
		/// ENG_InvalidJobName resumes the engine block at 0x8f7 (2295). The block ends with
		/// ENG_UndoIncomplete at 0x8fc (2300).
		/// </summary>
		public const int ENG_InvalidJobName							= (NonMicrosoftBit | 0x08f7);
		public const int ENG_HistoricalArchiveSetNotFound			= (NonMicrosoftBit | 0x08f8);   // restore init could not find requested archive sets
		public const int ENG_MigUploadNotAllowed					= (NonMicrosoftBit | 0x08f9);   // Do not allow collections while migration upload is active
		public const int ENG_MigEngStillActive						= (NonMicrosoftBit | 0x08fa);   // wait for engine to finish job
		public const int ENG_MigEngHadErrors			            = (NonMicrosoftBit | 0x08fb);   // engine exited with an error
		public const int ENG_UndoIncomplete							= (NonMicrosoftBit | 0x08fc);   // undo was not successfully completed, will need to be done manually
		
		// BCV libary error codes
		//
		public const int BCV_ContainerNotInit                       = (NonMicrosoftBit | 0x0960);
		/// <summary>
		/// The BCV block starts at 0x960 (2400) and has no breaks up to 0x970 (2416).
		/// BCV_NotEnoughMemory is 0x961 (2401), key "BuEng_2401".
		/// </summary>
		public const int BCV_NotEnoughMemory                        = (NonMicrosoftBit | 0x0961);
		public const int BCV_InvalidMD5                             = (NonMicrosoftBit | 0x0962);
		public const int BCV_CompressError                          = (NonMicrosoftBit | 0x0963);
		public const int BCV_DecompressError                        = (NonMicrosoftBit | 0x0964);
		public const int BCV_FileFindError                          = (NonMicrosoftBit | 0x0965);
		public const int BCV_FileNotFoundError                      = (NonMicrosoftBit | 0x0966);
		public const int BCV_InvalidSignature                       = (NonMicrosoftBit | 0x0967);
		/// <summary>
		/// BCV_NonSupportedVersion is 0x968 (2408). BCV_InvalidSignature right before it is 2407.
		/// </summary>
		public const int BCV_NonSupportedVersion                    = (NonMicrosoftBit | 0x0968);
		public const int BCV_InvalidProductVerStr                   = (NonMicrosoftBit | 0x0969);
		public const int BCV_SourceFileReadError                    = (NonMicrosoftBit | 0x096a);
		public const int BCV_NullPtrNotSupported                    = (NonMicrosoftBit | 0x096b);
		public const int BCV_DestFileSizeMismatch                   = (NonMicrosoftBit | 0x096c);
		public const int BCV_DestFileExists                         = (NonMicrosoftBit | 0x096d);
		public const int BCV_FileCreateError                        = (NonMicrosoftBit | 0x096e);
		public const int BCV_DestFileWriteError                     = (NonMicrosoftBit | 0x096f);
		/// <summary>
		/// BCV_NoMoreDataBlocks ends the BCV block at 0x970 (2416). Archive codes start at 2600.
		/// </summary>
		public const int BCV_NoMoreDataBlocks                       = (NonMicrosoftBit | 0x0970);

		// Archive FTP related error codes
		//
		public const int Archive_Addr                               = (NonMicrosoftBit | 0x0a28);
		/// <summary>
		/// The Archive FTP block starts at 0xa28 (2600) with Archive_Addr. Archive_CtrlSock is
		/// 0xa29 (2601), key "BuEng_2601". The first run continues without breaks to
		/// Archive_NotArchived at 0xa49 (2633).
		/// </summary>
		public const int Archive_CtrlSock                           = (NonMicrosoftBit | 0x0a29);
		public const int Archive_CtrlConn                           = (NonMicrosoftBit | 0x0a2a);
		public const int Archive_Login                              = (NonMicrosoftBit | 0x0a2b);
		public const int Archive_CWD                                = (NonMicrosoftBit | 0x0a2c);
		public const int Archive_MKD                                = (NonMicrosoftBit | 0x0a2d);
		public const int Archive_LstnSock                           = (NonMicrosoftBit | 0x0a2e);
		public const int Archive_Bind                               = (NonMicrosoftBit | 0x0a2f);
		public const int Archive_Name                               = (NonMicrosoftBit | 0x0a30);
		public const int Archive_Listen                             = (NonMicrosoftBit | 0x0a31);
		public const int Archive_LocalHost                          = (NonMicrosoftBit | 0x0a32);
		public const int Archive_LocalAddr                          = (NonMicrosoftBit | 0x0a33);
		public const int Archive_Port                               = (NonMicrosoftBit | 0x0a34);
		public const int Archive_DataConn                           = (NonMicrosoftBit | 0x0a35);
		public const int Archive_RETR                               = (NonMicrosoftBit | 0x0a36);
		public const int Archive_STOR                               = (NonMicrosoftBit | 0x0a37);
		public const int Archive_Create                             = (NonMicrosoftBit | 0x0a38);
		public const int Archive_Exception                          = (NonMicrosoftBit | 0x0a39);
		/// <summary>
		/// Archive_Timeout is 0xa3a (2618). Comm_Timeout (1002) and WSD_ReceiveTimeout (3701) are
		/// separate values.
		/// </summary>
		public const int Archive_Timeout                            = (NonMicrosoftBit | 0x0a3a);
		public const int Archive_Write                              = (NonMicrosoftBit | 0x0a3b);
		public const int Archive_Complete                           = (NonMicrosoftBit | 0x0a3c);
		public const int Archive_State                              = (NonMicrosoftBit | 0x0a3d);
		public const int Archive_Read                               = (NonMicrosoftBit | 0x0a3e);
		public const int Archive_Send                               = (NonMicrosoftBit | 0x0a3f);
		public const int Archive_Relative                           = (NonMicrosoftBit | 0x0a40);
		public const int Archive_PWD                                = (NonMicrosoftBit | 0x0a41);
		public const int Archive_Unavailable						= (NonMicrosoftBit | 0x0a42);
		public const int Archive_Cancel								= (NonMicrosoftBit | 0x0a43);
		public const int Archive_NoPassword							= (NonMicrosoftBit | 0x0a44);
		public const int Archive_CreateWrite						= (NonMicrosoftBit | 0x0a45);
		public const int Archive_CreateRead							= (NonMicrosoftBit | 0x0a46);
		public const int Archive_Command							= (NonMicrosoftBit | 0x0a47);
		public const int Archive_MoveFile							= (NonMicrosoftBit | 0x0a48);
		/// <summary>
		/// Archive_NotArchived (2633) is followed by unassigned offsets 0xa4a to 0xa4f (2634 to
		/// 2639).
		/// </summary>
		public const int Archive_NotArchived						= (NonMicrosoftBit | 0x0a49);
		// grooming specific, these error codes are in the same range for backwards compatibility
		public const int Archive_Grooming							= (NonMicrosoftBit | 0x0a50);
		/// <summary>
		/// Archive_Grooming is 0xa50 (2640) and Archive_FileAttrib is 0xa51 (2641), which keeps the
		/// grooming codes inside the Archive range.
		/// </summary>
		public const int Archive_FileAttrib							= (NonMicrosoftBit | 0x0a51);
		// r1 specific errrors
		public const int Archive_SocketErr							= (NonMicrosoftBit | 0x0a52);
		/// <summary>
		/// Archive_SocketErr starts the next run at 0xa52 (2642). Archive_ALLO is 0xa53 (2643), and
		/// the run ends at Archive_FTPUnKnown, 0xa5e (2654).
		/// </summary>
		public const int Archive_ALLO								= (NonMicrosoftBit | 0x0a53);
		public const int Archive_TCPBufSize							= (NonMicrosoftBit | 0x0a54);
		public const int Archive_NoMatchCode						= (NonMicrosoftBit | 0x0a55);
		public const int Archive_NoRespCode							= (NonMicrosoftBit | 0x0a56);
		public const int Archive_Aborting							= (NonMicrosoftBit | 0x0a57);
		public const int Archive_SockClosed							= (NonMicrosoftBit | 0x0a58);
		/// <summary>
		/// Archive_ZeroLengthFileReceived is 0xa59 (2649), key "BuEng_2649".
		/// </summary>
		public const int Archive_ZeroLengthFileReceived				= (NonMicrosoftBit | 0x0a59);
		public const int Archive_FTPFileBusy						= (NonMicrosoftBit | 0x0a5a);
		public const int Archive_FTPFileUnavail						= (NonMicrosoftBit | 0x0a5b);
		public const int Archive_FTPNotLoggedIn						= (NonMicrosoftBit | 0x0a5c);
		public const int Archive_FTPSyntax							= (NonMicrosoftBit | 0x0a5d);
		public const int Archive_FTPUnKnown							= (NonMicrosoftBit | 0x0a5e);

		// TCP/IP error codes
		//
		public const int TCPIP_DialupEntryNotFound					= (NonMicrosoftBit | 0x0af0);
		/// <summary>
		/// The TCP/IP block starts at 0xaf0 (2800). TCPIP_DialupPasswordNotFound is 0xaf1 (2801),
		/// and the block has no breaks up to TCPIP_WinsockInit at 0xb02 (2818).
		/// </summary>
		public const int TCPIP_DialupPasswordNotFound				= (NonMicrosoftBit | 0x0af1);
		/// <summary>
		/// TCPIP_RegistryRead (2802) and TCPIP_RegistryWrite (2803) are separate from the general
		/// RegRead (109) and RegWrite (110).
		/// </summary>
		public const int TCPIP_RegistryRead							= (NonMicrosoftBit | 0x0af2);
		public const int TCPIP_RegistryWrite						= (NonMicrosoftBit | 0x0af3);
		public const int TCPIP_DialupListActive						= (NonMicrosoftBit | 0x0af4);
		public const int TCPIP_DialupListActiveDetails				= (NonMicrosoftBit | 0x0af5);
		public const int TCPIP_DialupNotInstalled					= (NonMicrosoftBit | 0x0af6);
		public const int TCPIP_NoBackupServer						= (NonMicrosoftBit | 0x0af7);
		public const int TCPIP_NoRegServer							= (NonMicrosoftBit | 0x0af8);
		public const int TCPIP_NoServer								= (NonMicrosoftBit | 0x0af9);
		public const int TCPIP_NoRedirector							= (NonMicrosoftBit | 0x0afa);
		public const int TCPIP_BadRedirResponse						= (NonMicrosoftBit | 0x0afb);
		public const int TCPIP_RasGetConnectStatus					= (NonMicrosoftBit | 0x0afc);
		public const int TCPIP_RasGetAutodialParam					= (NonMicrosoftBit | 0x0afd);
		public const int TCPIP_RasSetAutodialParam					= (NonMicrosoftBit | 0x0afe);
		public const int TCPIP_Connect								= (NonMicrosoftBit | 0x0aff);
		/// <summary>
		/// TCPIP_HostNameNotFound is 0xb00 (2816), where the hex high byte moves from 0x0a to 0x0b;
		/// the decimal key is simply "BuEng_2816".
		/// </summary>
		public const int TCPIP_HostNameNotFound						= (NonMicrosoftBit | 0x0b00);
		public const int TCPIP_GetSocket							= (NonMicrosoftBit | 0x0b01);
		public const int TCPIP_WinsockInit							= (NonMicrosoftBit | 0x0b02);

		// DBLibrary custom error codes
		//
		public const int SQL_DBLibCallback			                = (NonMicrosoftBit | 0x0b54);
		/// <summary>
		/// The DBLibrary block brings the SQL_ prefix back at 0xb54 (2900). SQL_SQLCallback is
		/// 0xb55 (2901). This block runs up to 0xbbf (3007), with unassigned offsets between its
		/// numbered series.
		/// </summary>
		public const int SQL_SQLCallback			                = (NonMicrosoftBit | 0x0b55);
		public const int SQL_InvalidPaymentID						= (NonMicrosoftBit | 0x0b56);
		public const int SQL_InvalidPaymentKey						= (NonMicrosoftBit | 0x0b57);
		public const int SQL_InvalidCompanyID						= (NonMicrosoftBit | 0x0b58);
		/// <summary>
		/// SQL_InvalidSerialNum is 0xb59 (2905). WRPC_InvalidSerialNumber (1119) is a different
		/// code.
		/// </summary>
		public const int SQL_InvalidSerialNum						= (NonMicrosoftBit | 0x0b59);
		/// <summary>
		/// SQL_GetHotSwapInfo1 to SQL_GetHotSwapInfo8 take 0xb5a to 0xb61 (2906 to 2913).
		/// </summary>
		public const int SQL_GetHotSwapInfo1						= (NonMicrosoftBit | 0x0b5a);
		public const int SQL_GetHotSwapInfo2						= (NonMicrosoftBit | 0x0b5b);
		public const int SQL_GetHotSwapInfo3						= (NonMicrosoftBit | 0x0b5c);
		public const int SQL_GetHotSwapInfo4						= (NonMicrosoftBit | 0x0b5d);
		public const int SQL_GetHotSwapInfo5						= (NonMicrosoftBit | 0x0b5e);
		public const int SQL_GetHotSwapInfo6						= (NonMicrosoftBit | 0x0b5f);
		public const int SQL_GetHotSwapInfo7						= (NonMicrosoftBit | 0x0b60);
		public const int SQL_GetHotSwapInfo8						= (NonMicrosoftBit | 0x0b61);
		public const int SQL_HSContactIDNotFound					= (NonMicrosoftBit | 0x0b62);
		public const int SQL_HSMachineIDNotFound					= (NonMicrosoftBit | 0x0b63);
		public const int SQL_HSContactIDDisabled                    = (NonMicrosoftBit | 0x0b64);
		/// <summary>
		/// Offsets 0xb65 to 0xb67 (2917 to 2919) are not assigned. SQL_DenyHotSwap1 starts at 0xb68
		/// (2920), and the series ends at 2924.
		/// </summary>
		public const int SQL_DenyHotSwap1						    = (NonMicrosoftBit | 0x0b68);
		public const int SQL_DenyHotSwap2						    = (NonMicrosoftBit | 0x0b69);
		public const int SQL_DenyHotSwap3						    = (NonMicrosoftBit | 0x0b6a);
		public const int SQL_DenyHotSwap4						    = (NonMicrosoftBit | 0x0b6b);
		public const int SQL_DenyHotSwap5						    = (NonMicrosoftBit | 0x0b6c);
		/// <summary>
		/// SQL_GetPassKeyHistory1 begins at 0xb72 (2930), after unassigned offsets 2925 to 2929.
		/// The nine variants take 2930 to 2938, and 2939 is unassigned.
		/// </summary>
		public const int SQL_GetPassKeyHistory1						= (NonMicrosoftBit | 0x0b72);
		public const int SQL_GetPassKeyHistory2						= (NonMicrosoftBit | 0x0b73);
		public const int SQL_GetPassKeyHistory3						= (NonMicrosoftBit | 0x0b74);
		public const int SQL_GetPassKeyHistory4						= (NonMicrosoftBit | 0x0b75);
		public const int SQL_GetPassKeyHistory5						= (NonMicrosoftBit | 0x0b76);
		public const int SQL_GetPassKeyHistory6						= (NonMicrosoftBit | 0x0b77);
		public const int SQL_GetPassKeyHistory7						= (NonMicrosoftBit | 0x0b78);
		public const int SQL_GetPassKeyHistory8						= (NonMicrosoftBit | 0x0b79);
		public const int SQL_GetPassKeyHistory9						= (NonMicrosoftBit | 0x0b7a);
		/// <summary>
		/// SQL_QuarterlyCDNotAllowed is 0xb7c (2940). The FTP statistics series follows at 2941 to
		/// 2945.
		/// </summary>
		public const int SQL_QuarterlyCDNotAllowed					= (NonMicrosoftBit | 0x0b7c);
		public const int SQL_UpdateFtpStatistics1					= (NonMicrosoftBit | 0x0b7d);
		public const int SQL_UpdateFtpStatistics2					= (NonMicrosoftBit | 0x0b7e);
		public const int SQL_UpdateFtpStatistics3					= (NonMicrosoftBit | 0x0b7f);
		public const int SQL_UpdateFtpStatistics4					= (NonMicrosoftBit | 0x0b80);
		public const int SQL_UpdateFtpStatistics5					= (NonMicrosoftBit | 0x0b81);
		/// <summary>
		/// SQL_UpdateJobStatistics1 starts at 0xb86 (2950) and SQL_UpdateRestoreStatistics1 at
		/// 0xb90 (2960). Each series has five codes, and the offsets in between are not assigned.
		/// </summary>
		public const int SQL_UpdateJobStatistics1					= (NonMicrosoftBit | 0x0b86);
		public const int SQL_UpdateJobStatistics2					= (NonMicrosoftBit | 0x0b87);
		public const int SQL_UpdateJobStatistics3					= (NonMicrosoftBit | 0x0b88);
		public const int SQL_UpdateJobStatistics4					= (NonMicrosoftBit | 0x0b89);
		public const int SQL_UpdateJobStatistics5					= (NonMicrosoftBit | 0x0b8a);
		public const int SQL_UpdateRestoreStatistics1				= (NonMicrosoftBit | 0x0b90);
		public const int SQL_UpdateRestoreStatistics2				= (NonMicrosoftBit | 0x0b91);
		public const int SQL_UpdateRestoreStatistics3				= (NonMicrosoftBit | 0x0b92);
		public const int SQL_UpdateRestoreStatistics4				= (NonMicrosoftBit | 0x0b93);
		public const int SQL_UpdateRestoreStatistics5				= (NonMicrosoftBit | 0x0b94);
		/// <summary>
		/// SQL_LookupCSL1 is 0xb9a (2970), and the series runs to SQL_LookupCSL13 at 0xba6 (2982).
		/// Offsets 2983 and 2984 are not assigned.
		/// </summary>
		public const int SQL_LookupCSL1								= (NonMicrosoftBit | 0x0b9a);
		public const int SQL_LookupCSL2								= (NonMicrosoftBit | 0x0b9b);
		public const int SQL_LookupCSL3								= (NonMicrosoftBit | 0x0b9c);
		public const int SQL_LookupCSL4								= (NonMicrosoftBit | 0x0b9d);
		public const int SQL_LookupCSL5								= (NonMicrosoftBit | 0x0b9e);
		public const int SQL_LookupCSL6								= (NonMicrosoftBit | 0x0b9f);
		public const int SQL_LookupCSL7								= (NonMicrosoftBit | 0x0ba0);
		public const int SQL_LookupCSL8								= (NonMicrosoftBit | 0x0ba1);
		public const int SQL_LookupCSL9								= (NonMicrosoftBit | 0x0ba2);
        public const int SQL_LookupCSL10							= (NonMicrosoftBit | 0x0ba3);
        public const int SQL_LookupCSL11							= (NonMicrosoftBit | 0x0ba4);
        public const int SQL_LookupCSL12							= (NonMicrosoftBit | 0x0ba5);
        public const int SQL_LookupCSL13							= (NonMicrosoftBit | 0x0ba6);
        /// <summary>
        /// SQL_CheckSoftwareUpgrade1 is 0xba9 (2985) and its six variants end at 2990.
        /// SQL_LookupOEMEdition1 starts at 0xbb1 (2993).
        /// </summary>
        public const int SQL_CheckSoftwareUpgrade1					= (NonMicrosoftBit | 0x0ba9);
		public const int SQL_CheckSoftwareUpgrade2					= (NonMicrosoftBit | 0x0baa);
		public const int SQL_CheckSoftwareUpgrade3					= (NonMicrosoftBit | 0x0bab);
		public const int SQL_CheckSoftwareUpgrade4					= (NonMicrosoftBit | 0x0bac);
		public const int SQL_CheckSoftwareUpgrade5					= (NonMicrosoftBit | 0x0bad);
        public const int SQL_CheckSoftwareUpgrade6					= (NonMicrosoftBit | 0x0bae);
        public const int SQL_LookupOEMEdition1						= (NonMicrosoftBit | 0x0bb1);
		public const int SQL_LookupOEMEdition2						= (NonMicrosoftBit | 0x0bb2);
		public const int SQL_LookupOEMEdition3						= (NonMicrosoftBit | 0x0bb3);
		public const int SQL_LookupOEMEdition4						= (NonMicrosoftBit | 0x0bb4);
		public const int SQL_LookupOEMEdition5						= (NonMicrosoftBit | 0x0bb5);
		public const int SQL_LookupOEMEdition6						= (NonMicrosoftBit | 0x0bb6);
		/// <summary>
		/// SQL_MR_GetMachineRuleListInfo is 0xbb8 (3000), key "BuEng_3000". The DBLibrary block
		/// ends at SQL_CreateNewMigServiceFailed, 0xbbf (3007).
		/// </summary>
		public const int SQL_MR_GetMachineRuleListInfo				= (NonMicrosoftBit | 0x0bb8);
		public const int SQL_MR_DeleteMachineRule					= (NonMicrosoftBit | 0x0bb9);
		public const int SQL_MR_GetMachineRuleListData				= (NonMicrosoftBit | 0x0bba);
		public const int SQL_CreateEventOrMutex                     = (NonMicrosoftBit | 0x0bbb);
		public const int SQL_EndOfRecords                           = (NonMicrosoftBit | 0x0bbc);
		public const int SQL_CheckMigUploadStateFailed				= (NonMicrosoftBit | 0x0bbd);
		public const int SQL_UpdateMigUploadStateFailed				= (NonMicrosoftBit | 0x0bbe);
		public const int SQL_CreateNewMigServiceFailed				= (NonMicrosoftBit | 0x0bbf);

        // winsock disconnect error codes
        //
        public const int WSD_Receive								= (NonMicrosoftBit | 0x0e74);
		/// <summary>
		/// The winsock disconnect block starts at 0xe74 (3700). WSD_ReceiveTimeout is 0xe75 (3701),
		/// and WSD_SendTimeout ends the block at 3703.
		/// </summary>
		public const int WSD_ReceiveTimeout							= (NonMicrosoftBit | 0x0e75);
		public const int WSD_Send									= (NonMicrosoftBit | 0x0e76);
		public const int WSD_SendTimeout							= (NonMicrosoftBit | 0x0e77);

		// Redirector error codes
		// 
		public const int Redir_BadRegistryAddr						= (NonMicrosoftBit | 0x0e92);
		/// <summary>
		/// The redirector block starts at 0xe92 (3730). Redir_BadServerOpType is 0xe93 (3731), and
		/// the block ends at Redir_SQLGetBRServerAddress, 3734.
		/// </summary>
		public const int Redir_BadServerOpType						= (NonMicrosoftBit | 0x0e93);
		public const int Redir_BadMsgFromClient						= (NonMicrosoftBit | 0x0e94);
		public const int Redir_BadIPAddrFormat						= (NonMicrosoftBit | 0x0e95);
		public const int Redir_SQLGetBRServerAddress				= (NonMicrosoftBit | 0x0e96);

		// Collapse Drive error codes

        public const int CD_InvalidMachineId1						= (NonMicrosoftBit | 0x0ED8);   // Called from: VDClean::Initialize()
		/// <summary>
		/// The collapse drive block uses uppercase hex, which has no effect on the value.
		/// CD_InvalidMachineId1 is 0x0ED8 (3800) and CD_SetAlreadyExists is 0x0ED9 (3801), and the
		/// block has no breaks up to 0x0EE7 (3815).
		/// </summary>
		public const int CD_SetAlreadyExists						= (NonMicrosoftBit | 0x0ED9);   // Called from: BefindConn::WritePartialMergeRecord()
		public const int CD_NoDataForDrive							= (NonMicrosoftBit | 0x0EDA);   // Called from: BefindConn::CollapseDrives()
		public const int CD_NoDrivesToCollapse						= (NonMicrosoftBit | 0x0EDB);   // Called from: BefindConn::CollapseDrives()
		public const int CD_DBsTooLarge								= (NonMicrosoftBit | 0x0EDC);   // Called from: BefindConn::LocateLastMergeDB()
		public const int CD_Registry								= (NonMicrosoftBit | 0x0EDD);   // Called from: BefindConn::LocateLastMergeDB()
		public const int CD_UniTreeLogin1							= (NonMicrosoftBit | 0x0EDE);   // Called from: BefindConn::LoginFtp()
		public const int CD_HPSSLogin1								= (NonMicrosoftBit | 0x0EDF);   // Called from: BefindConn::LoginFtp()
		public const int CD_Command2								= (NonMicrosoftBit | 0x0EE0);   // Called from: BefindConn::InitFullCollapse();
		public const int CD_MissingTipDatabase1						= (NonMicrosoftBit | 0x0EE1);   // Called from: BefindConn::LocateLastMergeDB()
		public const int CD_MissingFiles1							= (NonMicrosoftBit | 0x0EE2);   // Called from: BefindConn::FindFileNames()
		public const int CD_UnknownMachineId						= (NonMicrosoftBit | 0x0EE3);   // Called from: BefindConn::CalcNumArchiveSets()
		public const int CD_FtpTypeCommand1							= (NonMicrosoftBit | 0x0EE4);   // Called from: BefindConn::CalcNumArchiveSets()
		public const int CD_FtpUniTreeWait1							= (NonMicrosoftBit | 0x0EE5);   // Called from: BefindConn::CalcNumArchiveSets()
		public const int CD_FtpGet1									= (NonMicrosoftBit | 0x0EE6);   // Called from: BefindConn::CollapseDatabaseFiles()
		public const int CD_InvalidArchiveIndex1					= (NonMicrosoftBit | 0x0EE7);   // Called from: BefindConn::CollapseUniTreeDatabaseFiles()

		// DLCompress error codes
		//
		public const int DLC_Pathname								= (NonMicrosoftBit | 0x0f3e);
		/// <summary>
		/// DLC_Pathname is 0xf3e (3902). Offsets 3903 to 3905 are not assigned, so DLC_CorruptFile
		/// is 0xf42 (3906) and DLC_DateConvert is 3907.
		/// </summary>
		public const int DLC_CorruptFile							= (NonMicrosoftBit | 0x0f42);
		public const int DLC_DateConvert							= (NonMicrosoftBit | 0x0f43);

		// Cryptograph error codes
		//
		public const int Crypt_DecryptedStringTooLong				= (NonMicrosoftBit | 0x0f6e);
		/// <summary>
		/// Crypt_DecryptedStringTooLong is 0xf6e (3950) and Crypt_EncryptedBinaryTooLong is 0xf6f
		/// (3951), keys "BuEng_3950" and "BuEng_3951".
		/// </summary>
		public const int Crypt_EncryptedBinaryTooLong				= (NonMicrosoftBit | 0x0f6f);

		// User Interface error codes
		//
		public const int UI_TreeError								= (NonMicrosoftBit | 0x0fa0);
		/// <summary>
		/// The user interface block starts at 0xfa0 (4000). UI_NoDbError is 0xfa1 (4001), and the
		/// block has no breaks up to UI_TrayAppNotFound at 0xfd1 (4049).
		/// </summary>
		public const int UI_NoDbError								= (NonMicrosoftBit | 0x0fa1);
		public const int UI_Tree_NoChildrenFound					= (NonMicrosoftBit | 0x0fa2);
		public const int UI_MissingIEList							= (NonMicrosoftBit | 0x0fa3);
		public const int UI_IEListFailedUpdate						= (NonMicrosoftBit | 0x0fa4);
		public const int UI_SchedulerNotFound                       = (NonMicrosoftBit | 0x0fa5);
		/// <summary>
		/// UI_NoFilesSelected is 0xfa6 (4006). ENG_NoFilesSelected is a separate code at 0x8de
		/// (2270).
		/// </summary>
		public const int UI_NoFilesSelected							= (NonMicrosoftBit | 0x0fa6);
		public const int UI_NoArchiveSet							= (NonMicrosoftBit | 0x0fa7);
		public const int UI_BadJobConfig                            = (NonMicrosoftBit | 0x0fa8);
		public const int UI_IEMgr_Failure                           = (NonMicrosoftBit | 0x0fa9);
		public const int UI_IEState_Forced                          = (NonMicrosoftBit | 0x0faa);
		public const int UI_Syncronization_Failure                  = (NonMicrosoftBit | 0x0fab);
		public const int UI_FileReadError                           = (NonMicrosoftBit | 0x0fac);
		public const int UI_FileWriteError                          = (NonMicrosoftBit | 0x0fad);
		public const int UI_LoadTreeIcons                           = (NonMicrosoftBit | 0x0fae);
		public const int UI_IniFileReadError                        = (NonMicrosoftBit | 0x0faf);
		public const int UI_IniFileWriteError                       = (NonMicrosoftBit | 0x0fb0);
		public const int UI_MissingDbMgr                            = (NonMicrosoftBit | 0x0fb1);
		public const int UI_NoImageList                             = (NonMicrosoftBit | 0x0fb2);
		public const int UI_TreeFailedInsert                        = (NonMicrosoftBit | 0x0fb3);
		public const int UI_TreeNoItemData                          = (NonMicrosoftBit | 0x0fb4);
		public const int UI_TreeNoDeleteItem                        = (NonMicrosoftBit | 0x0fb5);
		public const int UI_ListError                               = (NonMicrosoftBit | 0x0fb6);
		public const int UI_BadItemPointer                          = (NonMicrosoftBit | 0x0fb7);
		public const int UI_MissingStateMgr                         = (NonMicrosoftBit | 0x0fb8);
		public const int UI_InvalidFileHandle                       = (NonMicrosoftBit | 0x0fb9);
		public const int UI_InvalidItemType                         = (NonMicrosoftBit | 0x0fba);
		public const int UI_MessageFailed                           = (NonMicrosoftBit | 0x0fbb);
		public const int UI_InvalidRule                             = (NonMicrosoftBit | 0x0fbc);
		public const int UI_InvalidTreeHandle                       = (NonMicrosoftBit | 0x0fbd);
		public const int UI_DbMissMatch                             = (NonMicrosoftBit | 0x0fbe);
		public const int UI_BadTimeValue                            = (NonMicrosoftBit | 0x0fbf);
		/// <summary>
		/// UI_ReadRegKey (4032) and UI_WriteRegKey (4033) are the UI block's own registry codes.
		/// They do not share values with RegRead or ENG_CantWriteRegistry.
		/// </summary>
		public const int UI_ReadRegKey			                    = (NonMicrosoftBit | 0x0fc0);
		public const int UI_WriteRegKey                             = (NonMicrosoftBit | 0x0fc1);
		public const int UI_InvalidHandle                           = (NonMicrosoftBit | 0x0fc2);
		public const int UI_OldVerOfExplorer                        = (NonMicrosoftBit | 0x0fc3);
		public const int UI_InvalidState                            = (NonMicrosoftBit | 0x0fc4);
		public const int UI_ReqUsernameAndPassword                  = (NonMicrosoftBit | 0x0fc5);
		public const int UI_RuleTooLong                             = (NonMicrosoftBit | 0x0fc6);
		public const int UI_ReqConnectionName                       = (NonMicrosoftBit | 0x0fc7);
		public const int UI_SameStartAndEndTime						= (NonMicrosoftBit | 0x0fc8);	// the start and end time of the job cannot be the same
		public const int UI_NoBkpDaysScheduled						= (NonMicrosoftBit | 0x0fc9);	// at least one day of the week must scheduled
		public const int UI_MachineNotRegistered					= (NonMicrosoftBit | 0x0fca);	// machine must be registered to use product features
		public const int UI_BackupRestoreAlreadyRunning				= (NonMicrosoftBit | 0x0fcb);	// a backup or restore job is already running
		public const int UI_NoFilesInArchiveSet						= (NonMicrosoftBit | 0x0fcc);   // The selected archive set(s) contain no files
		public const int UI_AppListFileNotFound						= (NonMicrosoftBit | 0x0fcd);
		public const int UI_AppListInvalidFormat					= (NonMicrosoftBit | 0x0fce);
		public const int UI_AppListMissingKey						= (NonMicrosoftBit | 0x0fcf);
		public const int UI_AppListInvalidKeyFormat					= (NonMicrosoftBit | 0x0fd0);

		/// <summary>
		/// Offset 0xfd2 (4050) is not assigned, so the list-view codes after this one start at
		/// 4051.
		/// </summary>
		public const int UI_TrayAppNotFound							= (NonMicrosoftBit | 0x0fd1);   // Called from: SdqrTaskbar::Main()

		/// <summary>
		/// UI_ListViewFailedInsert is 0xfd3 (4051). The UI block ends at UI_FileMissingCRLF, 0xfd5
		/// (4053).
		/// </summary>
		public const int UI_ListViewFailedInsert                    = (NonMicrosoftBit | 0x0fd3);
		public const int UI_ListViewNoItemData                      = (NonMicrosoftBit | 0x0fd4);
		public const int UI_FileMissingCRLF                         = (NonMicrosoftBit | 0x0fd5);

        // Engine
		public const int ENG_InvalidDataFormat0                     = (NonMicrosoftBit | 0x1004);
		/// <summary>
		/// ENG_InvalidDataFormat0 is 0x1004 (4100), so the numeric suffix n maps to offset 4100 +
		/// n. For example, ENG_InvalidDataFormat7 is 0x100b, which is 4107, key "BuEng_4107". This
		/// series has ENG_ names but lies outside the main engine block.
		/// </summary>
		public const int ENG_InvalidDataFormat1                     = (NonMicrosoftBit | 0x1005);
		public const int ENG_InvalidDataFormat2                     = (NonMicrosoftBit | 0x1006);
		public const int ENG_InvalidDataFormat3                     = (NonMicrosoftBit | 0x1007);
		public const int ENG_InvalidDataFormat4                     = (NonMicrosoftBit | 0x1008);
		public const int ENG_InvalidDataFormat5                     = (NonMicrosoftBit | 0x1009);
		public const int ENG_InvalidDataFormat6                     = (NonMicrosoftBit | 0x100a);
		public const int ENG_InvalidDataFormat7                     = (NonMicrosoftBit | 0x100b);
		public const int ENG_InvalidDataFormat8                     = (NonMicrosoftBit | 0x100c);
		public const int ENG_InvalidDataFormat9                     = (NonMicrosoftBit | 0x100d);
		public const int ENG_InvalidDataFormat10                    = (NonMicrosoftBit | 0x100e);
		public const int ENG_InvalidDataFormat11                    = (NonMicrosoftBit | 0x100f);
		public const int ENG_InvalidDataFormat12                    = (NonMicrosoftBit | 0x1010);
		public const int ENG_InvalidDataFormat13                    = (NonMicrosoftBit | 0x1011);
		/// <summary>
		/// ENG_InvalidDataFormat14 is 0x1012 (4114), the last of the fifteen numbered variants.
		/// </summary>
		public const int ENG_InvalidDataFormat14                    = (NonMicrosoftBit | 0x1012);

		// Installation
		public const int SETUP_FileCreate							= (NonMicrosoftBit | 0x1036);
		/// <summary>
		/// The setup block starts at 0x1036 (4150). SETUP_DecompressError is 0x1037 (4151), and the
		/// first run ends at SETUP_WaitTimedOut, 0x1041 (4161).
		/// </summary>
		public const int SETUP_DecompressError						= (NonMicrosoftBit | 0x1037);
		public const int SETUP_CantCreateDir						= (NonMicrosoftBit | 0x1038);
		public const int SETUP_Md5Failure							= (NonMicrosoftBit | 0x1039);
		public const int SETUP_OutOfMemory							= (NonMicrosoftBit | 0x103a);
		public const int SETUP_FileWrite							= (NonMicrosoftBit | 0x103b);
		public const int SETUP_InvalidInzBuffer						= (NonMicrosoftBit | 0x103c);
		public const int SETUP_StartEngineGroup						= (NonMicrosoftBit | 0x103d);
		public const int SETUP_FailedDllReg							= (NonMicrosoftBit | 0x103e);
		public const int SETUP_InvalidDllVersion					= (NonMicrosoftBit | 0x103f);
		public const int SETUP_AddStartMenu							= (NonMicrosoftBit | 0x1040);
		public const int SETUP_WaitTimedOut							= (NonMicrosoftBit | 0x1041);

        /// <summary>
        /// UI_CapExceeded is 0x1047 (4167) and sits between the setup codes. Offsets 4162 to 4166
        /// are not assigned.
        /// </summary>
        public const int UI_CapExceeded								= (NonMicrosoftBit | 0x1047);

		/// <summary>
		/// SETUP_WaitTimedOutUI (0x1048, 4168) and SETUP_WaitTimedOutSchd (0x1049, 4169) carry on
		/// the setup numbering after UI_CapExceeded.
		/// </summary>
		public const int SETUP_WaitTimedOutUI						= (NonMicrosoftBit | 0x1048);
		public const int SETUP_WaitTimedOutSchd						= (NonMicrosoftBit | 0x1049);

		// Test code
		public const int TST_FileOpenFailed							= (NonMicrosoftBit | 0x1194);
		/// <summary>
		/// The test block starts at 0x1194 (4500). TST_FileSizeMismatch is 0x1195 (4501), and the
		/// block ends at TST_FileNoRemove, 4505.
		/// </summary>
		public const int TST_FileSizeMismatch						= (NonMicrosoftBit | 0x1195);
		public const int TST_DataMismatch							= (NonMicrosoftBit | 0x1196);
		public const int TST_QuitSignaled							= (NonMicrosoftBit | 0x1197);
		public const int TST_EngineErrors							= (NonMicrosoftBit | 0x1198);
		public const int TST_FileNoRemove							= (NonMicrosoftBit | 0x1199);

		/// <summary>
		/// MAPI_Logon is 0x11f9 (4601) and MAPI_ValueTooLarge is 0x11fa (4602), keys "BuEng_4601"
		/// and "BuEng_4602".
		/// </summary>
		public const int MAPI_Logon									= (NonMicrosoftBit | 0x11f9);
		public const int MAPI_ValueTooLarge							= (NonMicrosoftBit | 0x11fa);

		/// <summary>
		/// MAPI_NameSpace jumps to 0x1203 (4611) after unassigned offsets 4603 to 4610.
		/// MAPI_AddStore and MAPI_RemoveStore follow at 4612 and 4613.
		/// </summary>
		public const int MAPI_NameSpace                             = (NonMicrosoftBit | 0x1203);
        public const int MAPI_AddStore                              = (NonMicrosoftBit | 0x1204);
        public const int MAPI_RemoveStore                           = (NonMicrosoftBit | 0x1205);

		//
		// Error values handled by the ResourceMgr class
		//
		public const int ResMgr_NoResourceDllsFound					= (NonMicrosoftBit | 0x1325);
		/// <summary>
		/// ResMgr_NoResourceDllsFound is 0x1325 (4901). Offsets 4902 to 4909 are not assigned, so
		/// ResMgr_CantLoadString is 0x132e (4910), and the block ends at 0x133b (4923).
		/// </summary>
		public const int ResMgr_CantLoadString						= (NonMicrosoftBit | 0x132e);
		public const int ResMgr_CantLoadAccelerators				= (NonMicrosoftBit | 0x132f);
		public const int ResMgr_CantLoadBitmap						= (NonMicrosoftBit | 0x1330);
		public const int ResMgr_CantLoadCursor						= (NonMicrosoftBit | 0x1331);
		public const int ResMgr_CantLoadIcon						= (NonMicrosoftBit | 0x1332);
		public const int ResMgr_CantLoadMenu						= (NonMicrosoftBit | 0x1333);
		public const int ResMgr_CantLoadImage						= (NonMicrosoftBit | 0x1334);
		public const int ResMgr_CantLoadModalDialog					= (NonMicrosoftBit | 0x1335);
		public const int ResMgr_CantLoadModelessDialog				= (NonMicrosoftBit | 0x1336);
		/// <summary>
		/// ResMgr_FormatMessage (4919) and ResMgr_FormatMessageFromHM (4920) are ordinary codes
		/// here. GetString does not call any message-formatting routine for them; it looks them up
		/// like every other custom code.
		/// </summary>
		public const int ResMgr_FormatMessage						= (NonMicrosoftBit | 0x1337);
		public const int ResMgr_FormatMessageFromHM					= (NonMicrosoftBit | 0x1338);
		public const int ResMgr_CantFindResource					= (NonMicrosoftBit | 0x1339);
		public const int ResMgr_CantLoadResource					= (NonMicrosoftBit | 0x133a);
		public const int ResMgr_BadWindowHandle						= (NonMicrosoftBit | 0x133b);

		/// <summary>
		/// AN_ChunkVerifyMismatch is 0x1770 (6000) and AN_IncompleteChunk is 0x1771 (6001).
		/// </summary>
		public const int AN_ChunkVerifyMismatch						= (NonMicrosoftBit | 0x1770);
		public const int AN_IncompleteChunk							= (NonMicrosoftBit | 0x1771);

		/// <summary>
		/// AMW_CmdAbort is the only code at 0x1964 (6500), key "BuEng_6500".
		/// </summary>
		public const int AMW_CmdAbort								= (NonMicrosoftBit | 0x1964);

		/// <summary>
		/// The VDCM block starts at 0x1fa4 (8100). VDCM_NoMoreEntries maps to "BuEng_8100", and the
		/// block has no breaks up to VDCM_MaxPathExceeded at 0x1fc4 (8132).
		/// </summary>
		public const int VDCM_NoMoreEntries							= (NonMicrosoftBit | 0x1fa4);
		public const int VDCM_ZeroLenFileMap						= (NonMicrosoftBit | 0x1fa5);
		public const int VDCM_FindStrBackslash						= (NonMicrosoftBit | 0x1fa6);
		public const int VDCM_BlockFileFull							= (NonMicrosoftBit | 0x1fa7);
		public const int VDCM_CouldNotSplitPathFromName				= (NonMicrosoftBit | 0x1fa8);
		public const int VDCM_FindFileEntryNotFound					= (NonMicrosoftBit | 0x1fa9);
		public const int VDCM_GetFileEntryNotFound					= (NonMicrosoftBit | 0x1faa);
		public const int VDCM_MapViewIsNULL							= (NonMicrosoftBit | 0x1fab);
		public const int VDCM_GetRegistryError						= (NonMicrosoftBit | 0x1fac);
		public const int VDCM_CorruptDatabase						= (NonMicrosoftBit | 0x1fad);
		public const int VDCM_SetInvalidFileAttribs					= (NonMicrosoftBit | 0x1fae);
		public const int VDCM_GotoFileEntryNotFound					= (NonMicrosoftBit | 0x1faf);
		public const int VDCM_GotoDirEntryNotFound					= (NonMicrosoftBit | 0x1fb0);
		public const int VDCM_FindDirNotFound						= (NonMicrosoftBit | 0x1fb1);
		public const int VDCM_FileEntryOverwrite					= (NonMicrosoftBit | 0x1fb2);
		public const int VDCM_SetTimeNewEntryOnly					= (NonMicrosoftBit | 0x1fb3);
		public const int VDCM_CallForFileEntryOnly					= (NonMicrosoftBit | 0x1fb4);
		public const int VDCM_CallForDirEntryOnly					= (NonMicrosoftBit | 0x1fb5);
		public const int VDCM_RenameFileExists						= (NonMicrosoftBit | 0x1fb6);
		public const int VDCM_FindFileNotFound						= (NonMicrosoftBit | 0x1fb7);
		/// <summary>
		/// VDCM_BufferTooSmall is 0x1fb8 (8120). ENG_BufferTooSmall is a separate code at 0x8d7
		/// (2263).
		/// </summary>
		public const int VDCM_BufferTooSmall						= (NonMicrosoftBit | 0x1fb8);
		public const int VDCM_InvalidKeyIndex						= (NonMicrosoftBit | 0x1fb9);
		public const int VDCM_BlockIndexNotFound					= (NonMicrosoftBit | 0x1fba);
		public const int VDCM_MismatchedFindClose					= (NonMicrosoftBit | 0x1fbb);
		public const int VDCM_SectionOutOfMemory					= (NonMicrosoftBit | 0x1fbc);
		public const int VDCM_BlockFileInconsistent					= (NonMicrosoftBit | 0x1fbd);
		public const int VDCM_NoBlocksToPurge						= (NonMicrosoftBit | 0x1fbe);
		public const int VDCM_NoSyncUntilRestoreDone				= (NonMicrosoftBit | 0x1fbf);
		public const int VDCM_NeedToFlush							= (NonMicrosoftBit | 0x1fc0);
		public const int VDCM_BlockEntryMove						= (NonMicrosoftBit | 0x1fc1);
		public const int VDCM_BlockFileSize							= (NonMicrosoftBit | 0x1fc2);
		public const int VDCM_CacheManagerNotInitialized			= (NonMicrosoftBit | 0x1fc3);
		public const int VDCM_MaxPathExceeded						= (NonMicrosoftBit | 0x1fc4);

		/// <summary>
		/// VDFlush_BadPrevDb is 0x2008 (8200). Offset 0x200c (8204) is not assigned, so
		/// VDFlush_CannotDeleteFile is 0x200d (8205).
		/// </summary>
		public const int VDFlush_BadPrevDb							= (NonMicrosoftBit | 0x2008);
		public const int VDFlush_BadMachineId						= (NonMicrosoftBit | 0x2009);
		public const int VDFlush_OpeningArchiveDB					= (NonMicrosoftBit | 0x200a);
		public const int VDFlush_ReadingArchiveDB					= (NonMicrosoftBit | 0x200b);
		public const int VDFlush_CannotDeleteFile					= (NonMicrosoftBit | 0x200d);

		/// <summary>
		/// kErrVDTran_AsyncThreadNotDone uses a different naming style but is built like the rest:
		/// 0x20d0 is offset 8400, key "BuEng_8400".
		/// </summary>
		public const int kErrVDTran_AsyncThreadNotDone				= (NonMicrosoftBit | 0x20d0);

		/// <summary>
		/// The VDRest block starts at 0x2134 (8500) and has no breaks up to
		/// VDRest_InvalidRedirectorPort at 0x215c (8540). VDRest_InvalidFileOp maps to
		/// "BuEng_8500".
		/// </summary>
		public const int VDRest_InvalidFileOp						= (NonMicrosoftBit | 0x2134);
		public const int VDRest_BadOverwriteFile			        = (NonMicrosoftBit | 0x2135);
		public const int VDRest_CreateFile							= (NonMicrosoftBit | 0x2136);
		public const int VDRest_WriteSDRData						= (NonMicrosoftBit | 0x2137);
		public const int VDRest_OpeningFile							= (NonMicrosoftBit | 0x2138);
		public const int VDRest_CorruptSDRFile						= (NonMicrosoftBit | 0x2139);
		public const int VDRest_SignMismatch						= (NonMicrosoftBit | 0x213a);
		public const int VDRest_VerMismatch							= (NonMicrosoftBit | 0x213b);
		public const int VDRest_InternalError						= (NonMicrosoftBit | 0x213c);
		public const int VDRest_ClosingFile							= (NonMicrosoftBit | 0x213d);
		public const int VDRest_WriteFDIData						= (NonMicrosoftBit | 0x213e);
		public const int VDRest_ReadFDIData							= (NonMicrosoftBit | 0x213f);
		public const int VDRest_WriteBHFData						= (NonMicrosoftBit | 0x2140);
		public const int VDRest_ReadBHFData							= (NonMicrosoftBit | 0x2141);
		public const int VDRest_BHFMD5Mismatch						= (NonMicrosoftBit | 0x2142);
		public const int VDRest_NoMoreData							= (NonMicrosoftBit | 0x2143);
		public const int VDRest_ReadingBlockFile					= (NonMicrosoftBit | 0x2144);
		public const int VDRest_BlockNotFound						= (NonMicrosoftBit | 0x2145);
		public const int VDRest_BlockRequestMissing					= (NonMicrosoftBit | 0x2146);
		public const int VDRest_RestoreFileMissing					= (NonMicrosoftBit | 0x2147);
		public const int VDRest_RestoreDestMissing					= (NonMicrosoftBit | 0x2148);
		public const int VDRest_ProgressMissing						= (NonMicrosoftBit | 0x2149);
		public const int VDRest_FetchingSystemTemp					= (NonMicrosoftBit | 0x214a);
		public const int VDRest_UnexpectedUserInput					= (NonMicrosoftBit | 0x214b);
		public const int VDRest_FailedCreateTempFile				= (NonMicrosoftBit | 0x214c);
		public const int VDRest_FailedRestoreWrite					= (NonMicrosoftBit | 0x214d);
		public const int VDRest_FailedRestoreAttrib					= (NonMicrosoftBit | 0x214e);
		public const int VDRest_InvalidDir							= (NonMicrosoftBit | 0x214f);
		public const int VDRest_NoCache								= (NonMicrosoftBit | 0x2150);
		public const int VDRest_UnexpectedType						= (NonMicrosoftBit | 0x2151);
		public const int VDRest_MoveFailed							= (NonMicrosoftBit | 0x2152);
		public const int VDRest_KeyNotFound							= (NonMicrosoftBit | 0x2153);
		public const int VDRest_NoKeys								= (NonMicrosoftBit | 0x2154);
		public const int VDRest_NoMachineID							= (NonMicrosoftBit | 0x2155);
		public const int VDRest_BadMachineID						= (NonMicrosoftBit | 0x2156);
		public const int VDRest_NoAccessToken						= (NonMicrosoftBit | 0x2157);
		public const int VDRest_InvalidAccessToken					= (NonMicrosoftBit | 0x2158);
		public const int VDRest_FailureConvertingAccessToken 		= (NonMicrosoftBit | 0x2159);
		public const int VDRest_NoRedirectorName					= (NonMicrosoftBit | 0x215a);
		public const int VDRest_NoRedirectorPort					= (NonMicrosoftBit | 0x215b);
		public const int VDRest_InvalidRedirectorPort				= (NonMicrosoftBit | 0x215c);
		/// <summary>
		/// VDData_DispatcherUnstable is 0x21fc (8700). It follows the VDRest lines with no blank
		/// line, but its offsets (8700 to 8702) form a block of their own.
		/// </summary>
		public const int VDData_DispatcherUnstable					= (NonMicrosoftBit | 0x21fc);
		public const int VDData_FailedToStartDispatcher				= (NonMicrosoftBit | 0x21fd);
		public const int VDData_FailedToReadBaseDir					= (NonMicrosoftBit | 0x21fe);

		/// <summary>
		/// The VDDisp block starts at 0x2260 (8800) and ends at VDDisp_FailedToAddCommDefaults,
		/// 0x226b (8811).
		/// </summary>
		public const int VDDisp_FailedClassReg						= (NonMicrosoftBit | 0x2260);
		public const int VDDisp_FailedWindowCreate					= (NonMicrosoftBit | 0x2261);
		public const int VDDisp_ListenerNotFound					= (NonMicrosoftBit | 0x2262);
		public const int VDDisp_InvalidFlushObject					= (NonMicrosoftBit | 0x2263);
		public const int VDDisp_FailedFlushProgress					= (NonMicrosoftBit | 0x2264);
		public const int VDDisp_FailedThread						= (NonMicrosoftBit | 0x2265);
		public const int VDDisp_CacheMgrStartRestore				= (NonMicrosoftBit | 0x2266);
		public const int VDDisp_FailedToReadRegistry				= (NonMicrosoftBit | 0x2267);
		public const int VDDisp_FailedToRegisterNamespace			= (NonMicrosoftBit | 0x2268);
		public const int VDDisp_FailedToAddDispatcherStartup		= (NonMicrosoftBit | 0x2269);
		public const int VDDisp_FailedToAddRegKey					= (NonMicrosoftBit | 0x226a);
		public const int VDDisp_FailedToAddCommDefaults				= (NonMicrosoftBit | 0x226b);

		/// <summary>
		/// The VDClean block takes 0x22c4 to 0x22cb (8900 to 8907). VDClean_MutexAcquisition at
		/// 8907 is the largest offset in the class, still far below NonMicrosoftBit, so OR and
		/// addition give the same value for every constant here.
		/// </summary>
		public const int VDClean_MultipleDBFiles					= (NonMicrosoftBit | 0x22c4);
		public const int VDClean_MissingDBFile						= (NonMicrosoftBit | 0x22c5);
		public const int VDClean_DBFileOlderThanBF					= (NonMicrosoftBit | 0x22c6);
		public const int VDClean_CannotDeleteFile					= (NonMicrosoftBit | 0x22c7);
		public const int VDClean_SetInsertion					    = (NonMicrosoftBit | 0x22c8);
		public const int VDClean_BlockReservation					= (NonMicrosoftBit | 0x22c9);
		public const int VDClean_MutexCreation						= (NonMicrosoftBit | 0x22ca);
		public const int VDClean_MutexAcquisition					= (NonMicrosoftBit | 0x22cb);

		/// <summary>
		/// Returns the text for a code by one of three routes: zero and custom codes go through the
		/// BuEngStrings resource manager, and smaller values go to the operating system's message
		/// table. The parameter is uint, so a positive const int such as BadParam converts
		/// implicitly, while an int variable needs an explicit cast.
		/// </summary>
		static public string GetString(uint code)
		{
			// Plain zero is handled first so it never reaches the operating system branch. It uses
			// the same "BuEng_0" entry that NoError resolves to through the custom branch.
			if (code == 0)
			{
				// ResourceManager.GetString looks the key up for the current UI culture and
				// returns null when the resource set has no entry for it. That null is passed
				// straight to the caller.
				return BuEngStrings.ResourceManager.GetString("BuEng_0");
			}

			// check for one of the few system error codes we group
			//
			else if (code < NonMicrosoftBit)
			{
				// Values from 1 to 0x1fffffff are read as Win32 error numbers. The cast to int
				// cannot overflow here because the branch only runs for values below 0x20000000,
				// and Win32Exception supplies the system's message for that number.
				return new Win32Exception((int)code).Message;
			}

			else
			{
				// The branch is reached only when code is at least NonMicrosoftBit, so the uint
				// subtraction cannot wrap. For NoMemory, 536871012 - 536870912 = 100. Values with
				// higher bits set also land here; 0x80000000 gives a delta of 0x60000000
				// (1610612736).
				uint delta = code - NonMicrosoftBit;
				// The delta is formatted as a plain decimal number. Offset 0x6a therefore becomes
				// "BuEng_106", not a hex string, and the resource names must use that decimal
				// form.
				string key = "BuEng_" + delta.ToString();
				// Any delta without a matching resource entry, such as the very large ones from
				// values with high bits set, returns null rather than throwing.
				return BuEngStrings.ResourceManager.GetString(key);
			}
		}

		/// <summary>
		/// Builds only the identifier for a code and does no lookup, so it always returns a
		/// non-null string. Its branches match GetString's, so for zero and for custom codes the
		/// result is exactly the key GetString looks up.
		/// </summary>
		static public string GetFormattedCode(uint code)
		{
			if (code == 0)
			{
				// Returns the same "BuEng_0" key that GetString uses for zero, so zero and NoError
				// format the same way.
				return "BuEng_0";
			}

			else if (code < NonMicrosoftBit)
			{
				// Operating system numbers are written as "MS_" followed by the decimal value; for
				// example, 5 becomes "MS_5". GetString does not use a resource key for these; it
				// reads the text from Win32Exception.
				return "MS_" + code.ToString();
			}

			else
			{
				// Same subtraction as in GetString, and it cannot wrap for the same reason.
				// Comm_Timeout (0x200003ea) gives a delta of 1002.
				uint delta = code - NonMicrosoftBit;
				// For Comm_Timeout the result is "BuEng_1002", the resource key GetString reads
				// for that code.
				return "BuEng_" + delta.ToString();
			}
		}
	}
}
