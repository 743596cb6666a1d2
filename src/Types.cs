/*
 * The sized structs fix the layouts that Module1's pointer arithmetic relies on, and the empty
 * ones only give pointer parameters a type. The CrtImplementationDetails types carry the module's
 * start-up progress, its load errors and its unload hook. The enums and option classes carry a
 * request from the exported entry point through OfficeConvert into Module1. eFileTypes picks the
 * application path, FileType picks the output, and the options objects hold the names and settings
 * that the Excel and PowerPoint outputs read.
 */
using System;
using System.Runtime.InteropServices;

// The native types that Module1 uses. Most are only passed by pointer and stay empty; those that
// code allocates or steps over have their real size.

namespace std
{
  internal struct _Container_base0 { }
  internal struct _Container_base12 { }
  /// <summary>
  /// Two 8-byte slots; FacetNodeDestroy deletes the pointer at offset 8.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct _Fac_node { }
  internal struct _Fac_tidy_reg_t { }
  internal struct _General_ptr_iterator_tag { }
  internal struct _Iterator_base0 { }
  internal struct _Iterator_base12 { }
  internal struct _Lockit { }
  internal struct _Really_trivial_ptr_iterator_tag { }
  internal struct _Trivially_copyable_ptr_iterator_tag { }
  internal struct _Unused_parameter { }
  internal struct ListConstIterator { }
  internal struct bg { }
  internal struct codecvt_base { }
  internal struct cs { }
  internal struct db { }
  internal struct List { }
  internal struct dk { }
  internal struct dx { }
  internal struct dy { }
  internal struct dz { }
  internal struct ec { }
  internal struct ed { }
  internal struct eg { }
  internal struct eh { }
  internal struct ek { internal struct _Bxty { } }
  internal struct el { internal struct _Bxty { } }
  internal struct ListIterator { }
  internal struct er { }
  internal struct et { }
  internal struct eu { }
  internal struct ev { }
  internal struct ew { }
  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct exception_ptr { }
  internal struct ez { }
  internal struct fc { }
  internal struct fj { }
  internal struct ios_base { }
  // vector<VUEPageDims>: first, last, end of storage.
  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct PageDimsVector { }
  internal struct jb { }
  internal struct StringIterator { }
  internal struct jd { }
  internal struct StringConstIterator { }
  internal struct jf { }
  internal struct jg { }
  internal struct StringPtrConstIterator { }
  internal struct locale
  {
    internal struct _Locimp { }
    internal struct facet { }
    internal struct id { }
  }
  internal struct PageDimsConstIterator { }
  internal struct PageDimsIterator { }
  internal struct StringPtrIterator { }
  // vector<wchar_t*>: first, last, end of storage.
  [StructLayout(LayoutKind.Sequential, Size = 24)]
  internal struct StringPtrsVector { }
  internal struct lv { }
  internal struct lw { }
  internal struct lx { }
  internal struct lz { }
}

namespace CrtImplementationDetails
{
  /// <summary>
  /// InitializeStages runs a stage only from NotStarted, marking it Started before the work and
  /// Finished after, so a stage that threw stays at Started and a later call does not run it again.
  /// </summary>
  internal enum Progress { NotStarted, Started, Finished }

  /// <summary>
  /// SetGcRootString is handed this struct's address as a gcroot*, which works because message is
  /// its first and only field.
  /// </summary>
  internal struct LanguageSupport
  {
    internal gcroot message;
  }

  internal class ModuleLoadException : Exception
  {
    internal ModuleLoadException(string message) : base(message) { }
    internal ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
  }

  /// <summary>
  /// Keeps a third exception beside the message and the inner exception, read back through
  /// NestedException.
  /// </summary>
  internal class ModuleLoadExceptionHandlerException : ModuleLoadException
  {
    internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
      : base(message, innerException)
    {
      NestedException = nestedException;
    }

    internal Exception NestedException { get; }
  }

  /// <summary>
  /// One shared instance. AddHandler subscribes the same handler to both DomainUnload and
  /// ProcessExit, so it can be called twice. _exit_callback and _app_exit_callback null their list
  /// pointers after running, so RunExitList returns at once on a second call.
  /// </summary>
  internal sealed class ModuleUninitializer
  {
    internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

    internal void AddHandler(EventHandler handler)
    {
      AppDomain.CurrentDomain.DomainUnload += handler;
      AppDomain.CurrentDomain.ProcessExit += handler;
    }
  }

  internal class ThisModule { }
}

namespace System.Runtime.CompilerServices
{
  /// <summary>
  /// Declared here so that the C# compiler, which recognizes the attribute by its full name, runs
  /// InitializeModule when the module loads.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method, Inherited = false)]
  internal sealed class ModuleInitializerAttribute : Attribute { }
}

