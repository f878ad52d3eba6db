// Stand-in for the outside Nevron.UI library's NPadding: the insets of an element or a control on
// each side, reporting each change through PropertyChanged.
using System.ComponentModel;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NPadding
	{
		public event NPropertyChangedEventHandler PropertyChanged;

		[DefaultValue(0)]
		public int Left
		{
			get { return m_Left; }
			set { this.Set(ref m_Left, value, "Left"); }
		}

		[DefaultValue(0)]
		public int Top
		{
			get { return m_Top; }
			set { this.Set(ref m_Top, value, "Top"); }
		}

		[DefaultValue(0)]
		public int Right
		{
			get { return m_Right; }
			set { this.Set(ref m_Right, value, "Right"); }
		}

		[DefaultValue(0)]
		public int Bottom
		{
			get { return m_Bottom; }
			set { this.Set(ref m_Bottom, value, "Bottom"); }
		}

		/// <summary>
		/// The inset of all four sides; -1 when they differ. Setting it sets every side.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int All
		{
			get
			{
				if (m_Left == m_Top && m_Top == m_Right && m_Right == m_Bottom)
					return m_Left;
				return -1;
			}
			set
			{
				if (this.All == value)
					return;
				m_Left = m_Top = m_Right = m_Bottom = value;
				this.OnPropertyChanged("All");
			}
		}

		/// <summary>
		/// Left plus right.
		/// </summary>
		[Browsable(false)]
		public int Width
		{
			get { return m_Left + m_Right; }
		}

		/// <summary>
		/// Top plus bottom.
		/// </summary>
		[Browsable(false)]
		public int Height
		{
			get { return m_Top + m_Bottom; }
		}

		/// <summary>
		/// Drops the listeners of PropertyChanged.
		/// </summary>
		/// <summary>
		/// Takes the four sides of another padding.
		/// </summary>
		public void Copy(NPadding padding)
		{
			this.Left = padding.m_Left;
			this.Top = padding.m_Top;
			this.Right = padding.m_Right;
			this.Bottom = padding.m_Bottom;
		}

		public void ClearEvents()
		{
			PropertyChanged = null;
		}

		/// <summary>
		/// Records the object the padding belongs to.
		/// </summary>
		public void UpdateReferences(object owner)
		{
			m_Owner = owner;
		}

		void Set(ref int field, int value, string name)
		{
			if (field == value)
				return;
			field = value;
			this.OnPropertyChanged(name);
		}

		void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new NPropertyChangedEventArgs(name));
		}

		internal int m_Left, m_Top, m_Right, m_Bottom;
		internal object m_Owner;
	}
}
