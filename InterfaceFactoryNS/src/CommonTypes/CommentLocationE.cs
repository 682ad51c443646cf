/*
 * Defines where a comment is placed: at the selection or at the end.
 */
using RalvivoCommon;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.Settings;

namespace InterfaceFactoryNS.CommonTypes
{
	#region Classes

	public enum CommentLocationE { AtSelection, InsertAtEnd };
	#endregion

}
