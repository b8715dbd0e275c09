/*
 * Abstract base for row objects shown in the grid. It tracks an edited flag and gives permissive
 * defaults for insert and remove checks. Its ReadOnly, error, info and alternate flags return
 * false and their setters discard the value. Static and instance helpers scan a list of lines to
 * test or clear the edited flag. The instance helpers use LinesCollection, which a subclass must
 * override because the base returns null.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Privolia.UI.Controls.GridView
{
	public abstract class DataGridLine : IDataGridRow,IEmptyCheck
	{
		#region Private Attributes
		private bool m_isEdited = false;
		#endregion
		#region IDataGridRow Members

		public virtual bool IsEdited
		{
			get
			{
				return m_isEdited;
			}
			set
			{
				m_isEdited = value;
			}
		}

		public virtual  bool CanRemove
		{
			get { return true; }
		}
		protected virtual IList LinesCollection
		{
			get { return null; }
		}
		/// <summary>
		/// Each element is cast to DataGridLine by the foreach, so the list must hold only
		/// DataGridLine objects. An empty list returns false.
		/// </summary>
		public static bool IsAnyLineEdited(IList lines)
		{
			foreach (DataGridLine l in lines)
			{
				if (l.IsEdited)
				{
					return true;

				}
			}
			return false;
		}

		public static void  ResetLinesEdited(IList lines)
		{
			foreach (DataGridLine l in lines)
				l.IsEdited = false;
		} 

		#endregion

		#region "Adding actions for rows "

		public virtual bool CanInsert()
		{
			return true;
		}

		public virtual DataGridLine AddDataGridLineAtPosition(int position)
		{
			return null;
		}

		public virtual bool CanInsertDataGridLine(int position)
		{
			return true;
		}

		public virtual bool CanRemoveDataGridLine(int position)
		{
			return true;
		}

		/// <summary>
		/// Removal is refused only at the last position: with 5 lines, position 4 returns false and
		/// positions 0 to 3 return true. This relies on an overridden LinesCollection.
		/// </summary>
		public virtual bool RemoveDataGridLineAtPosition(int position)
		{
			if (position == (LinesCollection.Count - 1))
				return false;
			return true;
		}

		#endregion
		/// <summary>
		/// A line counts as empty exactly when it has not been edited.
		/// </summary>
		public virtual bool IsEmpty()
		{
			return !IsEdited;
		}
		#region

		public void ResetIsEditedFlag()
		{
			foreach (DataGridLine line in LinesCollection)
			{
					line.IsEdited = false;
				
			}
		}

		public bool LinesCollectionEdited()
		{
			foreach (DataGridLine line in LinesCollection)
			{
				if(line.IsEdited)
				return true ;

				
			}
			return false;
		}
		#endregion

        #region Flags added for Privolia.UI.Controls.GridView.DataGridLine to remove base dependency . PL returns true if there is any change in data model.
        /// <summary>
        /// ComboBoxColumn.IsReadOnly reads this through IDataGridRow, so a subclass that returns
        /// true blocks editing of that row's combo cells.
        /// </summary>
        public virtual bool ReadOnly
        {
            get { return false; }
            set { }
        }

        public virtual bool IsErrorState
        {
            get { return false; }
            set { }
        }

        public virtual bool IsInfoOnly
        {
            get { return false; }
            set { }
        }

        public virtual bool IsCustomAlternate
        {
            get { return false; }
            set { }
        }
        #endregion
    }
}
