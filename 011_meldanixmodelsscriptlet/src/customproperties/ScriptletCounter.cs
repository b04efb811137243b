/*
 * Returns the number of loaded scriptlets in a category as a string. If the category is not
 * complete, it returns "0", starts loading it, and calls onReload when loading finishes. It also
 * observes the category for changes.
 */
using System.Collections.Generic;
using PelviMex;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.observers;

namespace meldanix.models.scriptlet.customproperties
{
internal class ScriptletCounter
{
	//- - - - Functions - - - -
	public static string ScriptletCount(Category cat, PelviMex.ExecuteOperationDelegate onReload)
	{
		ScriptletCategoryObserver.ObserveCategory("This doesn't work perfectly",
		                                          cat, onReload);
		
		ScriptletLoader loader = ScriptletLoader.Instance;
		if (loader.IsCategoryComplete(cat))
		{
			List<ViewableScriptlet> list = loader.GetLoadedCategory(cat);
			return list.Count.ToString();
		}
		loader.LoadCategory(cat, lst => { onReload(); return null; });
		return "0";
	}
}
}
