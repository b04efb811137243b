/*
 * Declares parameterless and two-argument action delegates and two contracts. One contract builds
 * a GAPIProvider element info from action sequences that bring the element into view, and names
 * its group. The other has methods for initialising and registering, updating, revoking and adding
 * element infos.
 */
using System;
using System.Collections.Generic;
using PelviMex;
namespace meldanix.controllers
{
	public delegate void AddElementInfos();
	/// #include file:Documents\DocHeader.xml path:doc/members/member[@name='T:meldanix.controllers.Action']/*'
	public delegate void Action();
	/// #include file:Documents\DocHeader.xml path:doc/members/member[@name='T:meldanix.controllers.Action`2']/*'
	public delegate void Action<t1, t2>(t1 param1, t2 param2);

	public interface IElementInfoGroupContainer {
		GAPIProvider.UIElementInfo GetGAPIProviderElementInfo(List<List<IAction>> actionSequencesToBringIntoView);
		string ElementInfoGroupName { get; }
	}

	public interface IElementInfoProvider {
		void InitAndRegisterElementInfos();
		void UpdateElementInfos();
		void RevokeElementInfos();
		void DerivedAddElementInfos();
	} 
}
