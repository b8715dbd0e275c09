/*
 * A combo box built on SageComboBoxEx that remembers the last object assigned as DataSource and
 * decides on each assignment whether to bind it through the base class or to fill Items by hand. A
 * DataTable assigned while nothing is bound in the base and a DisplayMember is set is copied row
 * by row into Items. SelectedValue reads the selected item's ValueMember property by reflection
 * when the source is an IList. F4 toggles the drop-down.
 */
namespace Sage.Zenvato.UI.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Reflection;
    using Sage.DALRONO.RALNONO.Framework.UI.Controls;
    using Sage.DALRONO.RALNONO.Framework.BusinessLogic;
    using Sage.DALRONO.RALNONO.Framework.Common;
    using Sage.DALRONO.RALNONO.Framework.DataTypes;

    /// <summary>
    /// Extends the functionality of the Windows.Forms.ComboBox 
    /// </summary>
    /// <remarks>This is here for V5 compatibility</remarks>
    [ToolboxItem(false)]
    public class ZenvatoComboBoxEx : SageComboBoxEx
    {
        #region Constructors
        /// <summary>
        /// Hands the base constructor a new ZenvatoTextBox instance before the designer setup runs.
        /// </summary>
        public ZenvatoComboBoxEx()
            : base(new ZenvatoTextBox())
        {
            this.InitializeComponent();
        }
        #endregion

        #region Overriden Properties
        /// <summary>
        /// The getter reports m_dataSource, even when that value was copied into Items and never
        /// reached base.DataSource.
        /// </summary>
        [Category("Data")]
        [Browsable(false)]
        public override object DataSource
        {
            get
            {
                return this.m_dataSource;
            }
            set
            {
                this.m_dataSource = value;

                // This branch is taken only while the base has no binding. Once base.DataSource
                // holds a source, later DataTables fall through to the last branch and are bound.
                // The is-check guarantees that the cast succeeds.
                if (base.DataSource == null &&
                    value is DataTable &&
                    this.DisplayMember != null &&
                    this.DisplayMember != string.Empty)
                {
                    DataTable srcTable = value as DataTable;
                    if (srcTable != null)
                        this.FillItemsFromDataTable(srcTable);
                }
                else if (value == null &&
                    base.DataSource == null &&
                    this.Items.Count > 0)
                {
                    // Assigning null with no base binding clears hand-filled items. With no items
                    // either, the assignment only updates m_dataSource.
                    this.BeginUpdate();
                    this.Items.Clear();
                    this.EndUpdate();
                }
                else if (base.DataSource != null ||
                    value != null)
                {
                    // Receives other sources, DataTables given without a DisplayMember, and null
                    // while a base binding exists.
                    base.DataSource = value;
                }
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Items is always cleared first, so a table with zero rows leaves the list empty. The
        /// DisplayMember cell of each row is added in a single AddRange.
        /// </summary>
        protected void FillItemsFromDataTable(DataTable src)
        {
            this.BeginUpdate();
            this.Items.Clear();
            int rows = src.Rows.Count;
            if (rows > 0)
            {
                object[] foo = new object[rows];
                DataRow row = null;
                for (int i = 0; i < rows; i++)
                {
                    row = src.Rows[i];
                    foo[i] = row[this.DisplayMember];
                }
                this.Items.AddRange(foo);
            }
            this.EndUpdate();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Conditions are checked in order. No selection gives null, a null ValueMember gives this
        /// control's ToString text, and an empty ValueMember, a null DataSource or a non-IList
        /// source gives the ValueMember string itself. DataSource here is the override, so the
        /// check sees m_dataSource.
        /// </summary>
        [Category("Data")]
        [Browsable(false)]
        public object SelectedValue
        {
            get
            {
                if (this.SelectedIndex == -1)
                    return null;
                if (this.ValueMember == null)
                    return this.ToString();
                if (this.ValueMember == string.Empty)
                    return this.ValueMember;
                if (this.DataSource == null)
                    return this.ValueMember;
                IList listSrc = this.DataSource as IList;
                if (listSrc == null)
                    return this.ValueMember;

                return this.GetValueFromListObject(listSrc);
            }
            set
            {
                if (this.DataSource == null)
                    return;

                IList listSrc = this.DataSource as IList;
                if (listSrc == null)
                    return;
            }
        }

        /// <summary>
        /// Reads the public instance property named ValueMember from the selected element's runtime
        /// type. A null list, an unreadable property or any SystemException raised along the way
        /// gives null.
        /// </summary>
        protected object GetValueFromListObject(IList list)
        {
            if (list == null)
                return null;

            object o = null;
            try
            {
                Type t = list[this.SelectedIndex].GetType();
                PropertyInfo pInfo = t.GetProperty(this.ValueMember, BindingFlags.Instance | BindingFlags.Public);
                if (pInfo.CanRead)
                    o = pInfo.GetValue(list[this.SelectedIndex], null);
            }
            catch (SystemException) { }

            return o;
        }
        #endregion

        /// <summary>
        /// In this function we want to get the F4 key strokes
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // If it was the F4 key, toggle the drop-down 
            bool bMessageProcessed = false;

            // Masking with Keys.KeyCode removes the modifier bits, so Keys.F4 | Keys.Shift also
            // toggles the drop-down.
            if ((keyData & Keys.KeyCode) == Keys.F4)
            {
                if (this.IsDropDownShown)
                {
                    this.CloseDropDown(ToolStripDropDownCloseReason.Keyboard);
                    bMessageProcessed = true;
                }
                else
                {
                    this.ShowDropDown(false);
                    bMessageProcessed = true;
                }
            }

            // Otherwise, let the base class do its thing
            if (!bMessageProcessed)
            {
                // Only keys other than F4 reach the base class, whose result is returned.
                bMessageProcessed = base.ProcessDialogKey(keyData);
            }

            return bMessageProcessed;
        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private object m_dataSource;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

        }

        #endregion
    }
}
