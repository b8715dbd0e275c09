using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

namespace Privolia.AIDocCapture
{
    /// <summary>
    /// To provide the extension method(s) for Form object
    /// 
    /// Includes: 
    ///     - Load image from resource
    ///     - Form operations: operation executed only within the Form context.  For example, C# provided no solution to make Form non-maximizable 
    ///     
    /// </summary>
    public static class FormExtension
    {
        /// <summary>
        /// A helper routine to make sure the winform was/will be fully visible in the screen vertically
        /// </summary>
        /// <param name="form"></param>
        public static void EnsureFullyVisibleVertically(this Form form)
        {
            // Get the screen rectangle in which the center of this window is within
            Rectangle workingArea = Screen.FromControl(form).WorkingArea;

            // Verify whether my form was out of screen range at bottom
            int bottom = form.Top + form.Height;
            // Only overflow at the bottom is corrected; a window starting above the working area
            // is left where it is.
            if (bottom > workingArea.Bottom)
            {
                int adjustedTop = workingArea.Bottom - form.Height;
                // A window taller than the working area is pinned to the top, so its bottom part
                // stays off screen but the caption remains reachable.
                if(adjustedTop < workingArea.Top)
                {
                    adjustedTop = workingArea.Top;
                }

                form.Top = adjustedTop;
                
            }
        }
        /// <summary>
        /// Creates an image from a resource stored in binary/byte array.
        /// </summary>
        /// <param name="resourceKey"> the key of the byte content in the resource</param>
        /// <param name="formType"> the type of the form where the invoke happens, required to create the resource manager </param>
        /// <returns>A bitmap in Image type.</returns>
        public static Image GetImageFromResource(this Form form, string resourceKey, System.Type formType)
        {
            // Stays null for an empty key, a missing or empty resource, or any failure, so callers
            // must handle a null image.
            Image result = null;

            // Ensure the resource key is valid
            if (!string.IsNullOrEmpty(resourceKey))
            {
                try
                {
                    // Create the resource from binary data
                    ComponentResourceManager resourceManager = new ComponentResourceManager(formType);
                    // The resource must hold raw bytes; an entry stored as another type reads as
                    // null and yields no image.
                    byte[] imageBinary = resourceManager.GetObject(resourceKey) as byte[];

                    // Ensure the binary object read from resource was valid. 
                    if (imageBinary == null || imageBinary.Length == 0)
                    {
                        return result;
                    }

                    // The image from FromStream depends on its stream staying open, so it is
                    // copied into a new Bitmap that outlives both usings.
                    using (MemoryStream memoryStream = new MemoryStream(imageBinary))
                    {
                        // Create the image object, it will be disposed once we dispose the memory stream
                        using (Image oriImage = Image.FromStream(memoryStream, false, true))
                        {
                            result = new Bitmap(oriImage);
                        }
                    }
                }
                catch
                {
                }
            }

            return result;
        }

    }

    /// <summary>
    /// A base form that ignores the maximize system command to make the winform non-maximizable 
    /// </summary>
    public class NonMaximizableForm : Sage.DALRONO.RALNONO.Framework.UI.BaseForm
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public NonMaximizableForm() : base()
        {
        }

        protected override void WndProc(ref Message m)
        {
            // Only this maximize command is dropped; every other message, including other system
            // commands, reaches the base handler unchanged.
            if (m.Msg != 0x0112 || m.WParam.ToInt64() != 0xf032) // WM_SYSCOMMAND: maximize by double-clicking the caption
            {
                base.WndProc(ref m);
            }
        }
    }
}
