using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

namespace meldanix.views.htmltemplate
{
	public class Template {
		private enum TagParsingState { NORMAL, FOR_TAG, IF_TAG, ELSE_TAG };
		private string templateContent;
		private string fileAbsolutePath;
		private string fileName;
		private const String FILE_ABSOLUTE_PATH_KEY = "_fileAbsolutePath";
		private Regex linkStyleHref = new Regex(@"\<link.+?href\=""(.+?)"".*?\>");
		private Regex scriptSrc = new Regex(@"\<script.+?src\=""(.+?)"".*?\>");
		private Regex imgSrc = new Regex(@"\<img.+?src\=""(.+?)"".*?\>");
		private Regex backgroundImageStyle = new Regex(@"background\-image\:\s*url\((.+?)\)");
		private Regex foreachStartTagRegex = new Regex(@"\s*\{\%\s+for\s+(\w+?)\s+in\s+(.+?)\s+\%\}");
		private Regex foreachEndTagRegex = new Regex(@"\s*\{\%\s+endfor\s+\%\}");
		private Regex includeTagRegex = new Regex(@"\s*\{\%\s+include\s+""(.+?)""\s+\%\}");
		private Regex ifStartTagRegex = new Regex(@"\s*\{\%\s+if\s+(.+?)\s+\%\}");
		private Regex ifEndTagRegex = new Regex(@"\s*\{\%\s+endif\s+\%\}");
		private Regex elseTagRegex = new Regex(@"\s*\{\%\s+else\s+\%\}");
		private Regex printvarsRegex = new Regex(@"\s*\{\%\s+print_vars\s+\%\}");
		private Regex variableReplacingRegex = new Regex(@"{{\s*(.+?)\s*}}");
		private ContextScriptingListener scriptingListener;

		/// <summary>
		/// Template Constructor
		/// </summary>
		public Template() {
			this.templateContent = "";
		}
	
		/// <summary>
		/// Template Constructor that reads the file with the filename passed in
		/// </summary>
		/// <param name="fileName"></param>
		public Template(string fileName) {
			this.templateContent = System.IO.File.ReadAllText(fileName);
			this.fileName = fileName;
			this.fileAbsolutePath = Path.GetDirectoryName(Path.GetFullPath(fileName));
		}

		/// <summary>
		/// The scripting listener will collect the actions that would normally be embedded in <script></script>
		/// script blocks in a web page in HTML templates. Instead, these actions are processed by targetting
		/// deliverables by different software vendors and everything but mailto, http, and https protocol links
		/// are ignored in the pure HTML rendering case.
		/// </summary>
		/// <returns></returns>
		public ContextScriptingListener GetScriptingListenerFromLastRender() {
			return this.scriptingListener;
		}

		/// <summary>
		/// Take the current context data and substitute them wherever variable references are found
		/// </summary>
		/// <param name="context">Dictionary containing the data to substitute into the template</param>
		/// <returns>a rendered version of the template according to the context</returns>
		public string Render(Context context) {
			// clear the scripting listener for a fresh pass
			this.scriptingListener = new ContextScriptingListener();

			// The caller's context is cloned so that adding the path key never changes the
			// caller's dictionary. The key always holds this template's own directory, even if an
			// including template passed its directory down.
			Context modifiedContext = (Context)context.Clone();
			if (!modifiedContext.ContainsKey(FILE_ABSOLUTE_PATH_KEY)) {
				modifiedContext.Add(FILE_ABSOLUTE_PATH_KEY, this.fileAbsolutePath);
			} else {
				modifiedContext[FILE_ABSOLUTE_PATH_KEY] = this.fileAbsolutePath;
			}

			// Calling the overload with the full content means the for, if and include bodies go
			// through the same pipeline: tags first, then variables, then file references.
			return Render(this.templateContent, modifiedContext);
		}

		/// <summary>
		/// Take the current context data and substitute the variable names with their values
		/// </summary>
		/// <param name="templateSnippet">a string containing the template definition</param>
		/// <param name="context">Dictionary of key names with values</param>
		/// <returns>a rendered version of the template according to the context</returns>
		private string Render(string templateSnippet, Context context) {
			// Tags must run before variable substitution because loops add per-item variables that
			// only exist inside their own rendering.
			String processedTemplate = this.ProcessTags(templateSnippet, context);
			processedTemplate = ReplaceVariables(processedTemplate, context);
			processedTemplate = FixFileReferences(processedTemplate, context);
			return processedTemplate;
		}

