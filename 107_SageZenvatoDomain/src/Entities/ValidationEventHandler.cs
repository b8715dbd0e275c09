namespace Sage.Zenvato.Domain.Entities
{
    /// <summary>
    /// Validation event delegate
    /// </summary>
    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}