// A GCHandle in 8 bytes.
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct gcroot { }

/// <summary>
/// Eight bytes, so VectorPushBack stores one as a single long. In EnsureForm both fields are in
/// thousandths of a millimetre: a 612 by 792 point page becomes 612 × 25400 / 72 = 215900 by
/// 279400.
/// </summary>
internal struct VUEPageDims
{
  internal int width;
  internal int height;
}

// Only their sizes are known: the sized deletes free 72 bytes.
[StructLayout(LayoutKind.Sequential, Size = 72)]
internal struct ConvertHelper { }

/// <summary>
/// ConverterProgressDestroy clears only its first byte.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 72)]
internal struct ConverterProgress { }

internal struct CVueRegUtil { internal byte open; }

internal struct StrConvert { internal int codePage; }

/// <summary>
/// Program casts the parsed command-line number straight to this enum, so 1 is PDF, 3 Excel and 4
/// PowerPoint. A number outside 0 to 7 still casts and is left to isConversionSupported.
/// </summary>
internal enum eFileTypes { PostScript, PDF, Word, Excel, PowerPoint, Publisher, RichText, PlainText }

/// <summary>
/// ConvertWord tests only for None, which makes it ask for a form of the page's size.
/// </summary>
internal enum eWinPageSizes
{
  None = 0,
  A3 = 2,
  A4 = 3,
  Paper10x14 = 12,
  Paper11x17 = 13,
  A4Small = 14,
  A5 = 15,
  B4 = 16,
  B5 = 17,
  CSheet = 18,
  Custom = 19,
  DSheet = 20,
  Envelope10 = 21,
  Envelope11 = 22,
  Envelope12 = 23,
  Envelope14 = 24,
  Envelope9 = 25,
  EnvelopeB4 = 26,
  EnvelopeB5 = 27,
  EnvelopeB6 = 28,
  EnvelopeC3 = 29,
  EnvelopeC4 = 30,
  EnvelopeC5 = 31,
  EnvelopeC6 = 32,
  EnvelopeC65 = 33,
  EnvelopeDL = 34,
  EnvelopeItaly = 35,
  EnvelopeMonarch = 36,
  EnvelopePersonal = 37,
  ESheet = 38,
  Executive = 39,
  FanfoldLegalGerman = 40,
  FanfoldStdGerman = 41,
  FanfoldUS = 42,
  Folio = 43,
  Ledger = 44,
  Legal = 45,
  LetterSmall = 46,
  Note = 47,
  Quarto = 48,
  Statement = 49,
  Tabloid = 50,
  Letter = 51,
}

/// <summary>
/// InitializeStages moves from uninitialized straight to initialized, and sets nativeStartedHere
/// only on that step.
/// </summary>
internal enum __scrt_native_startup_state { uninitialized, initializing, initialized }

internal struct HKEY__ { }
internal struct HWND__ { }
internal struct _iobuf { }
internal struct _Mbstatet { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct _MEMORY_BASIC_INFORMATION { }
internal struct _PRINTER_DEFAULTSW { }
internal struct _devicemodeW { }
internal struct _GUID { }
internal struct _s__ThrowInfo { }
internal struct __std_exception_data { }
internal struct _EXCEPTION_POINTERS { }

/// <summary>
/// FT_PostScript is 0, so a new options object means PostScript until fileType is set. ConvertExcel
/// and ConvertPowerPoint set FT_PDF only for eFileTypes.PDF.
/// </summary>
internal enum FileType { FT_PostScript, FT_PDF }

/// <summary>
/// The two Excel outputs write to the file named by outputName.
/// </summary>
internal class ExcelConvertOptions
{
  internal string outputName;
  internal FileType fileType;
}

internal enum PowerPointConvertSubject { PPCS_All, PPCS_CurrentPage, PPCS_Range }

internal enum PowerPointOrder { PPO_Horizontal, PPO_Vertical }

internal enum PowerPointConvertStyle { PPcS_Handouts, PPcS_Slides, PPcS_NotesPages, PPcS_OutlineView }

/// <summary>
/// ConvertPowerPoint sets only outputName and fileType. When getHandoutOrder, getPrintOutputType
/// and getRangeType read the object, subject, order and style are still at their first members
/// (PPCS_All, PPO_Horizontal, PPcS_Handouts) and slidesPerPage is 0.
/// </summary>
internal class PowerPointConvertOptions
{
  internal PowerPointConvertSubject subject;
  internal PowerPointOrder order;
  internal PowerPointConvertStyle style;
  internal int slidesPerPage;
  internal string outputName;
  internal FileType fileType;
}
