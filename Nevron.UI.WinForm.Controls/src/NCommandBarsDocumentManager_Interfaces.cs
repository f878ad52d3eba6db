using System;
using System.Drawing;

namespace Nevron.UI.WinForm.Controls{
	/// <summary>
	/// Represents a control that exposes an <see cref="NCommandBarsManager"/> object.
	/// </summary>
	public interface INCommandBarsObject
	{
		/// <summary>
		/// Gets a reference to the control NCommandBarsManager.
		/// </summary>
		NCommandBarsManager Manager{get;}
	}

	/// <summary>
	/// Represents a NUIContainer that exposes a command collection.
	/// </summary>
	public interface INCommandCollection
	{
		/// <summary>
		/// Gets the NCommandCollection.
		/// </summary>
		NCommandCollection Commands{get;}
	}

	/// <summary>
	/// Enables control specific border support
	/// </summary>
	public interface INControlBorderProvider
	{
		/// <summary>
		/// Exposes the NControlBorder object of the control.
		/// </summary>
		NControlBorder Border {get;}
		
		/// <summary>
		/// Gets the default border styles supported by the control.
		/// </summary>
		Nevron.UI.BorderStyle3D DefaultBorderStyle {get;}

		/// <summary>
		/// Gets the default base border color supported by the control.
		/// </summary>
		Color DefaultBaseBorderColor {get;}
		
		/// <summary>
		/// Gets a value indicating whether the border is displayed hot.
		/// </summary>
		bool IsBorderHot {get;}
		
		/// <summary>
		/// Gets the width of the border.
		/// </summary>
		int BorderWidth{get;}
		
		/// <summary>
		/// Updates the border layout.
		/// </summary>
		void UpdateBorder();
	}

	/// <summary>
	/// Use this interface to provide a specific docking behavior for a commandNUIs
	/// </summary>
	public interface INControlDock
	{
		/// <summary>
		/// Gets the hot areas for the docking control
		/// </summary>
		/// <remarks>
		/// This methods is called after each control layout change, so the hot areas are always updated
		/// This method can be used for registering the hot area in NCommandBarsManager.Default.HotAreas
		/// or handling them in some way
		/// </remarks>
		Rectangle HotArea {get;}
		
		/// <summary>
		/// Gets the inflation parameter that should be used along with the HotAreas before hit testing.
		/// </summary>
		int HotAreaInflate {get;}

		/// <summary>
		/// Determines whether the dock control can accept the specified for docking control.
		/// </summary>
		/// <param name="dockingControl">The control to be docked</param>
		/// <returns>trie if the specified control can be docked in the host control</returns>
		bool CanAcceptControl (INDockingControl dockingControl);

		/// <summary>
		/// Docks the specified control.
		/// </summary>
		/// <param name="control">Control to be docked</param>
		/// <returns>true if control was successfully docked</returns>
		bool PerformDock(INDockingControl control);

		/// <summary>
		/// Undocks the specified control.
		/// </summary>
		/// <param name="control">Control to be undocked</param>
		/// <returns>Indicates whether the control was successfully removed from the site</returns>
		bool PerformUndock(INDockingControl control);
	}
	
	/// <summary>
	/// Interface which must be implemented by all docking controls.
	/// </summary>
	public interface INDockingControl
	{
		/// <summary>
		/// Gets or sets a value indicating whether the control can be docked in floating mode.
		/// </summary>
		bool CanFloat {get;set;}
		
		/// <summary>
		/// Gets or sets a value indicating whether the control can be docked in site.
		/// </summary>
		bool CanDock {get;set;}

		/// <summary>
		/// Gets or sets a value indicating whether the control can be docked on the left margin of a site.
		/// </summary>
		bool CanDockLeft {get;set;}

		/// <summary>
		/// Gets or sets a value indicating whether the control can be docked on the right margin of a site.
		/// </summary>
		bool CanDockRight {get;set;}

		/// <summary>
		/// Gets or sets a value indicating whether the control can be docked on the top margin of a site.
		/// </summary>
		bool CanDockTop {get;set;}

		/// <summary>
		/// Gets or sets a value indicating whether the control can be docked on the bottom margin of a site.
		/// </summary>
		bool CanDockBottom {get;set;}
	}

	/// <summary>
	/// Defines a contract between the NCommandBarsDocumentManager class and the NUIDocument class.
	/// </summary>
	public interface INDocumentManager
	{
		/// <summary>
		/// Adds the specified document to the area.
		/// </summary>
		/// <param name="doc">The document to be added</param>
		void AddDocument(NUIDocument doc);
		
		/// <summary>
		/// Closes and removes the specified document from the area.
		/// </summary>
		/// <param name="doc">The document to remove</param>
		void RemoveDocument(NUIDocument doc);

		/// <summary>
		/// Called when a document in the area is activating.
		/// </summary>
		/// <param name="doc">The document which is activating</param>
		void OnDocumentActivating(NUIDocument doc);

		/// <summary>
		/// Called when a document in the area has activated.
		/// </summary>
		/// <param name="doc">The document which has activated</param>
		void OnDocumentActivated(NUIDocument doc);

		/// <summary>
		/// Gets all the documents attached to the area.
		/// </summary>
		NUIDocument[] Documents{get;}

		/// <summary>
		/// Gets or set the active document.
		/// </summary>
		NUIDocument ActiveDocument{get;set;}

		/// <summary>
		/// Gets a document with the specified key.
		/// </summary>
		/// <param name="key">The key of the document</param>
		/// <returns>Returns a document with the specified key</returns>
		NUIDocument GetDocumentByKey(string key);

		/// <summary>
		/// Gets a document with the specified text.
		/// </summary>
		/// <param name="text">The text of the document</param>
		/// <returns>Returns a document with the specified text</returns>
		NUIDocument GetDocumentByText(string text);

		/// <summary>
		/// Gets a document with the specified ID.
		/// </summary>
		/// <param name="id">The ID of the document</param>
		/// <returns>Returns a document with the specified ID</returns>
		NUIDocument GetDocumentById(Guid id);

		/// <summary>
		/// Occurs when a new document is about to be inserted.
		/// </summary>
		event DocumentCancelEventHandler DocumentInserting;

		/// <summary>
		/// Occurs after a new document has been inserted.
		/// </summary>
		event DocumentEventHandler DocumentInserted;

		/// <summary>
		/// Occurs when a document is about to be closed.
		/// </summary>
		event DocumentCancelEventHandler DocumentClosing;

		/// <summary>
		/// Occurs after a document has been closed.
		/// </summary>
		event DocumentEventHandler DocumentClosed;
		
		/// <summary>
		/// Occurs after a document has been activated.
		/// </summary>
		event DocumentEventHandler DocumentActivated;
		
		/// <summary>
		/// Occurs when the ActiveDocument property has changed.
		/// </summary>
		event DocumentEventHandler ActiveDocumentChanged;
	}
}
