/*
 * Value structs that pair raw pointers and nint values with sizes, names and indexes; they hold
 * fields only.
 */
using System;

namespace nsoftware {
namespace core {
internal struct NativeHandle
{
  internal int Size;
  internal nint Pointer;
}

internal struct ByteHandle
{
  internal unsafe byte* Data;
  internal NativeHandle Handle;
}

internal struct OwnedBuffer
{
  private unsafe byte* data;
  private bool owned;
  private NativeHandle handle;
}

internal struct NamedHandle
{
  internal string Name;
  internal int Index;
  internal unsafe NativeHandle* Handle;
}

internal struct CallbackInfo
{
  internal int Id;
  internal int Flags;
  internal nint Target;
  internal ipe67b0.ec Callback;
  internal nint Context;
}

}
}
