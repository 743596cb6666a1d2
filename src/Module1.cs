/*
 * Declares the native C runtime, Win32, registry, print-spooler and iostream entry points that a
 * mixed native and managed document converter uses, and implements the small pointer-based string,
 * list, vector and allocator helpers that the native parts call. The sized allocators share one
 * rule: a request under 4096 bytes goes to @new, a larger one goes to AllocateLargeBlock, and each
 * matching deallocator passes the same byte count to DeallocateBytes so the same path is chosen.
 * The managed conversion code maps Excel, PowerPoint, Word and Publisher options onto the Office
 * interop calls, and can switch the active printer to an installed printer found by name. Module
 * start and unload go through LanguageSupportInitialize, Cleanup, DomainUnload and ExitCallback,
 * which share initializationCount, initializedFlag, unloadStarted and the progress fields. The
 * exit lists and the shared lock object are set up through InitializeLock, which counts its users
 * in lockRefCount.
 */
using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using Microsoft.Office.Interop.PowerPoint;

internal unsafe partial class Module1
{
  /// <summary>
  /// DomainUnload sets this to 1 with Interlocked.Exchange, so only the first unload event that
  /// finds it at 0 runs the exit callbacks. ResetUnloadStarted puts it back to 0.
  /// </summary>
  [FixedAddressValueType]
  internal static int unloadStarted;
  /// <summary>
  /// Progress markers for the startup stages. Each has a Reset method below that sets it back to
  /// its default value.
  /// </summary>
  [FixedAddressValueType]
  internal static CrtImplementationDetails.Progress progressVtables;
  [FixedAddressValueType]
  internal static CrtImplementationDetails.Progress progressNative;
  /// <summary>
  /// DomainUnload does nothing while this is 0. GetInitializedFlag reads it as a bool and
  /// ResetInitializedFlag clears it.
  /// </summary>
  [FixedAddressValueType]
  internal static int initializedFlag;
  [FixedAddressValueType]
  internal static bool moduleEntered;
  [FixedAddressValueType]
  internal static CrtImplementationDetails.Progress progressPerProcess;
  [FixedAddressValueType]
  internal static CrtImplementationDetails.Progress progressPerAppDomain;
  /// <summary>
  /// _initatexit_app_domain sets the end pointer equal to the encoded begin pointer, so the
  /// app-domain exit list starts out empty.
  /// </summary>
  [FixedAddressValueType]
  internal static void* __onexitend_app_domain;
  /// <summary>
  /// Holds a GCHandle as a raw pointer, with null meaning that no lock object is stored.
  /// GetLockHandle turns a non-null value back into a GCHandle, and SetLockObject clears it before
  /// it stores a new object.
  /// </summary>
  [FixedAddressValueType]
  internal static void* lockHandle;
  /// <summary>
  /// Counts the InitializeLock calls that no ReleaseLock call has matched yet. AddLockReference
  /// starts it at 0 when it creates the lock object, and RemoveLockReference frees the object when
  /// the count returns to 0.
  /// </summary>
  [FixedAddressValueType]
  internal static int lockRefCount;
  /// <summary>
  /// Capacity of the app-domain exit list in entries. It is set to 32 next to a 256-byte block,
  /// which gives 8 bytes per entry.
  /// </summary>
  [FixedAddressValueType]
  internal static ulong __exit_list_size_app_domain;
  [FixedAddressValueType]
  internal static void* __onexitbegin_app_domain;

