using System.IO;
using System.Text.RegularExpressions;
using meldanix.models.properties;

namespace meldanix.views.windows.help.contentaccessors
{
	internal class HelpContentUtility
	{
		private static string ImagePathMatchEvaluator(Match m)
		{
			string currentDirectory = Directory.GetCurrentDirectory();
			currentDirectory = currentDirectory.Replace("\\", "/");
			return m.Groups[1] + "file:///" + currentDirectory + "/" + m.Groups[2];
		}

		private static string FixRelativeImagePaths(string html)
		{
			// matches src attribute not in file:/// URL, and not followed by closing ".  Then, matches non-quote chars followed by .gif, or .png, and again the closing "
			// note there's also a second grouping, which goes [src=" ][anything but file:///][stuff].[image type][closing "]
			var rx = new Regex("(src=\")(?!file\\:\\/\\/\\/)(.+?\\.(gif|png|jpg)\")");
			Match m = rx.Match(html);

			if (m.Success)
			{
				// At most 30 references are rewritten per call.
				html = rx.Replace(html, ImagePathMatchEvaluator, 30);

				m = rx.Match(html);
				// should be no success unless the HTML has a PNG or GIF that isn't being replaced.
			}

			return html;
		}

		/// <summary>
		/// Fills the {title} and {customer} placeholders with the localized "title" and "customer"
		/// strings.
		/// </summary>
		public static string ReplaceTitle(string str)
		{
			if(str.Contains("{title}")) str = str.Replace("{title}", MeldanixLocalization.GetString("title"));
			
			if(str.Contains("{customer}")) str = str.Replace("{customer}", MeldanixLocalization.GetString("customer"));

			return str;
		}

		/// <summary>
		/// Inserts a style block after every "&lt;head&gt;" tag. It holds the locale's helpcontent
		/// CSS file, when one exists, and then a body font rule.
		/// </summary>
		private static string AddCssToHead(string str)
		{
			MELDANIXLocale locale = MELDANIXLocale.getGlobalLocale();
			
			// we almost certainly don't have the correct locale as of now; if there is one use it, if not go no further back
			string cssFile = MELDANIXLocale.getExistingLocaleBasedFile("Resources\\templates","helpcontent",".css",locale);

			Language curLanguage = MELDANIXLocale.getGlobalLocale().getLanguage();

			string cssAppend = "body {\n\t font-family: ";

			// The setting name uses the language with dashes turned to underscores, e.g. "en-US"
			// reads "font.text.family.en_US". Fixed fallback fonts always follow it.
			AppSetting fontSetting;

			// This will be empty unless a global, platform-language-specific
			// font setting is found.
			if (AppSetting.TryGetAppSetting("font.text.family." + curLanguage.toString().Replace("-", "_"), out fontSetting))
			{
				cssAppend += fontSetting.StringValue + ", ";
			}

			cssAppend += "Segoe UI, Tahoma, Arial, sans-serif;";
			
			cssAppend += "\n}";
			
			if (str.Contains("<head>")) str = str.Replace("<head>", "<head>\r\n" + 
					  "                    <style>\r\n                    " + (string.IsNullOrEmpty(cssFile) ? "" : File.ReadAllText(cssFile)) + "\n\n" + 
cssAppend + "\r\n                    </style>\r\n                    ");
			
			return str;
		}

		/// <summary>
		/// Only a bare "&lt;body&gt;" tag gets the direction style; a body tag that has attributes
		/// is left unchanged.
		/// </summary>
		private static string AddRtlSupport(string str)
		{
			return (str.IndexOf("<body>") >= 0
				        ? str.Replace("<body>",
				                      "<body style=\"direction:" + (MeldanixLocalization.IsRTLLanguage ? "rtl" : "ltr") + ";\">")
				        : str);
		}

		public static string PrepareAndCorrectContent(string str)
		{
			string userStr = str;
			userStr = FixRelativeImagePaths(userStr);
			userStr = ReplaceTitle(userStr);
			userStr = AddCssToHead(userStr);
			userStr = AddRtlSupport(userStr);

			return userStr;
		}

		/// <summary>
		/// The title goes as an h2 right after "&lt;body&gt;", or before everything when there is
		/// no body tag. Either way "&lt;body&gt;" stays intact for AddRtlSupport.
		/// </summary>
		public static string AddTitle(string content, string title)
		{
			return (content.IndexOf("<body>") >= 0
				        ? content.Replace("<body>", "<body><h2>" + title + "</h2>")
				        : "<h2>" + title + "</h2>" + content);
		}
	}
}
