using System;

// convert.exe INPUT INTYPE OUTPUT OUTTYPE: does the host program's part, calling
// ConvertOfficeFileEx and printing the result and the page size that came back.
internal static unsafe class Program
{
  private static int Main(string[] args)
  {
    if (args.Length != 4)
    {
      Console.Error.WriteLine("usage: convert.exe INPUT INTYPE OUTPUT OUTTYPE");
      return 2;
    }
    float width = 0f;
    float height = 0f;
    bool scaleOpt = false;
    bool fitToOverrideSize = false;
    int result;
    fixed (char* input = args[0])
    fixed (char* output = args[2])
      result = Module1.ConvertOfficeFileEx(input, (eFileTypes) int.Parse(args[1]), output, (eFileTypes) int.Parse(args[3]), &width, &height, &scaleOpt, &fitToOverrideSize);
    Console.WriteLine("result: " + result);
    Console.WriteLine("width: " + width + ", height: " + height);
    return result != 0 ? 0 : 1;
  }
}
