namespace Bratalin.NuForms.DelimitedImporter
{
    /// <summary>
    /// A source a delimited import binding reads from: a column, a literal or an addition of
    /// sources.
    /// </summary>
    public interface IDelimDataSource
    {
    }
}
