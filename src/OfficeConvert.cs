/*
 * Checks the pair of file types, turns the native wide-character paths into strings and sends the
 * input to the Word, Excel, PowerPoint or Publisher path by its input type. Each application path
 * opens the document and writes the page size back through the caller's width and height where it
 * reads one. It then exports a PDF or prints a PostScript file, and quits the application in a
 * finally block. For PostScript, Word and PowerPoint print through PrintToVuePrinter, which can
 * prepare the printer's paper around the print call. A result of 1 needs both a reported success
 * and an output file on disk.
 */
using System;
using System.IO;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;

namespace officeconvert12
{
  // Opens a document in its application and converts it to PDF or to a PostScript print file.
  internal static unsafe class OfficeConvert
  {
    /// <summary>
    /// A pair passes only when each type passes its own Module1 check; no combination of the two is
    /// tested here.
    /// </summary>
    internal static bool isConversionSupported(eFileTypes inputType, eFileTypes outputType)
    {
      return Module1.isValidInputType(inputType) && Module1.isValidOutputType(outputType);
    }

    /// <summary>
    /// Returns 0 rather than throwing in three cases: an unsupported pair, any exception from an
    /// application path, and no output file afterwards. The Word and PowerPoint paths read and
    /// write through the float and bool pointers without a null check, so those pointers must be
    /// valid for whichever path runs.
    /// </summary>
    internal static int ConvertDocumentEx(
      char* inputFile,
      eFileTypes inputType,
      char* outputFile,
      eFileTypes outputType,
      float* width,
      float* height,
      bool* scaleOpt,
      bool* fitToOverrideSize)
    {
      if (!isConversionSupported(inputType, outputType))
        return 0;
      string input = new string(inputFile);
      string output = new string(outputFile);
      // Only the Excel path reports a result of its own; for the other paths this stays true and
      // the file check alone decides.
      bool converted = true;
      // These are native exports: a failure inside an application is a failed result.
      try
      {
        switch (inputType)
        {
          case eFileTypes.Excel:
            converted = ConvertExcel(input, output, outputType);
            break;
          case eFileTypes.PowerPoint:
            ConvertPowerPoint(input, output, outputType, width, height, fitToOverrideSize);
            break;
          case eFileTypes.Publisher:
            // Publisher gets the raw native paths and a null third argument, and what it returns
            // is not used.
            Module1.s_ConvertPublisherDoc(inputFile, outputFile, (char*) null, inputType, outputType);
            break;
          // Every input type other than Excel, PowerPoint and Publisher goes to Word, RichText and
          // PlainText included.
          default:
            ConvertWord(input, output, outputType, width, height, scaleOpt);
            break;
        }
      }
      catch (Exception)
      {
        return 0;
      }
      // For example, an Excel export that reports 1 but leaves no file at output gives 0.
      return converted && File.Exists(output) ? 1 : 0;
    }

    private static void ConvertWord(string input, string output, eFileTypes outputType, float* width, float* height, bool* scaleOpt)
    {
      var word = new Word.Application();
      try
      {
        word.Options.MapPaperSize = *scaleOpt;
        // Opened read-only with no conversion prompt, so the Close(false) below has nothing to
        // save.
        Word.Document document = word.Documents.Open(input, false, true);
        // PageWidth and PageHeight are in points; they go back to the caller and, for PostScript,
        // on to PrintToVuePrinter.
        Word.PageSetup pageSetup = document.PageSetup;
        *width = pageSetup.PageWidth;
        *height = pageSetup.PageHeight;
        if (outputType == eFileTypes.PDF)
        {
          document.ExportAsFixedFormat(output, Word.WdExportFormat.wdExportFormatPDF);
        }
        else
        {
          // A found VUE printer becomes Word's active printer whether or not a form is added for
          // it.
          string printer = Module1.FindVuePrinter();
          if (printer != null)
            word.ActivePrinter = printer;
          // A paper of no known size needs a form of the page's size on the VUE printer.
          bool needsForm = Module1.ToWinPageSize(pageSetup.PaperSize) == eWinPageSizes.None;
          // The printer goes to PrintToVuePrinter only when the paper size maps to None; otherwise
          // null makes it print at once with no helper. Background false makes PrintOut finish
          // before Close runs.
          PrintToVuePrinter(needsForm ? printer : null, *width, *height, () => document.PrintOut(Background: false, OutputFileName: output, PrintToFile: true));
        }
        document.Close(false);
      }
      finally
      {
        // Runs on failure too, so no Word instance is left behind; the exception still reaches
        // ConvertDocumentEx, which returns 0.
        word.Quit(false);
      }
    }

