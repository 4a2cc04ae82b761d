using System;
using System.Collections;
using System.Data;
using Quavito.Services.Tracing;
using Quavito.Eva.Core;
using Quavito.Eva.Core.Persistence;
using Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate;

namespace Quavito.Eva.Core.Persistence.DbAdapter.AdoTemplate
{
	/// <summary>
	/// Summary description for QueryResult.
	/// </summary>
	internal class QueryResult : IQueryResult
	{
		/// <summary>
		/// Holds the columns actually fetched from the server; hidden query columns are absent, so
		/// reader indexes can lag behind _dataValues indexes.
		/// </summary>
		private readonly Column[] _selectedColumns;
		private readonly FunctionQuery _gomaFunctionQuery;
		private readonly Connection _connection;

		private IDataReader _dataReader;
		private BaseQuery _gomaQuery;
		private object[] _dataValues;

		internal QueryResult (Connection connection, FunctionQuery query, IDataReader dataReader)
		{
			// One slot per query column; every slot starts as null until a row is read.
			_dataValues = new object[query.Columns ().Length];
			_connection = connection;

			_dataReader = dataReader;
			_gomaFunctionQuery = query;
			_selectedColumns = query.SelectColumns ();
		}

		internal QueryResult (Connection connection, BaseQuery query, IDataReader dataReader)
		{
			// inizial jeder einzelne wert im object[] als NULL. reihenfolge der werte wie von _gomaQuery.ListColumns ()
			_dataValues = new object[query.Columns ().Length];
			_connection = connection;

			_dataReader = dataReader;
			_gomaQuery = query;
			_selectedColumns = query.SelectColumns ();
		}


		#region IQueryResult Members

		object IQueryResult.SingleValue
		{
			get
			{
				// Cleared first so an empty result or a null reader yields null.
				_dataValues[0] = null;

				if	(_dataReader != null && _dataReader.Read ())
				{
					_dataValues[0] = _dataReader[0];
					// The reader is closed after the first row, so this property gives a value
					// only once per result.
					_dataReader.Close ();
				}

				return _dataValues[0];
			}
		}

		bool IQueryResult.MoveNext ()
		{
			bool rc = false;

			// Which constructor ran decides the path: _gomaFunctionQuery is set only by the
			// FunctionQuery overload.
			if (_gomaFunctionQuery == null)
			{
				rc = MoveNextQuery();
			}
			else
			{
				rc = MoveNextFunctionQuery();
			}

			return rc;
		}
		#endregion


		private bool MoveNextFunctionQuery ()
		{
			bool rc = false;

			ArrayList gomaColumns = _gomaFunctionQuery.FunctionColumns;

			if	(_dataReader != null && _dataReader.Read ())
			{
				for (int i = 0 ; i < _dataValues.Length ; i++)
				{
					// FunctionColumns must hold at least as many entries as Columns(), in the same
					// order, or the index fails or the cast yields null.
					FunctionQueryColumn gomaColumn = gomaColumns[i] as FunctionQueryColumn;

					if (gomaColumn.QueryFunction == QueryFunction.Count)
					{
						// _selectedColumns[i] muesste immer NULL sein. in befehl select anzahl (* + irgendwas noch) geben nen fehler. soll auch gar nicht gehen
						// die anzahl ist immer ein INT. es ist eigentlich also verkehrt den genaue typ der spalte liefern zu lassen.
						_dataValues[i] = GetColumnValue (typeof (int), i);
					}
					else
					{
						_dataValues[i] = GetColumnValue (gomaColumn.MetaField.Type, i);
					}
				}

				rc = true;
			}
			else
			{
				// feld auf NULL zeigen lassen, damit für den benutzer nicht der letzte wert der aktuellen reihe angezeigt wird
				// sondern alle NULL sind. sieht schöner aus
				for (int i = 0 ; i < _dataValues.Length ; i++)
				{
					_dataValues[i] = null;
				}
			}

			return rc;
		}


