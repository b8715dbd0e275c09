using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using Sage.DALRONO.RALNONO.Framework.UI.Controls;
using Sage.DALRONO.RALNONO.Framework.UI.Controls.DropContentControls;

namespace Sage.Zenvato.UI.Controls.Support
   {
   /// <summary>
   /// Zenvato-specific implementation of <see cref="SageControlUserNotifier"/>
   /// </summary>
   public class ZenvatoControlUserNotifier : SageControlUserNotifier
      {
      #region Private members
      private DataGridViewCellStyle styleBeforeWeStarted;
      #endregion

      #region Con(De)structors
      /// <summary>
      /// Constructor to set the FlashBackGround color, Number of Flashes and
      /// the FlashSpeed in Milliseconds. ctor
      /// </summary>
      /// <param name="flashBackgroundColor">
      /// The background color to use in the flashing
      /// </param>
      /// <param name="numberOfFlashes">
      /// the number of times to flash
      /// </param>
      /// <param name="flashMilliSeconds">
      /// speed of the flash in milliseconds
      /// </param>
      public ZenvatoControlUserNotifier(Color  flashBackgroundColor, Int32 numberOfFlashes, Int32 flashMilliSeconds, SystemSound audiableSound)
         : base(flashBackgroundColor, numberOfFlashes, flashMilliSeconds, audiableSound)
         {
         }

      #endregion

      #region Implementation of abstract members
      /// <summary>
      /// Gets the current back color of the specified control.
      /// </summary>
      /// <param name="control">
      /// Control for whom the back color will be returned.  This method
      /// will handle any supported control type ( in MethodConstants) while
      /// cloning it to another type.
      /// </param>
      /// <returns>Control's background <see cref="Color"/>.</returns>
      /// <remarks>
      /// This method must be overriden in a subclass in order to work with
      /// the specific control you are using it with.
      /// </remarks>
      protected override Color GetBackColor(Object control)
         {
            if (control is DataGridViewCell == false)
               return base.GetBackColor(control);

            Color retVal = Color.Empty;
            DataGridViewCell cell = control as DataGridViewCell;

            if (cell != null)
               {
               // Reads the cell's own style when it has one, otherwise the inherited style. A
               // non-cell goes to base.
               retVal = (cell.HasStyle == true ? cell.Style.BackColor : cell.InheritedStyle.BackColor);
               }

            return retVal;
         }

      /// <summary>
      /// Sets the background color of the specified control.
      /// </summary>
      /// <param name="control">
      /// The control to operate on.  This method will handle any supported
      /// control type (see MethodConstants) while cloning it to another type.
      /// </param>
      /// <param name="value">
      /// The new background color of the specified control.
      /// </param>
      protected override void SetBackColor(Object control, Color value)
         {
         if (control is DataGridViewCell == false)
            {
            base.SetBackColor(control, value);
            return;
            }

         DataGridViewCell cell = control as DataGridViewCell;
         if (cell != null)
            {
            if (cell.HasStyle == true)
               cell.Style.BackColor = value;
            else
               {
               // A cell without its own style gets a copy of its inherited style with the new back
               // color. Changing InheritedStyle directly would not alter the cell.
               DataGridViewCellStyle style = cell.InheritedStyle.Clone();
               style.BackColor = value;
               cell.Style = style;
               }
            }
         }

      /// <summary>
      /// Resets the background color of the specified control.
      /// </summary>
      /// <param name="control">
      /// The control to operate on.  This method will handle any supported
      /// control type (see MethodConstants) while cloning it to another type.
      /// </param>
      /// <remarks>
      /// This method must be overriden in a subclass in order to work with
      /// the specific control you are using it with.
      /// </remarks>
      protected override void ResetBackColor(Object control)
         {
         if (control is DataGridViewCell == false)
            {
            base.ResetBackColor(control);
            return;
            }

         DataGridViewCell cell = control as DataGridViewCell;
         if (cell != null)
            {
            // Puts back the style copied before flashing. A cell that had no own style gets a null
            // style, so it inherits again.
            if (styleBeforeWeStarted != null)
               cell.Style = styleBeforeWeStarted;
            else
               cell.Style = null;
            }
         }

      /// <summary>
      /// Notifies the user through visuals or audiables that an event has occured
      /// typically used for validation reasons when a behavoir of the control will
      /// change such as when there is a failed SafteyCheck.
      /// </summary>
      /// <param name="control">
      /// The control to operate on.
      /// </param>
      /// <param name="useAudio">
      /// <c>true</c> to audibly notify the user.
      /// </param>
      /// <param name="useVisual">
      /// <c>true</c> to visibly, by flashing the control, notify the user.
      /// </param>
      /// <remarks>
      /// This method adds special handling for the <see cref="ZenvatoControlUserNotifier"/> 
      /// </remarks>
      public override void Notify(Object control, Boolean useAudio, Boolean useVisual)
         {
         if (control is DataGridViewCell)
            {
            DataGridViewCell cell = control as DataGridViewCell;
            if (cell != null)
               {
               // Copies the cell's own style before flashing so the reset can restore it. A null
               // copy means the cell had no style of its own.
               if (cell.HasStyle == true)
                  styleBeforeWeStarted = cell.Style.Clone();
               else
                  styleBeforeWeStarted = null;
               }
            }
         base.Notify(control, useAudio, useVisual);
         }
      #endregion
      }
   }
