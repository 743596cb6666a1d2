using System;

// The two Excel outputs of _ConvertExcel.
internal unsafe partial class Module1
{
  internal static int _ConvertExcelToPDF(
    Microsoft.Office.Interop.Excel.Application excelApp,
    ExcelConvertOptions opts)
  {
    excelApp.ActiveWorkbook.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF, opts.outputName);
    return 1;
  }

  internal static int _ConvertExcelToPostScript(
    Microsoft.Office.Interop.Excel.Application excelApp,
    ExcelConvertOptions opts)
  {
    // The VUE printer where there is one, else the active printer.
    string printer = Module1.FindVuePrinter();
    excelApp.ActiveWorkbook.PrintOutEx(ActivePrinter: (object) printer ?? Type.Missing, PrintToFile: true, PrToFileName: opts.outputName);
    return 1;
  }
}
