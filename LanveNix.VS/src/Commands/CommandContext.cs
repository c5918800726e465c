/*
 * A context object passed to each command call; it declares no members.
 */
namespace LanveNix.VS.Commands
{
	public class CommandContext
	{
	}
}
