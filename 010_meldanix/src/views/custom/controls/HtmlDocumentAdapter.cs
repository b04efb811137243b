/*
 * Exposes a WinForms HtmlDocument through IHtmlDocument. Each member reads from or calls into the
 * wrapped document. The body-based members reach through document.Body, so callers can check
 * HasBody first. Html and Focus use the first element that their tag lookup returns.
 */
using System.Drawing;
using System.Windows.Forms;

namespace meldanix.views.custom.controls {
	public class HtmlDocumentAdapter : IHtmlDocument {
		readonly HtmlDocument document;

		public HtmlDocumentAdapter(HtmlDocument document) {
			this.document = document;
		}

		public bool HasBody {
			get { return document.Body != null; }
		}

		public string Html {
			get { return document.GetElementsByTagName("html")[0].OuterHtml; }
		}

		public Rectangle BodyScrollRectangle {
			get { return document.Body.ScrollRectangle; }
		}

		public string BodyInnerText {
			get { return document.Body.InnerText; }
		}

		public event HtmlElementEventHandler Click {
			add { document.Click += value; }
			remove { document.Click -= value; }
		}

		public void OpenNew(bool replaceInHistory) {
			document.OpenNew(replaceInHistory);
		}

		public void Write(string text) {
			document.Write(text);
		}

		public void InvokeScript(string scriptName, object[] args) {
			document.InvokeScript(scriptName, args);
		}

		public void Focus() {
			document.GetElementsByTagName("BODY")[0].Focus();
		}
	}
}