  /// <summary>
  /// The exit-list begin pointers are stored encoded with EncodePointer. DecodePointer turns such a
  /// value back into an address that can be used.
  /// </summary>
  [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
 public static extern void* DecodePointer(void* _Ptr);
  [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall)]
  [SuppressUnmanagedCodeSecurity]
  [SecurityCritical]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
 public static extern void* EncodePointer(void* _Ptr);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _invalid_parameter_noinfo_noreturn();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int RegCloseKey(HKEY__* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxQueryExceptionSize();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* NewArray(ulong p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern char* wcsstr(char* p0, char* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxDetectRethrow(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern char* wcschr(char* p0, [MarshalAs(UnmanagedType.U2)] char p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int RegCreateKeyExW(HKEY__* p0, char* p1, uint p2, char* p3, uint p4, uint p5, _SECURITY_ATTRIBUTES* p6, HKEY__** p7, uint* p8);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("msvcp140.dll")]
  internal static extern void __ExceptionPtrDestroy(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("msvcrt.dll", EntryPoint = "free")]
  internal static extern void delete(void* p0, ulong p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("msvcrt.dll", EntryPoint = "free")]
  internal static extern void delete(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int RegSetValueExW(HKEY__* p0, char* p1, uint p2, uint p3, byte* p4, uint p5);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void DeleteCharArray(sbyte* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("msvcp140.dll")]
  internal static extern void __ExceptionPtrCopy(void* p0, void* p1);

  /// <summary>
  /// Bound to malloc in msvcrt.dll. The sized allocators below use it for requests of 1 to 4095
  /// bytes and return whatever it gives back as is.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("msvcrt.dll", EntryPoint = "malloc")]
  internal static extern void* @new(ulong p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

  /// <summary>
  /// Bound to memmove in msvcrt.dll. Its count is in bytes, so the wide-char helpers below multiply
  /// their char counts by 2 before they call it.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("msvcrt.dll")]
  internal static extern void* memmove(void* p0, void* p1, ulong p2);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int RegEnumValueW(HKEY__* p0, uint p1, char* p2, uint* p3, uint* p4, uint* p5, byte* p6, uint* p7);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int RegQueryValueExW(HKEY__* p0, char* p1, uint* p2, uint* p3, byte* p4, uint* p5);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void DeleteArray(void* p0, ulong p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void DeleteArray(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void __std_exception_destroy(__std_exception_data* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint GetCurrentProcessId();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int ResetEvent(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int CloseHandle(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int SetEvent(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* CreateEventW(_SECURITY_ATTRIBUTES* p0, int p1, int p2, char* p3);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint WaitForSingleObject(void* p0, uint p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint WaitForMultipleObjects(uint p0, void** p1, int p2, uint p3);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern ulong LocaleIdToIndex(std.locale.id* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern bool CodecvtAlwaysNoconv(std.codecvt_base* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern bool IosBaseQuery(std.ios_base* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void OutputStreamDestroy(std.dx* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void StreamBufferDestroy(std.dy* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void IosDestroy(std.dz* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int CodecvtIn(std.dk* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int CodecvtOut(std.dk* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.dx* OutputStreamConstruct(std.dx* p0, std.dy* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* StreamBufferEback(std.dy* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* StreamBufferGptr(std.dy* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* StreamBufferEgptr(std.dy* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* StreamBufferPbase(std.dy* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* StreamBufferPptr(std.dy* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* StreamBufferEpptr(std.dy* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* StreamBufferGetNext(std.dy* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern sbyte* StreamBufferPutNext(std.dy* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.dz* IosConstruct(std.dz* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void IosClear(std.dz* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int CodecvtUnshift(std.dk* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void StreamBufferInit(std.dy* p0, sbyte** p1, sbyte** p2, int* p3, sbyte** p4, sbyte** p5, int* p6);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void StreamBufferInit(std.dy* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void StreamBufferSetg(std.dy* p0, sbyte* p1, sbyte* p2, sbyte* p3);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.locale* StreamBufferGetLocale(std.dy* p0, std.locale* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.dy* StreamBufferConstruct(std.dy* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern ulong FacetGetCategory(std.locale.facet** p0, std.locale* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int _get_stream_buffer_pointers(_iobuf* p0, sbyte*** p1, sbyte*** p2, int** p3);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int _fseeki64(_iobuf* p0, long p1, int p2);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int fsetpos(_iobuf* p0, long* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("msvcrt.dll")]
  internal static extern int ungetc(int p0, _iobuf* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int setvbuf(_iobuf* p0, sbyte* p1, int p2, ulong p3);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int fgetpos(_iobuf* p0, long* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int* _errno();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern ulong fwrite(void* p0, ulong p1, ulong p2, _iobuf* p3);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int TerminateThread(void* p0, uint p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _lock_file(_iobuf* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _unlock_file(_iobuf* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void OutputDebugStringW(char* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int GetExitCodeThread(void* p0, uint* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void _invalid_parameter_noinfo();

  /// <summary>
  /// ReadByte, WriteByte and UngetByte treat a -1 return from fgetc, fputc or ungetc as failure.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("msvcrt.dll")]
  internal static extern int fgetc(_iobuf* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint ResumeThread(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint GetFileAttributesW(char* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern _iobuf* OpenFileShared(char* p0, int p1, int p2);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void ReleaseLocaleName(sbyte* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.locale._Locimp* LocaleInit();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std._Lockit* LockitConstruct(std._Lockit* p0, int p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void LockitDestroy(std._Lockit* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("KERNEL32.dll")]
  internal static extern uint GetEnvironmentVariableW(char* p0, char* p1, uint p2);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int fclose(_iobuf* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int fflush(_iobuf* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("msvcrt.dll")]
  internal static extern int fputc(int p0, _iobuf* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.et* OutputStreamGetPosition(std.dx* p0, std.et* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern std.dx* OutputStreamSeek(std.dx* p0, long p1, int p2);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void IosSetState(std.dz* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint GetWindowThreadProcessId(HWND__* p0, uint* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void Sleep(uint p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern HWND__* FindWindowW(char* p0, char* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* malloc(ulong p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int ConvertString(StrConvert* p0, char** p1, char* p2, int p3, int p4);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern ulong VirtualQuery(void* p0, _MEMORY_BASIC_INFORMATION* p1, ulong p2);

  /// <summary>
  /// A handle that this call returns is released with ClosePrinter. ClosePrinterHandle does this
  /// for the handle kept in a ConvertHelper.
  /// </summary>
  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("winspool.drv")]
  internal static extern int OpenPrinterW(char* p0, void** p1, _PRINTER_DEFAULTSW* p2);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int UuidCreate(_GUID* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* MapViewOfFile(void* p0, uint p1, uint p2, uint p3, ulong p4);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* CreateFileMappingW(void* p0, _SECURITY_ATTRIBUTES* p1, uint p2, uint p3, uint p4, char* p5);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int GetPrinterW(void* p0, uint p1, byte* p2, uint p3, uint* p4);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void free(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int DocumentPropertiesW(HWND__* p0, void* p1, char* p2, _devicemodeW* p3, _devicemodeW* p4, uint p5);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("winspool.drv")]
  internal static extern int EnumFormsW(void* p0, uint p1, byte* p2, uint p3, uint* p4, uint* p5);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern uint GetLastError();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("winspool.drv")]
  internal static extern int DeleteFormW(void* p0, char* p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int RpcStringFreeW(ushort** p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int UnmapViewOfFile(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* OpenFileMappingW(uint p0, int p1, char* p2);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int ReleaseMutex(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("winspool.drv")]
  internal static extern int AddFormW(void* p0, uint p1, byte* p2);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* CreateMutexW(_SECURITY_ATTRIBUTES* p0, int p1, char* p2);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("winspool.drv")]
  internal static extern int ClosePrinter(void* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int UuidToStringW(_GUID* p0, ushort** p1);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int DeviceCapabilitiesW(char* p0, char* p1, ushort p2, char* p3, _devicemodeW* p4);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void* _getFiberPtrId();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  [DllImport("ucrtbase.dll")]
  internal static extern void _cexit();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void abort();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void __security_init_cookie();

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

  [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
  [SuppressUnmanagedCodeSecurity]
  internal static extern void terminate();

  /// <summary>
  /// Passes the exception_ptr to __ExceptionPtrDestroy in msvcp140.dll as an untyped pointer.
  /// </summary>
  internal static void DestroyExceptionPtr(std.exception_ptr* self)
  {
    __ExceptionPtrDestroy((void*) self);
  }

  /// <summary>
  /// Copies _Rhs into self through __ExceptionPtrCopy and returns self, so calls can be chained
  /// like an assignment.
  /// </summary>
  [SpecialName]
  internal static std.exception_ptr* AssignExceptionPtr(std.exception_ptr* self, std.exception_ptr* _Rhs)
  {
    __ExceptionPtrCopy((void*) self, (void*) _Rhs);
    return self;
  }

  /// <summary>
  /// Moves _N wide chars. memmove counts bytes, so _N is doubled: 10 chars become 20 bytes. memmove
  /// also handles ranges that overlap.
  /// </summary>
  internal static char* wmemmove(char* _S1, char* _S2, ulong _N)
  {
    return (char*) memmove((void*) _S1, (void*) _S2, _N * 2UL);
  }

  /// <summary>
  /// The largest stream size, 2^63 - 1, which is the maximum value of long.
  /// </summary>
  internal static long MaxStreamSize()
  {
    return long.MaxValue;
  }

  /// <summary>
  /// Placement form: nothing is allocated and the caller's buffer _Where is returned, so the object
  /// is built in memory that the caller owns.
  /// </summary>
  internal static void* @new(ulong _Size, void* _Where)
  {
    return _Where;
  }

  /// <summary>
  /// Matching placement delete. It releases nothing, because the placement new above allocates
  /// nothing.
  /// </summary>
  internal static void delete(void* pointer, void* place)
  {
  }

  internal static void AssignChar(sbyte* _Left, sbyte* _Right)
  {
    *_Left = *_Right;
  }

  internal static void ContainerOrphanAll(std._Container_base0* self)
  {
  }

  internal static void IteratorAdopt(std._Iterator_base0* self, void* container)
  {
  }

  /// <summary>
  /// Assignment zeroes the first 8 bytes of self instead of copying from other, so the target keeps
  /// no link taken from the source. other is never read.
  /// </summary>
  [SpecialName]
  internal static std._Container_base12* ContainerBase12Assign(std._Container_base12* self, std._Container_base12* other)
  {
    *(long*) self = 0L;
    return self;
  }

  /// <summary>
  /// Copies the first 8 bytes of the parent container into the iterator. With a null parent, the
  /// iterator is left unchanged.
  /// </summary>
  internal static void IteratorAdopt12(std._Iterator_base12* self, std._Container_base12* _Parent)
  {
    if (_Parent != (std._Container_base12*) null)
      *(long*) self = *(long*) _Parent;
  }

  internal static ulong AllocationCount(ulong _Count)
  {
    return _Count;
  }

  internal static void* AllocateBytes(ulong _Bytes)
  {
    return @new(_Bytes);
  }

  internal static ulong ConvertLength(ulong _Len)
  {
    return _Len;
  }

  internal static void DestroyWideString(std.ec* self)
  {
  }

  internal static void DestroyNarrowString(std.ed* self)
  {
  }

  internal static void DestroyWideStringPair(std.eg* self)
  {
  }

  internal static void DestroyNarrowStringPair(std.eh* self)
  {
  }

  internal static void DestroyWideStringValue(std.ek* self)
  {
  }

  internal static void DestroyNarrowStringValue(std.el* self)
  {
  }

  /// <summary>
  /// Writes the first 8 bytes of the list object into the result iterator and returns result. The
  /// iterator lives in the caller's buffer and nothing is allocated.
  /// </summary>
  internal static std.ListIterator* ListBegin(std.List* self, std.ListIterator* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  internal static void DestroyWideBuffer(std.ek._Bxty* self)
  {
  }

  internal static std.ek* GetWideValue(std.ec* self)
  {
    return (std.ek*) self;
  }

  internal static void DestroyNarrowBuffer(std.el._Bxty* self)
  {
  }

  internal static std.er* CopyNarrowAllocator(std.er* self, std.er* _Al)
  {
    return self;
  }

  internal static std.el* GetNarrowValue(std.ed* self)
  {
    return (std.el*) self;
  }

  internal static std.el* GetNarrowValueConst(std.ed* self)
  {
    return (std.el*) self;
  }

  internal static std.er* GetNarrowAllocator(std.ed* self)
  {
    return (std.er*) self;
  }

  internal static std.er* GetNarrowAllocatorConst(std.ed* self)
  {
    return (std.er*) self;
  }

  internal static void TidyNarrowString(std.ed* self)
  {
  }

  /// <summary>
  /// Returns 2^63 - 1 whatever self holds.
  /// </summary>
  internal static ulong GetMaxSize(std.cs* self)
  {
    return 9223372036854775807UL;
  }

  /// <summary>
  /// Returns a pointer, not a value. On a tie _Left wins because the test is &gt;=: for 5 and 5,
  /// the address of _Left comes back.
  /// </summary>
  internal static ulong* MaxOf(ulong* _Left, ulong* _Right)
  {
    ulong* ulongPtr;
    if (*_Left >= *_Right)
      ulongPtr = _Left;
    else
      ulongPtr = _Right;
    return ulongPtr;
  }

  /// <summary>
  /// Narrow chars are one byte each, so _Count is used as the byte size with no overflow check.
  /// self is not read.
  /// </summary>
  internal static sbyte* AllocateNarrow(std.er* self, ulong _Count)
  {
    void* llPtr;
    // Requests of 4096 bytes or more go to AllocateLargeBlock and smaller ones to the plain new.
    // Zero gives null without allocating, so a zero-count free must be safe with null.
    if (_Count >= 4096UL)
      llPtr = AllocateLargeBlock(_Count);
    else if (_Count != 0UL)
      llPtr = @new(_Count);
    else
      llPtr = (void*) null;
    return (sbyte*) llPtr;
  }

  /// <summary>
  /// _Count must equal the count that was passed to AllocateNarrow, so that DeallocateBytes takes
  /// the same small or large path: 5000 chars go back as 5000 bytes.
  /// </summary>
  internal static void DeallocateNarrow(std.er* self, sbyte* _Ptr, ulong _Count)
  {
    DeallocateBytes((void*) _Ptr, _Count);
  }

  /// <summary>
  /// Stores only the node pointer in the iterator. _Plist is not kept.
  /// </summary>
  internal static std.ListIterator* ListIteratorConstruct(std.ListIterator* self, std.eu* _Pnode, std.ev* _Plist)
  {
    *(long*) self = (long) _Pnode;
    return self;
  }

  internal static std.eu** GetListHead(std.ew* self)
  {
    return (std.eu**) self;
  }

  internal static std.ek* GetWideValueOfPair(std.eg* self)
  {
    return (std.ek*) self;
  }

  internal static std.ek* GetWideValueConst(std.ec* self)
  {
    return (std.ek*) self;
  }

  internal static std.ez* GetWideAllocator(std.ec* self)
  {
    return (std.ez*) self;
  }

  internal static void TidyWideString(std.ec* self)
  {
  }

  internal static std.el* GetNarrowValueOfPair(std.eh* self)
  {
    return (std.el*) self;
  }

  internal static std.el* GetNarrowValueOfPairConst(std.eh* self)
  {
    return (std.el*) self;
  }

  internal static std.er* GetNarrowAllocatorOfPair(std.eh* self)
  {
    return (std.er*) self;
  }

  internal static std.er* GetNarrowAllocatorOfPairConst(std.eh* self)
  {
    return (std.er*) self;
  }

  /// <summary>
  /// Returns ulong.MaxValue, because one-byte chars need no doubling that could overflow the byte
  /// count.
  /// </summary>
  internal static ulong NarrowAllocatorMaxSize(std.er* allocator)
  {
    return ulong.MaxValue;
  }

  internal static void DeallocateWide(std.ez* self, char* _Ptr, ulong _Count)
  {
    // The byte count has to match the one used to allocate, that is, 2 bytes per wide char.
    // Otherwise the large-block path in DeallocateBytes sees a different size.
    DeallocateBytes((void*) _Ptr, _Count * 2UL);
  }

  internal static void AssignWideChar(char* _Left, char* _Right)
  {
    *(short*) _Left = *(short*) _Right;
  }

  /// <summary>
  /// Uses the same doubling as wmemmove: 7 chars move 14 bytes. The return value is _First1, as
  /// memmove returns it.
  /// </summary>
  internal static char* MoveWideChars(char* _First1, char* _First2, ulong _Count)
  {
    return (char*) memmove((void*) _First1, (void*) _First2, _Count * 2UL);
  }

  internal static std.ListConstIterator* ListConstIteratorConstruct(std.ListConstIterator* self, std.eu* _Pnode, std.ev* _Plist)
  {
    *(long*) self = (long) _Pnode;
    return self;
  }

  internal static std.ev* GetListData(std.ew* self)
  {
    return (std.ev*) self;
  }

  internal static std.ek* GetWideValueOfPairConst(std.eg* self)
  {
    return (std.ek*) self;
  }

  internal static std.ez* GetWideAllocatorOfPair(std.eg* self)
  {
    return (std.ez*) self;
  }

  internal static std.ev* GetListDataOfPair(std.fc* self)
  {
    return (std.ev*) self;
  }

  /// <summary>
  /// Ties go to _Left, as in MaxOf, because the test is _Right &gt;= _Left. For 3 and 3 the address
  /// of _Left is returned, and for 2 and 7 it is also _Left.
  /// </summary>
  internal static ulong* MinOf(ulong* _Left, ulong* _Right)
  {
    ulong* ulongPtr;
    if (*_Right >= *_Left)
      ulongPtr = _Left;
    else
      ulongPtr = _Right;
    return ulongPtr;
  }

  internal static sbyte* UnfancyNarrow(sbyte* _Ptr)
  {
    return _Ptr;
  }

  internal static char* UnfancyWide(char* _Ptr)
  {
    return _Ptr;
  }

  internal static char** ForwardWidePointer(char** _Val)
  {
    return _Val;
  }

  internal static void DestroyWidePointer(std.ez* allocator, char** _Ptr)
  {
  }

  internal static sbyte** ForwardNarrowPointer(sbyte** _Val)
  {
    return _Val;
  }

  internal static void DestroyNarrowPointer(std.er* allocator, sbyte** _Ptr)
  {
  }

  /// <summary>
  /// Copies the 8-byte pointer value from value into *_Ptr. The allocator argument is not used.
  /// </summary>
  internal static void ConstructNarrowPointer(std.er* allocator, sbyte** _Ptr, sbyte** value)
  {
    *(long*) _Ptr = *(long*) value;
  }

  internal static void* AllocateBytesChecked(ulong _Bytes)
  {
    if (_Bytes >= 4096UL)
      return AllocateLargeBlock(_Bytes);
    if (_Bytes != 0UL)
      return @new(_Bytes);
    return (void*) null;
  }

  internal static std.db* AddressOfStringContainer(std.db* _Val)
  {
    return _Val;
  }

  /// <summary>
  /// Returns 2^63 - 2, one below the wide-count limit that the allocators use.
  /// </summary>
  internal static ulong WideStringMaxSize(std.db* self)
  {
    return 9223372036854775806UL;
  }

  /// <summary>
  /// Returns storage for _Count wide chars of 2 bytes each. self is not read, and the block must be
  /// released with DeallocateWide using the same count.
  /// </summary>
  internal static char* AllocateWide(std.ez* self, ulong _Count)
  {
    ulong num = _Count * 2UL;
    void* voidPtr;
    // A count above 2^63 - 1 would overflow when doubled, so ulong.MaxValue is passed to
    // AllocateLargeBlock instead. Otherwise, e.g. 3000 wide chars = 6000 bytes goes to
    // AllocateLargeBlock and 100 chars = 200 bytes goes to new.
    if (9223372036854775807UL >= _Count && num < 4096UL)
    {
      if (num != 0UL)
        voidPtr = @new(num);
      else
        voidPtr = (void*) null;
    }
    else if (9223372036854775807UL < _Count)
      voidPtr = AllocateLargeBlock(ulong.MaxValue);
    else
      voidPtr = AllocateLargeBlock(num);
    return (char*) voidPtr;
  }

  internal static std.ez* SelectWideAllocator(std.ez* self)
  {
    return self;
  }

  /// <summary>
  /// 384307168202282325 is the largest count for which count * 48 still fits a ulong:
  /// 384307168202282325 * 48 = 18446744073709551600, which is 15 below ulong.MaxValue.
  /// </summary>
  internal static ulong ListMaxSize(std.List* self)
  {
    return 384307168202282325UL;
  }

  internal static std.ek._Bxty* ConstructWideBuffer(std.ek._Bxty* self)
  {
    return self;
  }

  /// <summary>
  /// Returns 2^63 - 1, the largest wide count whose doubled byte size does not wrap.
  /// </summary>
  internal static ulong WideAllocatorMaxSize(std.ez* allocator)
  {
    return 9223372036854775807L;
  }

  internal static std.ez* GetWideAllocatorConst(std.ec* self)
  {
    return (std.ez*) self;
  }

  internal static std.el._Bxty* ConstructNarrowBuffer(std.el._Bxty* self)
  {
    return self;
  }

  internal static ulong NodeAllocatorMaxSize(std.fj* allocator)
  {
    return 384307168202282325UL;
  }

  internal static std.fj* GetNodeAllocator(std.ew* self)
  {
    return (std.fj*) self;
  }

  internal static std.ez* GetWideAllocatorOfPairConst(std.eg* self)
  {
    return (std.ez*) self;
  }

  internal static std.fj* GetNodeAllocatorOfPair(std.fc* self)
  {
    return (std.fj*) self;
  }

  internal static std.db* ForwardStringContainer(std.db* _Arg)
  {
    return _Arg;
  }

  internal static std.er* ForwardNarrowAllocator(std.er* _Arg)
  {
    return _Arg;
  }

  internal static void ConstructWidePointer(std.ez* allocator, char** _Ptr, char** value)
  {
    *(long*) _Ptr = *(long*) value;
  }

  internal static sbyte** ForwardNarrowPointerArg(sbyte** _Arg)
  {
    return _Arg;
  }

  internal static std.ez* ForwardWideAllocator(std.ez* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Gives the byte size for _Count wide chars, or ulong.MaxValue when doubling would overflow. 100
  /// gives 200, while 2^63 gives ulong.MaxValue rather than a wrapped 0.
  /// </summary>
  internal static ulong WideAllocationSize(ulong _Count)
  {
    ulong bytes = _Count * 2UL;
    ulong result;
    if (9223372036854775807UL >= _Count)
      result = bytes;
    else
      result = ulong.MaxValue;
    return result;
  }

  /// <summary>
  /// Nodes are 48 bytes each, the same size AllocateNodes uses, so 3 nodes go back as 144 bytes.
  /// </summary>
  internal static void DeallocateNodes(std.fj* self, std.eu* _Ptr, ulong _Count)
  {
    DeallocateBytes((void*) _Ptr, _Count * 48UL);
  }

  internal static std.fj* GetNodeAllocatorConst(std.ew* self)
  {
    return (std.fj*) self;
  }

  internal static std.fj* GetNodeAllocatorOfPairConst(std.fc* self)
  {
    return (std.fj*) self;
  }

  internal static std.eu* AllocateNodes(std.fj* self, ulong _Count)
  {
    ulong num = _Count * 48UL;
    void* voidPtr;
    if (384307168202282325UL >= _Count && num < 4096UL)
    {
      if (num != 0UL)
        voidPtr = @new(num);
      else
        voidPtr = (void*) null;
    }
    else if (384307168202282325UL < _Count)
      voidPtr = AllocateLargeBlock(ulong.MaxValue);
    else
      voidPtr = AllocateLargeBlock(num);
    return (std.eu*) voidPtr;
  }

  internal static char** ForwardWidePointerArg(char** _Arg)
  {
    return _Arg;
  }

  internal static std.eu** AddressOfNodePointer(std.eu** _Val)
  {
    return _Val;
  }

  internal static void ConstructNodePointer(std.fj* allocator, std.eu** _Ptr, std.eu** value)
  {
    *(long*) _Ptr = *(long*) value;
  }

  /// <summary>
  /// Gives the byte size for _Count nodes of 48 bytes, so 5 gives 240. A count above the overflow
  /// limit gives ulong.MaxValue instead of a wrapped product.
  /// </summary>
  internal static ulong NodeAllocationSize(ulong _Count)
  {
    ulong bytes = _Count * 48UL;
    ulong result;
    if (384307168202282325UL >= _Count)
      result = bytes;
    else
      result = ulong.MaxValue;
    return result;
  }

  internal static std.ez* CopyWideAllocator(std.ez* self, std.ez* _Al)
  {
    return self;
  }

  internal static std.eu** ForwardNodePointer(std.eu** _Arg)
  {
    return _Arg;
  }

  internal static uint GetEnvironmentVariable(char* lpName, char* lpBuffer, uint nSize)
  {
    return GetEnvironmentVariableW(lpName, lpBuffer, nSize);
  }

  /// <summary>
  /// Narrow chars are one byte each, so _Count goes to memmove unchanged.
  /// </summary>
  internal static sbyte* MoveNarrowChars(sbyte* _First1, sbyte* _First2, ulong _Count)
  {
    return (sbyte*) memmove((void*) _First1, (void*) _First2, _Count);
  }

  /// <summary>
  /// Keeps only the low 8 bits: 300 becomes 44, and 255 becomes -1.
  /// </summary>
  internal static sbyte IntToChar(int* _Meta)
  {
    return (sbyte) *_Meta;
  }

  /// <summary>
  /// Reads the char as an unsigned byte, so 0xFF gives 255 rather than -1. This keeps every real
  /// char distinct from Eof's -1.
  /// </summary>
  internal static int CharToInt(sbyte* _Ch)
  {
    return (int) *(byte*) _Ch;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IntTypesEqual(int* _Left, int* _Right)
  {
    return *_Left == *_Right;
  }

  /// <summary>
  /// Maps -1 to 0 and passes any other value through, so the result is never the end-of-file value.
  /// </summary>
  internal static int NotEof(int* _Meta)
  {
    int num = *_Meta;
    if (num == -1)
      return 0;
    return num;
  }

  internal static int Eof()
  {
    return -1;
  }

  /// <summary>
  /// fgetc returns -1 at end of file or on error, and *_Byte is then left unchanged. Otherwise the
  /// low 8 bits are stored.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ReadByte(sbyte* _Byte, _iobuf* _File)
  {
    int num = fgetc(_File);
    if (num == -1)
      return false;
    *_Byte = (sbyte) num;
    return true;
  }

  /// <summary>
  /// fputc writes the low 8 bits and returns them as an unsigned value, so a byte of -1 still
  /// counts as written. Only a -1 return means failure.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool WriteByte(sbyte _Byte, _iobuf* _File)
  {
    return fputc((int) _Byte, _File) != -1;
  }

  /// <summary>
  /// The byte is widened as unsigned before the call to ungetc, because ungetc with -1 pushes back
  /// nothing. 0xFF goes in as 255.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool UngetByte(sbyte* _Byte, _iobuf* _File)
  {
    return ungetc((int) *(byte*) _Byte, _File) != -1;
  }

  /// <summary>
  /// Treats any nonzero first byte of the object as active.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsProgressActive(ConverterProgress* self)
  {
    return *(byte*) self != 0;
  }

  /// <summary>
  /// Runs the destructor, then frees the 72-byte block only when bit 0 of flags is set. With flags
  /// 0 the object is destroyed in place and its memory stays with the owner. self is returned
  /// either way.
  /// </summary>
  internal static void* DeleteConverterProgress(ConverterProgress* self, uint flags)
  {
    ConverterProgressDestroy(self);
    if (((int) flags & 1) != 0)
      delete((void*) self, 72UL);
    return (void*) self;
  }

  /// <summary>
  /// Forwards every argument unchanged. width, height, scaleOpt and fitToOverrideSize stay
  /// pointers, so the callee can read or write through them.
  /// </summary>
  internal static int ConvertOfficeFileEx(
    char* inputFile,
    eFileTypes inputType,
    char* outputFile,
    eFileTypes outputType,
    float* width,
    float* height,
    bool* scaleOpt,
    bool* fitToOverrideSize)
  {
    return officeconvert12.OfficeConvert.ConvertDocumentEx(inputFile, inputType, outputFile, outputType, width, height, scaleOpt, fitToOverrideSize);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool isConversionSupported(eFileTypes inputType, eFileTypes outputType)
  {
    return officeconvert12.OfficeConvert.isConversionSupported(inputType, outputType);
  }

  /// <summary>
  /// Subtracting 2 and comparing as uint accepts only values 2 to 7. A value of 1 becomes
  /// 0xFFFFFFFF and fails, while 7 becomes 5 and passes.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool isValidInputType(eFileTypes fileType)
  {
    bool flag = false;
    if ((uint) (fileType - 2) <= 5U)
      flag = true;
    return flag;
  }

  /// <summary>
  /// Accepts only 0 and 1. A negative value becomes a large number when cast to uint and fails.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool isValidOutputType(eFileTypes fileType)
  {
    bool flag = false;
    if ((uint) fileType <= 1U)
      flag = true;
    return flag;
  }

  internal static sbyte* GetStringIteratorPointer(std.StringIterator* self)
  {
    return *(sbyte**) self;
  }

  internal static sbyte* GetStringConstIteratorPointer(std.StringConstIterator* self)
  {
    return *(sbyte**) self;
  }

  internal static std.StringIterator* StringIteratorConstruct(std.StringIterator* self, sbyte* _Parg, std._Container_base0* _Pstring)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  internal static std.StringConstIterator* StringConstIteratorConstruct(std.StringConstIterator* self, sbyte* _Parg, std._Container_base0* _Pstring)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  internal static std.el* AddressOfNarrowValue(std.el* _Val)
  {
    return _Val;
  }

  internal static sbyte* ToNarrowAddress(sbyte* _Ptr)
  {
    return _Ptr;
  }

  internal static std.er* SelectNarrowAllocator(std.er* self)
  {
    return self;
  }

  /// <summary>
  /// Treats any nonzero first byte of the object as open.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsRegistryOpen(CVueRegUtil* self)
  {
    return *(byte*) self != 0;
  }

  /// <summary>
  /// Returns 0 when opts.outputName names a folder that does not exist. A name with no backslash
  /// skips the check. Otherwise the result comes from the PDF or PostScript converter.
  /// </summary>
  internal static int _ConvertExcel(
    Microsoft.Office.Interop.Excel.Application excelApp,
    ExcelConvertOptions opts)
  {
    string str = opts.outputName;
    // LastIndexOf finds the last backslash, for example position 6 in C:\out\a.pdf, so the folder
    // that gets checked is C:\out.
    int startIndex = str.LastIndexOf('\\');
    if (startIndex >= 0)
    {
      str = str.Substring(0, startIndex);
      if (!Directory.Exists(str))
        return 0;
    }
    // Only FT_PDF goes to the PDF path. Every other file type is sent to the PostScript path.
    if (opts.fileType != FileType.FT_PDF)
      return Module1._ConvertExcelToPostScript(excelApp, opts);
    return Module1._ConvertExcelToPDF(excelApp, opts);
  }

  internal static std.ez* GetWideAllocatorCopy(std.db* self, std.ez* result)
  {
    return result;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool WideCharsEqual(char* _Left, char* _Right)
  {
    return *(short*) _Left == *(short*) _Right;
  }

  internal static std.ez* AddressOfWideAllocator(std.ez* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Maps the subject option to a PowerPoint print range. Any subject other than current page or
  /// range prints all slides.
  /// </summary>
  internal static PpPrintRangeType getRangeType(PowerPointConvertOptions opts)
  {
    PowerPointConvertSubject subject = opts.subject;
    switch (subject)
    {
      case PowerPointConvertSubject.PPCS_CurrentPage:
        return PpPrintRangeType.ppPrintCurrent;
      case PowerPointConvertSubject.PPCS_Range:
        return PpPrintRangeType.ppPrintSlideRange;
      default:
        return PpPrintRangeType.ppPrintAll;
    }
  }

  /// <summary>
  /// Only PPO_Vertical gives vertical-first order. Every other order value falls back to
  /// horizontal-first.
  /// </summary>
  internal static PpPrintHandoutOrder getHandoutOrder(PowerPointConvertOptions opts)
  {
    if (opts.order != PowerPointOrder.PPO_Vertical)
      return PpPrintHandoutOrder.ppPrintHandoutHorizontalFirst;
    return PpPrintHandoutOrder.ppPrintHandoutVerticalFirst;
  }

  /// <summary>
  /// For the style whose value is 0, slidesPerPage picks the handout layout. Slides, notes pages
  /// and outline map directly, and any other style value prints build slides.
  /// </summary>
  internal static PpPrintOutputType getPrintOutputType(PowerPointConvertOptions opts)
  {
    PowerPointConvertStyle style = opts.style;
    switch (style)
    {
      case default(PowerPointConvertStyle):
        // Only 1, 2, 3, 4, 6 and 9 have a handout layout. A count such as 5 or 8 falls to plain
        // slides.
        switch (opts.slidesPerPage)
        {
          case 1:
            return PpPrintOutputType.ppPrintOutputOneSlideHandouts;
          case 2:
            return PpPrintOutputType.ppPrintOutputTwoSlideHandouts;
          case 3:
            return PpPrintOutputType.ppPrintOutputThreeSlideHandouts;
          case 4:
            return PpPrintOutputType.ppPrintOutputFourSlideHandouts;
          case 6:
            return PpPrintOutputType.ppPrintOutputSixSlideHandouts;
          case 9:
            return PpPrintOutputType.ppPrintOutputNineSlideHandouts;
          default:
            return PpPrintOutputType.ppPrintOutputSlides;
        }
      case PowerPointConvertStyle.PPcS_Slides:
        return PpPrintOutputType.ppPrintOutputSlides;
      case PowerPointConvertStyle.PPcS_NotesPages:
        return PpPrintOutputType.ppPrintOutputNotesPages;
      case PowerPointConvertStyle.PPcS_OutlineView:
        return PpPrintOutputType.ppPrintOutputOutline;
      default:
        return PpPrintOutputType.ppPrintOutputBuildSlides;
    }
  }

  internal static void SwapFloats(float* _Left, float* _Right)
  {
    float num = *_Left;
    *_Left = *_Right;
    *_Right = num;
  }

  internal static float* ForwardFloat(float* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Opens input read-only in a new Publisher instance without saving changes, then exports every
  /// page to PDF or prints every page to output. Returns PDF on the PDF path, and 0 on the print
  /// path or when no document opened. UniquePrefix and Extension are not read.
  /// </summary>
  internal static eFileTypes s_ConvertPublisherDoc(
    char* input,
    char* output,
    char* UniquePrefix,
    eFileTypes Extension,
    eFileTypes Target)
  {
    // input and output are null-terminated wide strings and are copied into managed strings here.
    string inputPath = new string(input);
    string outputPath = new string(output);
    eFileTypes result = 0;
    object Missing = Type.Missing;
    Microsoft.Office.Interop.Publisher.Application applicationClass = new Microsoft.Office.Interop.Publisher.ApplicationClass();
    Microsoft.Office.Interop.Publisher.Document document = (Microsoft.Office.Interop.Publisher.Document) null;
    try
    {
      if (applicationClass != null)
        document = ((Microsoft.Office.Interop.Publisher._Application) applicationClass).Open(inputPath, true, false, Microsoft.Office.Interop.Publisher.PbSaveOptions.pbDoNotSaveChanges);
      if (document != null)
      {
        // The page count bounds both the export and the print, so pages 1 to count are all
        // included.
        int count = ((Microsoft.Office.Interop.Publisher._Document) document).Pages.Count;
        string previousPrinter = ((Microsoft.Office.Interop.Publisher._Document) document).ActivePrinter;
        // The Fiery printer is switched in only for the conversion. The previous printer is put
        // back after it, but only when both names were known.
        string vuePrinter = Module1.FindVuePrinter();
        if (vuePrinter != (string) null)
          ((Microsoft.Office.Interop.Publisher._Document) document).ActivePrinter = vuePrinter;
        // Only a PDF target uses ExportAsFixedFormat. Any other target goes through PrintOut for
        // pages 1 to count, one copy, with outputPath as the print-to-file name.
        if (Target == eFileTypes.PDF)
        {
          ((Microsoft.Office.Interop.Publisher._Document) document).ExportAsFixedFormat(Microsoft.Office.Interop.Publisher.PbFixedFormatType.pbFixedFormatTypePDF, outputPath, Microsoft.Office.Interop.Publisher.PbFixedFormatIntent.pbIntentStandard, true, 600, 700, 300, 301, 1, count, 1, false, default(Microsoft.Office.Interop.Publisher.PbPrintStyle), true, true, false, Missing);
          result = eFileTypes.PDF;
        }
        else
        {
          ((Microsoft.Office.Interop.Publisher._Document) document).PrintOut(1, count, outputPath, 1, false);
          result = 0;
        }
        // If the export or print throws, this step is skipped, and the document is closed with the
        // switched-in printer still active.
        if (vuePrinter != (string) null && previousPrinter != (string) null)
          ((Microsoft.Office.Interop.Publisher._Document) document).ActivePrinter = previousPrinter;
      }
    }
    finally
    {
      // Close is called only for a document that opened. Quit ends the Publisher instance on every
      // exit from the try, including an exception.
      if (document != null)
        ((Microsoft.Office.Interop.Publisher._Document) document).Close();
      ((Microsoft.Office.Interop.Publisher._Application) applicationClass).Quit();
    }
    return result;
  }

  /// <summary>
  /// Reads the first 4 bytes of the record as an int.
  /// </summary>
  internal static int GetPageDimension(VUEPageDims* self)
  {
    return *(int*) self;
  }

  /// <summary>
  /// Stores the code page as the object's first 4 bytes and returns self. Nothing else in the
  /// struct is set here.
  /// </summary>
  internal static StrConvert* StrConvertConstruct(StrConvert* self, uint m_ACP)
  {
    *(int*) self = (int) m_ACP;
    return self;
  }

  /// <summary>
  /// Maps each listed Word paper size to the matching page-size entry. Any value that has no case
  /// falls through to None.
  /// </summary>
  internal static eWinPageSizes ToWinPageSize(
    global::Microsoft.Office.Interop.Word.WdPaperSize paperSize)
  {
    switch (paperSize)
    {
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaper10x14:
        return eWinPageSizes.Paper10x14;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaper11x17:
        return eWinPageSizes.Paper11x17;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLetter:
        return eWinPageSizes.Letter;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLetterSmall:
        return eWinPageSizes.LetterSmall;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLegal:
        return eWinPageSizes.Legal;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperExecutive:
        return eWinPageSizes.Executive;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA3:
        return eWinPageSizes.A3;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA4:
        return eWinPageSizes.A4;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA4Small:
        return eWinPageSizes.A4Small;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperA5:
        return eWinPageSizes.A5;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperB4:
        return eWinPageSizes.B4;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperB5:
        return eWinPageSizes.B5;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperCSheet:
        return eWinPageSizes.CSheet;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperDSheet:
        return eWinPageSizes.DSheet;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperESheet:
        return eWinPageSizes.ESheet;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperFanfoldLegalGerman:
        return eWinPageSizes.FanfoldLegalGerman;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperFanfoldStdGerman:
        return eWinPageSizes.FanfoldStdGerman;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperFanfoldUS:
        return eWinPageSizes.FanfoldUS;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperFolio:
        return eWinPageSizes.Folio;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperLedger:
        return eWinPageSizes.Ledger;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperNote:
        return eWinPageSizes.Note;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperQuarto:
        return eWinPageSizes.Quarto;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperStatement:
        return eWinPageSizes.Statement;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperTabloid:
        return eWinPageSizes.Tabloid;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelope9:
        return eWinPageSizes.Envelope9;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelope10:
        return eWinPageSizes.Envelope10;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelope11:
        return eWinPageSizes.Envelope11;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelope12:
        return eWinPageSizes.Envelope12;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelope14:
        return eWinPageSizes.Envelope14;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeB4:
        return eWinPageSizes.EnvelopeB4;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeB5:
        return eWinPageSizes.EnvelopeB5;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeB6:
        return eWinPageSizes.EnvelopeB6;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeC3:
        return eWinPageSizes.EnvelopeC3;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeC4:
        return eWinPageSizes.EnvelopeC4;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeC5:
        return eWinPageSizes.EnvelopeC5;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeC6:
        return eWinPageSizes.EnvelopeC6;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeC65:
        return eWinPageSizes.EnvelopeC65;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeDL:
        return eWinPageSizes.EnvelopeDL;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeItaly:
        return eWinPageSizes.EnvelopeItaly;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopeMonarch:
        return eWinPageSizes.EnvelopeMonarch;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperEnvelopePersonal:
        return eWinPageSizes.EnvelopePersonal;
      case global::Microsoft.Office.Interop.Word.WdPaperSize.wdPaperCustom:
        return eWinPageSizes.Custom;
    }
    return eWinPageSizes.None;
  }

  /// <summary>
  /// Sizes are in points at 72 per inch: Letter is 612 x 792, that is 8.5 x 11 inches. If either
  /// pointer is null, nothing is written. For a slide size not listed, both outputs stay at -1.
  /// </summary>
  internal static void GetSlideSize(PpSlideSizeType slideSize, float* width, float* height)
  {
    if (width == (float*) null || height == (float*) null)
      return;
    *height = -1f;
    *width = -1f;
    switch (slideSize)
    {
      case PpSlideSizeType.ppSlideSizeLetterPaper:
        *width = 612f;
        *height = 792f;
        break;
      case PpSlideSizeType.ppSlideSizeA4Paper:
        *width = 595f;
        *height = 842f;
        break;
      case PpSlideSizeType.ppSlideSizeLedgerPaper:
        *width = 792f;
        *height = 1224f;
        break;
      case PpSlideSizeType.ppSlideSizeA3Paper:
        *width = 842f;
        *height = 1188f;
        break;
      case PpSlideSizeType.ppSlideSizeB4ISOPaper:
        *width = 708.48f;
        *height = 1000.8f;
        break;
      case PpSlideSizeType.ppSlideSizeB5ISOPaper:
        *width = 498.96f;
        *height = 708.48f;
        break;
    }
  }

  /// <summary>
  /// Returns the first printer, in the order InstalledPrinters lists them, whose name contains the
  /// searched text, or null when none does. string.Contains matches ordinally and with case
  /// sensitivity.
  /// </summary>
  internal static string FindVuePrinter()
  {
    bool flag = true;
    for (int index = 0; index < PrinterSettings.InstalledPrinters.Count; ++index)
    {
      // flag is set to true and never changed, so comparing against it is the same as testing
      // Contains alone.
      if (PrinterSettings.InstalledPrinters[index].Contains("Fiery VUE") == flag)
        return PrinterSettings.InstalledPrinters[index];
    }
    return (string) null;
  }

  /// <summary>
  /// A false result does not say which of the three steps failed.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool PreparePrinter(
    ConvertHelper* self,
    string PrinterName,
    int width,
    int height)
  {
    bool flag = false;
    // The steps run in order and stop at the first failure: OpenPrinterHandle is given the printer
    // name, then ReadPrinterForms runs, and only when both succeed does SetPaperSize get the size.
    // Otherwise the result is false.
    if (Module1.OpenPrinterHandle(self, PrinterName) && Module1.ReadPrinterForms(self))
      flag = Module1.SetPaperSize(self, width, height);
    return flag;
  }

  /// <summary>
  /// The two-argument overload passes a null name to EnsureForm and drops its result. Use the named
  /// overload when the outcome matters.
  /// </summary>
  internal static void EnsurePageSize(ConvertHelper* self, int pageWidth, int pageHeight)
  {
    Module1.EnsureForm(self, pageWidth, pageHeight, (string) null);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool EnsurePageSize(ConvertHelper* self, int pageWidth, int pageHeight, string Name)
  {
    return Module1.EnsureForm(self, pageWidth, pageHeight, Name);
  }

  /// <summary>
  /// True when first lies within delta of second, with both bounds included. With second 100 and
  /// delta 2, values 98 to 102 pass and 103 fails. A negative delta makes every pair fail.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool s_FuzzyCompare(int first, int second, int delta)
  {
    bool flag = true;
    if (first > second + delta || first < second - delta)
      flag = false;
    return flag;
  }

  /// <summary>
  /// The first 8 bytes of self hold the printer handle, and -1 means there is none. After closing,
  /// the value is set back to -1, so a second call does nothing.
  /// </summary>
  internal static void ClosePrinterHandle(ConvertHelper* self)
  {
    ulong num = (ulong) *(long*) self;
    if (num == ulong.MaxValue)
      return;
    Module1.ClosePrinter((void*) num);
    *(long*) self = -1L;
  }

  /// <summary>
  /// Runs the destructor, then frees the 72-byte block only when bit 0 of flags is set, and returns
  /// self either way.
  /// </summary>
  internal static void* DeleteConvertHelper(ConvertHelper* self, uint flags)
  {
    Module1.ConvertHelperDestroy(self);
    if (((int) flags & 1) != 0)
      Module1.delete((void*) self, 72UL);
    return (void*) self;
  }

  /// <summary>
  /// Iterators are compared by the address they hold, so two iterators are equal only when they
  /// point at the same element.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool PageDimsIteratorNotEqual(std.PageDimsConstIterator* self, std.PageDimsConstIterator* _Right)
  {
    return *(long*) self != *(long*) _Right;
  }

  internal static VUEPageDims* PageDimsIteratorDereference(std.PageDimsConstIterator* self)
  {
    return *(VUEPageDims**) self;
  }

  /// <summary>
  /// Copies the vector's first 8 bytes, its data pointer, into result and returns result.
  /// </summary>
  internal static std.PageDimsIterator* PageDimsBegin(std.PageDimsVector* self, std.PageDimsIterator* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  internal static void PageDimsPushBack(std.PageDimsVector* self, VUEPageDims* _Val)
  {
    Module1.PageDimsEmplaceBack(self, _Val);
  }

  internal static void PageDimsDestroy(std.PageDimsVector* self)
  {
    Module1.PageDimsTidy(self);
  }

  internal static char** StringPtrIteratorDereference(std.StringPtrIterator* self)
  {
    return *(char***) self;
  }

  internal static std.StringPtrIterator* StringPtrsBegin(std.StringPtrsVector* self, std.StringPtrIterator* result)
  {
    *(long*) result = *(long*) self;
    return result;
  }

  internal static void StringPtrsPushBack(std.StringPtrsVector* self, char** _Val)
  {
    Module1.StringPtrsEmplaceBack(self, _Val);
  }

  internal static void StringPtrsDestroy(std.StringPtrsVector* self)
  {
    Module1.StringPtrsTidy(self);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool PageDimsIteratorEqual(std.PageDimsConstIterator* self, std.PageDimsConstIterator* _Right)
  {
    return *(long*) self == *(long*) _Right;
  }

  /// <summary>
  /// Moves forward 8 bytes, which is the element size that AllocatePageDims and DeallocatePageDims
  /// also use.
  /// </summary>
  internal static std.PageDimsConstIterator* PageDimsIteratorIncrement(std.PageDimsConstIterator* self)
  {
    *(long*) self += 8L;
    return self;
  }

  internal static std.PageDimsIterator* PageDimsIteratorConstruct(std.PageDimsIterator* self, VUEPageDims* _Parg, std._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  internal static VUEPageDims** GetPageDimsData(std.jb* self)
  {
    return (VUEPageDims**) self;
  }

  internal static VUEPageDims** GetPageDimsDataConst(std.jb* self)
  {
    return (VUEPageDims**) self;
  }

  internal static std.jg* GetPageDimsVal(std.jb* self)
  {
    return (std.jg*) self;
  }

  internal static std.jd* GetPageDimsAllocator(std.jb* self)
  {
    return (std.jd*) self;
  }

  /// <summary>
  /// The vector's own address is passed as its allocator to PageDimsUninitializedMoveRange,
  /// together with default tag values.
  /// </summary>
  internal static void PageDimsUninitializedMove(std.PageDimsVector* self, VUEPageDims* _First, VUEPageDims* _Last, VUEPageDims* _Dest)
  {
    Module1.PageDimsUninitializedMoveRange(_First, _Last, _Dest, (std.jd*) self, default(std._General_ptr_iterator_tag), default(std._Unused_parameter));
  }

  /// <summary>
  /// Returns 2^61 - 1, the largest count whose 8-byte size fits a ulong: (2^61 - 1) * 8 = 2^64 - 8.
  /// </summary>
  internal static ulong PageDimsMaxSize(std.PageDimsVector* self)
  {
    return 2305843009213693951;
  }

  internal static VUEPageDims* AllocatePageDims(std.jd* self, ulong _Count)
  {
    ulong num = _Count * 8UL;
    void* voidPtr;
    if (2305843009213693951UL >= _Count && num < 4096UL)
    {
      if (num != 0UL)
        voidPtr = Module1.@new(num);
      else
        voidPtr = (void*) null;
    }
    else if (2305843009213693951UL < _Count)
      voidPtr = (void*) Module1.AllocateLargeBlock(ulong.MaxValue);
    else
      voidPtr = (void*) Module1.AllocateLargeBlock(num);
    return (VUEPageDims*) voidPtr;
  }

  /// <summary>
  /// _Count must match the count used to allocate, so that the 8-byte product picks the same path
  /// inside DeallocateBytes.
  /// </summary>
  internal static void DeallocatePageDims(std.jd* self, VUEPageDims* _Ptr, ulong _Count)
  {
    Module1.DeallocateBytes((void*) _Ptr, _Count * 8UL);
  }

  internal static char** StringPtrConstIteratorDereference(std.StringPtrConstIterator* self)
  {
    return *(char***) self;
  }

  internal static std.StringPtrIterator* StringPtrIteratorConstruct(std.StringPtrIterator* self, char** _Parg, std._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  internal static char*** GetStringPtrsData(std.lv* self)
  {
    return (char***) self;
  }

  internal static char*** GetStringPtrsDataConst(std.lv* self)
  {
    return (char***) self;
  }

  internal static std.lw* GetStringPtrsVal(std.lv* self)
  {
    return (std.lw*) self;
  }

  internal static std.lx* GetStringPtrsAllocator(std.lv* self)
  {
    return (std.lx*) self;
  }

  internal static void DestroyStringPtrsPair(std.lv* self)
  {
  }

  internal static void StringPtrsDestroyRange(std.StringPtrsVector* self, char** _First, char** _Last)
  {
  }

  internal static ulong StringPtrsMaxSize(std.StringPtrsVector* self)
  {
    return 2305843009213693951;
  }

  internal static char** AllocateStringPtrs(std.lx* self, ulong _Count)
  {
    ulong num = _Count * 8UL;
    void* voidPtr;
    if (2305843009213693951UL >= _Count && num < 4096UL)
    {
      if (num != 0UL)
        voidPtr = Module1.@new(num);
      else
        voidPtr = (void*) null;
    }
    else if (2305843009213693951UL < _Count)
      voidPtr = (void*) Module1.AllocateLargeBlock(ulong.MaxValue);
    else
      voidPtr = (void*) Module1.AllocateLargeBlock(num);
    return (char**) voidPtr;
  }

  /// <summary>
  /// _Count must match the count passed to AllocateStringPtrs, for the same reason as in
  /// DeallocatePageDims.
  /// </summary>
  internal static void DeallocateStringPtrs(std.lx* self, char** _Ptr, ulong _Count)
  {
    Module1.DeallocateBytes((void*) _Ptr, _Count * 8UL);
  }

  internal static std.jg* GetPageDimsValOfPair(std.jf* self)
  {
    return (std.jg*) self;
  }

  internal static std.jd* GetPageDimsAllocatorOfPair(std.jf* self)
  {
    return (std.jd*) self;
  }

  internal static void PageDimsIteratorCompat(std.PageDimsConstIterator* self, std.PageDimsConstIterator* other)
  {
  }

  internal static std.PageDimsConstIterator* PageDimsConstIteratorConstruct(std.PageDimsConstIterator* self, VUEPageDims* _Parg, std._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  internal static ulong PageDimsAllocatorMaxSize(std.jd* allocator)
  {
    return 2305843009213693951;
  }

  internal static std.jg* GetPageDimsValConst(std.jb* self)
  {
    return (std.jg*) self;
  }

  internal static std.jd* GetPageDimsAllocatorConst(std.jb* self)
  {
    return (std.jd*) self;
  }

  internal static void DestroyPageDimsPair(std.jb* self)
  {
  }

  internal static void PageDimsDestroyRange(std.PageDimsVector* self, VUEPageDims* _First, VUEPageDims* _Last)
  {
  }

  internal static void PageDimsUninitializedMoveTagged(
    std.PageDimsVector* self,
    VUEPageDims* _First,
    VUEPageDims* _Last,
    VUEPageDims* _Dest,
    std.bg tag)
  {
    Module1.PageDimsUninitializedMoveRange(_First, _Last, _Dest, (std.jd*) self, default(std._General_ptr_iterator_tag), default(std._Unused_parameter));
  }

  internal static std.lw* GetStringPtrsValOfPair(std.lz* self)
  {
    return (std.lw*) self;
  }

  internal static std.lx* GetStringPtrsAllocatorOfPair(std.lz* self)
  {
    return (std.lx*) self;
  }

  internal static std.StringPtrConstIterator* StringPtrConstIteratorConstruct(std.StringPtrConstIterator* self, char** _Parg, std._Container_base0* _Pvector)
  {
    *(long*) self = (long) _Parg;
    return self;
  }

  internal static ulong StringPtrsAllocatorMaxSize(std.lx* allocator)
  {
    return 2305843009213693951;
  }

  internal static std.lw* GetStringPtrsValConst(std.lv* self)
  {
    return (std.lw*) self;
  }

  internal static std.lx* GetStringPtrsAllocatorConst(std.lv* self)
  {
    return (std.lx*) self;
  }

  internal static std.jg* GetPageDimsValOfPairConst(std.jf* self)
  {
    return (std.jg*) self;
  }

  internal static std.jd* GetPageDimsAllocatorOfPairConst(std.jf* self)
  {
    return (std.jd*) self;
  }

  internal static std.lw* GetStringPtrsValOfPairConst(std.lz* self)
  {
    return (std.lw*) self;
  }

  internal static std.lx* GetStringPtrsAllocatorOfPairConst(std.lz* self)
  {
    return (std.lx*) self;
  }

  internal static std.jg* AddressOfPageDimsVal(std.jg* _Val)
  {
    return _Val;
  }

  internal static VUEPageDims* ForwardPageDims(VUEPageDims* _Arg)
  {
    return _Arg;
  }

  internal static VUEPageDims* UnfancyPageDims(VUEPageDims* _Ptr)
  {
    return _Ptr;
  }

  internal static void DestroyPageDimsElement(std.jd* allocator, VUEPageDims* _Ptr)
  {
  }

  internal static std.lw* AddressOfStringPtrsVal(std.lw* _Val)
  {
    return _Val;
  }

  internal static char** UnfancyStringPtr(char** _Ptr)
  {
    return _Ptr;
  }

  internal static void DestroyStringPtrElement(std.lx* allocator, char** _Ptr)
  {
  }

  internal static void ConstructStringPtrElement(std.lx* allocator, char** _Ptr, char** value)
  {
    *(long*) _Ptr = *(long*) value;
  }

  /// <summary>
  /// 4 pointers give 32 bytes. A count above 2^61 - 1 gives ulong.MaxValue instead of a product
  /// that has wrapped around.
  /// </summary>
  internal static ulong StringPtrsAllocationSize(ulong _Count)
  {
    ulong bytes = _Count * 8UL;
    ulong result;
    if (2305843009213693951UL >= _Count)
      result = bytes;
    else
      result = ulong.MaxValue;
    return result;
  }

  internal static void DestroyStringPtrRange(char** _First, char** _Last, std.lx* _Al)
  {
  }

  internal static void DestroyPageDimsRange(VUEPageDims* _First, VUEPageDims* _Last, std.jd* _Al)
  {
  }

  /// <summary>
  /// Returns whatever PageDimsUninitializedMoveRange returns for the same range, destination and
  /// allocator.
  /// </summary>
  internal static VUEPageDims* PageDimsUninitializedMoveAlloc(
    VUEPageDims* _First,
    VUEPageDims* _Last,
    VUEPageDims* _Dest,
    std.jd* _Al)
  {
    return Module1.PageDimsUninitializedMoveRange(_First, _Last, _Dest, _Al, default(std._General_ptr_iterator_tag), default(std._Unused_parameter));
  }

  internal static void PageDimsOrphanRange(std.PageDimsVector* self, VUEPageDims* first, VUEPageDims* last)
  {
  }

  internal static void StringPtrsOrphanRange(std.StringPtrsVector* self, char** first, char** last)
  {
  }

  internal static std.lx* SelectStringPtrsAllocator(std.lx* self)
  {
    return self;
  }

  internal static std._Really_trivial_ptr_iterator_tag* GetStringPtrsIteratorCategory(
    std._Really_trivial_ptr_iterator_tag* self,
    char*** first,
    char*** last)
  {
    return self;
  }

  internal static void DestroyStringPtrRangeTagged(char** first, char** last, std.lx* allocator, std.bg tag)
  {
  }

  internal static void DestroyPageDimsRangeTagged(VUEPageDims* first, VUEPageDims* last, std.jd* allocator, std.bg tag)
  {
  }

  internal static VUEPageDims* UnfancyPageDimsSource(VUEPageDims* _Src)
  {
    return _Src;
  }

  internal static std._Trivially_copyable_ptr_iterator_tag* GetPageDimsIteratorCategory(
    std._Trivially_copyable_ptr_iterator_tag* self,
    VUEPageDims** first,
    VUEPageDims** last)
  {
    return self;
  }

  internal static std._Unused_parameter* UnusedParameterConstruct(std._Unused_parameter* self, std.bg* value)
  {
    return self;
  }

  /// <summary>
  /// Writes the address _Src into the slot _Dest and returns _Dest.
  /// </summary>
  internal static VUEPageDims** StorePageDimsPointer(VUEPageDims** _Dest, VUEPageDims* _Src)
  {
    *(long*) _Dest = (long) _Src;
    return _Dest;
  }

  internal static char** UnfancyStringPtrSource(char** _Src)
  {
    return _Src;
  }

  internal static char*** StoreStringPtrPointer(char*** _Dest, char** _Src)
  {
    *(long*) _Dest = (long) _Src;
    return _Dest;
  }

  internal static VUEPageDims* ForwardPageDimsArg(VUEPageDims* _Arg)
  {
    return _Arg;
  }

  internal static VUEPageDims* ForwardPageDimsMoved(VUEPageDims* _Arg)
  {
    return _Arg;
  }

  /// <summary>
  /// Always throws. It carries both the original load failure and the failure raised during
  /// cleanup. nestedException is null when the cleanup threw something that is not an Exception.
  /// </summary>
  internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
  {
    throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
  }

  internal static void ThrowModuleLoadException(string errorMessage)
  {
    throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
  }

  internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
  {
    throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
  }

  internal static void RegisterModuleUninitializer(EventHandler handler)
  {
    CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
  }

  /// <summary>
  /// Reports true only when __scrt_native_dllmain_reason is above 1. The values 0 and 1 give false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool __scrt_is_safe_for_managed_code()
  {
    int num;
    if (Module1.__scrt_native_dllmain_reason > 1U)
      num = 1;
    else
      num = 0;
    return num != 0;
  }

  /// <summary>
  /// Keeps a boxed value alive and returns 0. The cookie is not read.
  /// </summary>
  [SecuritySafeCritical]
  internal static int DefaultDomainCallback(void* cookie)
  {
    GC.KeepAlive((object) int.MaxValue);
    return 0;
  }

  /// <summary>
  /// True when a per-process part exists and is not yet initialized. Also true when a native part
  /// exists, is not initialized, and the native startup state is still 0. Otherwise false.
  /// </summary>
  [SecuritySafeCritical]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsInitializationNeeded()
  {
    int num;
    if (Module1.HasPerProcessPart() && !Module1.perProcessInitialized || Module1.HasNativePart() && !Module1.nativeInitialized && Module1.__scrt_current_native_startup_state == 0)
      num = 1;
    else
      num = 0;
    return num != 0;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool GetInitializedFlag()
  {
    return Module1.initializedFlag != 0;
  }

  /// <summary>
  /// These reset helpers set each startup marker back to zero or its default, so a later load
  /// starts with no stage marked done.
  /// </summary>
  internal static void ResetInitializedFlag()
  {
    Module1.initializedFlag = 0;
  }

  internal static void ResetUnloadStarted()
  {
    Module1.unloadStarted = 0;
  }

  internal static void ResetModuleEntered()
  {
    Module1.moduleEntered = false;
  }

  internal static void ResetProgressPerProcess()
  {
    Module1.progressPerProcess = default(CrtImplementationDetails.Progress);
  }

  internal static void ResetProgressVtables()
  {
    Module1.progressVtables = default(CrtImplementationDetails.Progress);
  }

  internal static void ResetProgressPerAppDomain()
  {
    Module1.progressPerAppDomain = default(CrtImplementationDetails.Progress);
  }

  internal static void ResetProgressNative()
  {
    Module1.progressNative = default(CrtImplementationDetails.Progress);
  }

  /// <summary>
  /// Stores this stage's failure message in the gcroot before running the callback. A caller that
  /// reports GetGcRootString(self) on failure, as LanguageSupportInitialize does, then names this
  /// stage.
  /// </summary>
  [SecuritySafeCritical]
  internal static void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* self)
  {
    Module1.SetGcRootString((gcroot*) self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    Module1.RunDefaultDomainCallback();
  }

  /// <summary>
  /// Sets the stage message first, then registers DomainUnload as the handler for unload events.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void InitializeUninitializer(CrtImplementationDetails.LanguageSupport* self)
  {
    Module1.SetGcRootString((gcroot*) self, "The C++ module failed to load during registration for the unload events.\n");
    Module1.RegisterModuleUninitializer(new EventHandler(Module1.DomainUnload));
  }

  [SecurityCritical]
  internal static void RunAppExitCallback()
  {
    Module1._app_exit_callback();
  }

  /// <summary>
  /// Runs the exit callbacks and marks the per-process part as not initialized. Only when native
  /// startup happened here does it call _cexit and reset the native startup state.
  /// nativeInitialized is cleared in every case, and 0 is returned.
  /// </summary>
  [SecurityCritical]
  internal static int ExitCallback(void* cookie)
  {
    Module1._exit_callback();
    Module1.perProcessInitialized = false;
    if (Module1.nativeStartedHere)
    {
      Module1._cexit();
      Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
      Module1.nativeStartedHere = false;
    }
    Module1.nativeInitialized = false;
    return 0;
  }

  /// <summary>
  /// Runs at most once per load: it is skipped while initializedFlag is 0, and Interlocked.Exchange
  /// lets only the first caller through. The app-exit callbacks always run, but process teardown
  /// happens only when initializationCount drops to 0.
  /// </summary>
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [PrePrepareMethod]
  [SecurityCritical]
  internal static void DomainUnload(object sender, EventArgs e)
  {
    if (Module1.initializedFlag == 0 || Interlocked.Exchange(ref Module1.unloadStarted, 1) != 0)
      return;
    // With two loads counted, the first unload takes the count from 2 to 1, so the process part is
    // kept for the remaining load.
    bool flag = Interlocked.Decrement(ref Module1.initializationCount) == 0;
    Module1.RunAppExitCallback();
    if (!flag)
      return;
    Module1.UninitializeProcess();
  }

  /// <summary>
  /// Undoes the count taken in LanguageSupportInitialize after a failed start, with the same
  /// decrement, callbacks and last-one teardown as DomainUnload. If the cleanup itself throws, a
  /// nested exception wraps both errors.
  /// </summary>
  [DebuggerStepThrough]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SecurityCritical]
  internal static void Cleanup(CrtImplementationDetails.LanguageSupport* self, Exception innerException)
  {
    try
    {
      bool flag = Interlocked.Decrement(ref Module1.initializationCount) == 0;
      Module1.RunAppExitCallback();
      if (!flag)
        return;
      Module1.UninitializeProcess();
    }
    catch (Exception ex)
    {
      Module1.ThrowNestedModuleLoadException(innerException, ex);
    }
    catch
    {
      Module1.ThrowNestedModuleLoadException(innerException, (Exception) null);
    }
  }

  /// <summary>
  /// Allocates an empty GCHandle into self. This must happen before SetGcRootString, which reads
  /// that handle, and must be matched by LanguageSupportDestroy.
  /// </summary>
  [SecurityCritical]
  internal static CrtImplementationDetails.LanguageSupport* LanguageSupportConstruct(CrtImplementationDetails.LanguageSupport* self)
  {
    Module1.AllocateGcRoot((gcroot*) self);
    return self;
  }

  [SecurityCritical]
  internal static void LanguageSupportDestroy(CrtImplementationDetails.LanguageSupport* self)
  {
    Module1.FreeGcRoot((gcroot*) self);
  }

  /// <summary>
  /// Sets the generic message, takes a count, then runs the stages. On any failure it cleans up
  /// only if the count was taken, then throws ModuleLoadException with the message last stored by a
  /// stage.
  /// </summary>
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void LanguageSupportInitialize(CrtImplementationDetails.LanguageSupport* self)
  {
    bool flag = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try
    {
      Module1.SetGcRootString((gcroot*) self, "The C++ module failed to load.\n");
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
      }
      finally
      {
        // The increment sits in a finally inside a constrained region, so an asynchronous abort
        // cannot land between the increment and setting flag.
        Interlocked.Increment(ref Module1.initializationCount);
        flag = true;
      }
      Module1.InitializeStages(self);
    }
    catch (Exception ex)
    {
      // A failure before the increment leaves flag false, so Cleanup does not decrement a count
      // that was never taken.
      if (flag)
        Module1.Cleanup(self, ex);
      Module1.ThrowModuleLoadException(Module1.GetGcRootString((gcroot*) self), ex);
    }
    catch
    {
      if (flag)
        Module1.Cleanup(self, (Exception) null);
      Module1.ThrowModuleLoadException(Module1.GetGcRootString((gcroot*) self), (Exception) null);
    }
  }

  /// <summary>
  /// Reads the 8-byte handle value from self and casts the handle's target to string. A target that
  /// is not a string makes the cast throw.
  /// </summary>
  [SecuritySafeCritical]
  internal static string GetGcRootString(gcroot* self)
  {
    return (string) ((GCHandle) new IntPtr(*(long*) self)).Target;
  }

  /// <summary>
  /// Changes the target of the handle that already exists. No new handle is allocated, so self must
  /// already hold one from AllocateGcRoot.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static gcroot* SetGcRootString(gcroot* self, string text)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(long*) self);
    gcHandle.Target = (object) text;
    return self;
  }

  /// <summary>
  /// Frees the handle, then zeroes the stored value.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void FreeGcRoot(gcroot* self)
  {
    GCHandle gcHandle = (GCHandle) new IntPtr(*(long*) self);
    gcHandle.Free();
    *(long*) self = 0L;
  }

  /// <summary>
  /// Allocates a normal handle with a null target and stores its IntPtr in the first 8 bytes of
  /// self.
  /// </summary>
  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal static gcroot* AllocateGcRoot(gcroot* self)
  {
    *(long*) self = (long) (IntPtr) GCHandle.Alloc((object) null);
    return self;
  }

  /// <summary>
  /// Widens count to ulong and passes all other arguments to the ulong overload unchanged.
  /// </summary>
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [SecurityCritical]
  internal static void __ehvec_dtor(
    void* ptr,
    ulong size,
    int count,
    delegate*<void*, void> destructor)
  {
    __ehvec_dtor(ptr, size, (ulong) count, destructor);
  }

  /// <summary>
  /// Walks the facet list from its head. Each node's first 8 bytes link to the next node, so the
  /// head is moved on before the node is destroyed and its 16 bytes are freed. The loop ends with
  /// facetNodes null, and self is not read.
  /// </summary>
  internal static void TidyFacets(std._Fac_tidy_reg_t* self)
  {
    if (!(Module1.facetNodes != (std._Fac_node*) null))
      return;
    do
    {
      std._Fac_node* facNodePtr = Module1.facetNodes;
      // The next link has to be read here, before the node is freed.
      Module1.facetNodes = (std._Fac_node*) *(long*) Module1.facetNodes;
      Module1.FacetNodeDestroy(facNodePtr);
      Module1.delete((void*) facNodePtr, 16UL);
    }
    while (Module1.facetNodes != (std._Fac_node*) null);
  }

  /// <summary>
  /// Runs the node destructor, then frees its 16 bytes only when bit 0 of flags is set, and returns
  /// self.
  /// </summary>
  internal static void* DeleteFacetNode(std._Fac_node* self, uint flags)
  {
    Module1.FacetNodeDestroy(self);
    if (((int) flags & 1) != 0)
      Module1.delete((void*) self, 16UL);
    return (void*) self;
  }

  /// <summary>
  /// Registers TidyFacetsAtExit through _atexit_m.
  /// </summary>
  internal static void RegisterFacetCleanup()
  {
    Module1._atexit_m((delegate*<void>) &Module1.TidyFacetsAtExit);
  }

  /// <summary>
  /// Returns the stored handle boxed as a GCHandle, or null when lockHandle is null.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static ValueType GetLockHandle()
  {
    if (Module1.lockHandle != (void*) null)
      return (ValueType) GCHandle.FromIntPtr(new IntPtr(Module1.lockHandle));
    return (ValueType) null;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void SetLockObject(object value)
  {
    // The handle is cleared before StoreLockObject stores the new lock object.
    Module1.lockHandle = (void*) 0;
    Module1.StoreLockObject(value);
  }

  /// <summary>
  /// Checks the object that GetLockObject returns, not lockHandle directly.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsLockInitialized()
  {
    int num;
    if ((object) Module1.GetLockObject() == null)
      num = 0;
    else
      num = 1;
    return num != 0;
  }

  /// <summary>
  /// The first reference creates the lock object and resets the count to 0 before incrementing, so
  /// after the first call lockRefCount is 1. Later calls only increment, so three calls give 3.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void AddLockReference()
  {
    if (!Module1.IsLockInitialized())
    {
      Module1.SetLockObject((object) new Object());
      Module1.lockRefCount = 0;
    }
    Module1.lockRefCount = Module1.lockRefCount + 1;
  }

  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void RemoveLockReference()
  {
    // The count is changed without the monitor held. When it reaches zero, FreeLockObject is called;
    // the matching InitializeLock calls must stay balanced.
    Module1.lockRefCount = Module1.lockRefCount + -1;
    if (Module1.lockRefCount != 0)
      return;
    Module1.FreeLockObject();
  }

  /// <summary>
  /// Monitor.Enter on the shared lock object. It must be paired with ExitLock on the same thread.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static void EnterLock()
  {
    Monitor.Enter(Module1.GetLockObject());
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void ExitLock()
  {
    Monitor.Exit(Module1.GetLockObject());
  }

  /// <summary>
  /// Enters only when a lock object exists. False means no lock was taken, so the caller must not
  /// call ExitLock.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryEnterLock()
  {
    bool flag = false;
    if (Module1.IsLockInitialized())
    {
      Module1.EnterLock();
      flag = true;
    }
    return flag;
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryExitLock()
  {
    bool flag = false;
    if (Module1.IsLockInitialized())
    {
      Module1.ExitLock();
      flag = true;
    }
    return flag;
  }

  /// <summary>
  /// Adds a reference and reports whether a lock object now exists. Each call should be matched by
  /// one ReleaseLock, so the count returns to 0 and the object is freed.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool InitializeLock()
  {
    Module1.AddLockReference();
    return Module1.IsLockInitialized();
  }

  [SecurityCritical]
  [DebuggerStepThrough]
  internal static void ReleaseLock()
  {
    Module1.RemoveLockReference();
  }

  /// <summary>
  /// Allocates 256 bytes of unmanaged memory for the managed exit list, 32 entries of 8 bytes. It
  /// stores the begin pointer encoded and sets end equal to begin for an empty list. Returns 1, or
  /// 0 with nothing allocated when InitializeLock reports no lock.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe int _initatexit_m()
  {
    bool flag = true;
    int num = 0;
    if (Module1.InitializeLock() == flag)
    {
      IntPtr hglobal = Marshal.AllocHGlobal(256);
      Module1.__onexitbegin_m = Module1.EncodePointer(hglobal.ToPointer());
      Module1.__onexitend_m = Module1.__onexitbegin_m;
      Module1.__exit_list_size_m = 32UL;
      num = 1;
    }
    return num;
  }

  /// <summary>
  /// Makes the same allocation for the app-domain list. It returns 1 even when the lock was not set
  /// up and nothing was allocated.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal static unsafe int _initatexit_app_domain()
  {
    if (Module1.InitializeLock() == true)
    {
      IntPtr hglobal = Marshal.AllocHGlobal(256);
      Module1.__onexitbegin_app_domain = Module1.EncodePointer(hglobal.ToPointer());
      Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
      Module1.__exit_list_size_app_domain = 32UL;
    }
    return 1;
  }

  /// <summary>
  /// Returns the handle of the module that defines CrtImplementationDetails.ThisModule.
  /// </summary>
  [DebuggerStepThrough]
  internal static ModuleHandle GetThisModuleHandle()
  {
    return typeof (CrtImplementationDetails.ThisModule).Module.ModuleHandle;
  }

  /// <summary>
  /// Treats the pointer value as a metadata method token, resolves it in this module, and returns
  /// the method's native entry point. A token that this module does not define makes
  /// ResolveMethodHandle throw.
  /// </summary>
  [SecurityCritical]
  [DebuggerStepThrough]
  internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
  {
    return (delegate*<void*>) Module1.GetThisModuleHandle().ResolveMethodHandle((int) methodToken).GetFunctionPointer().ToPointer();
  }
}
