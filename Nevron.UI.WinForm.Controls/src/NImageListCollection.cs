using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	#region NImageListCollection
	/// <summary>
	/// The image lists a command bars manager knows; saved state refers to them by index.
	/// </summary>
	public class NImageListCollection : CollectionBase
	{
		public int Add(ImageList list)
		{
			return List.Add(list);
		}

		public int IndexOf(ImageList list)
		{
			return List.IndexOf(list);
		}

		public ImageList this[int index]
		{
			get { return (ImageList)List[index]; }
		}
	}
	#endregion

	#region NImageListData
	/// <summary>
	/// The saved form of an image list: its images, image size, colour depth and transparent
	/// colour; CreateObject makes a new image list from them.
	/// </summary>
	[Serializable]
	public class NImageListData : NSerializationData
	{
		public NImageListData(ImageList list)
		{
			m_ImageSize = list.ImageSize;
			m_ColorDepth = list.ColorDepth;
			m_TransparentColor = list.TransparentColor;
			m_Images = new Image[list.Images.Count];
			for (int i = 0; i < m_Images.Length; i++)
				m_Images[i] = list.Images[i];
		}

		public override object CreateObject()
		{
			ImageList list = new ImageList();
			list.ColorDepth = m_ColorDepth;
			list.ImageSize = m_ImageSize;
			list.TransparentColor = m_TransparentColor;
			list.Images.AddRange(m_Images);
			return list;
		}

		internal Size m_ImageSize;
		internal ColorDepth m_ColorDepth;
		internal Color m_TransparentColor;
		internal Image[] m_Images;
	}
	#endregion
}
