/*
 * Declares value structs for node storage and parsing state that are linked only through raw
 * pointers. A NodeTable points to NodeList pointers, each NodeList points to NodeRef pointers,
 * each NodeRef points to one NodeData, and a NodeData points to its owning NodeState.
 * NodeCollection and ParserContext hold further arrays of NodeData pointers. The garbage collector
 * tracks none of this memory, so the code that allocates it must keep each target valid for as
 * long as these structs point to it.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware {
namespace core {
internal struct EntryRef
{
  internal int Id;
  internal NativeHandle Handle;
  internal BufferPair Buffers;
  internal int Count;
  internal unsafe NamedHandle* Entry;
}

internal struct NodeList
{
  internal int Id;
  internal IntPair Range;
  internal int Count;
  internal unsafe NodeRef** Items;
  internal unsafe void* Context;
}

internal struct NodeData
{
  internal int Id;
  internal unsafe byte* Data;
  internal uint Length;
  internal unsafe NodeState* Owner;
  internal unsafe void* Context;
}

internal struct NodeTable
{
  internal int Id;
  internal IntPair Range;
  internal int Count;
  internal unsafe NodeList** Lists;
}

internal struct NodeRef
{
  internal int Id;
  internal unsafe NodeData* Node;
  internal IntPair Range;
  internal unsafe void* Context;
}

internal struct NodeState
{
  internal uint Flags;
  internal NativeHandle Handle;
  internal ByteHandle Pointer;
  internal NativeHandle Owner;
  internal UIntPair Start;
  internal UIntPair End;
  internal NativeHandle Parent;
  internal BufferPair Buffers;
  internal SizedBuffer Input;
  internal SizedBuffer Output;
  internal uint Count;
  internal unsafe OwnedBuffer* Storage;
}

internal struct NodeCollection
{
  internal uint Count;
  internal uint Capacity;
  /// <summary>
  /// Nodes, Keys and Indexes each have their own count field (Count, KeyCount, IndexCount), and
  /// nothing in the struct keeps those counts consistent with each other.
  /// </summary>
  internal unsafe NodeData** Nodes;
  internal unsafe void* Context;
  internal uint KeyCount;
  internal unsafe void** Keys;
  internal uint IndexCount;
  internal unsafe uint* Indexes;
  internal int First;
  internal int Last;
  internal int Current;
  internal uint Flags;
  internal uint Version;
  internal uint Options;
}

internal struct ParseState
{
  internal int Position;
  internal int Length;
  internal nint Handle;
  internal ByteHandle Buffer;
  internal unsafe void* Context;
  internal int Line;
  internal int Column;
}

internal struct ParserContext
{
  internal int Position;
  internal int Length;
  internal unsafe NodeData* Current;
  internal ByteHandle Buffer;
  internal unsafe void* Context;
  internal int Depth;
  /// <summary>
  /// Stack is a raw array of NodeData pointers, and StackSize is kept beside it as a field separate
  /// from Depth.
  /// </summary>
  internal unsafe NodeData** Stack;
  internal int StackSize;
  internal unsafe void** Items;
  internal int ItemCount;
  internal unsafe void* UserData;
  internal int Line;
  internal unsafe void* Tag;
  internal int Column;
  internal int Flags;
}

}
}