		private bool MoveNextQuery ()
		{
			bool rc = false;

			if	(_dataReader != null && _dataReader.Read ())
			{
				switch (_gomaQuery.QueryFunctionType)
				{
					case QueryFunctionType.Count:
						// A count query fills only slot 0; the other slots keep their earlier
						// values.
						_dataValues[0] = _dataReader[0];
						break;

					case QueryFunctionType.Query:
						// wenn _selectedSpaltenanzahl != _gomaQuery.Columns().Length
						// dann den wert manuell setzen, wie es nach dem import in _dataValues steht, so dass es bei datareader.move der wert
						// nicht erneut vom server geholt wird. dabei darauf achten, dass der default wert der spalten eng mit dem abgeleiteten typ überein stimmt.
						// es gilt: defaultwert.gettype() == abgeleiteter typ
						// das verhindert einpaar casting-fehler
						int offset = 0;

						for (int i = 0; i < _dataValues.Length; i++)
						{
							if (_gomaQuery.IsColumnHidden (i))
							{
								// Hidden columns are not in the reader, so they get a marker and
								// do not advance offset. Example: with slot 1 hidden, slots 0, 1,
								// 2 map to reader fields 0, marker, 1.
								_dataValues[i] = MarkerType.SimpleMark;
								continue;
							}

							_dataValues[i] = GetColumnValue (_selectedColumns[offset].Type, offset);
							// Second pass turns a stored datetime into a TimeSpan for time-of-day
							// columns; other types pass through unchanged.
							_dataValues[i] = Connection.StaticTypeConverter.DbToSystemType (_dataValues[i], _selectedColumns[offset].Type);

							offset++;  // index von selectedspalten später hochsetzen
						}
						break;
				}

				rc = true;
			}
			else
			{
				// feld auf NULL zeigen lassen, damit für den benutzer nicht der letzte wert der aktuellen reihe angezeigt wird
				// sondern alle NULL sind. sieht schöner aus
				for (int i = 0 ; i < _dataValues.Length ; i++)
				{
					_dataValues[i] = null;
				}
			}

			return rc;
		}


		private object GetColumnValue (Type targetType, int idx)
		{
			object rc = null;

			// A database null always comes back as null, whatever the target type.
			if (! _dataReader.IsDBNull (idx))
			{
				// Only execute this switch if there is something in the sql db.
				// Otherwise, you cannot get TypeCode from null values
				// By getting the typecode which we are supposed to read, we are getting the unboxed value
				// We can avoid unnecessary boxing/unboxing operations.

				if (targetType.IsEnum)
				{
					// Enums are read as 16-bit integers, so the stored column must be a smallint.
					rc = _dataReader.GetInt16(idx);
				}
				else
				{
					// we switch according to the TYPE to be read, not the type provided by the db.
					switch (Type.GetTypeCode (targetType))
					{
						case TypeCode.Boolean:
							rc = _dataReader.GetBoolean (idx);
							break;

						case TypeCode.DateTime:
							rc = _dataReader.GetDateTime (idx);
							break;

						case TypeCode.Decimal:
							rc = _dataReader.GetDecimal (idx);
							break;

						case TypeCode.Int16:
							System.Type tDbType = _dataReader.GetFieldType (idx);
							// Some providers report int fields for Int16 targets; reading them
							// with GetInt16 would throw, so the field type decides which getter
							// runs.
							if (Type.GetTypeCode (tDbType) == TypeCode.Int32)
							{
								rc = _dataReader.GetInt32 (idx);
							}
							else
							{
								rc = _dataReader.GetInt16 (idx);
							}
							break;

						case TypeCode.Int32:
							rc = _dataReader.GetInt32 (idx);
							break;

						case TypeCode.Int64:
							rc = _dataReader.GetInt64 (idx);
							break;

						case TypeCode.Double:
							rc = _dataReader.GetDouble (idx);
							break;

						case TypeCode.String:
							rc = _dataReader.GetString (idx);
							break;

						case TypeCode.SByte:
						case TypeCode.Byte:
						case TypeCode.UInt32:
						case TypeCode.Char:
						case TypeCode.UInt64:
						default:
							if (targetType == typeof (Guid))
							{
								rc = _dataReader.GetGuid (idx);
							}
							else if	(targetType == typeof (TimeSpan))
							{
								// Times of day are stored as datetime; the TimeSpan is built later
								// by DbToSystemType.
								rc = _dataReader.GetDateTime (idx);
							}
							else
							{
								// Any other type is returned as the provider's boxed value,
								// without conversion.
								rc = _dataReader[idx];
							}

							break;
					}
				}
			}

			return rc;
		}


		#region IQueryResult Members

		void IQueryResult.Close()
		{
			// Closing twice is harmless; after the first call Current() returns null.
			if (_dataReader != null)
			{
				_dataReader.Close();
				_gomaQuery = null;
				_dataReader = null;
				_dataValues = null;
			}
		}

		BaseQuery IQueryResult.Query
		{
			get
			{
				return _gomaQuery;
			}
		}

		object[] IQueryResult.Current()
		{
			return _dataValues;
		}

		#endregion
	}
}
