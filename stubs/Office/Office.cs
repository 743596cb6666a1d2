// Stand-in for Microsoft Office's interop assemblies (Word, Excel, PowerPoint, Publisher), which
// no package registry here serves. It holds only the members that officeconvert12 calls. A
// document is a text file with one page (slide, sheet page) per line; opening a missing file
// throws COMException; page setup and slide size are Letter; the fixed-format export writes a
// small valid PDF with one page per page; printing to a file writes a PostScript file with one
// page per page that names the application and the active printer.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Microsoft.Office.Core
{
  public enum MsoTriState { msoTrue = -1, msoFalse = 0 }
}

namespace Microsoft.Office.Interop
{
  internal class StandInDocument
  {
    internal const string DefaultPrinter = "Default Printer";
    internal readonly string[] Pages;
    private readonly string application;

    internal StandInDocument(string path, string application)
    {
      this.application = application;
      if (!File.Exists(path))
        throw new COMException("The file could not be opened: " + path, unchecked((int) 0x800A03EC));
      Pages = File.ReadAllLines(path);
    }

    internal void WritePdf(string path)
    {
      int count = Pages.Length;
      var objects = new string[count + 2];
      var kids = new StringBuilder();
      for (int index = 0; index < count; ++index)
      {
        kids.Append(index + 3).Append(" 0 R ");
        objects[index + 2] = "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] >>";
      }
      objects[0] = "<< /Type /Catalog /Pages 2 0 R >>";
      objects[1] = "<< /Type /Pages /Kids [" + kids + "] /Count " + count + " >>";
      var pdf = new StringBuilder("%PDF-1.4\n");
      var offsets = new int[objects.Length];
      for (int index = 0; index < objects.Length; ++index)
      {
        offsets[index] = pdf.Length;
        pdf.Append(index + 1).Append(" 0 obj\n").Append(objects[index]).Append("\nendobj\n");
      }
      int xref = pdf.Length;
      pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
      foreach (int offset in offsets)
        pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
      pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n")
        .Append(xref).Append("\n%%EOF\n");
      File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
    }

    internal void WritePostScript(string path, string printer)
    {
      var ps = new StringBuilder("%!PS-Adobe-3.0\n%%Creator: ").Append(application).Append('\n');
      ps.Append("%%Printer: ").Append(printer).Append("\n%%Pages: ").Append(Pages.Length).Append("\n%%EndComments\n");
      for (int index = 0; index < Pages.Length; ++index)
      {
        string text = Pages[index].Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        ps.Append("%%Page: ").Append(index + 1).Append(' ').Append(index + 1)
          .Append("\n/Helvetica findfont 12 scalefont setfont 72 720 moveto (").Append(text).Append(") show showpage\n");
      }
      ps.Append("%%EOF\n");
      File.WriteAllText(path, ps.ToString(), new UTF8Encoding(false));
    }
  }
}

namespace Microsoft.Office.Interop.Word
{
  using Microsoft.Office.Interop;

  public enum WdExportFormat { wdExportFormatPDF = 17 }

  public enum WdPaperSize
  {
    wdPaper10x14, wdPaper11x17, wdPaperLetter, wdPaperLetterSmall, wdPaperLegal, wdPaperExecutive,
    wdPaperA3, wdPaperA4, wdPaperA4Small, wdPaperA5, wdPaperB4, wdPaperB5, wdPaperCSheet,
    wdPaperDSheet, wdPaperESheet, wdPaperFanfoldLegalGerman, wdPaperFanfoldStdGerman,
    wdPaperFanfoldUS, wdPaperFolio, wdPaperLedger, wdPaperNote, wdPaperQuarto, wdPaperStatement,
    wdPaperTabloid, wdPaperEnvelope9, wdPaperEnvelope10, wdPaperEnvelope11, wdPaperEnvelope12,
    wdPaperEnvelope14, wdPaperEnvelopeB4, wdPaperEnvelopeB5, wdPaperEnvelopeB6, wdPaperEnvelopeC3,
    wdPaperEnvelopeC4, wdPaperEnvelopeC5, wdPaperEnvelopeC6, wdPaperEnvelopeC65, wdPaperEnvelopeDL,
    wdPaperEnvelopeItaly, wdPaperEnvelopeMonarch, wdPaperEnvelopePersonal, wdPaperCustom,
  }

  public class Application
  {
    public Application() { Documents = new Documents(this); }
    public Documents Documents { get; }
    public Options Options { get; } = new Options();
    public string ActivePrinter { get; set; } = StandInDocument.DefaultPrinter;
    /// <summary>
    /// Does nothing in this stub, unlike Word, whose Quit closes the application.
    /// </summary>
    public void Quit(object SaveChanges = null) { }
  }

  public class Options
  {
    /// <summary>
    /// Only stored; it has no effect on anything this stub writes.
    /// </summary>
    public bool MapPaperSize { get; set; }
  }

  public class Documents
  {
    private readonly Application application;
    internal Documents(Application application) { this.application = application; }

