/*
 * Small value structs that group integers, index bounds and raw native pointers with their counts.
 * They hold fields only, so any rule relating a count to its pointer must be kept by the code that
 * fills them.
 */
namespace nsoftware {
namespace core {
internal struct IntPair
{
  internal int First;
  internal int Second;
}

internal struct IntTriple
{
  internal int First;
  internal int Second;
  internal int Third;
}

internal struct IntQuintet
{
  internal int First;
  internal int Second;
  internal int Third;
  internal int Fourth;
  internal int Fifth;
}

internal struct IndexRange
{
  internal int Start;
  internal int End;
}

internal struct UIntPair
{
  private uint first;
  private uint second;
}

internal struct PointerArray
{
  internal int Count;
  internal int Capacity;
  internal int Growth;
  /// <summary>
  /// Items is a raw pointer, so reading it needs an unsafe context, and the garbage collector does
  /// not track or free the memory it points to.
  /// </summary>
  internal unsafe void** Items;
}

internal struct SizedPointer
{
  internal int Size;
  internal int Capacity;
  internal unsafe void* Data;
}

internal struct ByteBlock
{
  internal int Kind;
  internal uint Length;
  internal unsafe byte* Data;
}

internal struct BlockList
{
  internal uint Count;
  internal uint Capacity;
  internal unsafe ByteBlock* Blocks;
}

}
}
