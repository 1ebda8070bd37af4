/*
 * Gives each eventer fired on EventerBus its EventerType for subscribers.
 */
namespace QUADETRA.QUADETRAEventerBus
{
	public interface IEventer
	{
		EventerType Type { get; }
	}
}