    public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null)
    {
      return new Document(application, new StandInDocument((string) FileName, "Word"));
    }
  }

  public class PageSetup
  {
    public float PageWidth { get; set; } = 612f;
    public float PageHeight { get; set; } = 792f;
    public WdPaperSize PaperSize { get; set; } = WdPaperSize.wdPaperLetter;
  }

  public class Document
  {
    private readonly Application application;
    private readonly StandInDocument content;

    internal Document(Application application, StandInDocument content)
    {
      this.application = application;
      this.content = content;
    }

    public PageSetup PageSetup { get; } = new PageSetup();

    /// <summary>
    /// ExportFormat is ignored and a PDF is always written, whereas Word writes the format the
    /// argument names.
    /// </summary>
    public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat)
    {
      content.WritePdf(OutputFileName);
    }

    public void PrintOut(object Background = null, object Append = null, object Range = null, object OutputFileName = null, object From = null, object To = null, object Item = null, object Copies = null, object Pages = null, object PageType = null, object PrintToFile = null)
    {
      // Without PrintToFile true this does nothing, unlike Word, which prints to the active
      // printer; Background, Range, Copies and the page arguments are ignored.
      if (PrintToFile is true)
        content.WritePostScript((string) OutputFileName, application.ActivePrinter);
    }

    public void Close(object SaveChanges = null) { }
  }
}

namespace Microsoft.Office.Interop.Excel
{
  using Microsoft.Office.Interop;

  public enum XlFixedFormatType { xlTypePDF }

  public class Application
  {
    public Application() { Workbooks = new Workbooks(this); }
    public Workbooks Workbooks { get; }
    public Workbook ActiveWorkbook { get; internal set; }
    public string ActivePrinter { get; set; } = StandInDocument.DefaultPrinter;
    /// <summary>
    /// Does nothing, unlike Excel, whose Quit closes the application.
    /// </summary>
    public void Quit() { }
  }

  public class Workbooks
  {
    private readonly Application application;
    internal Workbooks(Application application) { this.application = application; }

    public Workbook Open(string Filename)
    {
      var workbook = new Workbook(application, new StandInDocument(Filename, "Excel"));
      application.ActiveWorkbook = workbook;
      return workbook;
    }
  }

  public class Workbook
  {
    private readonly Application application;
    private readonly StandInDocument content;

    internal Workbook(Application application, StandInDocument content)
    {
      this.application = application;
      this.content = content;
    }

    public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename = null)
    {
      content.WritePdf((string) Filename);
    }

    public object PrintOutEx(object From = null, object To = null, object Copies = null, object Preview = null, object ActivePrinter = null, object PrintToFile = null, object Collate = null, object PrToFileName = null)
    {
      if (ActivePrinter is string printer)
        application.ActivePrinter = printer;
      // Without PrintToFile true nothing is printed, unlike Excel, which prints to the active
      // printer; From, To, Copies and Collate are ignored.
      if (PrintToFile is true)
        content.WritePostScript((string) PrToFileName, application.ActivePrinter);
      return null;
    }

    public void Close(object SaveChanges = null) { }
  }
}

namespace Microsoft.Office.Interop.PowerPoint
{
  using Microsoft.Office.Core;
  using Microsoft.Office.Interop;

  public enum PpPrintRangeType { ppPrintAll = 1, ppPrintCurrent = 3, ppPrintSlideRange = 4 }

  public enum PpPrintHandoutOrder { ppPrintHandoutVerticalFirst = 1, ppPrintHandoutHorizontalFirst = 2 }

  public enum PpPrintOutputType
  {
    ppPrintOutputSlides = 1, ppPrintOutputTwoSlideHandouts, ppPrintOutputThreeSlideHandouts,
    ppPrintOutputSixSlideHandouts, ppPrintOutputNotesPages, ppPrintOutputOutline,
    ppPrintOutputBuildSlides, ppPrintOutputFourSlideHandouts, ppPrintOutputNineSlideHandouts,
    ppPrintOutputOneSlideHandouts,
  }

  public enum PpSlideSizeType
  {
    ppSlideSizeLetterPaper = 2, ppSlideSizeA4Paper = 3, ppSlideSizeLedgerPaper = 8,
    ppSlideSizeA3Paper = 9, ppSlideSizeB4ISOPaper = 10, ppSlideSizeB5ISOPaper = 11,
  }

  public enum PpFixedFormatType { ppFixedFormatTypePDF = 2 }

  public enum PpFixedFormatIntent { ppFixedFormatIntentPrint = 2 }

  public interface PrintRange { }

  public class Application
  {
    public Presentations Presentations { get; } = new Presentations();
    public void Quit() { }
  }

