/*
 * Turns the support messages into a JavaScript array literal with one object per message, holding
 * title, name, image, background, date and isNew fields. It also looks up a message's click action
 * by name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PelviMex;
using PelviMex.Actions;
using meldanix.helpers.externalinterfaces;
using meldanix.interfaces;
using meldanix.models.messages;
using meldanix.models.scriptlet.external;
using meldanix.models.scriptlet.actions;

namespace meldanix.models.scriptlet.customproperties
{
public class MessageSummary
{
	public static string SupportMessageSummary(ExecuteOperationDelegate onReload)
	{
		MessageCollectionInterface messageCollection = MessageCollection.Instance;
		if (messageCollection == null)
			return "[]";

		List<ISummarizableMessage> messages = messageCollection.GetAllSupportMessages(onReload);
		StringBuilder code = new StringBuilder("[");
		foreach (ISummarizableMessage ism in messages)
		{
			// The opening bracket alone makes the length 1, so a comma goes only before the second
			// and later objects.
			if (code.Length > 1)
				code.Append(",");
			code = MessageData(ism, code);
		}
		code.Append("]");
		return code.ToString();
	}

    /// <summary>
    /// Returns the click action of the first support message with this name. Otherwise a custom URL
    /// configured for the name becomes an execute-scriptlet action, unless it is empty or a
    /// "Missing String" placeholder. If neither applies, it returns null.
    /// </summary>
    internal static IAction GetPagenavActionForMessage(string messageName)
    {
        MessageCollectionInterface messageCollection = MessageCollection.Instance;
        List<ISummarizableMessage> supportMessages = messageCollection.GetAllSupportMessages(null);

        foreach (ISummarizableMessage message in supportMessages)
        {
            if (message.Name == messageName)
                return message.ClickAction;
        }

		string customMessageUrl = UtilityFunctions.GetCuiSettingString("MessageSummary.custommessage.url." + messageName);
		if (!string.IsNullOrEmpty(customMessageUrl) && !customMessageUrl.StartsWith("Missing String"))
        	return ActionFactoryManager.Get.CreateExecuteScriptletUrl(customMessageUrl);

        return null;
    }
    private static StringBuilder MessageData(ISummarizableMessage ism, StringBuilder code)
    {
        code.Append("{");
        code = MessageAttribute("title", ism.Title, code);
        code = MessageAttribute("name", ism.Name, code);
        // Backslashes become slashes and the path is wrapped, so icons\warn becomes
        // Images/icons/warn.png.
        code = MessageAttribute("image", "Images/" + ism.SummaryOverlayImage.Replace("\\", "/") + ".png", code);
        code = MessageAttribute("background", "Images/" + ism.SummaryBackgroundImage.Replace("\\", "/") + ".png", code);
        code = MessageAttribute("date", UtilityFunctions.IsoDateString(ism.ReceivedDate), code);
        code = MessageAttribute("isNew", ism.IsNew.ToString().ToLower(), code);
        code.Append("}");
        return code;
    }

    private static StringBuilder MessageAttribute(string name, string rawValue, StringBuilder code)
    {
        // The first attribute after the opening brace gets no leading comma.
        if (code[code.Length - 1] != '{')
            code.Append(",");

        code.Append(name);
        code.Append(":");
        code.Append(UtilityFunctions.EvalableJavaScriptString(rawValue));

        return code;
    }
}

}
