/*
 * Declares buffer structs and small writer, value-source and item-accessor interfaces. The structs
 * hold fields only, and the interfaces give signatures with no behavior.
 */
using System;
using nsoftware.core.j2cs;

namespace nsoftware {
namespace core {
internal struct SizedBuffer
{
  internal int Length;
  internal unsafe byte* Data;
  internal int Capacity;
}

internal struct BufferPair
{
  internal ByteHandle Pointer;
  internal SizedBuffer Buffer;
}

internal struct CharBuffer
{
  internal int Kind;
  internal uint Length;
  internal uint Capacity;
  internal unsafe char* Data;
}

internal struct PackedHeader
{
  internal byte Type;
  internal byte Flags;
  /// <summary>
  /// With C#'s default sequential layout the fields sit at natural alignment with no padding: Type
  /// at byte 0, Flags at 1, Length in bytes 2 to 3 and Value in bytes 4 to 7, for 8 bytes in all.
  /// </summary>
  internal short Length;
  internal int Value;
}

  internal interface IDataSink {
    void SetEndOfData(bool endOfData);
    void Write(byte[] buffer, int offset, int count);
    void Skip(int count);
    void Flush();
    void Reset();
  }

  internal interface IByteWriter {
    void Write(byte[] buffer, int offset, int count);
  }

  internal interface ISizedWriter {
    void Write(byte[] buffer, int offset, int count);
    long GetLength();
  }

  internal interface IValueSource {
    ipe67d GetValue();
  }

  internal interface ICountable : ipe67a0 {
    int GetCount();
    int GetSize();
  }

  /// <summary>
  /// Most setters have a matching reader: Name, Data, Value, Key and Content each have a getter,
  /// and ReadOnly and Visible each have an Is method. SetType, SetEnabled, SetId, SetPath,
  /// SetLocked, SetCached and SetHash have no reader in this interface, and GetState has no setter.
  /// </summary>
  internal interface IItemAccessor {
    void SetName(ipe67d name);
    void SetData(byte[] data);
    void SetValue(ipe67d value);
    void SetType(ipe67d type);
    ipe67d GetName();
    void SetEnabled(bool enabled);
    byte[] GetData();
    void SetKey(byte[] key);
    ipe67d GetValue();
    void SetId(ipe67d id);
    int GetState();
    void SetContent(byte[] content);
    void SetPath(ipe67d path);
    void Open();
    void Close();
    void Reset();
    void Start();
    void Stop();
    void Flush();
    void Clear();
    void Load();
    void Save();
    void SetReadOnly(bool readOnly);
    void SetVisible(bool visible);
    bool IsReadOnly();
    bool IsVisible();
    byte[] GetKey();
    byte[] GetContent();
    void SetLocked(bool locked);
    void SetCached(bool cached);
    void SetHash(byte[] hash);
  }
}
}
