namespace  Nevron.UI.WinForm.Controls
{	
	/// <summary>
	/// Specifies how to draw the background of the control.
	/// </summary>
	public enum FillStyle
	{
		/// <summary>
		/// For painting the background with a solid color.
		/// </summary>
		Solid,
		/// <summary>
		/// For painting the background with a gradient.
		/// </summary>
		Gradient,
		/// <summary>
		/// For painting the background with a Glass effect.
		/// </summary>
		Glass,
		/// <summary>
		/// For painting the background with a Gel effect.
		/// </summary>
		Gel,
		/// <summary>
		/// For painting the background with a hatch brush.
		/// </summary>
		Hatch,
		/// <summary>
		/// For painting the background with a texture.
		/// </summary>
		Texture,
		/// <summary>
		/// For painting the background with a segmented image, 
		/// which enables automatic resize of the image.
		/// </summary>
		SegmentedImage			
	}
	
	/// <summary>
	/// Specifies the style of the gradient background.
	/// </summary>
	public enum GradientStyle
	{
		/// <summary>
		/// Paints the background with regular gradient.
		/// </summary>
		Normal,					
		/// <summary>
		/// Paints the background with a gradient simillar to the Windows XP Visual Style.
		/// </summary>
		Vista,			
		/// <summary>
		/// Paints the background with an gradient named SigmaBell.
		/// </summary>
		SigmaBell,
		/// <summary>
		/// Paints the background with a plain linear gradient (the messenger popup runs it top to bottom).
		/// </summary>
		VerticalLinear
	}
	
	/// <summary>
	/// GroupBoxStyle.
	/// </summary>
	public enum GroupBoxStyle
	{
		/// <summary>
		/// Default is the standard group box look; LineAtTop is a separate style.
		/// </summary>
		Default,
		LineAtTop,
	}
}