		private string GetUpdatedFileReference(string originalPath, Context context) {
			string updatedReference = originalPath;

			if (originalPath.StartsWith("/") || originalPath.StartsWith("\\")) {
				updatedReference = "file:///" + Directory.GetCurrentDirectory().Replace('\\', '/') + "/" + originalPath;
			} else if (!originalPath.StartsWith("http://") && !originalPath.StartsWith("https://") && !originalPath.StartsWith("file:///")) {
				updatedReference = "file:///" + context[FILE_ABSOLUTE_PATH_KEY].ToString().Replace('\\', '/') + "/" + originalPath;
			}

			return updatedReference;

		}


		private string FixFileReferences(string templateSnippet, Context context) {
			StringBuilder sb = new StringBuilder();

			string[] lines;
			lines = templateSnippet.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
			foreach (string line in lines) {
				string newLine = line;

				Match match = linkStyleHref.Match(line);
				if (match.Success) {
					// The link href is resolved like the other file references, so remote and
					// already resolved references are kept as they are.
					newLine = Regex.Replace(line, @"href\="".+?""", @"href=""" + GetUpdatedFileReference(match.Groups[1].Value, context) + @"""");
				}

				match = this.scriptSrc.Match(line);
				if (match.Success) {
					newLine = Regex.Replace(line, @"src\="".+?""", @"src=""" + GetUpdatedFileReference(match.Groups[1].Value, context) + @"""");
				}

				match = this.imgSrc.Match(line);
				if (match.Success) {
					// Each pattern rewrites the original line, so when one line matches several
					// patterns, only the last rewrite is kept.
					newLine = Regex.Replace(line, @"src\="".+?""", @"src=""" + GetUpdatedFileReference(match.Groups[1].Value, context) + @"""");
				}

				match = this.backgroundImageStyle.Match(line);
				if (match.Success) {
					newLine = Regex.Replace(line, @"url\(.+?\)", @"url(" + GetUpdatedFileReference(match.Groups[1].Value, context) + @")");
				}
				sb.AppendLine(newLine);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Process the tags (for loops, includes, etc) in a template snippet
		/// </summary>
		/// <param name="templateSnippet">the snippet to process</param>
		/// <param name="context">variable context</param>
		/// <returns>post processed snippet</returns>
		private string ProcessTags(string templateSnippet, Context context) {
			StringBuilder outputSnippet = new StringBuilder();
			StringBuilder forSnippet = new StringBuilder();

			string[] lines;
			lines = templateSnippet.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

			TagParsingState parsingState = TagParsingState.NORMAL;
			int forLevel = 0;
			int ifLevel = 0;
			String iteratableName = null;
			String itemName = null;
			bool ifEnabled = false;

			foreach (string line in lines) {
				string newLine = line;

				Match match = foreachStartTagRegex.Match(line);
				if (match.Success) {
					// The depth is counted even when already inside a block, so that the matching
					// endfor at depth 0 closes the outer loop.
					forLevel += 1;
					if (parsingState == TagParsingState.NORMAL) {
						parsingState = TagParsingState.FOR_TAG;
						string dynamicVariableName = match.Groups[2].Value;
						object c = GetObjectFromContext(context, dynamicVariableName);
						// The loop source is checked when the for tag is opened, so a wrong type
						// fails before any of the body is buffered.
						if (!(c is ContextList)) {
							throw new ApplicationException("Objects to be iterated need to be a List<ICloneable>: "
								+ dynamicVariableName);
						}
						iteratableName = dynamicVariableName;
						itemName = match.Groups[1].Value;

						newLine = "";
					}
				}

				match = foreachEndTagRegex.Match(line);
				if (match.Success) {
					forLevel -= 1;
					// Nested for tags only move the depth counter. Their lines are buffered
					// unchanged and expanded when ProcessForTag renders the collected body.
					if (forLevel == 0) {
						if (parsingState == TagParsingState.FOR_TAG) {
							newLine = ProcessForTag(forSnippet.ToString(), context, iteratableName, itemName);
							parsingState = TagParsingState.NORMAL;
							forSnippet = new StringBuilder();
						}
					}
				}

				match = includeTagRegex.Match(line);
				if (match.Success) {
					// Includes inside a for or if block are left as text in the buffer and
					// expanded when that body is rendered.
					if (parsingState == TagParsingState.NORMAL) {
						newLine = ProcessIncludeTag(context, match.Groups[1].Value);
					}
				}

				match = ifStartTagRegex.Match(line);
				if (match.Success) {
					ifLevel += 1;
					if (parsingState == TagParsingState.NORMAL) {
						parsingState = TagParsingState.IF_TAG;
						ifEnabled = EvaluateContextBoolean(context, match.Groups[1].Value);
						newLine = "";
					}
				}

				match = ifEndTagRegex.Match(line);
				if (match.Success) {
					ifLevel -= 1;
					if (parsingState == TagParsingState.IF_TAG || parsingState == TagParsingState.ELSE_TAG) {
						// Only the closing endif of the outermost if ends the block; nested
						// if/endif lines stay in the buffer and are processed when the collected
						// body is rendered again.
						if (ifLevel == 0) {
							// The kept branch is rendered recursively, so its tags and variables
							// are processed with the same context. If and for blocks share the
							// forSnippet buffer because only one outer block can be open at a
							// time.
							newLine = Render(forSnippet.ToString(), context);
							forSnippet = new StringBuilder();
							parsingState = TagParsingState.NORMAL;
						}
					}
				}
				match = elseTagRegex.Match(line);
				if (match.Success) {
					// Only an else at nesting depth 1 switches branches; a nested else line is
					// buffered for the inner if to handle on re-render.
					if (parsingState == TagParsingState.IF_TAG && ifLevel == 1) {
						parsingState = TagParsingState.ELSE_TAG;
						newLine = "";
					}
				}

				match = printvarsRegex.Match(line);
				if (match.Success) {
					newLine = "<pre>\n" + context.ToString() + "</pre>";
				}

				// Lines outside any block go straight to output. Inside a for block, every line is
				// buffered. Inside an if block, lines are kept only for the branch selected by
				// ifEnabled, so the other branch is dropped before any of its tags run.
				if (parsingState == TagParsingState.NORMAL) {
					outputSnippet.AppendLine(newLine);
				} else if (parsingState == TagParsingState.FOR_TAG) {
					forSnippet.AppendLine(newLine);
				} else if (parsingState == TagParsingState.IF_TAG && ifEnabled != false) {
					forSnippet.AppendLine(newLine);
				} else if (parsingState == TagParsingState.ELSE_TAG && !ifEnabled) {
					forSnippet.AppendLine(newLine);
				}
			}

			return outputSnippet.ToString();
		}

		/// <summary>
		/// Given a variable name, resolve to a ContextBoolean value and return its value. Throw exception if a
		/// ContextBoolean value cannot be resolved.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="var"></param>
		/// <returns></returns>
		private bool EvaluateContextBoolean(Context context, string var) {
			object c;
			// Dotted names allow exactly one level, such as "a.b", and the outer value must be a
			// ContextDictionary.
			if (var.Contains(".")) {
				String[] parts = var.Split(new char[] { '.' });
				if (parts.Length != 2)
					throw new ApplicationException("Variable dictionary resolution is limited to a single level: " + var);
				c = context[parts[0]];
				if (!(c is ContextDictionary))
					throw new ApplicationException("Dictionary resolutions are limited to ContextDictionary");
				ContextDictionary d = c as ContextDictionary;
				ContextBoolean b = (d[parts[1]] as ContextBoolean);
				if (b == null)
					throw new ApplicationException("If Statements only evaluate on ContextBoolean objects");
				return b.IsTrue;
			} else {
				ContextBoolean b = (context[var] as ContextBoolean);
				if (b == null)
					throw new ApplicationException("If Statements only evaluate on ContextBoolean objects");
				return b.IsTrue;
			}
		}

		private object GetObjectFromContext(Context context, String varName) {
			if (varName.Contains(".")) {
				String[] parts = varName.Split(new char[] { '.' });
				if (parts.Length != 2)
					throw new ApplicationException("Variable dictionary resolution is limited to a single level: " + varName);
				object c = context[parts[0]];
				if (!(c is ContextDictionary))
					throw new ApplicationException("Dictionary resolutions are limited to ContextDictionary");
				ContextDictionary d = c as ContextDictionary;
				return d[parts[1]];
			} else {
				return context[varName];
			}
		}


		/// <summary>
		/// Take an existing dir, a filename, and an extension and pass this to the locale-based resolver.
		/// </summary>
		/// <param name="dir">a directory path</param>
		/// <param name="filename">a filename</param>
		/// <param name="extension">a file extension</param>
		/// <returns>the system path of the most appropriate file given the available locales</returns>
		private String ResolveFilePath(String dir, String filename, String extension) {
			MELDANIXLocale locale = MELDANIXLocale.getGlobalLocale();
			return MELDANIXLocale.getExistingLocaleBasedFile(dir, filename, extension, locale);
		}

		/// <summary>
		/// Given a fileName, find the appropriate file and form a subtemplate. If the file in
		/// question is JavaScript, just include the file's contents in place in the current template.
		/// </summary>
		/// <param name="context">Context for resolving variables</param>
		/// <param name="fileName">File that is specified in the template to include</param>
		/// <returns>the rendered content of the file specified, or the script contents in place</returns>
		private string ProcessIncludeTag(Context context, string fileName) {
			// Assume the file is compatibly encoded.
			String path = context[FILE_ABSOLUTE_PATH_KEY] + "\\" + fileName;
			// Splits at the last dot, since the first group is greedy: "a.b.html" gives root "a.b"
			// and extension ".html". A name with no dot keeps the plain joined path.
			Regex fileNameRegex = new Regex(@"^(.+)(\..+)$");
			Match m = fileNameRegex.Match(fileName);
			if (m.Success) {
				String filenameRoot = m.Groups[1].Value;
				String extension = m.Groups[2].Value;
				path = this.ResolveFilePath(context[FILE_ABSOLUTE_PATH_KEY].ToString(), filenameRoot, extension);
			}

			// JavaScript files are inserted as raw text and are not processed as templates.
			if (path.EndsWith(".js"))
				return File.ReadAllText(path);
			// The included file becomes its own Template, so its links resolve against its own
			// directory. It gets the parent context, and the path key is replaced with the new
			// directory.
			Template sub = new Template(path);
			return sub.Render(context);
		}

		private String ProcessForTag(string templateSnippet, Context context, string iteratableName, string specializedIterationName) {
			ContextList list = (ContextList)GetObjectFromContext(context, iteratableName);
			// The loop context leaves out the list itself. Each iteration adds the item plus
			// "<name>_index" (0, 1, 2…) and "<name>_alternating" (0, 1, 0…) as strings.
			Context loopContext = context.RemoveToClone(iteratableName);

			StringBuilder sb = new StringBuilder();

			int i = 0;

			foreach (ICloneable item in list) {
				Context c = (Context)loopContext.Clone();
				// Add is used, not an indexer, so an item name that is already in the context is
				// not overwritten silently.
				c.Add(specializedIterationName, item);

				c.Add(specializedIterationName + "_index", String.Format("{0}", i));
				c.Add(specializedIterationName + "_alternating", String.Format("{0}", i % 2));


				sb.Append(this.Render(templateSnippet, c));
				i += 1;
			}

			return sb.ToString();
		}

		/// <summary>
		/// Each match replaces every occurrence of the same token text. Any ContextAction value is
		/// recorded with the scripting listener once per match.
		/// </summary>
		private string ReplaceVariables(string templateSnippet, Context context) {
			MatchCollection matches = variableReplacingRegex.Matches(templateSnippet);
			foreach (Match match in matches) {
				string dynamicVariableName = match.Groups[1].Value;
				if (dynamicVariableName.Contains(".")) {
					string[] parts = dynamicVariableName.Split(new char[] { '.' });
					if (parts.Length != 2)
						throw new ApplicationException("Variable dictionary resolution is limited to a single level: " + dynamicVariableName);
					object c = context[parts[0]];
					if (!(c is ContextDictionary))
						throw new ApplicationException("Dictionary resolutions are limited to ContextDictionary");
					ContextDictionary d = c as ContextDictionary;
					templateSnippet = templateSnippet.Replace(match.Groups[0].Value, d[parts[1]].ToString());
					if ((d[parts[1]]) is ContextAction) {
						scriptingListener.AddContextAction((ContextAction)(d[parts[1]]));
					}
				} else {
					templateSnippet = templateSnippet.Replace(match.Groups[0].Value, context[match.Groups[1].Value].ToString());
					if (context[match.Groups[1].Value] is ContextAction) {
						scriptingListener.AddContextAction((ContextAction)(context[match.Groups[1].Value]));
					}
				}
			}
			return templateSnippet;
		}
	}
}
