/*
 * Numbers the package's commands; CommandManager uses these values as keys, and Unknown has no
 * registered command.
 */
namespace LanveNix.VS
{
	public enum VSCommands : uint
	{
		Unknown			 = 0,
		FindStrings		 = 0x100,
        Options          = 0x101,
		FeedBack         = 0x104,
		About            = 0x102,
		CollapseAll      = 0x103,
		FindStringsInSolution = 0x150,
		FindStringsInProject  = 0x151,
		FindStringsInFolder = 0x152,
		FindStringsInItem   = 0x153
	}
}
