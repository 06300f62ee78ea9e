using System;
using System.Runtime.InteropServices;
using Extensibility;
namespace Extensibility
{
	/// <summary>
	///	IDTExtensibility2 Interface Definition
	/// </summary>
	[ComImport, TypeIdentifier, Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")]
	public interface IDTExtensibility2
	{
		/// <summary>
		/// Implements the OnConnection method of the IDTExtensibility2 interface.  Receives
		///		notification that the Add-in is being loaded.
		/// <param term='application'>
		///		Root object of the host application.
		///	</param>
		/// <param term='connectMode'>
		///		Describes how the Add-in is being loaded.
		///	</param>
		///	<param term='addInInst'>
		///		Object representing this Add-in.
		///	</param>
		///	<seealso cref='IDTExtensibility2'/>
		/// </summary>
		[DispId(1)]
		void OnConnection(
			[In, MarshalAs(UnmanagedType.IDispatch)]object Application,
			[In]ext_ConnectMode ConnectMode,
			[In, MarshalAs(UnmanagedType.IDispatch)]object AddInInst,
			[In]ref Array custom);

		/// <summary>
		/// Implements the OnDisconnection method of the IDTExtensibility2 interface.  Receives
		///		notification that the Add-in is being unloaded.
		/// <param term='disconnectMode'>
		///		Describes how the Add-in is being unloaded.
		///	</param>
		///	<seealso cref='IDTExtensibility2'/>
		/// </summary>
		[DispId(2)]
		void OnDisconnection(
			[In]ext_DisconnectMode RemoveMode,
			[In]ref Array custom );

		/// <summary>
		/// Implements the OnAddInsUpdate method of the IDTExtensibility2 interface.
		///		Receives notification when the collection of Add-ins has changed.
		/// <seealso cref='IDTExtensibility2'/>
		///	</summary>
		[DispId(3)]
		void OnAddInsUpdate(
			[In]ref Array custom );

		/// <summary>
		/// Implements the OnStartupComplete method of the IDTExtensibility2 interface.
		///		Receives notification that the host application has completed loading.
		/// <seealso cref='IDTExtensibility2'/>
		///	</summary>
		[DispId(4)]
		void OnStartupComplete(
			[In]ref Array custom );

		/// <summary>
		/// Implements the OnBeginShutdown method of the IDTExtensibility2 interface.
		///		Receives notification that the host application is being unloaded.
		///	<seealso cref='IDTExtensibility2'/>
		/// </summary>
		[DispId(5)]
		void OnBeginShutdown(
			[In]ref Array custom );
	}
}
