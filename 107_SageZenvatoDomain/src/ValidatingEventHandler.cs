namespace Sage.Zenvato.Domain
{
    /// <summary>
    /// Validating event delegate
    /// </summary>
    public delegate void ValidatingEventHandler(object sender, ValidatingEventArgs e);
}
