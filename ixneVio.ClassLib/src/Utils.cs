/*
 * Builds readers, writers and analyzers from configuration objects. GetConfiguredReader and
 * GetConfiguredWriter pick a concrete class by the exact runtime type of the configuration, copy
 * its options, and initialize the result on the stream with the configured encoding.
 * GetInitializedAnalyzer creates the analyzer from its definition and initializes it in one of
 * three ways, using GetConfiguredReader and GetAnalyzerTypes for typed analyzers.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;
using ixneVio.Api;
using ixneVio.BaseLib;
using ixneVio.Data;

using ixneVio.ClassLib.Maps;
using ixneVio.ClassLib.Analyzers;

namespace ixneVio.ClassLib
{
	/// <summary>
	/// Helper classes to support initialization of readers and analyzers
	/// </summary>
	public class Utils
	{
		/// <summary>
		/// Returns null, rather than throwing, when cor or its reader config is null or when no
		/// branch below matches the config type.
		/// </summary>
		public static IObjectReader GetConfiguredReader(CoreObjectReader cor, Stream stream)
		{
			IObjectReader ret = null;

			if(cor == null)
				return null;

			Encoding enc = null;
			// Any error while resolving the encoding is swallowed, leaving enc null for
			// Initialize.
			try
			{
				enc = cor.GetEncoding();
			}
			catch{}
				
			IReaderConfig rc = cor.ReaderConfig;
			if(rc == null)
				return null;

			Type rcType = rc.GetType();
			// The comparison is on the exact type, so a subclass of one of these config types
			// matches no branch and yields null.
			if(rcType == typeof(SdfReaderConfig))
			{
				ixneVio.Data.SdfReaderConfig src = rc as ixneVio.Data.SdfReaderConfig; 
				SDFObjectReaderEx sdf = new SDFObjectReaderEx();
				sdf.SeperatorType = src.Seperator;
				// Tag Position
				sdf.RecordTagPosition = src.RecordTagPosition;
				// we need to check for Extended Parser
				if (src.ExtendedParser) 
				{
					// Escape, quote and additional separator settings are copied only when the
					// extended parser is enabled; otherwise they are not set here.
					sdf.ExtendedParsing = true;
					sdf.EscapeChars = src.EscapeChars;
					sdf.OpenQuoteChars = src.OpenBrackets;
					sdf.CloseQuoteChars = src.CloseBrackets;
					sdf.AdditionalSeperators = src.AdditionalSeperators;
				}
					
				ret = sdf;
			}
			else if(rcType == typeof(FixedLengthReaderConfig))
			{
				FixedLengthObjectReaderEx flor = new FixedLengthObjectReaderEx();
				flor.RecordTagLength = (rc as ixneVio.Data.FixedLengthReaderConfig).RecordTagLength;
				flor.RecordTagPosition = (rc as ixneVio.Data.FixedLengthReaderConfig).RecordTagPosition;
				flor.SearchPartialProp = (rc as ixneVio.Data.FixedLengthReaderConfig).SearchPartial;
				ret = flor;
			}
			else if(rcType == typeof(XmlReaderConfig))
			{
				XmlObjectReader xr = new XmlObjectReader();
				ret = xr;
			}
			else if (rcType == typeof(EdifactReaderConfig))
			{
				EdifactObjectReader er = new EdifactObjectReader();
				er.IgnoreUnknownUnUsSegments = 
							(rc as EdifactReaderConfig).IgnoreUnknownUnUsSegments;
				ret = er;
			}
			// external sap reader
			else if (rcType == typeof(SapIDocReaderConfig))
			{
				// Created by class name through PluginManager. If the result is not an
				// IObjectReader, the as cast gives null and null is returned.
				ret = PluginManager.CreateInstance("ixneVio.Sap.SapIDocObjectReader", new Object[]{}) as IObjectReader;
			}
			else if (rcType == typeof(AnsiX12ReaderConfig))
			{
				AnsiX12ObjectReader aor = new AnsiX12ObjectReader();
				ret = aor;
			}
			else if (rcType == typeof(XmlReaderExConfig))
			{
				XmlObjectReaderEx er = new XmlObjectReaderEx();
				er.UseOfAdditionalXmlRootTag = 
					(rc as XmlReaderExConfig).UseOfAdditionalXmlRootTag;

				ret = er;
			}
			else if (rcType == typeof(ediBoxInhouseReaderConfig))
			{
				ediBoxInhouseObjectReader ediboxinhr = new ediBoxInhouseObjectReader();
				ret = ediboxinhr;
			}

			// Initialization happens once, here, for whichever branch produced a reader.
			if(ret != null)
				ret.Initialize(stream, enc);

			return ret;
		}

		/// <summary>
		/// Works like GetConfiguredReader for writer configurations, with the same null returns and
		/// exact type matching.
		/// </summary>
		public static IObjectWriter GetConfiguredWriter(CoreObjectWriter cor, Stream stream)
		{
			IObjectWriter ret = null;
			
			if(cor == null)
				return null;

			Encoding enc = null;
			try
			{
				enc = cor.GetEncoding();
			}
			catch{}
				
			IWriterConfig rc = cor.WriterConfig;
			if(rc == null)
				return null;

			Type rcType = rc.GetType();
			if(rcType == typeof(SdfWriterConfig))
			{
				SDFObjectWriter sdfw = new SDFObjectWriter();
				sdfw.SeperatorType = (rc as ixneVio.Data.SdfWriterConfig).Seperator;
				ret = sdfw;
			}
			else if(rcType == typeof(FixedLengthWriterConfig))
			{
				FixedLengthObjectWriter flow = new FixedLengthObjectWriter();
				ret = flow;
			}
			else if(rcType == typeof(XmlWriterConfig))
			{
				XmlObjectWriter xw = new XmlObjectWriter();
				// The explicit enum cast maps by numeric value, so the two enums must keep
				// matching values.
				xw.XMLBehaviour = (XmlObjectWriter.XMLProperty)(rc as XmlWriterConfig).XMLBehaviour;
				xw.RootPath = (rc as XmlWriterConfig).ContainerizationRootPath;
				xw.SupressXmlStandAlone = ((XmlWriterConfig) rc).SupressXmlStandAlone;
				xw.WriteEmptyTag = ((XmlWriterConfig)rc).WriteEmptyTag;

				ret = xw;
			} 
			else if (rcType == typeof(EdifactWriterConfig))
			{
				EdifactObjectWriter edfw = new EdifactObjectWriter();
				edfw.WriteLinebreak = (rc as EdifactWriterConfig).WriteLinebreak;
				edfw.SuppressUNA = (rc as EdifactWriterConfig).ContainerizationSuppressUNA;
				ret = edfw;
			}
				// external sap writer
			else if (rcType == typeof(SapIDocWriterConfig))
			{
				ret = PluginManager.CreateInstance("ixneVio.Sap.SapIDocObjectWriter", new Object[]{}) as IObjectWriter;
			}
			else if (rcType == typeof(AnsiX12WriterConfig))
			{
				AnsiX12ObjectWriter aow = new AnsiX12ObjectWriter();
				ret = aow;
			}
			else if (rcType == typeof(ediBoxInhouseWriterConfig))
			{
				ediBoxInhouseObjectWriter ediwi = new ediBoxInhouseObjectWriter();
				ret = ediwi;
			}
			else if (rcType == typeof(SPEDIDWriterConfig))
			{
				ixneVio.ClassLib.Maps.SPEDIDObjectWriter obw =  new ixneVio.ClassLib.Maps.SPEDIDObjectWriter();
				obw.UseCRLFDelimiter  = (rc as SPEDIDWriterConfig).UseCRLFDelimiter;
				
				ret = obw;
			}

			if(ret != null)
				ret.Initialize(stream, enc);

			return ret;
		}

  
		/// <summary>
		/// Initializes an existing writer with cor's encoding. A null cor makes GetEncoding throw
		/// inside the try, so the writer is initialized with a null encoding.
		/// </summary>
		public static void InitializeConfiguredWriter(CoreObjectWriter cor, Stream stream, IObjectWriter ow)
		{
			Encoding enc = null;
			try
			{
				enc = cor.GetEncoding();
			}
			catch{}

			if(ow != null)
				ow.Initialize(stream, enc);

			return;
		}

        #region DESTINATION_CREATION  e.g. analyzer etc.
		/// <summary>
		/// The checks run in order, so an analyzer implementing both IDataBoundEntityAnalyzer and
		/// ITypedEntityAnalyzer gets only the data-bound Initialize. For typed analyzers, a reader
		/// is built from the definition's reader config. If no config matches, the null reader
		/// reaches Initialize, where RepositoryTypeAnalyzer rejects it with NotSupportedException.
		/// </summary>
		public static IEntityAnalyzer GetInitializedAnalyzer(ixneVio.Data.EntityAnalyzer analyzerDef, Stream s)
		{
			IEntityAnalyzer analyzer = null;
			analyzer = analyzerDef.GetAnalyzerrInstance() as IEntityAnalyzer;

			if (analyzer is IDataBoundEntityAnalyzer)
			{
				// new style analyzers
				(analyzer as IDataBoundEntityAnalyzer).Initialize(analyzerDef, s);
			}
			else if (analyzer is ITypedEntityAnalyzer)
			{
				// other old style analyzers
				ixneVio.Api.IObjectReader reader = GetConfiguredReader(analyzerDef.CoreObjectReader, s);
	
				// get types
				System.Type[] types = GetAnalyzerTypes(analyzerDef);

				(analyzer as ixneVio.Api.ITypedEntityAnalyzer).Initialize(reader, types);

			} 
			else
			{
				//Classic Analyzers
				analyzer.Initialize(s);
			}

			return analyzer;
		}

		/// <summary>
		/// Resolves each entity type of the definition in order and throws on the first one that
		/// cannot be loaded. The order matters because RepositoryTypeAnalyzer uses the first type
		/// to prime its reader.
		/// </summary>
		public static Type[] GetAnalyzerTypes(ixneVio.Data.EntityAnalyzer analyerDef)
		{
			ArrayList types = new ArrayList();
			foreach(EntityType etype in analyerDef.Types)
			{
				Type tp = etype.GetEntitySystemType();
				
				if (tp == null)
				{
					throw new Exception("Unable to load Type Info for " + etype.EntityTypeName);
				}

				types.Add(tp);
			}

			// A definition with no types gives an empty array.
			return types.ToArray(typeof(System.Type)) as Type[];

		}

        #endregion
	}
}
