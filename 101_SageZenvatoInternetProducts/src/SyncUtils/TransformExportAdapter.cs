/*
 * Each exported XML element is passed through an XSLT transform supplied by a subscriber, and the
 * result is stored in the inherited node collection. AddNode runs AddNode_Invoke through an
 * asynchronous delegate call, pumps window messages until that work finishes, and then reads the
 * outcome from the shared AddNodeArgs. The worker raises LoadXSLTransform with the root element's
 * local name to get a transform. It then raises ElementTransformed with the old and new documents
 * and passes the new root to base.AddNode.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.InternetProducts.SyncUtils
{
    [ComDefaultInterface(typeof(IExportAdapter))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("642B518B-781C-41B0-87AC-D7D54B4B88BA")]
    public class TransformExportAdapter : ptSimpleExportAdapter
    {
        public event ElementTransformedDelegate ElementTransformed;

        public event LoadXSLTransformDelegate LoadXSLTransform;

        protected void OnElementTransformed(XmlDocument oOldXml, XmlDocument oNewXml)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // subscriber list, even if a handler is removed in between.
            ElementTransformedDelegate handler = ElementTransformed;
            if (handler != null)
            {
                handler(oOldXml, oNewXml);
            }
        }

        protected void OnLoadXSLTransform(string sDocElementName, out XslCompiledTransform transformer)
        {
			// The transform stays null when nobody subscribes, and AddNode_Invoke then reports the
			// add as failed.
			transformer = null;
			LoadXSLTransformDelegate handler = LoadXSLTransform;
			if (handler != null)
			{
				handler(sDocElementName, out transformer);
			}
        }

		public override bool AddNode(string sXml)
		{
			AddNodeError = null;
			var state = new ThreadState();
			var args = new AddNodeArgs(sXml);
			AddNodeDelegate callback = AddNode_Invoke;
			IAsyncResult result = callback.BeginInvoke(args, ThreadState.ThreadState_Callback, state);
			// Application.DoEvents keeps the UI responsive while the worker runs, and args is read
			// only after state reports completion.
			if (!result.IsCompleted)
				while (!state.Completed)
					Application.DoEvents();

			AddNodeError = args.m_AddNodeError;
			return args.m_result && args.m_AddNodeError == null;
		}

		public string xml
		{
			get
			{
				string s = string.Empty;
				foreach (string node in NodeCollection)
				{
					// Stored nodes are joined with no separator, so two elements give two root
					// elements side by side rather than one document.
					s += node;
				}
				return s;
			}
		}

        private void AddNode_Invoke(AddNodeArgs Args)
        {
            bool ret = false;
            try
            {
                //Load the XML document
                var oOld = new XmlDocument();
                oOld.LoadXml(Args.m_sXml);

                //Get an XSLT source document that is appropriate for this element
                XslCompiledTransform transformer;
                OnLoadXSLTransform(oOld.DocumentElement.LocalName, out transformer);

                //If we have an XSLT transform
                if (transformer != null)
                {
                    //Tidy up what we got from the transform
                    string sOut = utils.TransformString(Args.m_sXml, transformer).Trim()
                        .Trim(new[] { '\t', '\r', '\n', ' ' });

                    //If we have something to save
                    if (!string.IsNullOrEmpty(sOut))
                    {
                        //Load the new document and let our caller know its here
                        var oNew = new XmlDocument();
                        oNew.LoadXml(sOut);
                        OnElementTransformed(oOld, oNew);

                        //Add it to the collection
                        ret = base.AddNode(oNew.DocumentElement.OuterXml);
                    }
                    else
                    {
                        // A transform that yields only whitespace drops the element but still
                        // counts as success.
                        ret = true;
                    }

                }

            }
            catch (Exception exp)
            {
                Args.m_AddNodeError = exp;
            }

            if (!ret && Args.m_AddNodeError == null)
            {
                // This is reached when no transform was supplied, or when base.AddNode returned
                // false after Cancel, so both cases surface as this error.
                Args.m_AddNodeError = new Exception("Unexpected Export Cancel");
            }

            Args.m_result = ret && Args.m_AddNodeError == null;


        }
    }
}
