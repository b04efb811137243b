/*
 * Shows a security action item for a fingerprint reader, built from three system-information
 * flags: reader present, software installed and user enrolled. SetHost keeps the item off the host
 * when no reader is reported, unless configuration forces it to show. The status follows a fixed
 * order: missing software gives Failed, then missing enrollment gives Check, otherwise Passed.
 * SetTemplateData rebuilds the whole template from the same flags. The update delegate is passed
 * to every property lookup and to the refresh button, and when it runs it reapplies the proposed
 * status and redraws the registered containers.
 */
using System;
using System.Collections.Generic;

using PelviMex;
using PelviMex.AddOn;
using PelviMex.Utilities;
using PelviMex.Utilities.AddOn;
using PelviMex.Utilities.AddOn.Text;
using PelviMex.Utilities.AddOn.Navigation;
using PelviMex.AddOns.Templates.Panel;
using PelviMex.AddOns.Jaldalix.Goal;
using PelviMex.AddOns.Categories;
using System.Windows.Forms;
using PelviMex.Actions;
using PelviMex.View;
using PelviMex.AddOns.Templates.ActionItem;
using PelviMex.SystemInformation;
using Microsoft.Win32;
using PelviMex.AddOn.Text;
using Button = PelviMex.Utilities.AddOn.Navigation.Button;

namespace PelviMex.AddOns.Jaldalix.Categories.Security
{
	[AddOn.Dependencies(typeof(FingerprintInfoReady))]
	[AddOn.LogicalCategories(typeof(LogicalCategory<SecurityCategoryType>))]
	[AddOn.Singleton]
	public class FingerprintReaderAddOn : SingletonActionItemBaseWithTemplate, IPriority
	{
		/// <summary>
		/// One callback instance that rebuilds the template from GetProposedStatus and then
		/// redraws. The same object goes to each GetProperty call and to the refresh action.
		/// </summary>
		private PropertyUpdateDelegate update;

		public FingerprintReaderAddOn()
		{
			Priority = 6.003205359557719;
			Label = this.GetLocalizedString("FingerprintReader.title");
			OmitFromLayout = false;
			// Assigned in the constructor because SetHost calls HasReader, which passes this field
			// to GetProperty, before any template is built.
			update = new PropertyUpdateDelegate(delegate()
			{
				this.SetTemplateData(this.GetProposedStatus());
				this.CallRedrawTemplateDelegates();
			});
		}

		#region Display logic code

        /// <summary>
        /// Software is checked first, so a machine with no software reports Failed even when
        /// enrollment is also false. Enrollment only lowers the result to Check once software is
        /// present.
        /// </summary>
        protected override AddOn.ActionItemStatus GetProposedStatus()
		{
			if (!HasSoftware())
			{
				return PelviMex.AddOn.ActionItemStatus.Failed;
			}
			
			if (!IsEnrolled())
			{
				return PelviMex.AddOn.ActionItemStatus.Check;
			}

			return PelviMex.AddOn.ActionItemStatus.Passed;
		}

		/// <summary>
		/// Returning false skips base.SetHost, so the item is not attached. ForceShow bypasses the
		/// reader check.
		/// </summary>
		public override bool SetHost(AddOn.IHost host)
		{
			if (Utilities.Configuration.ForceShow == false && !this.HasReader())
			{
				return false;
			}

			return base.SetHost(host);
		}

		[AddOn.Dependencies(typeof(SystemInformationGathered))]
        public override void AddBodyToContainer(AddOn.IViewContainer viewContainer)
		{
			// Status is set before the container check, so it is assigned even for containers that
			// receive no template.
			if (!HasSoftware())
			{
				Status = PelviMex.AddOn.ActionItemStatus.Failed;
			}
			else if (!IsEnrolled())
			{
				Status = PelviMex.AddOn.ActionItemStatus.Check;
			}
			else
			{
				Status = PelviMex.AddOn.ActionItemStatus.Passed;
			}

			// Only the expander container type gets template data and a redraw registration. Every
			// other container returns here.
			if (PelviMex.MissingInterfaceHandler.GetProcessUniqueId(viewContainer.ViewContainerType) ==
			           "wpfview.views.CustomControls.Expander.AddOnExpanderContainerType")
			{
				SetTemplateData(Status);
			}
			else
			{
				return;
			}

				// Pairs the container with its SetTemplate result, so that
				// CallRedrawTemplateDelegates in the update delegate can redraw it.
				templateData.AddRedrawTemplateDelegate(viewContainer, viewContainer.SetTemplate(templateData));
		}

