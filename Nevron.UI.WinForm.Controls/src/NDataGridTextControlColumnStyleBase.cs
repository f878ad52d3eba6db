using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Text column style whose cells are edited in a control of their own (m_Control) instead of
	/// a text box: the control is laid over the cell while it is edited, and its value is written
	/// to the row when the edit is committed.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class NDataGridTextControlColumnStyleBase : DataGridTextBoxColumn
	{
		#region Constructors

		protected NDataGridTextControlColumnStyleBase()
		{
			m_nYMargin = 1;
		}

		#endregion

		#region Abstract Methods

		/// <summary>
		/// Gets the value of the control.
		/// </summary>
		public abstract object GetControlObject();

		/// <summary>
		/// Sets the value of the control.
		/// </summary>
		public abstract void SetControlObject(object obj);

		#endregion

		#region Overrides

		protected override void SetDataGridInColumn(DataGrid value)
		{
			base.SetDataGridInColumn(value);

			if (value != null && m_Control.Parent != value)
				value.Controls.Add(m_Control);
		}

		/// <summary>
		/// Lays the control over the cell with the cell's value in it.
		/// </summary>
		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
		{
			object value = this.GetColumnValueAtRow(source, rowNum);
			if (value != null && value != Convert.DBNull)
				this.SetControlObject(value);
			m_bEdited = false;

			if (!cellIsVisible)
			{
				m_Control.Visible = false;
				return;
			}

			bounds.Inflate(0, -m_nYMargin);
			m_Control.Bounds = bounds;
			m_Control.Enabled = !readOnly;
			m_Control.Visible = true;
			m_Control.BringToFront();
			m_Control.Focus();
		}

		/// <summary>
		/// Writes the value of the control to the row when it was changed, and ends the edit.
		/// </summary>
		protected override bool Commit(CurrencyManager source, int rowNum)
		{
			if (m_bEdited)
			{
				try
				{
					this.SetColumnValueAtRow(source, rowNum, this.GetControlObject());
				}
				catch (Exception)
				{
					return false;
				}
				m_bEdited = false;
			}

			this.HideControl();
			return true;
		}

		protected override void Abort(int rowNum)
		{
			m_bEdited = false;
			this.HideControl();
		}

		protected override void ConcedeFocus()
		{
			this.HideControl();
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Marks the cell as edited when the value of the control changes.
		/// </summary>
		protected void OnEditedObjectChanged(object sender, EventArgs e)
		{
			if (!m_Control.Visible)
				return;

			m_bEdited = true;
			this.ColumnStartedEditing(m_Control);
		}

		internal void HideControl()
		{
			if (m_Control.Focused && this.DataGridTableStyle != null && this.DataGridTableStyle.DataGrid != null)
				this.DataGridTableStyle.DataGrid.Focus();
			m_Control.Visible = false;
			this.Invalidate();
		}

		#endregion

		#region Fields

		/// <summary>
		/// The editing control; the derived style creates it.
		/// </summary>
		protected Control m_Control;

		/// <summary>
		/// Space kept free above and below the control in the cell.
		/// </summary>
		protected int m_nYMargin;

		internal bool m_bEdited;

		#endregion
	}
}