    /// <summary>
    /// Excel reads no page size, so the caller's width and height keep the values they came in
    /// with.
    /// </summary>
    private static bool ConvertExcel(string input, string output, eFileTypes outputType)
    {
      var excel = new Excel.Application();
      try
      {
        // Open makes this workbook the application's ActiveWorkbook, which the two Excel outputs
        // use, so it must come before _ConvertExcel.
        Excel.Workbook workbook = excel.Workbooks.Open(input);
        var opts = new ExcelConvertOptions();
        opts.outputName = output;
        // Every output type other than PDF becomes FT_PostScript.
        opts.fileType = outputType == eFileTypes.PDF ? FileType.FT_PDF : FileType.FT_PostScript;
        int result = Module1._ConvertExcel(excel, opts);
        workbook.Close(false);
        return result != 0;
      }
      finally
      {
        excel.Quit();
      }
    }

    private static void ConvertPowerPoint(string input, string output, eFileTypes outputType, float* width, float* height, bool* fitToOverrideSize)
    {
      var powerPoint = new PowerPoint.Application();
      try
      {
        // Opened read-only, titled and without a window.
        PowerPoint.Presentation presentation = powerPoint.Presentations.Open(input, MsoTriState.msoTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
        Module1.GetSlideSize(presentation.PageSetup.SlideSize, width, height);
        var opts = new PowerPointConvertOptions();
        opts.outputName = output;
        opts.fileType = outputType == eFileTypes.PDF ? FileType.FT_PDF : FileType.FT_PostScript;
        PowerPoint.PrintOptions printOptions = presentation.PrintOptions;
        // Set before either branch, so it is in place for the export as well as for the print.
        printOptions.FitToPage = *fitToOverrideSize ? MsoTriState.msoTrue : MsoTriState.msoFalse;
        if (opts.fileType == FileType.FT_PDF)
        {
          presentation.ExportAsFixedFormat(opts.outputName, PowerPoint.PpFixedFormatType.ppFixedFormatTypePDF, PowerPoint.PpFixedFormatIntent.ppFixedFormatIntentPrint, MsoTriState.msoFalse, Module1.getHandoutOrder(opts), Module1.getPrintOutputType(opts), MsoTriState.msoFalse, null, Module1.getRangeType(opts));
        }
        else
        {
          printOptions.OutputType = Module1.getPrintOutputType(opts);
          printOptions.HandoutOrder = Module1.getHandoutOrder(opts);
          printOptions.RangeType = Module1.getRangeType(opts);
          string printer = Module1.FindVuePrinter();
          if (printer != null)
            printOptions.ActivePrinter = printer;
          // Unlike the Word path, the printer is passed whatever the slide size, so a found VUE
          // printer always has its paper prepared; with none found the presentation prints at
          // once.
          PrintToVuePrinter(printer, *width, *height, () => presentation.PrintOut(PrintToFile: opts.outputName));
        }
        presentation.Close();
      }
      finally
      {
        powerPoint.Quit();
      }
    }

    // Prints; where a VUE printer is named, its paper is made to fit the page first, and the
    // helper that did it is deleted after.
    private static void PrintToVuePrinter(string printer, float width, float height, Action print)
    {
      if (printer == null)
      {
        print();
        return;
      }
      // 72 bytes is the size of ConvertHelper. The zeroing leaves both vectors empty and the
      // handle is then set to -1 for no printer. This lets the finally block destroy the helper
      // even when PreparePrinter fails before it opens the printer.
      ConvertHelper* helper = (ConvertHelper*) Module1.@new(72UL);
      *helper = default(ConvertHelper);
      *(long*) helper = -1L;
      try
      {
        // The sizes are truncated to whole points, so 612.9 becomes 612.
        Module1.PreparePrinter(helper, printer, (int) width, (int) height);
        print();
      }
      finally
      {
        Module1.DeleteConvertHelper(helper, 1U);
      }
    }
  }
}
