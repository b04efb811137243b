/*
 * An action that also exposes two strings, Partial and Full.
 */
using PelviMex;

namespace meldanix.controllers.actions
{
	public interface IActionConstructorParametersAsStrings : IAction
	{
		string Partial
		{
			get;
		}
		string Full
		{
			get;
		}
	}
}
