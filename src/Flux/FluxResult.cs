using System;

namespace MIROLIX.Flux.Result
{
    /// <summary>
    /// The outcome of one call: where it comes from and, on failure, the exception.
    /// </summary>
    public class FluxResult
    {
        public FluxResult(string source) : this(source, null)
        {
        }

        public FluxResult(string source, Exception exception)
        {
            Source = source;
            Exception = exception;
        }

        public string Source { get; }
        public Exception Exception { get; }

        public bool HasError
        {
            get { return Exception != null; }
        }
    }
}
