namespace Privolia.UI.Controls.GridView
{
   /// <summary>
   /// GridEventArgs
   /// </summary>
   public class GridEventArgs
   {
      /// <summary>
      /// GridEventArgs
      /// </summary>
      public GridEventArgs()
      {
      }
      /// <summary>
      /// GridEventArgs
      /// </summary>
      /// <param name="currentLine">currentLine</param>
      public GridEventArgs(object currentLine)
      {
         // Only the line is set here; the current value stays null.
         m_currentLine = currentLine;
      }
      /// <summary>
      /// GridEventArgs
      /// </summary>
      /// <param name="currentLine">currentLine</param>
      /// <param name="currentVal">currentVal</param>
      public GridEventArgs(object currentLine, object currentVal)
      {
         m_currentLine = currentLine;
         m_currentValue = currentVal;
      }
      /// <summary>
      /// SelectedLine
      /// </summary>
      public object SelectedLine
      {
         // SelectedLine and CurrentItem are backed by the fields the constructors call current
         // line and current value.
         get { return m_currentLine; }
         set { m_currentLine = value; }
      }
      /// <summary>
      /// CurrentItem
      /// </summary>
      public object CurrentItem
      {
         get { return m_currentValue; }
         set { m_currentValue = value; }
      }
      private object m_currentLine;
      private object m_currentValue;

    }
}
