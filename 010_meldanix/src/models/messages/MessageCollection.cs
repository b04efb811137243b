/*
 * Keeps the application's home-page messages in one shared instance: static panels per category
 * read from XML files, downloaded panels and alerts, and summary messages built from scriptlets.
 * Loading happens on background workers, scriptlet-category observers and asynchronous requests,
 * and each arrival is stored under a lock before the matching callback list fires. A reader calls
 * a Get method with a reload delegate. That delegate is queued and runs once on the next change,
 * so the reader must call Get again to stay subscribed. Dismiss flags filter results at read time,
 * and the group key stops the same message being stored twice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Web;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.controllers.tonopah;
using meldanix.helpers.externalinterfaces;
using meldanix.models.scriptlet;
using meldanix.models.scriptlet.actions;
using meldanix.models.scriptlet.controller;
using meldanix.models.scriptlet.loader;
using meldanix.models.scriptlet.observers;
using meldanix.tonopah;
using log4net;

namespace meldanix.models.messages {
  public class MessageCollection : MessageCollectionInterface {
    /// <summary>
    /// Creates the logger on first use and caches it in the static field at the end of the class,
    /// so later reads return the same logger.
    /// </summary>
    private static ILog log {
      get {
        if (MessageCollection.__log == null)  {
          MessageCollection.__log = LogManager.GetLogger(typeof (MessageCollection));
        }
        return MessageCollection.__log;
      }
    }

    /// <summary>
    /// Builds the single instance inside the lock on locker, so concurrent first callers get one
    /// object. Because the constructor may register scriptlet observers, the first access has that
    /// side effect.
    /// </summary>
    public static MessageCollection Instance {
      get {
        lock (MessageCollection.locker) {
          if (MessageCollection.instance_ == null) {
            MessageCollection.instance_                  = new MessageCollection();
          }
        }
        return MessageCollection.instance_;
      }
    }

    /// <summary>
    /// Optional panels per category, in display order. Entries are added only in AddPanelMessage
    /// and removed only in RemovePanel.
    /// </summary>
    private Dictionary<Category, List<PanelMessage>>       panelMessages         = new Dictionary<Category, List<PanelMessage>>();
    /// <summary>
    /// Non-optional panel messages keyed by group. The first arrival for a group is kept and later
    /// ones are ignored.
    /// </summary>
    private Dictionary<string, PanelMessage>                alertMessages         = new Dictionary<string, PanelMessage>();
    /// <summary>
    /// Summary messages keyed by group, shared by the GetAll methods. Downloaded panels are also
    /// placed here.
    /// </summary>
    private Dictionary<string, ISummarizableMessage>        imsMessages           = new Dictionary<string, ISummarizableMessage>();

    private List<string>                                    loadedCategories      = new List<string>();
    /// <summary>
    /// Names of UBT panels whose download is in flight, reserved by IsCurrentlyDownloading and
    /// released by FinishedDownloading.
    /// </summary>
    private List<string>                                    downloadingMessages   = new List<string>();
    /// <summary>
    /// Names of static panels removed in favour of a downloaded replacement. OnCategoryChanged
    /// skips these so the old panel is not added back.
    /// </summary>
    private List<string>                                    replacedMessages      = new List<string>();
    /// <summary>
    /// Names whose NewMessageViewed handler is already attached, so each message gets the handler
    /// once.
    /// </summary>
    private List<string>                                    newMessageIds         = new List<string>();

    /// <summary>
    /// Each callback list is one-shot: TriggerCallbacks empties it before invoking, so subscribers
    /// must register again.
    /// </summary>
    private List<ExecuteOperationDelegate>                  imsMessageObservers   = new List<ExecuteOperationDelegate>();
    private List<ExecuteOperationDelegate>                  newMessageCallbacks   = new List<ExecuteOperationDelegate>();
    /// <summary>
    /// Keyed by category name and created in LoadCategory. GetPanelMessages and the category
    /// triggers index it directly, so a category must have gone through LoadCategory first.
    /// </summary>
    private Dictionary<string, List<ExecuteCategoryOperationDelegate>>
                                                            panelMessageCallbacks = new Dictionary<string, List<ExecuteCategoryOperationDelegate>>();
    private List<ExecuteOperationDelegate>                  alertMessageCallbacks = new List<ExecuteOperationDelegate>();
    private List<ExecuteOperationDelegate>                  alertStatusObservers  = new List<ExecuteOperationDelegate>();

    /// <summary>
    /// Starts at Optional and changes only in TriggerAlertStatusChange.
    /// </summary>
    private MessageAlertType                                currentAlertStatus    = MessageAlertType.Optional;

    private MessageCollection() {
      if (meldanix.controllers.tonopah.TonopahSettings.Get.GlobalDisplayContent) {
        InitializeIMSObservers();
      }
    }

    /// <summary>
    /// Registers an empty panel list and callback list for the category the first time, then reads
    /// its XML files on a worker thread. A repeat call reloads the files, but AddPanelMessage skips
    /// groups already present, and it adds another pre-start enumeration handler.
    /// </summary>
    public void LoadCategory(Category category, ExecuteOperationDelegate onComplete) {
      if (!panelMessages.ContainsKey(category)) {
        this.panelMessages.Add(category, new List<PanelMessage>());
        this.panelMessageCallbacks.Add(category.Name, new List<ExecuteCategoryOperationDelegate>());
      }

      BackgroundWorker categoryLoader               = new BackgroundWorker();
      categoryLoader.DoWork                        += LoadCategoryImp;
      // RunWorkerCompleted fires even when LoadCategoryImp throws, and the error is not inspected,
      // so the category is marked loaded either way before onComplete runs.
      categoryLoader.RunWorkerCompleted            += delegate(object sender, RunWorkerCompletedEventArgs e) {
        lock (loadedCategories) {
          if (!loadedCategories.Contains(category.Name)) {
            loadedCategories.Add(category.Name);
          }
        }
        if (onComplete != null) {
          onComplete();
        }
      };
      categoryLoader.RunWorkerAsync(category);

      //  Delay loading scriptlets further until after the autoruns have been parsed so trigger evaluation is done.
      //  This will be much easier once the non-simple triggers case is handled.
      MainController.Instance.EnumerationManager.OnPreStartEnumeration += delegate {
        // Runs on each pre-start enumeration: loads the category's scriptlets, then observes the
        // category so that later scriptlet changes merge in through OnCategoryChanged.
        MainController.Instance.ScriptletLoader.LoadCategory(category, null);
        ScriptletCategoryObserver.ObserveCategory("HomePage:" + category.Name, category, delegate {
          this.OnCategoryChanged(category);
        });
      };
    }

    private void LoadCategoryImp(object sender, DoWorkEventArgs e) {
      // The argument is the category passed to RunWorkerAsync. Anything else leaves the worker
      // with nothing to do.
      Category category = e.Argument as Category;
      if (category != null) {
        //  UBT Panels are loaded using this (hard-coded) path. Will probably be using ScriptletController at some point
        string directory                            = Application.StartupPath + "\\scriptlets\\" + category.Path;

        // If the directory is missing, GetFiles throws and the worker ends; the completion handler
        // still marks the category loaded.
        foreach (string scriptletPath in Directory.GetFiles(directory, "*.xml")) {
          PanelMessage messageToAdd;
          try {
            messageToAdd                            = new PanelMessage(scriptletPath, category.Name);
          } catch (PropertyNotYetAvailableException) {
            //  Temporary fix. When UBT panels support more advance analyzers, use ScriptletController/OnReanayze
            log.Debug("Skipping loading " + scriptletPath + " because of the non-simple trigger.");
            // Files that fail to parse are logged and skipped, so one bad file does not stop the
            // rest of the category from loading.
            continue;
          } catch (Exception ex) {
            log.Error("An error occurred while loading " + scriptletPath + ": " + ex.Message);
            continue;
          }

          // Passing false appends, so static panels keep the order of the file listing.
          this.AddPanelMessage(category, messageToAdd, false);
        }
      }
    }

    /// <summary>
    /// Returns true only after the worker for that category has completed, whether or not it
    /// succeeded.
    /// </summary>
    public bool IsCategoryLoaded(string category) {
      lock (loadedCategories) {
        return loadedCategories.Contains(category);
      }
    }

    /// <summary>
    /// Merges the category's loaded scriptlets into its panels. A panel with the same name takes
    /// the new scriptlet; otherwise a new panel is appended. The category's reload callbacks then
    /// fire once.
    /// </summary>
    private void OnCategoryChanged(Category category) {
      foreach(ViewableScriptlet scriptlet in MainController.Instance.ScriptletLoader.GetLoadedCategory(category)) {
        bool found                                  = false;

        lock (replacedMessages) {
          // Leaving through continue also releases the lock. Panels replaced by a download stay
          // out of the list.
          if (replacedMessages.Contains(scriptlet.Name)) continue;
        }

        lock (panelMessages) {
          if (panelMessages.ContainsKey(category)) {
            foreach(PanelMessage panel in panelMessages[category]) {
              if (scriptlet.Name == panel.Name) {
                panel.SetScriptlet(scriptlet.Scriptlet);
                found                               = true;
                break;
              }
            }
          }
        }
        if (!found) {
          // This can still be rejected when another message already holds the same group.
          this.AddPanelMessage(category, new PanelMessage(scriptlet.Scriptlet, category.Name), false);
        }
      }
      this.TriggerCallbacks(category.Name, this.panelMessageCallbacks[category.Name]);
    }

    /// <summary>
    /// Adds the message only when the category is registered and no alert or panel already has its
    /// group. Centering rounds up: with 4 panels the index is 2 + 0 = 2, with 5 it is 2 + 1 = 3,
    /// and with 0 it is 0.
    /// </summary>
    private bool AddPanelMessage(Category category, PanelMessage message, bool center) {
      if (panelMessages.ContainsKey(category) && !this.ContainsPanelMessage(message.Group)) {
        int initialCount;
        int centerIndex;

        lock (panelMessages) {
          initialCount                              = panelMessages[category].Count;
          if (center) {
            centerIndex                             = (initialCount / 2) + (initialCount % 2 == 1 ? 1 : 0);
            panelMessages[category].Insert(centerIndex, message);
          } else {
            panelMessages[category].Add(message);
          }

        }
        return true;
      }
      return false;
    }

    /// <summary>
    /// A group counts as present if it is an alert key or the group of any panel in any category.
    /// </summary>
    private bool ContainsPanelMessage(string group) {
      lock (alertMessages) {
        if (alertMessages.ContainsKey(group)) return true;
      }

      lock (panelMessages) {
        foreach (List<PanelMessage> list in panelMessages.Values) {
          foreach (PanelMessage message in list) {
            if (message.Group == group) return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Registers onReload for the category and returns its panels that are not dismissed. An
    /// unknown category id returns an empty list without registering anything.
    /// </summary>
    public List<PanelMessage> GetPanelMessages(string categoryId, ExecuteCategoryOperationDelegate onReload) {
      List<PanelMessage> messages                   = new List<PanelMessage>();

      Category category                             = Category.Lookup(categoryId);

      if (category != null) {
        this.RegisterCallback(this.panelMessageCallbacks[categoryId], onReload);

        // One dismissal delegate is shared by all panels in this call. It is created lazily, so
        // nothing is created when the category has no panels.
        ExecuteOperationDelegate onMessageDismissed = null;
        lock (panelMessages) {
          if (this.panelMessages.ContainsKey(category)) {
            foreach (PanelMessage panelMessage in panelMessages[category]) {
              string scriptletId                    = panelMessage.Group;
              // The domain id is the prefix joined directly to the panel name, with no separator.
              string domainId                       = "MessageCollection.PanelMessages" + panelMessage.Name;

              if (onMessageDismissed == null) {
                onMessageDismissed                  = delegate {
                  this.TriggerCallbacks(categoryId, panelMessageCallbacks[categoryId]);
                };
              }

              // A true result from DismissFlag.Get leaves the panel out of the returned list.
              if (!DismissFlag.Get(scriptletId, domainId, onMessageDismissed)) {
                messages.Add(panelMessage);
              }
            }
          }
        }
      }

      return messages;
    }

    /// <summary>
    /// Called from the constructor only when GlobalDisplayContent is set. Each observer re-runs the
    /// matching pass below when its category changes.
    /// </summary>
    private void InitializeIMSObservers() {
      ScriptletCategoryObserver.ObserveCategory("HomePage:AIBanner", Category.AIBanner, this.AIBannersChanged);
      ScriptletCategoryObserver.ObserveCategory("HomePage:UBTPanel", Category.UBTPanel, this.UBTPanelsChanged);
      ScriptletCategoryObserver.ObserveCategory("HomePage:Link",     Category.Link,     this.LinksChanged);
    }

    /// <summary>
    /// For each banner whose group is not yet stored, that is not dismissed and that meets the
    /// display threshold, starts a download. The result arrives in OnNewIMSMessageAvailable, which
    /// drops duplicates if two downloads for one group finish.
    /// </summary>
    private void AIBannersChanged() {
      List<ViewableScriptlet> banners               = MainController.Instance.ScriptletLoader.GetLoadedCategory(Category.AIBanner);

      foreach(ViewableScriptlet viewableScriptlet in banners) {
        string scriptletId                          = this.GetViewGroup(viewableScriptlet.Scriptlet);

        if (!this.imsMessages.ContainsKey(scriptletId) && !DismissFlag.Get(scriptletId, null) && TonopahSettings.Get.MeetsQualifications(TonopahThresholdType.DisplayInUI, viewableScriptlet.Scriptlet)) {
          ScriptletMessage message                  = new ScriptletMessage();
          message.DownloadCompleted                += this.OnNewIMSMessageAvailable;
          message.Download(viewableScriptlet.Scriptlet);
        }
      }
    }

    /// <summary>
    /// Same filter as the banner pass, but builds a LinkMessage from the scriptlet before
    /// downloading.
    /// </summary>
    private void LinksChanged() {
      List<ViewableScriptlet> links                 = MainController.Instance.ScriptletLoader.GetLoadedCategory(Category.Link);

      foreach(ViewableScriptlet viewableScriptlet in links) {
        string scriptletId                          = this.GetViewGroup(viewableScriptlet.Scriptlet);

        if (!this.imsMessages.ContainsKey(scriptletId) && !DismissFlag.Get(scriptletId, null) && TonopahSettings.Get.MeetsQualifications(TonopahThresholdType.DisplayInUI, viewableScriptlet.Scriptlet)) {
          LinkMessage message                       = new LinkMessage(viewableScriptlet.Scriptlet);
          message.DownloadCompleted                += this.OnNewIMSMessageAvailable;
          message.Download();
        }
      }
    }

    /// <summary>
    /// Unlike the other passes, this one checks panels and alerts rather than the summary messages.
    /// IsCurrentlyDownloading comes last, so a name is reserved only after the other checks have
    /// passed.
    /// </summary>
    private void UBTPanelsChanged() {
      List<ViewableScriptlet> banners               = MainController.Instance.ScriptletLoader.GetLoadedCategory(Category.UBTPanel);

      foreach(ViewableScriptlet viewableScriptlet in banners) {
        string scriptletId                          = this.GetViewGroup(viewableScriptlet.Scriptlet);

        if (!this.ContainsPanelMessage(scriptletId) && !DismissFlag.Get(scriptletId, null) && !this.IsCurrentlyDownloading(viewableScriptlet.Name)) {
          DownloadMessage(viewableScriptlet.Scriptlet);
        }
      }
    }

    /// <summary>
    /// Test-and-set under one lock: returns true if the name is already reserved; otherwise it
    /// reserves the name and returns false. Only FinishedDownloading releases it.
    /// </summary>
    private bool IsCurrentlyDownloading(string name) {
      lock (downloadingMessages) {
        if (downloadingMessages.Contains(name)) {
          return true;
        } else {
          downloadingMessages.Add(name);
        }
      }
      return false;
    }

    private void FinishedDownloading(string name) {
      lock (downloadingMessages) {
        if (downloadingMessages.Contains(name)) {
          downloadingMessages.Remove(name);
        }
      }
    }

    /// <summary>
    /// Uses the scriptlet's view-group value, or its name when that value is empty, so scriptlets
    /// that share a view-group count as one message.
    /// </summary>
    private string GetViewGroup(Scriptlet scriptlet) {
      string retVal                                 = scriptlet.Value("view-group");
      if (string.IsNullOrEmpty(retVal)) {
        retVal                                      = scriptlet.Name;
      }
      return retVal;
    }

    /// <summary>
    /// Stores the sender under its group on first arrival and then fires the new-message and
    /// summary callbacks. A sender that is not summarizable, or a group already stored, changes
    /// nothing and fires nothing.
    /// </summary>
    private void OnNewIMSMessageAvailable(object sender, EventArgs e) {
      // Suppress non-links for 9.0 release due to business related decision to avoid legal hassles.
      ISummarizableMessage summarizable = sender as ISummarizableMessage;
      if (summarizable is ScriptletMessage && (summarizable as ScriptletMessage).Locations.Count == 0) {
        return;
      }

      // The callbacks are fired outside the lock, so a callback that reads the messages again does
      // not run while the lock is held.
      bool updated                                  = false;
      lock (imsMessages) {
        if (summarizable != null && !imsMessages.ContainsKey(summarizable.Group)) {
          imsMessages.Add(summarizable.Group, summarizable);
          updated                                   = true;
        }
      }
      if (updated) {
        TriggerCallbacks(newMessageCallbacks);      //  For new messages
        TriggerCallbacks(imsMessageObservers);      //  For ims messages
      }
    }

    /// <summary>
    /// Nothing is requested when the scriptlet has no url value. Otherwise the response goes to
    /// OnPanelMessageDownloadedCompleted.
    /// </summary>
    private void DownloadMessage(Scriptlet scriptlet) {
      string url                                    = scriptlet.Value("url");
      if (!String.IsNullOrEmpty(url)) {
        AjaxRequest request                         = new AjaxRequest(url, delegate(string response, System.Net.HttpStatusCode status) {
          this.OnPanelMessageDownloadedCompleted(scriptlet, response);
        }, null, true);
        request.Run();
      }
    }

    /// <summary>
    /// Stops on an empty response or a failed signature check. Otherwise it loads the response into
    /// the scriptlet, builds a panel for the first listed location, and continues in
    /// OnNewPanelMessageAvailable once the content is ready.
    /// </summary>
    private void OnPanelMessageDownloadedCompleted(Scriptlet scriptlet, string response) {
      if (!string.IsNullOrEmpty(response)) {
        if (!CodeSigningHelper.Get.ValidateSignatureFromMessage(scriptlet.Name, response)) {
          return;
        }

        scriptlet.ScriptletController.LoadDownloadedMessage(response);
        PanelMessage panelMessage                   = new PanelMessage(scriptlet, GetCategoryFromLocations(scriptlet.Value("locations")));
        panelMessage.ContentReady                  += this.OnNewPanelMessageAvailable;
        panelMessage.InitializeFromDownload();
      }
    }

    /// <summary>
    /// Takes the first non-empty comma-separated entry, e.g. "Home,News" gives "Home". A null,
    /// empty or all-comma value gives the default category id.
    /// </summary>
    private string GetCategoryFromLocations(string locations) {
      if (!string.IsNullOrEmpty(locations)) {
        string[] parts                              = locations.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length > 0) {
          return parts[0];
        }
      }

      return PanelMessage.DefaultCategoryId;
    }

    /// <summary>
    /// Places optional messages into a category panel list and any other alert type into the
    /// alerts. It then releases the download reservation, adds the message to the summary messages,
    /// and fires the callbacks for whichever list changed.
    /// </summary>
    private void OnNewPanelMessageAvailable(object sender, EventArgs e) {
      PanelMessage panelMessage                     = sender as PanelMessage;

      if (panelMessage.AlertType == MessageAlertType.Optional) {
        Category category                           = Category.Lookup(panelMessage.CategoryId);
        if (category == null) {
          // When the category id is not a known category, it is treated as the name of a static
          // panel to replace. The panel takes that panel's category, or the default category when
          // no name matches.
          category                                  = this.RemovePanel(panelMessage.CategoryId);
          panelMessage.CategoryId                   = category.Name;
        }
        // Downloaded panels are inserted in the middle of the list, not appended like static ones.
        this.AddPanelMessage(category, panelMessage, true);
      } else {
        lock (alertMessages) {
          if (!alertMessages.ContainsKey(panelMessage.Group)) {
            alertMessages.Add(panelMessage.Group, panelMessage);
          }
        }
      }
      FinishedDownloading(panelMessage.Name);

      // The EventArgs are not read, so null is passed. This makes the downloaded panel appear in
      // the summary lists as well.
      this.OnNewIMSMessageAvailable(panelMessage, null);

      if (panelMessage.AlertType == MessageAlertType.Optional) {
        this.TriggerCallbacks(panelMessage.CategoryId, this.panelMessageCallbacks[panelMessage.CategoryId]);
      } else {
        this.TriggerCallbacks(this.alertMessageCallbacks);
      }
    }

    /// <summary>
    /// Finds the first panel whose name matches case-insensitively and removes it. It records the
    /// name in replacedMessages and notifies the panel, then returns the panel's category or the
    /// default when nothing matched.
    /// </summary>
    private Category RemovePanel(string name) {
      PanelMessage panelMessage = null;
      Category category = Category.Lookup(PanelMessage.DefaultCategoryId);

      lock (panelMessages) {
        foreach (var categoryToList in panelMessages) {
          foreach (var message in categoryToList.Value) {
            if (message.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)) {
              category = categoryToList.Key;
              panelMessage = message;
              // This break leaves only the inner loop. The removal happens afterwards so the list
              // is not changed while it is being enumerated.
              break;
            }
          }
          if (panelMessage != null) {
            log.Debug("Removing static UBT panel: " + name);
            categoryToList.Value.Remove(panelMessage);
            break;
          }
        }
      }

      if (panelMessage != null) {
        lock (replacedMessages) {
          replacedMessages.Add(panelMessage.Name);
        }
        panelMessage.OnReplaced();
      }
      return category;
    }

    /// <summary>
    /// Re-runs all three passes. Messages that are already stored, dismissed or still downloading
    /// are skipped by each pass.
    /// </summary>
    public void ReloadIMSContent() {
      this.AIBannersChanged();
      this.UBTPanelsChanged();
      this.LinksChanged();
    }

    /// <summary>
    /// Registers onReload and returns every stored summary message that is not dismissed. Dismissal
    /// wakes the same observer list.
    /// </summary>
    public List<ISummarizableMessage> GetAllIMSMessages(ExecuteOperationDelegate onReload) {
      RegisterCallback(imsMessageObservers, onReload);

      var retVal                                    = new List<ISummarizableMessage>();

      ExecuteOperationDelegate onMessageDismissed   = null;
      lock (imsMessages) {
        foreach (ISummarizableMessage message in imsMessages.Values) {
          string scriptletId                        = message.Group;
          // Uses the same domain as IsMessageASupportMessage, so dismissing from either list hides
          // the message in both.
          string domainId                           = "MessageCollection." + message.Name;

          if (onMessageDismissed == null) {
            onMessageDismissed                      = delegate {
              this.TriggerCallbacks(this.imsMessageObservers);
            };
          }

          if (!DismissFlag.Get(scriptletId, domainId, onMessageDismissed)) {
            retVal.Add(message);
          }
        }
      }

      return retVal;
    }

    /// <summary>
    /// Registers onReload and returns the stored messages that IsMessageASupportMessage accepts.
    /// </summary>
    public List<ISummarizableMessage> GetAllSupportMessages(ExecuteOperationDelegate onReload) {
      RegisterCallback(imsMessageObservers, onReload);

      var retVal                                    = new List<ISummarizableMessage>();

      lock (imsMessages) {
        foreach (ISummarizableMessage message in imsMessages.Values) {
          if (this.IsMessageASupportMessage(message)) {
            retVal.Add(message);
          }
        }
      }

      return retVal;
    }

    /// <summary>
    /// Returns the stored messages flagged as new and not dismissed. The first time a message is
    /// returned, it gets a handler that wakes the new-message callbacks when it is viewed.
    /// </summary>
    public List<ISummarizableMessage> GetAllNewMessages(ExecuteOperationDelegate onReload) {
      RegisterCallback(newMessageCallbacks, onReload);

      var retVal                                    = new List<ISummarizableMessage>();

      ExecuteOperationDelegate onMessageDismissed   = null;

      lock (imsMessages) {
        foreach (ISummarizableMessage message in imsMessages.Values) {
          if (message.IsNew) {
            string scriptletId                      = message.Group;
            string domainId                         = "MessageCollection.New." + message.Name;

            if (onMessageDismissed == null) {
              onMessageDismissed                    = delegate {
                this.TriggerCallbacks(this.newMessageCallbacks);
              };
            }

            if (!DismissFlag.Get(scriptletId, domainId, onMessageDismissed)) {
              retVal.Add(message);
              if (!newMessageIds.Contains(message.Name)) {
                message.NewMessageViewed           += delegate {
                  this.TriggerCallbacks(this.newMessageCallbacks);
                };
                newMessageIds.Add(message.Name);
              }
            }
          }
        }
      }
      return retVal;
    }

    /// <summary>
    /// Also excludes alerts marked remind-me-later, so a postponed alert is hidden without being
    /// dismissed.
    /// </summary>
    public List<PanelMessage> GetAlertMessages(ExecuteOperationDelegate onReload) {
      RegisterCallback(alertMessageCallbacks, onReload);

      var retVal                                    = new List<PanelMessage>();

      ExecuteOperationDelegate onMessageDismissed   = null;
      lock (alertMessages) {
        foreach (PanelMessage message in alertMessages.Values) {
          string scriptletId                        = message.Group;
          string domainId                           = "MessageCollection.Alerts." + message.Name;

          if (onMessageDismissed == null) {
            onMessageDismissed                      = delegate {
              this.TriggerCallbacks(this.alertMessageCallbacks);
            };
          }

          if (!DismissFlag.Get(scriptletId, domainId, onMessageDismissed) && !DismissFlag.IsRemindMeLater(message.Group)) {
            retVal.Add(message);
          }
        }
      }

      return retVal;
    }

    /// <summary>
    /// Returns the cached level; onReload runs once the level next changes.
    /// </summary>
    public MessageAlertType GetCurrentAlertStatus(ExecuteOperationDelegate onReload) {
      this.RegisterCallback(this.alertStatusObservers, onReload);

      return currentAlertStatus;
    }

    /// <summary>
    /// Critical ends the scan at once; Warning is kept unless a Critical follows. For example,
    /// [Optional, Warning] gives Warning, and an empty list gives Optional. Callbacks fire only
    /// when the level differs from the current one.
    /// </summary>
    public void TriggerAlertStatusChange(List<MessageAlertType> currentAlerts) {
      MessageAlertType highestAlertLevel            = MessageAlertType.Optional;

      //  Find the highest alert level
      foreach(MessageAlertType alert in currentAlerts) {
        if (alert == MessageAlertType.Critical) {
          highestAlertLevel                         = MessageAlertType.Critical;
          break;
        } else if (alert == MessageAlertType.Warning) {
          highestAlertLevel                         = MessageAlertType.Warning;
        }
      }

      if (highestAlertLevel != currentAlertStatus) {
        currentAlertStatus                          = highestAlertLevel;
        this.TriggerCallbacks(this.alertStatusObservers);
      }
    }

    /// <summary>
    /// Accepts only optional messages whose Marketing value is not positive and that are not
    /// dismissed in the shared summary domain.
    /// </summary>
    private bool IsMessageASupportMessage(ISummarizableMessage ism) {

      if (ism.AlertType != MessageAlertType.Optional) {
        return false;
      }

      if (ism.Marketing > 0) {
         return false;
      }

      string domainId                               = "MessageCollection." + ism.Name;
      if (DismissFlag.Get(ism.Group, domainId, delegate { this.TriggerCallbacks(imsMessageObservers); })) {
        return false;
      }
      return true;
    }

    /// <summary>
    /// A null delegate is ignored. Duplicates are not checked, so a delegate registered twice runs
    /// twice.
    /// </summary>
    private void RegisterCallback(List<ExecuteOperationDelegate> list, ExecuteOperationDelegate onReload) {
      if (onReload != null) {
        lock (list) {
          list.Add(onReload);
        }
      }
    }

    private void RegisterCallback(List<ExecuteCategoryOperationDelegate> list, ExecuteCategoryOperationDelegate onReload) {
      if (onReload != null) {
        lock (list) {
          list.Add(onReload);
        }
      }
    }

    /// <summary>
    /// Copies the list and clears it under the lock, then invokes the copy outside it. A callback
    /// that registers again lands in the emptied list for the next trigger instead of in the list
    /// being iterated.
    /// </summary>
    private void TriggerCallbacks(List<ExecuteOperationDelegate> callbacks) {
      List<ExecuteOperationDelegate> clonedCallbacks  = null;

      lock (callbacks) {
        clonedCallbacks                             = new List<ExecuteOperationDelegate>(callbacks);
        callbacks.Clear();
      }

      clonedCallbacks.ForEach((ExecuteOperationDelegate f) => { f(); });
    }

    /// <summary>
    /// Same copy-and-clear pattern as above, but passes the category id to each delegate.
    /// </summary>
    private void TriggerCallbacks(string categoryId, List<ExecuteCategoryOperationDelegate> callbacks) {
      List<ExecuteCategoryOperationDelegate> clonedCallbacks = null;

      lock (callbacks) {
        clonedCallbacks                             = new List<ExecuteCategoryOperationDelegate>(callbacks);
        callbacks.Clear();
      }

      clonedCallbacks.ForEach((ExecuteCategoryOperationDelegate f) => { f(categoryId); });
    }

    /// <summary>
    /// Set only in Instance, under locker.
    /// </summary>
    private static volatile MessageCollection       instance_             = null;
    private static object locker                                          = new object();

    private static ILog __log                                             = null;
  }
}
