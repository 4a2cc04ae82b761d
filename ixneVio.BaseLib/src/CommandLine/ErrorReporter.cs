/*
 * Declares a callback type that takes one error message string.
 */
namespace CommandLine{
    public delegate void ErrorReporter(string message);
}
