namespace ixneVio.ClassLib.Analyzers{
    /// <summary>
    /// Eigene Implementation eines Analyseobjekts. 
    /// </summary>
	public interface IDataBoundEntityAnalyzer : Api.IEntityAnalyzer { 
        /// <summary>
        /// Binds the analyzer to its configuration and the stream to analyze before it is used.
        /// </summary>
        void Initialize(ixneVio.Data.EntityAnalyzer analyzer, System.IO.Stream s);
    }
}
