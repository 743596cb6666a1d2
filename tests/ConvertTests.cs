/*
 * Exercises the Office conversion entry point of Module1 end to end, along with its smaller
 * helpers for PowerPoint print options and page sizes. Each test instance gets its own temporary
 * folder, which the constructor creates and Dispose deletes with everything in it. Document writes
 * a text input with one line per page. Convert pins the paths and copies back the width and height
 * the converter writes through pointers. ConvertsToBoth checks the PostScript output's header,
 * creator line and page comments, then the PDF's page count, while the other tests check that
 * failing cases return 0 and leave no output or Publisher state behind.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.PowerPoint;
using Xunit;
using ApplicationClass = Microsoft.Office.Interop.Publisher.ApplicationClass;
using WdPaperSize = Microsoft.Office.Interop.Word.WdPaperSize;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class ConvertTests : IDisposable
{
  /// <summary>
  /// The Guid in "N" format is 32 hex digits with no hyphens, so each instance gets a folder of its
  /// own.
  /// </summary>
  private readonly string folder = Path.Combine(Path.GetTempPath(), "oc12-" + Guid.NewGuid().ToString("N"));

  public ConvertTests()
  {
    Directory.CreateDirectory(folder);
  }

  public void Dispose()
  {
    // The recursive delete also removes outputs such as out.ps and out.pdf.
    Directory.Delete(folder, true);
  }

  private string Document(int lines)
  {
    // Every call writes the same input.txt, so a later call overwrites the earlier contents.
    string path = Path.Combine(folder, "input.txt");
    var text = new string[lines];
    // For lines = 3 this writes "page 1", "page 2" and "page 3", one line each.
    for (int index = 0; index < lines; ++index)
      text[index] = "page " + (index + 1);
    File.WriteAllLines(path, text);
    return path;
  }

  private int Convert(string input, int inputType, string output, int outputType, out float width, out float height)
  {
    // The converter writes through raw pointers and out parameters have no fixed address, so
    // locals take the values and are copied out after the call.
    float w = 0f, h = 0f;
    bool scaleOpt = false, fitToOverrideSize = false;
    int result;
    // Pinning keeps both strings in place for the call, and their characters are passed as
    // null-terminated wide text.
    fixed (char* inputFile = input)
    fixed (char* outputFile = output)
      result = Module1.ConvertOfficeFileEx(inputFile, (eFileTypes) inputType, outputFile, (eFileTypes) outputType, &w, &h, &scaleOpt, &fitToOverrideSize);
    width = w;
    height = h;
    return result;
  }

  // Converts a document of that many pages to PostScript and to PDF in its application; returns
  // the size reported.
  private (float, float) ConvertsToBoth(int inputType, string application, int pages)
  {
    string input = Document(pages);
    string ps = Path.Combine(folder, "out.ps");
    string pdf = Path.Combine(folder, "out.pdf");
    // Output type 0 yields PostScript and type 1 yields PDF, as the checks on each file show; a
    // nonzero result means success.
    Assert.NotEqual(0, Convert(input, inputType, ps, 0, out _, out _));
    string text = File.ReadAllText(ps);
    Assert.StartsWith("%!PS", text);
    // The trailing "\n" makes the application name end the Creator line exactly.
    Assert.Contains("%%Creator: " + application + "\n", text);
    // Multiline lets ^ match at every line start, so each "%%Page: " comment counts once.
    Assert.Equal(pages, Regex.Matches(text, "^%%Page: ", RegexOptions.Multiline).Count);
    Assert.NotEqual(0, Convert(input, inputType, pdf, 1, out float width, out float height));
    // "." does not cross line breaks, so /Count must sit on the same line as "/Type /Pages". The
    // greedy ".*" then takes the last /Count on that line.
    Assert.Equal(pages.ToString(), Regex.Match(File.ReadAllText(pdf), @"/Type /Pages .*/Count (\d+)").Groups[1].Value);
    return (width, height);
  }

  [Fact]
  public void WordDocumentConvertsAndReportsItsPageSize()
  {
    // 612 by 792 points is US Letter, 8.5 by 11 inches at 72 points per inch.
    Assert.Equal((612f, 792f), ConvertsToBoth(2, "Word", 3));
  }

  [Fact]
  public void ExcelWorkbookConverts()
  {
    ConvertsToBoth(3, "Excel", 4);
  }

  [Fact]
  public void PowerPointPresentationConvertsAndReportsItsSlideSize()
  {
    Assert.Equal((612f, 792f), ConvertsToBoth(4, "PowerPoint", 5));
  }

  [Fact]
  public void PublisherDocumentConverts()
  {
    // These counts are snapshotted so the test can show that conversion leaves no extra Publisher
    // instance or open document.
    int running = ApplicationClass.Running, open = ApplicationClass.OpenDocuments;
    ConvertsToBoth(5, "Publisher", 2);
    Assert.Equal((running, open), (ApplicationClass.Running, ApplicationClass.OpenDocuments));
    // A print that fails still closes the document, and an open that fails still quits Publisher.
    Assert.Equal(0, Convert(Document(1), 5, Path.Combine(folder, "missing", "out.ps"), 0, out _, out _));
    Assert.Equal(0, Convert(Path.Combine(folder, "missing.pub"), 5, Path.Combine(folder, "out.pdf"), 1, out _, out _));
    Assert.Equal((running, open), (ApplicationClass.Running, ApplicationClass.OpenDocuments));
  }

  [Fact]
  public void ExcelOutputInAMissingFolderFails()
  {
    // The backslash is added by hand after the missing folder name.
    string output = Path.Combine(folder, "missing") + "\\out.pdf";
    Assert.Equal(0, Convert(Document(1), 3, output, 1, out _, out _));
    Assert.False(File.Exists(output));
  }

  /// <summary>
  /// Both pairs fall outside the supported range checked below, which is input 2 to 7 and output 0
  /// to 1.
  /// </summary>
  [Theory]
  [InlineData(1, 1)]
  [InlineData(2, 4)]
  public void UnsupportedPairWritesNothing(int inputType, int outputType)
  {
    string output = Path.Combine(folder, "out.pdf");
    Assert.Equal(0, Convert(Document(1), inputType, output, outputType, out _, out _));
    Assert.False(File.Exists(output));
  }

  [Fact]
  public void MissingInputIsAFailedResult()
  {
    Assert.Equal(0, Convert(Path.Combine(folder, "missing.txt"), 2, Path.Combine(folder, "out.pdf"), 1, out _, out _));
  }

  [Fact]
  public void SupportedPairsAreValidInputsToValidOutputs()
  {
    // The loops run one step past each edge, input -1 to 9 and output -1 to 3, to cover rejected
    // values on both sides.
    for (int input = -1; input <= 9; ++input)
      for (int output = -1; output <= 3; ++output)
        Assert.Equal(input >= 2 && input <= 7 && output >= 0 && output <= 1, Module1.isConversionSupported((eFileTypes) input, (eFileTypes) output));
  }

  [Fact]
  public void PowerPointOptionsMapOntoRangeOrderAndOutput()
  {
    // Default options map to printing everything, horizontal handout order and plain slides.
    var opts = new PowerPointConvertOptions();
    Assert.Equal(PpPrintRangeType.ppPrintAll, Module1.getRangeType(opts));
    Assert.Equal(PpPrintHandoutOrder.ppPrintHandoutHorizontalFirst, Module1.getHandoutOrder(opts));
    Assert.Equal(PpPrintOutputType.ppPrintOutputSlides, Module1.getPrintOutputType(opts));
    opts.subject = PowerPointConvertSubject.PPCS_CurrentPage;
    Assert.Equal(PpPrintRangeType.ppPrintCurrent, Module1.getRangeType(opts));
    opts.subject = PowerPointConvertSubject.PPCS_Range;
    Assert.Equal(PpPrintRangeType.ppPrintSlideRange, Module1.getRangeType(opts));
    opts.order = PowerPointOrder.PPO_Vertical;
    Assert.Equal(PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, Module1.getHandoutOrder(opts));
    // Six per page selects six-slide handouts, while five has no handout mapping and falls back to
    // slides.
    opts.slidesPerPage = 6;
    Assert.Equal(PpPrintOutputType.ppPrintOutputSixSlideHandouts, Module1.getPrintOutputType(opts));
    opts.slidesPerPage = 5;
    Assert.Equal(PpPrintOutputType.ppPrintOutputSlides, Module1.getPrintOutputType(opts));
    opts.style = PowerPointConvertStyle.PPcS_NotesPages;
    Assert.Equal(PpPrintOutputType.ppPrintOutputNotesPages, Module1.getPrintOutputType(opts));
    // Style 9 lies outside the named styles and maps to build slides.
    opts.style = (PowerPointConvertStyle) 9;
    Assert.Equal(PpPrintOutputType.ppPrintOutputBuildSlides, Module1.getPrintOutputType(opts));
  }

  [Fact]
  public void SlideAndPaperSizes()
  {
    float width, height;
    // Sizes come back in points: A4 is 595 by 842 and Ledger is 792 by 1224.
    Module1.GetSlideSize(PpSlideSizeType.ppSlideSizeA4Paper, &width, &height);
    Assert.Equal((595f, 842f), (width, height));
    Module1.GetSlideSize(PpSlideSizeType.ppSlideSizeLedgerPaper, &width, &height);
    Assert.Equal((792f, 1224f), (width, height));
    // An unmapped type, or a null height pointer, leaves width -1, with height also -1 in the
    // first case.
    Module1.GetSlideSize((PpSlideSizeType) 1, &width, &height);
    Assert.Equal((-1f, -1f), (width, height));
    Module1.GetSlideSize(PpSlideSizeType.ppSlideSizeA4Paper, &width, null);
    Assert.Equal(-1f, width);
    Assert.Equal(eWinPageSizes.Letter, Module1.ToWinPageSize(WdPaperSize.wdPaperLetter));
    Assert.Equal(eWinPageSizes.Custom, Module1.ToWinPageSize(WdPaperSize.wdPaperCustom));
    // An unknown Word paper code such as 99 maps to None.
    Assert.Equal(eWinPageSizes.None, Module1.ToWinPageSize((WdPaperSize) 99));
  }
}
