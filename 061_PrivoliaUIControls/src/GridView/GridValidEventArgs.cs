namespace Privolia.UI.Controls.GridView
{
   /// <summary>
   /// GridValidEventArgs
   /// </summary>
   public class GridValidEventArgs : GridEventArgs
   {
      /// <summary>
      /// GridValidEventArgs
      /// </summary>
      public GridValidEventArgs():base()
      {
      }
      /// <summary>
      /// GridValidEventArgs
      /// </summary>
      /// <param name="currentLine">currentLine</param>
      public GridValidEventArgs(object currentLine):base(currentLine)
      {
      }
      /// <summary>
      /// GridValidEventArgs
      /// </summary>
      /// <param name="currentLine">currentLine</param>
      /// <param name="currentVal">currentVal</param>
      public GridValidEventArgs(object currentLine, object currentVal):base(currentLine, currentVal)
      {
      }
      /// <summary>
      /// Valid
      /// </summary>
      public bool Valid
      {
         get { return m_valid; }
         set { m_valid = value; }
      }
      /// <summary>
      /// Starts true, so a handler that does nothing leaves the line counted as valid.
      /// </summary>
      private bool m_valid = true;
      /// <summary>
      /// ValueChanged
      /// </summary>
      public bool ValueChanged
      {
         get { return m_valueChanged; }
         set { m_valueChanged = value; }
      }
      /// <summary>
      /// Starts false; a handler sets it to report that the value was changed.
      /// </summary>
      private bool m_valueChanged = false;
   }
}
