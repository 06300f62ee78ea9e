/*
 * Declares the two mode enums passed to IDTExtensibility2: ext_ConnectMode tells OnConnection how
 * the add-in is being loaded, and ext_DisconnectMode tells OnDisconnection why it is being
 * unloaded. Both cross COM as plain integers, so renumbering a member changes which host mode it
 * matches.
 */
using Extensibility;

namespace Extensibility
{
	/// <summary>
	/// Summary description for ext_ConnectMode.
	/// </summary>
	[System.Runtime.InteropServices.TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_ConnectMode")]
	[System.Runtime.InteropServices.GuidAttribute("289E9AF1-4973-11D1-AE81-00A0C90F26F4")]
	public enum ext_ConnectMode
	{
		ext_cm_AfterStartup = 0,
		ext_cm_Startup = 1,
		ext_cm_External = 2,
		ext_cm_CommandLine = 3,
		ext_cm_Solution = 4,
		ext_cm_UISetup = 5,
	}

	/// <summary>
	/// Summary description for ext_DisconnectMode.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("289E9AF2-4973-11D1-AE81-00A0C90F26F4")]
	[System.Runtime.InteropServices.TypeIdentifier("ac0714f2-3d04-11d1-ae7d-00a0c90f26f4", "Extensibility.ext_DisconnectMode")]
	public enum ext_DisconnectMode
	{
		ext_dm_HostShutdown = 0,
		ext_dm_UserClosed = 1,
		ext_dm_UISetupComplete = 2,
		ext_dm_SolutionClosed = 3,
	}
}
