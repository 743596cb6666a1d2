/*
 * Tests Module1's spooler helpers against an installed printer named by Printer. NewHelper makes a
 * zeroed 72-byte ConvertHelper whose first field, -1, stands for no open printer handle.
 * PreparePrinter and EnsurePageSize add forms for sizes the printer lacks, and DeleteConvertHelper
 * removes the forms that helper added. Forms reads the spooler's list back through OpenPrinterW
 * and EnumFormsW so each change can be checked.
 */
using System.Collections.Generic;
using Xunit;

public unsafe class PrinterTests
{
  private const string Printer = "Fiery VUE Test";

  private static ConvertHelper* NewHelper()
  {
    ConvertHelper* helper = (ConvertHelper*) Module1.@new(72UL);
    *helper = default(ConvertHelper);
    *(long*) helper = -1L;
    return helper;
  }

  // The spooler's form list, name and size in thousandths of a millimetre.
  private static Dictionary<string, (int, int)> Forms()
  {
    var forms = new Dictionary<string, (int, int)>();
    void* printer;
    fixed (char* name = Printer)
      Assert.NotEqual(0, Module1.OpenPrinterW(name, &printer, null));
    uint needed, count;
    // The first call, with a null buffer, only reports the byte count needed.
    Module1.EnumFormsW(printer, 1U, null, 0U, &needed, &count);
    byte* buffer = stackalloc byte[(int) needed];
    Assert.NotEqual(0, Module1.EnumFormsW(printer, 1U, buffer, needed, &needed, &count));
    for (int index = 0; index < count; ++index)
    {
      // Each FORM_INFO_1W entry is 40 bytes on 64-bit Windows, with the name pointer at offset 8
      // and the width and height at 16 and 20.
      byte* info = buffer + index * 40;
      forms[new string(*(char**) (info + 8))] = (*(int*) (info + 16), *(int*) (info + 20));
    }
    Module1.ClosePrinter(printer);
    return forms;
  }

  [Fact]
  public void PreparedPaperGetsAFormThatGoesWithTheHelper()
  {
    ConvertHelper* helper = NewHelper();
    Assert.True(Module1.PreparePrinter(helper, Printer, 300, 400));
    // 300 by 400 points is 300 / 72 × 25.4 = 105.833 mm by 141.111 mm, stored as 105833 by 141111.
    Assert.Equal((105833, 141111), Forms()["VUE 300 x 400"]);
    Assert.True(Module1.EnsurePageSize(helper, 500, 600, "Poster"));
    Assert.True(Forms().ContainsKey("Poster"));
    Module1.DeleteConvertHelper(helper, 1U);
    Assert.False(Forms().ContainsKey("VUE 300 x 400"));
    Assert.False(Forms().ContainsKey("Poster"));
  }

  [Fact]
  public void KnownPaperWithinAMillimetreAddsNoForm()
  {
    ConvertHelper* helper = NewHelper();
    int before = Forms().Count;
    // 612 by 794 is 2 points, about 0.7 mm, off Letter, and 595 by 842 is A4, so neither adds a
    // form.
    Assert.True(Module1.PreparePrinter(helper, Printer, 612, 794));
    Module1.EnsurePageSize(helper, 595, 842);
    Assert.Equal(before, Forms().Count);
    // Closing resets the handle to -1, and the second close runs with it already -1.
    Module1.ClosePrinterHandle(helper);
    Assert.Equal(-1L, *(long*) helper);
    Module1.ClosePrinterHandle(helper);
    Module1.DeleteConvertHelper(helper, 1U);
  }

  [Fact]
  public void EmptyPrinterNameGoesNoFurther()
  {
    ConvertHelper* helper = NewHelper();
    // An empty name fails before anything opens, so the handle stays -1 and the next field stays
    // 0.
    Assert.False(Module1.PreparePrinter(helper, "", 300, 400));
    Assert.Equal(-1L, *(long*) helper);
    Assert.Equal(0L, *(long*) ((byte*) helper + 8));
    Module1.DeleteConvertHelper(helper, 1U);
  }

  [Fact]
  public void FuzzyCompareIncludesTheDelta()
  {
    // The bounds are inclusive, so a difference of exactly the delta, 10, still matches.
    Assert.True(Module1.s_FuzzyCompare(1010, 1000, 10));
    Assert.True(Module1.s_FuzzyCompare(990, 1000, 10));
    Assert.False(Module1.s_FuzzyCompare(1011, 1000, 10));
    Assert.False(Module1.s_FuzzyCompare(989, 1000, 10));
  }

  [Fact]
  public void VectorsKeepEveryElementAsTheyGrow()
  {
    // Each vector starts with a begin pointer followed by an end pointer; 1000 pushes make it grow
    // more than once.
    std.PageDimsVector pageDims = default;
    std.StringPtrsVector names = default;
    char* text = stackalloc char[1000];
    for (int index = 0; index < 1000; ++index)
    {
      VUEPageDims dims = new VUEPageDims { width = index, height = -index };
      Module1.PageDimsPushBack(&pageDims, &dims);
      char* name = text + index;
      Module1.StringPtrsPushBack(&names, &name);
    }
    VUEPageDims* dimsFirst = *(VUEPageDims**) &pageDims;
    char** namesFirst = *(char***) &names;
    Assert.Equal(1000L, *((VUEPageDims**) &pageDims + 1) - dimsFirst);
    Assert.Equal(1000L, *((char***) &names + 1) - namesFirst);
    for (int index = 0; index < 1000; ++index)
    {
      Assert.Equal((index, -index), (dimsFirst[index].width, dimsFirst[index].height));
      Assert.True(namesFirst[index] == text + index);
    }
    Module1.PageDimsDestroy(&pageDims);
    Module1.StringPtrsDestroy(&names);
    // Destroying the vector zeroes its begin pointer.
    Assert.Equal(0L, *(long*) &pageDims);
  }
}
