/*
 * Design-time behaviour for wizard pages: a page can't be moved or resized by hand, and its
 * context verbs step the hosting Wizard one page forward or back.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

#pragma warning disable 169

namespace Sage.Zenvato.UI.Controls
{
	/// <summary>
	/// Summary description for WizardPageDesigner.
	/// </summary>
	public class WizardPageDesigner : ParentControlDesigner
	{
		#region Operations

        public override SelectionRules SelectionRules
        {
            get
            {
                // No external resizing
                return SelectionRules.None;
            }
        }

        public override DesignerVerbCollection Verbs
        {
            get
            {
                // A new verb collection is built on each read, with Next Page listed before
                // Previous Page.
                DesignerVerb NextPage = new DesignerVerb("Next Page", new EventHandler(this.NextPageHandler));
                DesignerVerb PrevPage = new DesignerVerb("Previous Page", new EventHandler(this.PrevPageHandler));

                DesignerVerbCollection collVerbs = new DesignerVerbCollection();
                collVerbs.Add(NextPage);
                collVerbs.Add(PrevPage);
                return collVerbs;
            }
        }

        private void NextPageHandler(object sender, EventArgs e)
        {
            WizardPage Page = Control as WizardPage;
            // Does nothing when the page isn't hosted directly by a Wizard.
            if( (Page.Parent) is Wizard )
            {
                (Page.Parent as Wizard).NavigateToOffset(1, true);
            }
        }

        private void PrevPageHandler(object sender, EventArgs e)
        {
            // Same as the next-page handler but with an offset of -1.
            WizardPage Page = Control as WizardPage;
            if( (Page.Parent) is Wizard )
            {
                (Page.Parent as Wizard).NavigateToOffset(-1, true);
            }
        }

		#endregion
	}
}
