namespace MelmeNex.Old.InProductGuide
{
	using System.Windows.Forms;
    using MelmeNex.Old.Interfaces;
	/// <summary>
	/// Defines the interface that will be presented by a user interface to 
	/// the *in product guide* ... so that the in product guide's class library
	/// component can be compiled *without* any references to the concrete UI assemblies 
	/// of the in product guide UI.
	/// </summary>
    public interface IIpaWindowUi : ILearningGuideUi
	{
        Form TheWindow { get; }
        /// <summary>
        /// Only stores the settings. One of the ShowWindowAs...Async calls applies them.
        /// </summary>
        void SetToShowAsMessage(string pathFilename, int width, string topBorderPath, int topBorderHeight, string bottomBorderPath, int bottomBorderHeight, int lowScreenResolutionThreshold, int lowResolutionWidth, string lowResTopBorderPath, string lowResbottomBorderPath);
        void SetToShowAsButton(string imgPath, int imgwidth);
        void ShowWindowAsAButtonAsync();
        void ShowWindowAsAMessageAsync();
        void CloseWindow();
    }
}