  public class Presentations
  {
    public Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue)
    {
      return new Presentation(new StandInDocument(FileName, "PowerPoint"));
    }
  }

  public class PageSetup
  {
    public PpSlideSizeType SlideSize { get; set; } = PpSlideSizeType.ppSlideSizeLetterPaper;
  }

  public class PrintOptions
  {
    public PpPrintOutputType OutputType { get; set; } = PpPrintOutputType.ppPrintOutputSlides;
    public PpPrintHandoutOrder HandoutOrder { get; set; } = PpPrintHandoutOrder.ppPrintHandoutVerticalFirst;
    public PpPrintRangeType RangeType { get; set; } = PpPrintRangeType.ppPrintAll;
    /// <summary>
    /// Only stored; it has no effect on the written file.
    /// </summary>
    public MsoTriState FitToPage { get; set; } = MsoTriState.msoFalse;
    public string ActivePrinter { get; set; } = StandInDocument.DefaultPrinter;
  }

  public class Presentation
  {
    private readonly StandInDocument content;
    internal Presentation(StandInDocument content) { this.content = content; }

    public PageSetup PageSetup { get; } = new PageSetup();
    public PrintOptions PrintOptions { get; } = new PrintOptions();

    public void ExportAsFixedFormat(string Path, PpFixedFormatType FixedFormatType, PpFixedFormatIntent Intent = PpFixedFormatIntent.ppFixedFormatIntentPrint, MsoTriState FrameSlides = MsoTriState.msoFalse, PpPrintHandoutOrder HandoutOrder = PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, PpPrintOutputType OutputType = PpPrintOutputType.ppPrintOutputSlides, MsoTriState PrintHiddenSlides = MsoTriState.msoFalse, PrintRange PrintRange = null, PpPrintRangeType RangeType = PpPrintRangeType.ppPrintAll)
    {
      content.WritePdf(Path);
    }

    /// <summary>
    /// From and To are ignored and every slide is written. An empty PrintToFile does nothing,
    /// unlike PowerPoint, which prints to the active printer.
    /// </summary>
    public void PrintOut(int From = -1, int To = -1, string PrintToFile = "")
    {
      if (PrintToFile != "")
        content.WritePostScript(PrintToFile, PrintOptions.ActivePrinter);
    }

    public void Close() { }
  }
}

namespace Microsoft.Office.Interop.Publisher
{
  using Microsoft.Office.Interop;

  public enum PbSaveOptions { pbDoNotSaveChanges = 3 }

  public enum PbFixedFormatType { pbFixedFormatTypePDF = 2 }

  public enum PbFixedFormatIntent { pbIntentStandard = 2 }

  public enum PbPrintStyle { pbPrintStyleDefault }

  public interface _Application
  {
    Document Open(string Filename, bool ReadOnly, bool AddToRecentFiles, PbSaveOptions SaveChanges);
    void Quit();
  }

  public interface Application : _Application { }

  public class ApplicationClass : Application
  {
    // How many applications run (started, not quit) and documents are open (not closed), as a
    // test would see Publisher's processes and windows.
    public static int Running { get; private set; }
    public static int OpenDocuments { get; internal set; }

    public ApplicationClass() { ++Running; }

    public Document Open(string Filename, bool ReadOnly, bool AddToRecentFiles, PbSaveOptions SaveChanges)
    {
      var document = new DocumentClass(new StandInDocument(Filename, "Publisher"));
      ++OpenDocuments;
      return document;
    }

    public void Quit() { --Running; }
  }

  public interface Pages
  {
    int Count { get; }
  }

  public interface _Document
  {
    Pages Pages { get; }
    string ActivePrinter { get; set; }
    void ExportAsFixedFormat(PbFixedFormatType Format, string Filename, PbFixedFormatIntent Intent, bool IncludeDocumentProperties, int ColorDownsampleTarget, int ColorDownsampleThreshold, int OneBitDownsampleTarget, int OneBitDownsampleThreshold, int From, int To, int Copies, bool Collate, PbPrintStyle PrintStyle, bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, object ExternalExporter);
    void PrintOut(int From, int To, string PrintToFile, int Copies, bool Collate);
    void Close();
  }

  public interface Document : _Document { }

  internal class DocumentClass : Document, Pages
  {
    private readonly StandInDocument content;
    internal DocumentClass(StandInDocument content) { this.content = content; }

    public Pages Pages => this;
    public int Count => content.Pages.Length;
    public string ActivePrinter { get; set; } = StandInDocument.DefaultPrinter;

    public void ExportAsFixedFormat(PbFixedFormatType Format, string Filename, PbFixedFormatIntent Intent, bool IncludeDocumentProperties, int ColorDownsampleTarget, int ColorDownsampleThreshold, int OneBitDownsampleTarget, int OneBitDownsampleThreshold, int From, int To, int Copies, bool Collate, PbPrintStyle PrintStyle, bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, object ExternalExporter)
    {
      content.WritePdf(Filename);
    }

    public void PrintOut(int From, int To, string PrintToFile, int Copies, bool Collate)
    {
      // From, To, Copies and Collate are ignored and every page is written once, unlike Publisher,
      // which prints the pages and copies they name.
      content.WritePostScript(PrintToFile, ActivePrinter);
    }

    public void Close() { --ApplicationClass.OpenDocuments; }
  }
}
