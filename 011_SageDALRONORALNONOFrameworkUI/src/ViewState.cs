/*
 * Groups a name with a bounding rectangle and a FormWindowState in one mutable holder. The
 * constructor sets all three values, and each one can be changed later through its property.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Sage.DALRONO.RALNONO.Framework.UI
{
    public class ViewState
    {
        public ViewState(string name, Rectangle boundingRect, FormWindowState state)
        {
            m_name = name;
            m_boundingRect = boundingRect;
            m_windowState = state;
        }

        private string m_name;
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        private Rectangle m_boundingRect;
        public Rectangle BoundingRect
        {
            get { return m_boundingRect; }
            set { m_boundingRect = value; }
        }

        private FormWindowState m_windowState;
        public FormWindowState WindowState
        {
            get { return m_windowState; }
            set { m_windowState = value; }
        }
    }
}
