using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A document shown by a document manager: its client control, text, bounds and icons, and the
	/// window that hosts it while it is attached.
	/// </summary>
	public class NUIDocument
	{
		public NUIDocument(string text, Control client)
		{
			m_sText = text;
			l11111II1 = client;
			l111IIIIl = Rectangle.Empty;
		}

		/// <summary>
		/// The client control; null when the document has none to show.
		/// </summary>
		internal Control l1l111IlI1
		{
			get { return l11111II1; }
		}

		/// <summary>
		/// The icon the host shows: the small one, else the large one, else the shared default.
		/// </summary>
		public Icon CurrentIcon
		{
			get
			{
				if (l11l11l1I != null)
					return l11l11l1I;
				if (l1IlI1l1 != null)
					return l1IlI1l1;
				return lII1I1I1;
			}
		}

		public string Text
		{
			get { return m_sText; }
		}

		public Control Client
		{
			get { return l11111II1; }
		}

		/// <summary>
		/// Called by the host when the document becomes active; tells the document manager.
		/// </summary>
		protected internal virtual void OnActivated()
		{
			if (lI1l1IlII != null)
				lI1l1IlII.OnDocumentActivated(this);
		}

		internal static readonly Icon lII1I1I1 = SystemIcons.Application;
		internal static readonly Icon lIllI11I = SystemIcons.Application;

		internal string m_sText;
		internal Control l11111II1;
		internal Control lIll1l111;
		internal INDocumentManager lI1l1IlII;
		internal Rectangle l111IIIIl;
		internal Icon l1IlI1l1;
		internal Icon l11l11l1I;
	}
}
