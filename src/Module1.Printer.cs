using System.Runtime.InteropServices;

// The printer's paper: ConvertHelper's members and its two vectors. A ConvertHelper holds the
// printer handle (-1 when none is open), at 8 the vector of the sizes of the printer's forms, and
// at 32 the vector of the names of the forms that it added.
internal unsafe partial class Module1
{
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool OpenPrinterHandle(ConvertHelper* self, string PrinterName)
  {
    void* handle;
    if (string.IsNullOrEmpty(PrinterName))
      return false;
    fixed (char* name = PrinterName)
    {
      if (Module1.OpenPrinterW(name, &handle, (_PRINTER_DEFAULTSW*) null) == 0)
        return false;
    }
    *(long*) self = (long) handle;
    return true;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ReadPrinterForms(ConvertHelper* self)
  {
    uint needed = 0;
    uint count = 0;
    Module1.EnumFormsW(*(void**) self, 1U, (byte*) null, 0U, &needed, &count);
    if (needed == 0U)
      return false;
    byte* forms = (byte*) Module1.@new((ulong) needed);
    bool flag = Module1.EnumFormsW(*(void**) self, 1U, forms, needed, &needed, &count) != 0;
    // A FORM_INFO_1W is 40 bytes: flags, name, then the size in thousandths of a millimetre.
    for (uint index = 0; flag && index < count; ++index)
      Module1.PageDimsPushBack((std.PageDimsVector*) ((byte*) self + 8), (VUEPageDims*) (forms + index * 40U + 16));
    Module1.delete((void*) forms);
    return flag;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool SetPaperSize(ConvertHelper* self, int width, int height)
  {
    return Module1.EnsurePageSize(self, width, height, (string) null);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool EnsureForm(ConvertHelper* self, int pageWidth, int pageHeight, string Name)
  {
    // The page is in points and a form in thousandths of a millimetre; sizes within a millimetre
    // of each other are the same paper.
    VUEPageDims vuePageDims;
    vuePageDims.width = (int) ((long) pageWidth * 25400L / 72L);
    vuePageDims.height = (int) ((long) pageHeight * 25400L / 72L);
    for (VUEPageDims* form = *(VUEPageDims**) ((byte*) self + 8); form != *(VUEPageDims**) ((byte*) self + 16); ++form)
    {
      if (Module1.s_FuzzyCompare(form->width, vuePageDims.width, 1000) && Module1.s_FuzzyCompare(form->height, vuePageDims.height, 1000))
        return true;
    }
    string str = Name ?? "VUE " + pageWidth + " x " + pageHeight;
    char* name = (char*) Module1.@new((ulong) (str.Length + 1) * 2UL);
    fixed (char* chars = str)
      Module1.wmemmove(name, chars, (ulong) (str.Length + 1));
    byte* info = stackalloc byte[40];
    *(char**) (info + 8) = name;
    *(VUEPageDims*) (info + 16) = vuePageDims;
    *(VUEPageDims*) (info + 32) = vuePageDims;
    if (Module1.AddFormW(*(void**) self, 1U, info) == 0)
    {
      Module1.delete((void*) name);
      return false;
    }
    Module1.PageDimsPushBack((std.PageDimsVector*) ((byte*) self + 8), &vuePageDims);
    Module1.StringPtrsPushBack((std.StringPtrsVector*) ((byte*) self + 32), &name);
    return true;
  }

  internal static void ConvertHelperDestroy(ConvertHelper* self)
  {
    // The forms that the helper added go, then their names, its storage and the printer.
    for (char** name = *(char***) ((byte*) self + 32); name != *(char***) ((byte*) self + 40); ++name)
    {
      Module1.DeleteFormW(*(void**) self, *name);
      Module1.delete((void*) *name);
    }
    Module1.StringPtrsDestroy((std.StringPtrsVector*) ((byte*) self + 32));
    Module1.PageDimsDestroy((std.PageDimsVector*) ((byte*) self + 8));
    Module1.ClosePrinterHandle(self);
  }

  internal static void PageDimsEmplaceBack(std.PageDimsVector* self, VUEPageDims* _Val)
  {
    Module1.VectorPushBack((long*) self, *(long*) _Val);
  }

  internal static void PageDimsTidy(std.PageDimsVector* self)
  {
    Module1.VectorDestroy((long*) self);
  }

  internal static void StringPtrsEmplaceBack(std.StringPtrsVector* self, char** _Val)
  {
    Module1.VectorPushBack((long*) self, *(long*) _Val);
  }

  internal static void StringPtrsTidy(std.StringPtrsVector* self)
  {
    Module1.VectorDestroy((long*) self);
  }

  // Both vectors hold 8-byte elements in MSVC's layout: first, last, end of storage. Full storage
  // grows by half, by one at least.
  internal static void VectorPushBack(long* vector, long value)
  {
    long* last = (long*) vector[1];
    if (last == (long*) vector[2])
    {
      ulong size = (ulong) (last - (long*) vector[0]);
      ulong capacity = size + size / 2UL;
      if (capacity == size)
        capacity = size + 1UL;
      long* storage = (long*) Module1.AllocateBytesChecked(capacity * 8UL);
      Module1.memmove((void*) storage, (void*) vector[0], size * 8UL);
      Module1.VectorDestroy(vector);
      *vector = (long) storage;
      vector[2] = (long) (storage + capacity);
      last = storage + size;
    }
    *last = value;
    vector[1] = (long) (last + 1);
  }

  internal static void VectorDestroy(long* vector)
  {
    if (*vector != 0L)
      Module1.DeallocateBytes((void*) *vector, (ulong) (vector[2] - *vector));
    *vector = 0L;
    vector[1] = 0L;
    vector[2] = 0L;
  }

  internal static VUEPageDims* PageDimsUninitializedMoveRange(
    VUEPageDims* _First,
    VUEPageDims* _Last,
    VUEPageDims* _Dest,
    std.jd* _Al,
    std._General_ptr_iterator_tag tag,
    std._Unused_parameter unused)
  {
    ulong num = (ulong) ((byte*) _Last - (byte*) _First);
    Module1.memmove((void*) _Dest, (void*) _First, num);
    return (VUEPageDims*) ((byte*) _Dest + num);
  }
}
