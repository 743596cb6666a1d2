using System;
using System.Runtime.InteropServices;

// Native memory: the large-block allocation behind the Allocate* and Deallocate* functions, the
// progress object's destructor and the array destructor.
internal unsafe partial class Module1
{
  internal static void* AllocateLargeBlock(ulong _Bytes)
  {
    // A large block is aligned to 32 bytes. The block that new gave is kept in the 8 bytes just
    // before the aligned start, and 39 more bytes leave room for both. A size that wraps around
    // when they are added, or that new cannot give, fails.
    ulong num = _Bytes + 39UL;
    if (num <= _Bytes)
      throw new OutOfMemoryException();
    void* voidPtr = Module1.@new(num);
    if (voidPtr == (void*) null)
      throw new OutOfMemoryException();
    void** alignedPtr = (void**) ((ulong) voidPtr + 39UL & 18446744073709551584UL);
    *(alignedPtr - 1) = voidPtr;
    return (void*) alignedPtr;
  }

  internal static void DeallocateBytes(void* _Ptr, ulong _Bytes)
  {
    // Blocks of 4096 bytes and more came from AllocateLargeBlock: the block to free is the one
    // stored before them.
    if (_Bytes >= 4096UL)
    {
      _Bytes += 39UL;
      _Ptr = *((void**) _Ptr - 1);
    }
    Module1.delete(_Ptr, _Bytes);
  }

  internal static void ConverterProgressDestroy(ConverterProgress* self)
  {
    // The first byte is the active flag that IsProgressActive reads: the progress ends.
    *(byte*) self = (byte) 0;
  }

  internal static void __ehvec_dtor(
    void* ptr,
    ulong size,
    ulong count,
    delegate*<void*, void> destructor)
  {
    byte* element = (byte*) ptr + size * count;
    while (count-- > 0UL)
    {
      element -= size;
      destructor((void*) element);
    }
  }
}
