namespace Sage.Zenvato.BusinessLogic
{
    public partial class ZenvatoValidationProblem
    {
        /// <summary>Whether a window has already dealt with the problem (shown it and had the user's answer).</summary>
        public bool Handled { get; set; }
    }
}
