/*
 * Defines the callback that DiagnosticTestBase.WriteLine invokes once per output line.
 */
namespace DiagnosticTest {
    public delegate void ResultLogger(string resultLine);
}
