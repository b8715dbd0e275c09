/*
 * Dialog that shows the web page at the given URL with an OK button, taking the button text and
 * the window title from localized resource strings.
 */
using System;
using Sage.Zenvato.Common;

namespace Sage.Zenvato.CompanyTiering.UI
{
   public partial class StartupInfoMessagePanel : Sage.Zenvato.UI.ZenvatoDialog
   {
      public StartupInfoMessagePanel( string URL )
      {
         InitializeComponent();

         m_zenvatoWebBrowser.Url = new System.Uri(URL); 
         m_zenvatoWebBrowser.Navigate(URL);

         AcceptButton = m_button_OK;

         m_button_OK.Text = ResourceManager.Instance.GetString( "OKButton" );
         Text = ResourceManager.Instance.GetString( "CompanyTiering.OneTimeMessageTitle" );
      }
   }
}