        protected override void SetTemplateData( AddOn.ActionItemStatus proposedStatus)
		{
			this.Status = proposedStatus;

			templateData.TemplateType = typeof(ActionItemTemplate);

			templateData.ImagePaths = new List<string>()
			{
				Application.StartupPath + @"\Images\scriptlets\backgrounds\FingerprintReader.png"	
			};

			templateData.TextBlocks = new List<IBlock>()
			{
				new TextBlock()
				{
					Paragraphs = new List<IParagraph>()
					{					
						Paragraph.GetSimpleParagraph(GetLocalizedString("FingerprintReader.description"))
					}
				}
			};

            // Warnings are added independently. With no software and no enrollment, both messages
            // appear, plus the first one if no install path is found. With everything in place,
            // the list is empty but is still stored as one entry.
            List<IParagraph> lists = new List<IParagraph>();

            if (!HasEvritraWelcome())
            {
                lists.Add(new Paragraph()
                {
                    Spans = new List<ISpan>()
                    {
                        new Span()
                        {
                            Text = "Evritra Welcome is not installed on your system. Evritra Welcome is required for accurately determining Fingerprint Software status.",
                            Color = new PelviMex.View.Color(255, 0, 0),
                        }
                    }
                });
            }

			if (!HasSoftware())
			{
				lists.Add(new Paragraph()
				{
					Spans = new List<ISpan>()
					{
						new Span()
						{
							Text = GetLocalizedString("FingerprintReader.error.notinstalled"),
							Color = new PelviMex.View.Color(255, 0, 0),
						}
					}
				});
			}

			if (!IsEnrolled())
			{
				lists.Add(new Paragraph()
				{
					Spans = new List<ISpan>()
					{
						new Span()
						{
							Text = GetLocalizedString("FingerprintReader.error.notenrolled"),
							Color = new PelviMex.View.Color(255, 0, 0),
						}
					}
				});
			}

			templateData.Lists = new List<IParagraph[]>()
			{
				lists.ToArray()
			};

			templateData.Tables = new List<IParagraph[][]>()
			{
				new IParagraph[][]
				{
					new IParagraph[]
					{
						Paragraph.GetSimpleBoldParagraph(GetLocalizedString("FingerprintReader.label.rowone")),
						Paragraph.GetSimpleParagraph(GetLocalizedString("FingerprintReader.result.rowone"))
					},
					new IParagraph[]
					{
						Paragraph.GetSimpleBoldParagraph(GetLocalizedString("FingerprintReader.label.rowtwo")),
						Paragraph.GetSimpleParagraph(GetStatus())
					}
				}
			};

            // Exactly one of launch or install is added, followed by refresh, so the array always
            // holds two buttons.
            List<IViewNavigationLink> navigationLinks = new List<IViewNavigationLink>();

			// Launch needs the Evritra Welcome path; when the registry has none, the path passed
			// is an empty string.
			if (HasSoftware())
			{
				navigationLinks.Add(new Button(GetFormatedEnglishString("FingerprintReader.button.launchapp"))
				                  	{
				                  		Label = GetLocalizedString("FingerprintReader.button.launchapp"),
				                  		Action = Core.Instance.ActionFactory.CreateShowEvritraFingerprintSoftware(GetEvritraWelcomePath())
				                  	});
			}
			else
			{
				navigationLinks.Add(new Button(GetFormatedEnglishString("FingerprintReader.button.installapp"))
				                  	{
				                  		Label = GetLocalizedString("FingerprintReader.button.installapp"),
				                  		Action = Core.Instance.ActionFactory.CreateLaunchWebPage("proxy://f5b7f670-2a3d-012d-b978-12313d01e201")
				                  	});
			}

			// The update delegate is wrapped as an ExecuteOperationDelegate and handed to the
			// fingerprint info request.
			navigationLinks.Add(new Button(GetFormatedEnglishString("FingerprintReader.refresh.information"))
			                  	{
			                  		Label = GetLocalizedString("FingerprintReader.refresh.information"),
			                  		Action = Core.Instance.ActionFactory.CreateRequestFingerprintInfoUpdate(new ExecuteOperationDelegate(update))
			                  	});
			
			templateData.NavigationLinks = new List<IViewNavigationLink[]>()
			{
				navigationLinks.ToArray()
			};
		}

		#endregion


		#region System information checks

		/// <summary>
		/// Each check lowercases the property and compares it with "true". So "True" passes, and
		/// any other value, including an empty string, counts as false.
		/// </summary>
		private bool HasReader()
		{
			return (Core.Instance.SystemInformation.GetProperty("FingerprintReaderAvailable", update, false).ToLower() == "true");
		}

		private bool HasSoftware()
		{
			return (Core.Instance.SystemInformation.GetProperty("FingerprintReaderSoftwareInstalled", update, false).ToLower() == "true");
		}

		private bool IsEnrolled()
		{
			return (Core.Instance.SystemInformation.GetProperty("FingerprintReaderEnrolled", update, false).ToLower() == "true");
		}


		/// <summary>
		/// Follows the status order: not-installed wins. For example, software false with enrolled
		/// true still reads as not installed.
		/// </summary>
		private string GetStatus()
		{
			if (!HasSoftware())
			{
				return GetLocalizedString("FingerprintReader.status.notinstalled");
			}

			if (IsEnrolled())
			{
				return GetLocalizedString("FingerprintReader.status.enrolled");
			}

			return GetLocalizedString("FingerprintReader.status.notenrolled");
		}

		/// <summary>
		/// Tries the native registry view first, then the Wow6432Node view that 32-bit software
		/// uses on 64-bit Windows. Registry.GetValue gives null for a missing key and "" for a
		/// missing value, and IsNullOrEmpty catches both, so callers get "" and never null.
		/// </summary>
		private string GetEvritraWelcomePath()
		{
			string evritraWelcomePath = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Evritra\EvritraWelcome", @"InstallPath", "");

			if (string.IsNullOrEmpty(evritraWelcomePath))
			{
				evritraWelcomePath = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Wow6432Node\Evritra\EvritraWelcome", @"InstallPath", "");
			}

			if (string.IsNullOrEmpty(evritraWelcomePath))
			{
				return "";
			}

			return evritraWelcomePath;
		}

        /// <summary>
        /// True only when one of the two registry locations holds a non-empty InstallPath.
        /// </summary>
        private bool HasEvritraWelcome()
        {
            return (!string.IsNullOrEmpty(GetEvritraWelcomePath()));
        }

		#endregion 
	}
}
