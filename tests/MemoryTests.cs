/*
 * Tests Module1's low-level memory, wide-character, C file, environment and runtime-support
 * helpers, all called through raw pointers. Each Allocate call is paired with a Deallocate call
 * given the same count. The bytes filled per element show the element sizes: 1 narrow, 2 wide, 48
 * per node and 8 per page-dims entry. Blocks of 4096 bytes or more come back 32-byte aligned, with
 * the base pointer stored just before them. libc is imported directly so the byte helpers can work
 * on a real C FILE from tmpfile.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Xunit;

public unsafe class MemoryTests
{
  [DllImport("libc")]
  private static extern _iobuf* tmpfile();

  [DllImport("libc")]
  private static extern void rewind(_iobuf* file);

  [DllImport("libc")]
  private static extern int fclose(_iobuf* file);

  /// <summary>
  /// Writes the low byte of each index, so every byte of the block is touched.
  /// </summary>
  private static void Fill(void* block, ulong bytes)
  {
    for (ulong index = 0; index < bytes; ++index)
      ((byte*) block)[index] = (byte) index;
  }

  [Fact]
  public void AllocatedBlocksAreUsableAndFreedBelowAndAbove4096()
  {
    for (int round = 0; round < 200; ++round)
    {
      // 4095 and 4096 straddle the size where large-block allocation starts, and 200 rounds repeat
      // every allocate and free pair.
      foreach (ulong count in new ulong[] { 1, 100, 4095, 4096, 10000 })
      {
        sbyte* narrow = Module1.AllocateNarrow(null, count);
        Fill(narrow, count);
        Module1.DeallocateNarrow(null, narrow, count);
        char* wide = Module1.AllocateWide(null, count);
        // Wide characters take 2 bytes, nodes 48 and page dims 8, so the fills cover each block
        // exactly.
        Fill(wide, count * 2);
        Module1.DeallocateWide(null, wide, count);
        std.eu* nodes = Module1.AllocateNodes(null, count);
        Fill(nodes, count * 48);
        Module1.DeallocateNodes(null, nodes, count);
        VUEPageDims* dims = Module1.AllocatePageDims(null, count);
        Fill(dims, count * 8);
        Module1.DeallocatePageDims(null, dims, count);
      }
    }
    // A count of zero yields a null pointer rather than a block.
    Assert.True(Module1.AllocateNarrow(null, 0) == null);
    Assert.True(Module1.AllocateWide(null, 0) == null);
    Assert.True(Module1.AllocateNodes(null, 0) == null);
    Assert.True(Module1.AllocatePageDims(null, 0) == null);
  }

  [Fact]
  public void LargeBlocksFrom4096AreAlignedTo32()
  {
    sbyte* small = Module1.AllocateNarrow(null, 4095);
    sbyte* large = Module1.AllocateNarrow(null, 4096);
    Assert.Equal(0UL, (ulong) large % 32UL);
    // The word before a large block holds its base pointer. The gap is at least 8 for that pointer
    // and at most 8 + 31 for alignment.
    Assert.InRange((ulong) large - (ulong) *((void**) large - 1), 8UL, 39UL);
    Module1.DeallocateNarrow(null, small, 4095);
    Module1.DeallocateNarrow(null, large, 4096);
  }

  [Fact]
  public void SizesThatOverflowFail()
  {
    // Each byte size overflows 64 bits: 2^63 × 2, 384307168202282326 × 48 (just past 2^64), and
    // 2^61 × 8. MaxValue - 10 leaves no room for the alignment overhead.
    Assert.Throws<OutOfMemoryException>(() => (IntPtr) Module1.AllocateWide(null, 9223372036854775808UL));
    Assert.Throws<OutOfMemoryException>(() => (IntPtr) Module1.AllocateNodes(null, 384307168202282326UL));
    Assert.Throws<OutOfMemoryException>(() => (IntPtr) Module1.AllocatePageDims(null, 2305843009213693952UL));
    Assert.Throws<OutOfMemoryException>(() => (IntPtr) Module1.AllocateLargeBlock(ulong.MaxValue - 10UL));
  }

  [Fact]
  public void WideMovesHandleOverlap()
  {
    char* text = stackalloc char[8];
    for (int index = 0; index < 8; ++index)
      text[index] = (char) ('a' + index);
    // The destination comes first. Moving "abcde" up by two from "abcdefgh" gives "ababcdeh".
    Module1.wmemmove(text + 2, text, 5);
    Assert.Equal("ababcdeh", new string(text, 0, 8));
    // Moving the five characters at index 2 ("abcde") down to index 0 leaves "deh" in place,
    // giving "abcdedeh".
    Module1.MoveWideChars(text, text + 2, 5);
    Assert.Equal("abcdedeh", new string(text, 0, 8));
  }

  [Fact]
  public void BytesGoThroughACFile()
  {
    _iobuf* file = tmpfile();
    // (sbyte)-1 is the byte 0xFF, which CharToInt reads back as 255 rather than -1.
    Assert.True(Module1.WriteByte((sbyte) -1, file));
    Assert.True(Module1.WriteByte(65, file));
    rewind(file);
    sbyte value;
    Assert.True(Module1.ReadByte(&value, file));
    Assert.Equal(255, Module1.CharToInt(&value));
    // The pushed-back byte is returned by the next read, so 255 is read twice before 65.
    Assert.True(Module1.UngetByte(&value, file));
    Assert.True(Module1.ReadByte(&value, file));
    Assert.Equal(255, Module1.CharToInt(&value));
    Assert.True(Module1.ReadByte(&value, file));
    Assert.Equal(65, value);
    // After both bytes are consumed, the read at end of file returns false.
    Assert.False(Module1.ReadByte(&value, file));
    fclose(file);
  }

  [Fact]
  public void EnvironmentVariableSetInTheProcessIsRead()
  {
    Environment.SetEnvironmentVariable("OC12_VALUE", "vue printer");
    char* buffer = stackalloc char[32];
    fixed (char* name = "OC12_VALUE")
    {
      // With room it returns 11, the characters copied without the terminator. With only 4 slots
      // it returns 12, the size needed including the terminator. An unset name returns 0.
      Assert.Equal(11U, Module1.GetEnvironmentVariable(name, buffer, 32));
      Assert.Equal("vue printer", new string(buffer));
      Assert.Equal(12U, Module1.GetEnvironmentVariable(name, buffer, 4));
    }
    fixed (char* name = "OC12_UNSET")
      Assert.Equal(0U, Module1.GetEnvironmentVariable(name, buffer, 32));
  }

  [Fact]
  public void DeletingTheProgressEndsItAndFreesIt()
  {
    ConverterProgress progress;
    *(byte*) &progress = 1;
    // Flag 0 ends a stack object without freeing it, while flag 1 also frees the 72-byte heap
    // object from @new.
    Module1.DeleteConverterProgress(&progress, 0U);
    Assert.False(Module1.IsProgressActive(&progress));
    var allocated = (ConverterProgress*) Module1.@new(72UL);
    *(byte*) allocated = 1;
    Module1.DeleteConverterProgress(allocated, 1U);
  }

  [Fact]
  public void ExceptionPtrsAssignAndDestroy()
  {
    std.exception_ptr left = default, right = default;
    // Assignment returns the address of its left operand.
    Assert.True(Module1.AssignExceptionPtr(&left, &right) == &left);
    Module1.DestroyExceptionPtr(&left);
    Module1.DestroyExceptionPtr(&right);
  }

  /// <summary>
  /// Records each destroyed value in the order the destructor reaches them.
  /// </summary>
  private static readonly List<long> destroyed = new List<long>();

  private static void Destroy(void* element) => destroyed.Add(*(long*) element);

  [Fact]
  public void ArrayDestructorRunsLastFirst()
  {
    long* array = stackalloc long[] { 10, 20, 30 };
    destroyed.Clear();
    // Three elements of 8 bytes each; the expected order 30, 20, 10 shows they are destroyed from
    // the last back to the first.
    Module1.__ehvec_dtor(array, 8UL, 3, &Destroy);
    Assert.Equal(new long[] { 30, 20, 10 }, destroyed);
  }
}
