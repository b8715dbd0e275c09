/*
 * Carries the details of a newly created window as values fixed by the constructor: handle, name,
 * class name, location, size, instance and parent handles, and a result code. Only the modal flag
 * can be changed after construction, so a listener can mark the window as modal later.
 */
namespace Sage.Zenvato.Advisor.Hook
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Class encapsulating info from a CWPRSTRUCT message. 
    /// 
    /// See MSDN documentation for CWPRSTRUCT for a description of the fields.
    /// </summary>
    public class WinCreateArg
    {    
        private IntPtr _hwnd;
        private string _name;
        private string _className;
        private Point _location;
        private Size _size;
        private IntPtr _hInstance;
        private IntPtr _hwndParent;
        /// <summary>
        /// The constructor does not set this, so it starts false until a caller assigns IsModal.
        /// </summary>
        private bool _isModal;
        /// <summary>
        /// Holds the lResult passed to the constructor, which is read back through
        /// ReturnCode_lResult.
        /// </summary>
        private int _lResult;

        public IntPtr WindowHandle
        {
            get
            {
                return _hwnd;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }
        
        public string ClassName
        {
            get
            {
                return _className;
            }
        }

        public Point Location
        {
            get
            {
                return _location;
            }
        }

        public Size Size
        {
            get
            {
                return _size;
            }
        }

        public IntPtr InstanceHandle
        {
            get
            {
                return _hInstance;
            }
        }

        public IntPtr WindowHandleParent
        {
            get
            {
                return _hwndParent;
            }
        }

        public bool IsModal
        {
            get
            {
                return _isModal;
            }

            set
            {
                _isModal = value;
            }
        }

        public int ReturnCode_lResult
        {
            get
            {
                return _lResult;
            }
        }

        /// <summary>
        /// The parameter order differs from the field order. Location and size come before the
        /// handles, and the name and class name come near the end, so callers must match positions
        /// by order.
        /// </summary>
        public WinCreateArg(IntPtr hwnd, Point location, Size size, IntPtr Instance, IntPtr hwndParent, string windowName, string className, int lResult )
        {
            _hwnd = hwnd;
            _location = location;
            _size = size;
            _hInstance = Instance;
            _hwndParent = hwndParent;
            _name = windowName;
            _className = className;
            _lResult = lResult;
        }
    }
}
