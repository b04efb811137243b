/*
 * Looks up named configuration strings for the "cui" module and turns them into typed values. Each
 * static accessor builds a fresh AppSetting, and its constructor runs one lookup. That lookup
 * calls MainController.Instance.EnsureProperCustomerVariant(), then tries an optional data-store
 * override key, then falls back to Resource.getSetting. All of this runs inside the shared
 * ConcurrentLock. A value that is found is stored in the instance's value field, which the
 * conversion getters (numeric, bool, enum, string, color and image) then interpret. A missing key
 * is logged but still yields an instance whose value is null. A few accessors return null, a bool,
 * a Color, a string or a list instead of an AppSetting.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using meldanix.controllers;
using meldanix.interfaces;
using PelviMex;
using appupdatercommon.CoreLanguage.Data;



namespace meldanix.models.properties
{
    /// <summary>
    /// Both constructors are private, so every instance comes from this class's own accessors. The
    /// value field is set only by the instance GetSettingImp, which runs right after construction,
    /// so an instance's value never changes after it is handed out.
    /// </summary>
    public class AppSetting
    {
        /// <summary>
        /// Receives warnings when a numeric getter cannot parse the value. It also receives errors
        /// for missing keys in the constructor, for unrecognised colors and for data-store
        /// failures.
        /// </summary>
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(AppSetting));

        //-------------------------------------------------------------------------------------
        //  INSTANCE VARIABLES
        //-------------------------------------------------------------------------------------
        private string value;

        #region CONCURRENT LOCK ------------------- -------------------

        /// <summary>
        /// This lock is shared by every instance and every static lookup. Each call to the static
        /// GetSettingImp runs its whole body through DoConcurrently on this one object.
        /// </summary>
        private static readonly ConcurrentLock ConcurrentLock = new ConcurrentLock();

        /// <summary>
        /// Freezes the shared lock. Every setting lookup goes through that same lock, so whatever
        /// the frozen lock does to later DoConcurrently calls also applies to every AppSetting read
        /// made after this call.
        /// </summary>
        public static void SignalShutdown()
        {
            ConcurrentLock.FreezeConcurrentAccess();
        }

        #endregion

        public enum RegistryStorageSetting
        {
            Ignore,
            Read,
            Write,
        }

        //-------------------------------------------------------------------------------------
        //  STATIC FIELDS
        //-------------------------------------------------------------------------------------
        #region Utility Methods

        private const string ModuleName = "cui";

        /// <summary>
        /// Each accessor in this group creates a new AppSetting on every read, so each access
        /// repeats the full lookup: the customer-variant check, the lock and the resource query.
        /// Nothing is cached here. If the key is absent, the constructor logs an error and the
        /// caller still gets an instance whose value is null. That null makes BoolValue false and
        /// StringValue null.
        /// </summary>
        public static AppSetting PROXY_FAILURE_SUPPORT_LINK { get { return new AppSetting("proxy.failure.support.link"); } }

        public static AppSetting PAGEHISTORY_MODE { get { return new AppSetting("pagehistory.mode"); } }

        public static AppSetting ADDONS_TO_EXCLUDE { get { return new AppSetting("addons.to.exclude"); } }

        /// <summary>
        /// Wait times, counts and similar settings stay strings until a numeric getter parses them.
        /// A value that fails with a FormatException comes back as 0, so a bad entry looks the same
        /// as a real 0.
        /// </summary>
        public static AppSetting REFRESH_THREAD_WAIT_TIME { get { return new AppSetting("refresh.thread.wait.time"); } }

        public static AppSetting COLLECT_DETAILED_INFORMATION { get { return new AppSetting("collect.detailed.information"); } }

        public static AppSetting APPLICATION_ICON { get { return new AppSetting("application.icon"); } }

        public static AppSetting RMA_UPLOAD_URL { get { return new AppSetting("rma.upload.url"); } }

        public static AppSetting BATTERY_UPDATE_URL { get { return new AppSetting("battery.update.url"); } }

        public static AppSetting IMS_SUPPORTED_COUNTRIES { get { return new AppSetting("ims.supported.countries"); } }

        public static AppSetting TONOPAH_ADDONDOWNLOAD_ENABLE { get { return new AppSetting("tonopah.addondownload.enable"); } }

        public static AppSetting TONOPAH_TRACKINGMANAGER_WINDOW_ENABLE { get { return new AppSetting("tonopah.trackingmanager.window.enable"); } }

        public static AppSetting TONOPAH_TRACKINGMANAGER_TRIGGER_ELAPSED { get { return new AppSetting("tonopah.trackingmanager.trigger.elapsed"); } }

        public static AppSetting TONOPAH_TRACKINGMANAGER_ENABLE { get { return new AppSetting("tonopah.trackingmanager.enable"); } }

        public static AppSetting TONOPAH_TRACKINGMANAGER_UPLOAD_ON_NEXT_LAUNCH { get { return new AppSetting("tonopah.trackingmanager.upload.on.next.launch"); } }

        public static AppSetting TONOPAH_LOAD_CONSENT_FROM_REGISTRY { get { return new AppSetting("tonopah.load.consent.from.registry"); } }

        public static AppSetting TONOPAH_CONSENT_REGISTRY_ROOT { get { return new AppSetting("tonopah.consent.registry.root"); } }

        public static AppSetting TONOPAH_LOAD_CONSENT_FROM_XML { get { return new AppSetting("tonopah.load.consent.from.xml"); } }

        public static AppSetting TONOPAH_CONSENT_XML_FILE { get { return new AppSetting("tonopah.consent.xml.file"); } }

        public static AppSetting TONOPAH_CONSENT_XML_UPLOAD_VALUE { get { return new AppSetting("tonopah.consent.xml.upload.value"); } }

        /// <summary>
        /// The key text puts "win10" before "value", in a different order from the property name.
        /// Search by the exact key string when tracing where the resource defines it.
        /// </summary>
        public static AppSetting TONOPAH_CONSENT_XML_UPLOAD_VALUE_WIN_10 { get { return new AppSetting("tonopah.consent.xml.upload.win10.value"); } }

        public static AppSetting TONOPAH_CONSENT_XML_DOWNLOAD_VALUE { get { return new AppSetting("tonopah.consent.xml.download.value"); } }

        public static AppSetting TONOPAH_SIGNING_PROTECTED_KEY_URL { get { return new AppSetting("tonopah.signing.protected.key.url"); } }

        /**
         * A boolean indicating if the uiguid.txt value should be reset when the datastore guid is found to be different.
         */
        public static AppSetting CLOBBER_TXT_GUID_WITH_DATASTORE { get { return new AppSetting("clobber.txt.guid.with.datastore"); } }

        /**
         * Set to false to prevent the GUID being set from the root datastore.
         */
        public static AppSetting USE_GUID_FROM_ROOT_DATASTORE { get { return new AppSetting("use.guid.from.root.datastore"); } }

        public static AppSetting WARRANTY_TRANSFORM_URL { get { return new AppSetting("warranty.transform.url"); } }

        /// <summary>
        /// Like every accessor here, this reads the setting afresh on each access. Two reads can
        /// disagree if the underlying resource or customer variant changes between them.
        /// </summary>
        public static AppSetting LOAD_CONSENT_OPTIONS_ON_STARTUP { get { return new AppSetting("load.consent.options.on.startup"); } }

        public static AppSetting SETTINGS_STORED_PER_USER { get { return new AppSetting("settings.stored.per.user"); } }

        public static AppSetting TOOLBOXREMOTE_DEVICETOKEN_LENGTH { get { return new AppSetting("toolboxremote.devicetoken.length"); } }

        public static AppSetting TOOLBOXREMOTE_ENABLED { get { return new AppSetting("toolboxremote.enabled"); } }

        // First check for an override value and then fallback to the default
        public static AppSetting AUTOMATIC_OPT_IN { get { return new AppSetting("use.automatic.opt.in", "use.automatic.opt.in.override"); } }

        public static AppSetting APPLICATION_UPGRADE_URL { get { return new AppSetting("application.upgrade.url"); } }

        public static AppSetting USE_APPLICATION_UPDATE { get { return new AppSetting("use.application.update"); } }

        public static AppSetting UPDATE_SILENTLY_FROM_DAILY_SCAN { get { return new AppSetting("update.silently.from.daily.scan"); } }

        public static AppSetting BACKGROUND_APPLICATION_UPDATE_PROMPTS { get { return new AppSetting("background.application.update.prompts"); } }

        public static AppSetting SHOW_INTERNETACCESS { get { return new AppSetting("show.internetaccess"); } }

        public static AppSetting SHOW_PRIVACY_DIALOG_ONE_TIME_ONLY { get { return new AppSetting("show.privacy.dialog.one.time.only"); } }

        public static AppSetting SHOW_PRIVACY_DIALOG_ON_PROXY { get { return new AppSetting("show.privacy.dialog.on.proxy"); } }

        public static AppSetting MAIN_PAGE_STYLE { get { return new AppSetting("main.page.style"); } }

        public static AppSetting USE_ESSENTIALS_FOOTER { get { return new AppSetting("use.essentials.footer"); } }

        /// <summary>
        /// The key prefix "touch.mode" does not match the TOUCHUI property prefix. Lookups use only
        /// the key text.
        /// </summary>
        public static AppSetting TOUCHUI_HELP_TREE_ICON_SIZE { get { return new AppSetting("touch.mode.help.tree.icon.size"); } }

        public static AppSetting TOUCHUI_HELP_TREE_ITEM_HEIGHT { get { return new AppSetting("touch.mode.help.tree.item.height"); } }

        /// <summary>
        /// If read through ColorValue, a color entry may be a known color name such as "Red" or at
        /// least six hex digits in RRGGBB order. Anything else makes ColorValue log an error and
        /// throw an ApplicationException.
        /// </summary>
        public static AppSetting COLOR_BACKCOLOR { get { return new AppSetting("color.backcolor"); } }

        public static AppSetting COLOR_HELPMENU_FORECOLOR { get { return new AppSetting("color.helpmenu.forecolor"); } }

        public static AppSetting COLOR_FORECOLOR_TEXT { get { return new AppSetting("color.forecolor.text"); } }

        public static AppSetting COLOR_FORECOLOR_TEXT_TITLE { get { return new AppSetting("color.forecolor.text.title"); } }

        public static AppSetting COLOR_FORECOLOR_LINK { get { return new AppSetting("color.forecolor.link"); } }

        public static AppSetting COLOR_FORECOLOR_LINK_TITLE { get { return new AppSetting("color.forecolor.link.title"); } }

        public static AppSetting COLOR_FORECOLOR_LINK_ACTIVE { get { return new AppSetting("color.forecolor.link.active"); } }

        public static AppSetting COLOR_FORECOLOR_LINK_DISABLED { get { return new AppSetting("color.forecolor.link.disabled"); } }

        public static AppSetting COLOR_FORECOLOR_TEXT_DIALOG { get { return new AppSetting("color.forecolor.text.dialog"); } }

        public static AppSetting COLOR_FORECOLOR_LINK_DIALOG { get { return new AppSetting("color.forecolor.link.dialog"); } }

        public static AppSetting COLOR_FORECOLOR_LINK_ACTIVE_DIALOG { get { return new AppSetting("color.forecolor.link.active.dialog"); } }

        public static AppSetting COLOR_FORECOLOR_LINK_DISABLED_DIALOG { get { return new AppSetting("color.forecolor.link.disabled.dialog"); } }

        public static AppSetting DLG_PRIVACY_POLICY_BACK_COLOR { get { return new AppSetting("dlg.privacy.policy.back.color"); } }

        public static AppSetting CUSTOM_RENDER_CONTEXT_MENU { get { return new AppSetting("custom.render.context.menu"); } }

        /// <summary>
        /// Sizes are stored as text and parsed with the invariant culture. For FloatValue or
        /// DoubleValue, "11.5" gives 11.5, but "11,5" is read with the comma as a thousands
        /// separator and gives 115.
        /// </summary>
        public static AppSetting FONT_TEXT_SIZE_HEADER_1 { get { return new AppSetting("font.text.size.header.1"); } }

        public static AppSetting FONT_TEXT_SIZE_HEADER_2 { get { return new AppSetting("font.text.size.header.2"); } }

        public static AppSetting FONT_TEXT_SIZE_HEADER_3 { get { return new AppSetting("font.text.size.header.3"); } }

        public static AppSetting FONT_TEXT_SIZE_HEADER_4 { get { return new AppSetting("font.text.size.header.4"); } }

        public static AppSetting FONT_TEXT_SIZE_NORMAL { get { return new AppSetting("font.text.size.normal"); } }

        public static AppSetting FONT_TEXT_SIZE_SMALL_1 { get { return new AppSetting("font.text.size.small.1"); } }

        public static AppSetting FONT_TEXT_SIZE_SMALL_2 { get { return new AppSetting("font.text.size.small.2"); } }

        public static AppSetting FONT_TEXT_SIZE_SMALL_3 { get { return new AppSetting("font.text.size.small.3"); } }

        public static AppSetting FONT_TEXT_FAMILY_NORMAL { get { return new AppSetting("font.text.family.normal"); } }

        public static AppSetting FONT_TEXT_FAMILY_TITLE { get { return new AppSetting("font.text.family.title"); } }

        public static AppSetting FONT_TEXT_FAMILY_IMPACT { get { return new AppSetting("font.text.family.impact"); } }

        public static AppSetting FONT_LINK_ALWAYS_UNDERLINE { get { return new AppSetting("font.link.always.underline"); } }

        /// <summary>
        /// A style name like this one is plain text. Read through EnumValue&lt;T&gt;, it must match
        /// a member name of T with exact case, while a missing key gives default(T).
        /// </summary>
        public static AppSetting BUTTON_FLATSTYLE { get { return new AppSetting("button.flatstyle"); } }

        public static AppSetting BUTTON_FLATSTYLE_BORDERCOLOR { get { return new AppSetting("button.flatstyle.bordercolor"); } }

        public static AppSetting BUTTON_FLATSTYLE_MOUSEOVERCOLOR { get { return new AppSetting("button.flatstyle.mouseovercolor"); } }

        public static AppSetting BUTTON_FLATSTYLE_MOUSEDOWNCOLOR { get { return new AppSetting("button.flatstyle.mousedowncolor"); } }

        public static AppSetting BUTTON_FLATSTYLE_BACKCOLOR { get { return new AppSetting("button.flatstyle.backcolor"); } }

        public static AppSetting PROFILER_DIFFS_ENABLED { get { return new AppSetting("profiler.diffs.enabled"); } }

        public static AppSetting PROFILER_PROFILEPATH { get { return new AppSetting("profiler.profilePath"); } }

        public static AppSetting PROFILER_RESTRICT_CURRENT_LOCALE { get { return new AppSetting("profiler.restrict.current.locale"); } }

        public static AppSetting PROFILER_OOBE_KEY_NAME { get { return new AppSetting("profiler.oobe.key.name"); } }

        public static AppSetting ALERTS_TIMEOUT_VISTA_SMART { get { return new AppSetting("alerts.timeout.vista.smart"); } }

        public static AppSetting ALERTS_TIMEOUT_VISTA_MEMORY { get { return new AppSetting("alerts.timeout.vista.memory"); } }

        public static AppSetting ALERTS_SHOW_ENGINEALERT { get { return new AppSetting("alerts.show.enginealert"); } }

        public static AppSetting ALERTS_SHOW_MODAL_MESSAGE { get { return new AppSetting("alerts.show.modal.message"); } }

        public static AppSetting ALERTS_FILTER_ONLY_HARDWARE_AND_DRIVER { get { return new AppSetting("alerts.filter.only.hardware.and.driver"); } }

        public static AppSetting ALERTS_PROMPT_ON_DISMISS { get { return new AppSetting("alerts.prompt.on.dismiss"); } }

        public static AppSetting ALERTS_SHOW_SAVECLOSEPROMPT { get { return new AppSetting("alerts.show.savecloseprompt"); } }

        public static AppSetting COLOR_TESTROW_BACKCOLOR { get { return new AppSetting("color.testrow.backcolor"); } }

        public static AppSetting COLOR_TESTROW_DIALOG_BACKCOLOR { get { return new AppSetting("color.testrow.dialog.backcolor"); } }

        public static AppSetting COLOR_TESTROW_BACKCOLOR_ALT { get { return new AppSetting("color.testrow.backcolor.alt"); } }

        public static AppSetting COLOR_TESTROW_DIALOG_BACKCOLOR_ALT { get { return new AppSetting("color.testrow.dialog.backcolor.alt"); } }

        /// <summary>
        /// These keys start with "colors." even though the property names start with COLOR_. Only
        /// the key string matters for the lookup.
        /// </summary>
        public static AppSetting COLOR_SYSINFO_ROW_BACKCOLOR { get { return new AppSetting("colors.sysinfo.row.backcolor"); } }

        public static AppSetting COLOR_SYSINFO_ROW_BACKCOLOR_ALT { get { return new AppSetting("colors.sysinfo.row.backcolor.alt"); } }

        public static AppSetting COLOR_SYSINFO_CATEGORY_HEAD_BACKCOLOR { get { return new AppSetting("colors.sysinfo.category.head.backcolor"); } }

        public static AppSetting COLOR_SYSINFO_CATEGORY_BODY_BACKCOLOR { get { return new AppSetting("colors.sysinfo.category.body.backcolor"); } }

        public static AppSetting COLOR_SYSINFO_LOGS_ROW_BACKCOLOR { get { return new AppSetting("colors.sysinfo.logs.row.backcolor"); } }

        public static AppSetting COLOR_SYSINFO_LOGS_ROW_BACKCOLOR_ALT { get { return new AppSetting("colors.sysinfo.logs.row.backcolor.alt"); } }

        public static AppSetting COLOR_SYSINFO_LOGS_CATEGORY_HEAD_BACKCOLOR { get { return new AppSetting("colors.sysinfo.logs.category.head.backcolor"); } }

        public static AppSetting COLOR_SYSINFO_LOGS_CATEGORY_BODY_BACKCOLOR { get { return new AppSetting("colors.sysinfo.logs.category.body.backcolor"); } }

        public static AppSetting COLOR_SYSINFO_LOGS_CATEGORY_HEAD_FORECOLOR { get { return new AppSetting("colors.sysinfo.logs.category.head.forecolor"); } }

        public static AppSetting COLOR_SYSINFO_LOGS_CATEGORY_BODY_FORECOLOR { get { return new AppSetting("colors.sysinfo.logs.category.body.forecolor"); } }

        public static AppSetting SHOW_MULTIPASS_SELECTION { get { return new AppSetting("show.multipass.selection"); } }

        public static AppSetting SHOW_FULL_TEST_BUTTON { get { return new AppSetting("show.full.test.button"); } }

        public static AppSetting SHOW_ADVANCED_TEST_BUTTON { get { return new AppSetting("show.advanced.test.button"); } }

        public static AppSetting SHOW_CUSTOMER_ERROR_CODES { get { return new AppSetting("show.customer.error.codes"); } }

        public static AppSetting SHOW_TEST_EVENT_CODES { get { return new AppSetting("show.test.event.codes"); } }

        public static AppSetting SHOW_CONTACTSUPPORT { get { return new AppSetting("show.contactsupport"); } }

        public static AppSetting SHOW_CONTACTSUPPORT_TIPTYPE { get { return new AppSetting("show.contactsupport.tiptype"); } }

        public static AppSetting SHOW_SAVE_BUTTON_ON_RESULTS_PAGE { get { return new AppSetting("show.save.button.on.results.page"); } }

        public static AppSetting SHOW_SYSINFO_IN_SCRIPTRESULT { get { return new AppSetting("show.sysinfo.in.scriptresult"); } }

        public static AppSetting COLORS_TESTRESULT_PASS { get { return new AppSetting("colors.testresult.pass"); } }

        public static AppSetting COLORS_TESTRESULT_FAIL { get { return new AppSetting("colors.testresult.fail"); } }

        public static AppSetting COLORS_TESTRESULT_CANNOTRUN { get { return new AppSetting("colors.testresult.cannotrun"); } }

        public static AppSetting COLORS_TESTRESULT_TESTINGINPROGRESS { get { return new AppSetting("colors.testresult.testinginprogress"); } }

        public static AppSetting COLORS_TESTRESULT_USERABORTED { get { return new AppSetting("colors.testresult.useraborted"); } }

        public static AppSetting COLORS_TESTRESULT_NA { get { return new AppSetting("colors.testresult.na"); } }

        /// <summary>
        /// Read through the image getters, a stored value of NULL or a missing key returns a null
        /// image without calling ImageManager.
        /// </summary>
        public static AppSetting IMAGES_TESTRESULT_PASS { get { return new AppSetting("images.testresult.pass"); } }

        public static AppSetting IMAGES_TESTRESULT_FAIL { get { return new AppSetting("images.testresult.fail"); } }

        public static AppSetting IMAGES_TESTRESULT_CANNOTRUN { get { return new AppSetting("images.testresult.cannotrun"); } }

        public static AppSetting IMAGES_TESTRESULT_TESTINGINPROGRESS { get { return new AppSetting("images.testresult.testinginprogress"); } }

        public static AppSetting IMAGES_TESTRESULT_USERABORTED { get { return new AppSetting("images.testresult.useraborted"); } }

        public static AppSetting IMAGES_TESTRESULT_NA { get { return new AppSetting("images.testresult.na"); } }

        public static AppSetting IMAGES_TESTROW_HELP { get { return new AppSetting("images.testrow.help"); } }

        public static AppSetting IMAGES_SPLASH { get { return new AppSetting("images.splash"); } }

        public static AppSetting IMAGES_USE_DYNAMIC { get { return new AppSetting("images.use.dynamic"); } }

        public static AppSetting REGISTRY_BASEDIRECTORY { get { return new AppSetting("registry.baseDirectory"); } }

        public static AppSetting REGISTRY_UPDATES { get { return new AppSetting("registry.updates"); } }

        public static AppSetting CUI_PRIVACY_POLICY_URL { get { return new AppSetting("cui.privacy.policy"); } }

        public static AppSetting SHOW_HELP_REMOTEASSISTANCE { get { return new AppSetting("show.help.remoteassistance"); } }

        public static AppSetting SHOW_WINDOWS_HELPANDSUPPORT { get { return new AppSetting("show.windows.help.and.support"); } }

        public static AppSetting SHOW_HELP_PRIVACYNOTICE { get { return new AppSetting("show.help.privacynotice"); } }

        public static AppSetting SHOW_HELP_CHECK_FOR_UPDATES { get { return new AppSetting("show.help.check.for.updates"); } }

        /// <summary>
        /// URL entries are best read through StringValue, which passes the text through unchanged
        /// unless it is exactly NULL or EMPTY.
        /// </summary>
        public static AppSetting URL_FORUMS { get { return new AppSetting("url.forums"); } }

        public static AppSetting URL_SUPPORT { get { return new AppSetting("url.support"); } }

        public static AppSetting URL_DOWNLOADS { get { return new AppSetting("url.downloads"); } }

        public static AppSetting URL_FAQ { get { return new AppSetting("url.faq"); } }

        public static AppSetting URL_SELF_DIAG { get { return new AppSetting("url.self.diag"); } }

        public static AppSetting SHOW_WINDOWS_SUPPORT { get { return new AppSetting("show.windows.support"); } }

        public static AppSetting APP_REMOTE_ASSISTANCE { get { return new AppSetting("application.remote.assistance.file"); } }

        public static AppSetting SHOW_VERSION_IN_TITLE { get { return new AppSetting("show.version.in.title"); } }

        public static AppSetting PROMPT_ON_EXIT { get { return new AppSetting("prompt.on.exit"); } }

        public static AppSetting AUTOSAVE_FILE_LOCATION { get { return new AppSetting("autosave.file.location"); } }

        public static AppSetting SHOW_WRITABLE_MEDIA_WARNING { get { return new AppSetting("show.writable.media.warning"); } }

        public static AppSetting BACKGROUND_SETTING_STYLE { get { return new AppSetting("background.setting.style"); } }

        public static AppSetting LINKPANEL_ENABLED_BUTTONS { get { return new AppSetting("linkpanel.enabled.buttons"); } }

        public static AppSetting SHOW_SINGLE_INSTANCE_MESSAGE { get { return new AppSetting("show.single.instance.message"); } }

        public static AppSetting STARTUP_PAGE { get { return new AppSetting("startup.page"); } }

        public static AppSetting DASHBOARD { get { return new AppSetting("dashboard"); } }

        public static AppSetting PERSIST_ACTIONS { get { return new AppSetting("persist.actions.value"); } }

        public static AppSetting INCLUDE_TEST_DESCRIPTION_IN_TEST_LOG_FILE_NAME { get { return new AppSetting("include.test.description.in.test.log.file.name"); } }

        public static AppSetting ALLOW_RC_TESTING { get { return new AppSetting("allow.rc.testing"); } }

        public static AppSetting DETECT_REMOTE_CONTROL { get { return new AppSetting("detect.remote.control"); } }

        public static AppSetting PNC_SHOW_FAILED_TESTS_FIRST { get { return new AppSetting("pnc.show.failed.tests.first"); } }

        /// <summary>
        /// This accessor passes an override key, so the data store's "default.script.name.override"
        /// entry wins whenever that key exists, even if its value is empty. The resource value is
        /// used only when the override key is absent or the data-store read throws.
        /// </summary>
        public static AppSetting DEFAULT_SCRIPT_NAME { get { return new AppSetting("default.script.name", "default.script.name.override"); } }

        public static AppSetting PREENUMERATION_NAME { get { return new AppSetting("preenumeration.name"); } }

        public static AppSetting TASKBAR_JUMPLIST_ENABLE { get { return new AppSetting("taskbar.jumplist.enable"); } }

        public static AppSetting APPLICATION_SHORTCUT_FILE { get { return new AppSetting("application.shortcut.file"); } }

        public static AppSetting START_MENU_FOLDER { get { return new AppSetting("start.menu.folder"); } }

        public static AppSetting SHOW_SYSINFO_TEST_LINKS { get { return new AppSetting("show.sysinfo.test.links"); } }

        public static AppSetting TOOLBAR_SHOW_ON_LAUNCH { get { return new AppSetting("toolbar.show.on.launch"); } }

        public static AppSetting BSOD_DETECTION_NUMBEROFDAYS { get { return new AppSetting("bsod.detection.numberofdays"); } }

        public static AppSetting ENABLE_TRAY_BY_DEFAULT { get { return new AppSetting("enable.tray.by.default"); } }

        public static AppSetting WAIT_FOR_PROPERTY_RETRIEVAL_ON_EXIT { get { return new AppSetting("wait.for.property.retrieval.on.exit"); } }

        public static AppSetting PROGRESSDIALOG_MIN_MESSAGETIME { get { return new AppSetting("progressdialog.min.messagetime"); } }

        public static AppSetting PROGRESSDIALOG_MAX_MESSAGETIME { get { return new AppSetting("progressdialog.max.messagetime"); } }

        public static AppSetting SAVE_LOGS_AFTER_RUN { get { return new AppSetting("save.logs.after.run"); } }

        public static AppSetting SAVE_TEST_LOGS_DIRECTORY { get { return new AppSetting("save.test.logs.directory"); } }

        public static AppSetting SAVE_UI_LOGS_DIRECTORY { get { return new AppSetting("save.ui.logs.directory"); } }

        public static AppSetting SAVE_LOGS_FORMAT { get { return new AppSetting("save.logs.format"); } }

        public static AppSetting SAVE_ROLLINGHISTORY_FILENAME { get { return new AppSetting("save.rollinghistory.filename"); } }

        public static AppSetting PATH_BURNIN_SCRIPTS { get { return new AppSetting("path.burnin.scripts"); } }

        public static AppSetting UTILITY_MODULE_NOTDIAGNOSTICMODULES { get { return new AppSetting("utility.module.notdiagnosticmodules"); } }

        public static AppSetting HELP_ROUNDROBIN_NAVIGATION { get { return new AppSetting("help.roundrobin.navigation"); } }

        public static AppSetting COLOR_HELP_SEARCHWORD_HIGHLIGHT { get { return new AppSetting("color.help.searchword.highlight"); } }

        public static AppSetting HELP_USE_ROOTLESS_GENERICHELP { get { return new AppSetting("help.use.rootless.generichelp"); } }

        public static AppSetting HELP_USE_PARENT_FOR_CATEGORIES { get { return new AppSetting("help.use.parent.for.categories"); } }

        public static AppSetting PERFORMANCE_USE_THUMB_SCROLL { get { return new AppSetting("performance.use.thumb.scroll"); } }

        public static AppSetting CAT_VARIANT_LIST { get { return new AppSetting("cat.variant.list"); } }

        public static AppSetting ZIP_SIGNING_FILE_SHARE { get { return new AppSetting("zip.signing.file.share"); } }

        public static AppSetting ZIP_SIGNING_FILE_SHARE_REJECTED { get { return new AppSetting("zip.signing.file.share.rejected"); } }

        public static AppSetting ZIP_SIGNING_FILE_SHARE_SIGNED { get { return new AppSetting("zip.signing.file.share.signed"); } }

        public static AppSetting SCHEDULED_TASKS { get { return new AppSetting("scheduled.tasks"); } }

        public static AppSetting USE_SCHEDULED_TASKS { get { return new AppSetting("use.scheduled.tasks"); } }

        public static AppSetting ENABLE_DATAUPLOAD_TASK { get { return new AppSetting("enable.dataupload.task"); } }

        public static AppSetting ENABLE_DAILY_TASK { get { return new AppSetting("enable.daily.task"); } }

        public static AppSetting ENABLE_SCHEDULED_TASK_BY_DEFAULT { get { return new AppSetting("enable.scheduled.task.by.default"); } }

        public static AppSetting DAILY_TASK_TIMEOUT { get { return new AppSetting("daily.task.timeout"); } }

        public static AppSetting ODE_ALERT_LOAD_TIMEOUT { get { return new AppSetting("ode.alert.load.timeout"); } }

        public static AppSetting ON_DEMAND_TASK { get { return new AppSetting("on.demand.task"); } }

        public static AppSetting USE_UAC_LAUNCH { get { return new AppSetting("use.uac.launch"); } }

        /// <summary>
        /// The key carries a longer dotted prefix than the property name suggests. Match on the key
        /// string, not the name.
        /// </summary>
        public static AppSetting BACKGROUNDMON_COUNTDOWN_SECONDS { get { return new AppSetting("software.melvato.backgroundmon.countdown"); } }

        /// <summary>
        /// Unlike the plain accessors, this property returns null when the key is absent, and it
        /// logs nothing. Callers can therefore tell "not configured" apart from a configured value.
        /// It uses the parameterless constructor so that a miss does not trigger the constructor's
        /// error log.
        /// </summary>
        public static AppSetting DELAY_PROFILER_DIFFS
        {
            get
            {
                const string settingKey = "delay.profiler.diffs";
                var appSetting = new AppSetting();
                var found = appSetting.GetSettingImp(settingKey);
                // A fresh instance's value is still null after a failed lookup. Returning null
                // instead of that instance is what signals the miss.
                return !found ? null : appSetting;
            }
        }

        public static AppSetting DISKSCANNER_ENABLED { get { return new AppSetting("diskscanner.enabled"); } }

        /// <summary>
        /// Same null-on-miss pattern as DELAY_PROFILER_DIFFS, with no error logged when the key is
        /// absent.
        /// </summary>
        public static AppSetting PROFILER_DIFFS_SEPARATE_THREAD
        {
            get
            {
                var appSetting = new AppSetting();
                var found = appSetting.GetSettingImp("profiler.diffs.separate.thread");
                return !found ? null : appSetting;
            }
        }

        public static AppSetting SETTINGS_ENABLED_PANES { get { return new AppSetting("settings.enabled.panes"); } }

        public static AppSetting SETTINGS_APPUPDATE_EXTENDED { get { return new AppSetting("settings.applicationupdates.extended"); } }

        /// <summary>
        /// This key uses mixed case, unlike most keys here. It is passed to the resource lookup
        /// exactly as written.
        /// </summary>
        public static AppSetting BACKGROUNDMON_CUSTOM_MESSAGE_LOCATION { get { return new AppSetting("BackgroundMon.dialog.customCustomerApplicationMessageLocation"); } }

        // diskscan categories
        public static AppSetting DRIVESPACE_BACKGROUND_COLOR { get { return new AppSetting("drivespace.background.color"); } }

        /// <summary>
        /// An extension list is stored as a single string. This class does not split it, so the
        /// reader decides its separator.
        /// </summary>
        public static AppSetting DRIVESPACE_PIECAT_PICTURES_EXT { get { return new AppSetting("drivespace.piecat.pictures.ext"); } }

        public static AppSetting DRIVESPACE_PIECAT_MUSIC_EXT { get { return new AppSetting("drivespace.piecat.music.ext"); } }

        public static AppSetting DRIVESPACE_PIECAT_PROG_EXT { get { return new AppSetting("drivespace.piecat.prog.ext"); } }

        public static AppSetting DRIVESPACE_PIECAT_WIN_EXT { get { return new AppSetting("drivespace.piecat.win.ext"); } }

        public static AppSetting DRIVESPACE_PIECAT_VIDEO_EXT { get { return new AppSetting("drivespace.piecat.video.ext"); } }

        public static AppSetting DRIVESPACE_PIECAT_WEB_EXT { get { return new AppSetting("drivespace.piecat.web.ext"); } }

        public static AppSetting DRIVESPACE_PIECAT_DOCS_EXT { get { return new AppSetting("drivespace.piecat.docs.ext"); } }

        public static AppSetting DRIVESPACE_PIECAT_COMP_EXT { get { return new AppSetting("drivespace.piecat.compressed.ext"); } }

        public static AppSetting DRIVESPACE_PIECAT_CDIMAGES_EXT { get { return new AppSetting("drivespace.piecat.cdimages.ext"); } }

        public static AppSetting DRIVESPACE_PIECAT_PICTURES_COLOR { get { return new AppSetting("drivespace.piecat.pictures.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_MUSIC_COLOR { get { return new AppSetting("drivespace.piecat.music.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_PROG_COLOR { get { return new AppSetting("drivespace.piecat.prog.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_WIN_COLOR { get { return new AppSetting("drivespace.piecat.win.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_VIDEO_COLOR { get { return new AppSetting("drivespace.piecat.video.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_WEB_COLOR { get { return new AppSetting("drivespace.piecat.web.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_DOCS_COLOR { get { return new AppSetting("drivespace.piecat.docs.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_COMP_COLOR { get { return new AppSetting("drivespace.piecat.compressed.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_CDIMAGES_COLOR { get { return new AppSetting("drivespace.piecat.cdimages.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_UNSCANNED_COLOR { get { return new AppSetting("drivespace.piecat.unscanned.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_OTHER_COLOR { get { return new AppSetting("drivespace.piecat.other.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_FREESPACE_COLOR { get { return new AppSetting("drivespace.piecat.freespace.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_RECYCLEBIN_COLOR { get { return new AppSetting("drivespace.piecat.recyclebin.color"); } }

        public static AppSetting DRIVESPACE_PIECAT_BACKUP_COLOR { get { return new AppSetting("drivespace.piecat.backup.color"); } }

        // treemap colors
        public static AppSetting DRIVESPACE_TREEMAP_COLORS { get { return new AppSetting("drivespace.treemap.colors"); } }

        public static AppSetting PIE_LABEL_COLOR { get { return new AppSetting("pie.label.color"); } }

        public static AppSetting PIE_LABEL_FOCUS_COLOR { get { return new AppSetting("pie.label.focus.color"); } }

        /// <summary>
        /// The override key is checked in the data store first. A present override entry replaces
        /// the resource value for this setting.
        /// </summary>
        public static AppSetting OPTICAL_EJECT_AFTER_SCRIPT_FINISHES { get { return new AppSetting("optical.eject.after.script.finishes", "optical.eject.after.script.finishes.override"); } }

        public static AppSetting SAVE_REFERENCES_TO_MESSAGEBOX_OBJECTS { get { return new AppSetting("save.references.to.messagebox.objects"); } }

        // feedback url
        public static AppSetting SEND_FEEDBACK_URL { get { return new AppSetting("send.feedback.url"); } }

        public static AppSetting PRECACHE_PAGES { get { return new AppSetting("precache.pages"); } }

        public static AppSetting EXIT_ON_ENDSESSION { get { return new AppSetting("exit.on.endsession"); } }

        public static AppSetting WRITE_LAUNCH_PRODUCT_STRING_ON_REGISTRY { get { return new AppSetting("write.launch.product.string.on.registry"); } }

        public static AppSetting PIPE_OPEN_PCDISRUNNING { get { return new AppSetting("pipe.open.pcdisrunning"); } }

        public static AppSetting ACTION_ITEMS_ARE_MESSAGES { get { return new AppSetting("action.items.are.messages"); } }

        public static AppSetting AERO_CHECK_CHIPSETS { get { return new AppSetting("aero.check.chipsets"); } }

        public static AppSetting ALERTS_BLINK_COUNT { get { return new AppSetting("alerts.blink.count"); } }

        public static AppSetting ALERT_HOMEPAGE_ANIMATION_COUNT { get { return new AppSetting("alert.homepage.animation.count"); } }

        public static AppSetting ALERT_HOMEPAGE_ANIMATION_ENABLED { get { return new AppSetting("alert.homepage.animation.enabled"); } }

        public static AppSetting APPLICATION_OVERLAY_ICON { get { return new AppSetting("application.overlay.icon"); } }

        public static AppSetting BANNER_IMAGE_TYPE { get { return new AppSetting("banner.image.type"); } }

        public static AppSetting COLOR_ALERTSHEADER_LINK { get { return new AppSetting("color.alertsheader.link"); } }

        public static AppSetting COLOR_CPANEL_BODY_BACKCOLOR { get { return new AppSetting("color.cpanel.body.backcolor"); } }

        public static AppSetting COLOR_CPANEL_BODY_FORECOLOR { get { return new AppSetting("color.cpanel.body.forecolor"); } }

        public static AppSetting COLOR_CPANEL_BODY_LINKCOLOR { get { return new AppSetting("color.cpanel.body.linkcolor"); } }

        public static AppSetting COLOR_HEADER_BACKCOLOR { get { return new AppSetting("color.header.backcolor"); } }

        public static AppSetting COLOR_HEADER_FADE_BACKCOLOR { get { return new AppSetting("color.header.fade.backcolor"); } }

        public static AppSetting COLOR_SCANREPORTTIMELINE_ALTERNATE { get { return new AppSetting("color.scanreporttimeline.alternate"); } }

        public static AppSetting COLOR_SCANREPORTTIMELINE_OUTLINE { get { return new AppSetting("color.scanreporttimeline.outline"); } }

        public static AppSetting COLOR_SCANREPORTTIMELINE_REGULAR { get { return new AppSetting("color.scanreporttimeline.regular"); } }

        public static AppSetting COLOR_SCANREPORTTIMELINE_SELECTED { get { return new AppSetting("color.scanreporttimeline.selected"); } }

        public static AppSetting COLOR_SYSTEM_SUMMARY { get { return new AppSetting("color.system.summary"); } }

        public static AppSetting COLOR_TESTROW_FORECOLOR_TEXT { get { return new AppSetting("color.testrow.forecolor.text"); } }

        public static AppSetting COLOR_TESTROW_FORECOLOR_TEXT_ALT { get { return new AppSetting("color.testrow.forecolor.text.alt"); } }

        public static AppSetting COLOR_TESTROW_PROGRESSBAR_FORECOLOR { get { return new AppSetting("color.testrow.progressbar.forecolor"); } }

        public static AppSetting COLOR_TESTROW_PROGRESS_FORECOLOR { get { return new AppSetting("color.testrow.progress.forecolor"); } }

        public static AppSetting CONTROL_BREADCRUMB_STYLE { get { return new AppSetting("control.breadcrumb.style"); } }

        public static AppSetting CREATE_BOOTABLE_MEDIA_LINK { get { return new AppSetting("create.bootable.media.link"); } }

        public static AppSetting DISABLE_AERO_CHECKS { get { return new AppSetting("disable.aero.checks"); } }

        public static AppSetting DRAW_HORIZON_ON_BUTTON_LINKPANEL { get { return new AppSetting("draw.horizon.on.button.linkpanel"); } }

        public static AppSetting ENABLE_WARRANTY_CHECK { get { return new AppSetting("enable.warranty.check"); } }

        public static AppSetting FIRST_RUN_COVERFLOW_SLIDE { get { return new AppSetting("first.run.coverflow.slide"); } }

        public static AppSetting HEADER_SYSINFO_SPECIFICATION { get { return new AppSetting("header.sysinfo.specification"); } }

        public static AppSetting HELP_CONTACTUS_URL { get { return new AppSetting("help.contactus.url"); } }

        public static AppSetting HOMEPAGE_ELEMENT_HEIGHT { get { return new AppSetting("homepage.element.height"); } }

        public static AppSetting HOMEPAGE_ELEMENT_WIDTH { get { return new AppSetting("homepage.element.width"); } }

        public static AppSetting HOMEPAGE_ENABLED_MESSAGES { get { return new AppSetting("homepage.enabled.messages"); } }

        public static AppSetting HOMEPAGE_WELCOME_LINKS { get { return new AppSetting("homepage.welcome.links"); } }

        public static AppSetting HOMEPAGE_WELCOME_LINK_TIMER_INTERVAL { get { return new AppSetting("homepage.welcome.link.timer.interval"); } }

        public static AppSetting IMAGES_HEADER_LEFTBANNER { get { return new AppSetting("images.header.leftbanner"); } }

        public static AppSetting IMAGES_HEADER_RIGHTBANNER { get { return new AppSetting("images.header.rightbanner"); } }

        public static AppSetting IMAGES_HEADER_RIGHTBANNER_RTL { get { return new AppSetting("images.header.rightbanner.rtl"); } }

        public static AppSetting IMAGES_HOMEPAGE_CORNER { get { return new AppSetting("images.homepage.corner"); } }

        public static AppSetting IMAGES_POWEREDBY_LOGO { get { return new AppSetting("images.poweredby.logo"); } }

        public static AppSetting IMAGES_SUPPORT_AND_UTILITIES_ICON { get { return new AppSetting("images.support.and.utilities.icon"); } }

        public static AppSetting IMAGES_TESTROW_HELP_FOCUSED { get { return new AppSetting("images.testrow.help.focused"); } }

        public static AppSetting IS_ZALVOLOR { get { return new AppSetting("is.zalvolor"); } }

        public static AppSetting LAYOUT_ADD_FIRST_ROWSTYLE { get { return new AppSetting("layout.add.first.rowstyle"); } }

        public static AppSetting LINKPANEL_SCRIPTACTION { get { return new AppSetting("linkpanel.scriptaction"); } }

        public static AppSetting MESSAGE_VIEWED_INTERVAL { get { return new AppSetting("message.viewed.interval"); } }

        public static AppSetting PAGE_THEME { get { return new AppSetting("page.theme"); } }

        public static AppSetting PERFANDCONF_INCLUDE_SYSTEMHEALTH { get { return new AppSetting("perfandconf.include.systemhealth"); } }

        public static AppSetting PERFANDCONF_INCLUDE_SYSTEMSECURITY { get { return new AppSetting("perfandconf.include.systemsecurity"); } }

        public static AppSetting REFRESH_BUTTON_VISIBLE { get { return new AppSetting("refresh.button.visible"); } }

        public static AppSetting SHOW_CUSTOMER_INTEGRATION_UPLOAD { get { return new AppSetting("show.customer.integration.upload"); } }

        public static AppSetting SHOW_ERF_FOR_REMOTE_ASSISTANCE { get { return new AppSetting("show.erf.for.remote.assistance"); } }

        public static AppSetting SHOW_EVENTS_LINK_FOR_TEST_RESULTS { get { return new AppSetting("show.events.link.for.test.results"); } }

        public static AppSetting SHOW_HEADER_VERSION { get { return new AppSetting("show.header.version"); } }

        public static AppSetting SHOW_HELPANDSUPPORT_TIPS { get { return new AppSetting("show.helpandsupport.tips"); } }

        public static AppSetting SHOW_HELP_CONTACTUS { get { return new AppSetting("show.help.contactus"); } }

        public static AppSetting SHOW_HELP_VERSIONINFORMATION { get { return new AppSetting("show.help.versioninformation"); } }

        public static AppSetting SHOW_PRODUCT_SERIAL_NUMBER { get { return new AppSetting("show.product.serial.number"); } }

        public static AppSetting SHOW_SCRIPTRESULT_SENDFEEDBACK { get { return new AppSetting("show.scriptresult.sendfeedback"); } }

        public static AppSetting SHOW_SYSINFO_DETAILED_TREE { get { return new AppSetting("show.sysinfo.detailed.tree"); } }

        public static AppSetting SHOW_SYSTEM_TEST_LINK { get { return new AppSetting("show.system.test.link"); } }

        public static AppSetting SUPPORT_URL { get { return new AppSetting("support.url"); } }

        public static AppSetting SYSINFO_SHOW_FEEDBACK_ON_HEADER { get { return new AppSetting("sysinfo.show.feedback.on.header"); } }

        public static AppSetting SYSTEM_SUMMARY_STYLE_ADDPADDING { get { return new AppSetting("system.summary.style.addpadding"); } }

        public static AppSetting SYSTEM_TRAY_EXIT_ON_POP { get { return new AppSetting("system.tray.exit.on.pop"); } }

        public static AppSetting SYSTEM_TRAY_SHOW_ICON { get { return new AppSetting("system.tray.show.icon"); } }

        public static AppSetting TABBEDLINKPANEL_BACK_COLOR { get { return new AppSetting("tabbedlinkpanel.back.color"); } }

        public static AppSetting THEME_COLOR_BACKGROUND { get { return new AppSetting("theme.color.background"); } }

        public static AppSetting TONOPAH_SERVER_POLL_INTERVAL { get { return new AppSetting("tonopah.server.poll.interval"); } }

        public static AppSetting TONOPAH_WARRANTY { get { return new AppSetting("tonopah.warranty"); } }

        public static AppSetting TOOLBAR_POPUP_BALLOOONS { get { return new AppSetting("toolbar.popup.ballooons"); } }

        public static AppSetting UPDATE_EXTERNAL_SUMMARY_FILE { get { return new AppSetting("update.external.summary.file"); } }

        public static AppSetting UPDATE_SCRIPTLET_SUMMARY_FILE { get { return new AppSetting("update.scriptlet.summary.file"); } }

        public static AppSetting UPGRADE_WARRANTY_LINK { get { return new AppSetting("upgrade.warranty.link"); } }

        public static AppSetting URL_CHECK_INTERNET_IS_CONNECTED { get { return new AppSetting("url.check.internet.is.connected"); } }

        public static AppSetting URL_POWERBY_LOGO { get { return new AppSetting("url.powerby.logo"); } }

        public static AppSetting URL_SUPPORT_AND_DOWNLOADS { get { return new AppSetting("url.support.and.downloads"); } }

        public static AppSetting URL_TRACKING_DB { get { return new AppSetting("url.tracking.db"); } }

        public static AppSetting URL_WEB_SUPPORT { get { return new AppSetting("url.web.support"); } }

        public static AppSetting USE_BLACK_GLOWING_BUTTON { get { return new AppSetting("use.black.glowing.button"); } }

        /// <summary>
        /// Returns the converted bool directly. A missing key leaves value null, and BoolValue
        /// matches only three spellings of true, so the result is then false.
        /// </summary>
        public static bool USE_TONOPAH { get { return new AppSetting("use.tonopah").BoolValue; } }

        public static AppSetting WINDOW_SKINNABLE_STYLE_SPECIAL { get { return new AppSetting("window.skinnable.style.special"); } }

        public static AppSetting WRITE_RESULTS_IN_REAL_TIME { get { return new AppSetting("write.results.in.real.time"); } }

        /// <summary>
        /// Converts immediately, so a value that is neither a known color name nor hex text throws
        /// an ApplicationException at the point where this property is read.
        /// </summary>
        public static Color ColorsHomePageTab { get { return new AppSetting("colors.homepage.tab").ColorValue; } }

        /// <summary>
        /// StringValue applies the sentinels here. A stored NULL or a missing key gives null, and a
        /// stored EMPTY gives "".
        /// </summary>
        public static string HighPriorityScriptletList { get { return new AppSetting("highpriority.scriptlet.list").StringValue; } }

        /// <summary>
        /// Splits the stored text on commas, trims each piece and passes it to Category.Lookup. For
        /// example, "A, B" becomes "A" and "B", giving two lookups in the stored order. An EMPTY
        /// value becomes "", which splits into one empty piece and so makes a single Lookup("").
        /// </summary>
        public static System.Collections.Generic.List<meldanix.models.scriptlet.Category> RunModeScriptletTesting { get { return new AppSetting("runmode.scriptlet.testing").StringValue.Split(',').Select(name => meldanix.models.scriptlet.Category.Lookup(name.Trim())).ToList(); } }

        public static AppSetting DUMP_STRING_REQUESTS { get { return new AppSetting("dump.string.requests"); } }

        /// <summary>
        /// This looks up a caller-supplied key in the "cui" module without an override key. On a
        /// miss it returns false with a null out value and logs nothing, which makes it the quiet
        /// way to probe optional keys.
        /// </summary>
        public static bool TryGetAppSetting(string key, out AppSetting appSetting)
        {
            appSetting = new AppSetting();
            // The instance GetSettingImp fills value only on success, so the instance is returned
            // only when it actually holds a found value.
            if (appSetting.GetSettingImp(key))
                return true;
            appSetting = null;
            return false;
        }

        #endregion



        #region Conversion Methods

        /// <summary>
        /// Parses the raw value with the invariant culture. For example, "42" gives 42 and " 42 "
        /// also gives 42, because surrounding white space is allowed. Text such as "4.2" or "1,000"
        /// raises a FormatException, which is logged as a warning and turned into 0. Only
        /// FormatException is caught here; any other exception from int.Parse reaches the caller.
        /// </summary>
        public int IntValue
        {
            get
            {
                try
                {
                    return int.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
                }
                catch (FormatException e)
                {
                    LOG.Warn(e.ToString());
                }
                return 0;
            }
        }

        /// <summary>
        /// Follows the same pattern as IntValue for unsigned 32-bit values, returning 0 after
        /// logging a FormatException.
        /// </summary>
        public uint UIntValue
        {
            get
            {
                try
                {
                    return uint.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
                }
                catch (FormatException e)
                {
                    LOG.Warn(e.ToString());
                }
                return 0;
            }
        }

        /// <summary>
        /// Follows the same pattern as IntValue with the 64-bit range, so values beyond int's range
        /// but within long's parse normally.
        /// </summary>
        public long LongValue
        {
            get
            {
                try
                {
                    return long.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
                }
                catch (FormatException e)
                {
                    LOG.Warn(e.ToString());
                }
                return 0;
            }
        }

        /// <summary>
        /// Parses with the invariant culture, where "." is the decimal point and "," is a group
        /// separator. For example, "2.5" gives 2.5, while "2,5" gives 25. A FormatException is
        /// logged and yields 0.
        /// </summary>
        public double DoubleValue
        {
            get
            {
                try
                {
                    return double.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
                }
                catch (FormatException e)
                {
                    LOG.Warn(e.ToString());
                }
                return 0;
            }
        }

        /// <summary>
        /// Has the same parsing rules as DoubleValue with single precision. "2,5" also gives 25
        /// here.
        /// </summary>
        public float FloatValue
        {
            get
            {
                try
                {
                    return float.Parse(value, CultureInfo.InvariantCulture.NumberFormat);
                }
                catch (FormatException e)
                {
                    LOG.Warn(e.ToString());
                }
                return 0;
            }
        }

        /// <summary>
        /// Reads the raw value, not StringValue, so the NULL and EMPTY sentinels get no special
        /// handling. Only a missing key returns default(T). Enum.Parse is case-sensitive and
        /// accepts member names or numeric text, and an unknown name throws ArgumentException. For
        /// RegistryStorageSetting, "Read" gives Read, "read" throws, and a missing key gives
        /// Ignore, the zero member.
        /// </summary>
        public T EnumValue<T>()
        {
            if (value == null)
                return default(T);
            return (T)Enum.Parse(typeof(T), value);
        }

        /// <summary>
        /// Compares the raw value against exactly three spellings of true. Anything else gives
        /// false, including "tRUE", "yes", "1" and a null value from a missing key.
        /// </summary>
        public bool BoolValue
        {
            get
            {
                return value == "true" || value == "TRUE" || value == "True";
            }
        }

        /// <summary>
        /// Translates two sentinel strings so the resource can express null and empty text: exactly
        /// "NULL" gives null and exactly "EMPTY" gives "". The match is case-sensitive, so "null"
        /// is returned as the text "null". A missing key returns null because value was never set.
        /// </summary>
        public string StringValue
        {
            get
            {
                switch (value)
                {
                    case "NULL":
                        return null;
                    case "EMPTY":
                        return "";
                    default:
                        return value;
                }
            }
        }

        /// <summary>
        /// Tries a color name first, then falls back to hex.
        /// </summary>
        public Color ColorValue
        {
            get
            {
                // Color.FromName gives a color whose IsKnownColor is false when the name is
                // unknown, so hex text reaches the next step instead of failing here.
                var color = Color.FromName(StringValue);
                if (color.IsKnownColor)
                    return color;
                try
                {
                    // Takes the first six characters as RRGGBB and prefixes "FF" for a fully
                    // opaque alpha. For example, "1A2B3C" becomes "FF1A2B3C", which
                    // Convert.ToInt32 reads as a negative int; FromArgb splits that into alpha
                    // 255, red 0x1A, green 0x2B and blue 0x3C. Characters after the sixth are
                    // ignored, so "1A2B3C80" gives the same color. Text shorter than six
                    // characters, or text containing a '#', fails and falls to the catch.
                    int argb = Convert.ToInt32(("FF" + StringValue.Substring(0, 6)), 16);
                    return Color.FromArgb(argb);
                }
                catch
                {
                    LOG.Error(StringValue + " is not a valid RGB string value or Color Name");
                    // Any failure in the hex path is logged with the offending text and rethrown
                    // as an ApplicationException. There is no fallback color.
                    throw new ApplicationException("Color value is not recognized.");
                }
            }
        }

        /// <summary>
        /// Checks StringValue rather than the raw value, so both a stored NULL and a missing key
        /// return null without calling ImageManager. A stored EMPTY passes "" on to
        /// ImageManager.GetImage.
        /// </summary>
        public Image ImageValue
        {
            get
            {
                if (StringValue != null)
                {
                    return ImageManager.GetImage(StringValue);
                }
                return null;
            }
        }

        /// <summary>
        /// Follows ImageValue's null handling but asks ImageManager for the 16-pixel variant. The
        /// 24, 32, 48 and 64 getters below differ only in which ImageManager method they call.
        /// </summary>
        public Image Image16Value
        {
            get
            {
                if (StringValue != null)
                {
                    return ImageManager.GetImage16(StringValue);
                }
                return null;
            }
        }

        public Image Image24Value
        {
            get
            {
                if (StringValue != null)
                {
                    return ImageManager.GetImage24(StringValue);
                }
                return null;
            }
        }

        public Image Image32Value
        {
            get
            {
                if (StringValue != null)
                {
                    return ImageManager.GetImage32(StringValue);
                }
                return null;
            }
        }

        public Image Image48Value
        {
            get
            {
                if (StringValue != null)
                {
                    return ImageManager.GetImage48(StringValue);
                }
                return null;
            }
        }

        public Image Image64Value
        {
            get
            {
                if (StringValue != null)
                {
                    return ImageManager.GetImage64(StringValue);
                }
                return null;
            }
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// This constructor performs no lookup. It is used where the caller decides what a miss
        /// means, in TryGetAppSetting and the two null-returning properties, so no missing-key
        /// error is logged.
        /// </summary>
        private AppSetting()
        {
        }

        /// <summary>
        /// Runs the lookup immediately. On a miss, an ApplicationException is created only so that
        /// LOG.Error records it, and it is never thrown. Construction therefore succeeds and
        /// returns an instance with a null value.
        /// </summary>
        private AppSetting(string key, string appStateOverrideKey = null)
            : this()
        {
            var foundSetting = GetSettingImp(key, appStateOverrideKey);
            if (foundSetting) return;

            var ae = new ApplicationException("The AppSetting key " + key + " was not found " );
            LOG.Error("Key not found", ae);
        }

        /// <summary>
        /// Delegates to the static lookup with ModuleName, so instance lookups always target the
        /// "cui" module. The value field is assigned only when the key was found, which keeps it
        /// null on a miss instead of taking the "" the static lookup returns.
        /// </summary>
        private bool GetSettingImp(string settingKey, string appStateOverrideKey = null)
        {
            var result = GetSettingImp(ModuleName, settingKey, appStateOverrideKey);
            if (result.Item1)
            {
                value = result.Item2;
            }
            return result.Item1;
        }

        /// <summary>
        /// Returns only the looked-up text, so a missing key and a key stored as empty both give
        /// "". The raw text is not passed through StringValue, so NULL and EMPTY come back
        /// literally.
        /// </summary>
        public static string GetSetting(string settingKey, string appStateOverrideKey = null)
        {
            var result = GetSettingImp(ModuleName, settingKey, appStateOverrideKey);
            return result.Item2;
        }

        /// <summary>
        /// Works like GetSetting but with a caller-chosen module instead of "cui". The override key
        /// is read from the data store, which takes no module name here, so the same override
        /// applies whichever module is asked.
        /// </summary>
        public static string GetAlternateSetting(string moduleName, string settingKey, string appStateOverrideKey = null)
        {
            var result = GetSettingImp(moduleName, settingKey, appStateOverrideKey);
            return result.Item2;
        }

        /// <summary>
        /// Returns the pair (found, text), with the text "" whenever the key was not found. The
        /// order of sources is the data-store override first, then the resource for the given
        /// module.
        /// </summary>
        private static Tuple<bool, string> GetSettingImp(string moduleName, string settingKey, string appStateOverrideKey = null)
        {
            // The whole lookup, including the customer-variant check, runs as one unit through the
            // shared lock, and the lambda's tuple is returned as is.
            return ConcurrentLock.DoConcurrently(
                () =>
                {
                    var settingFound = false;
                    var settingValue = "";

                    // This object receives the resource value through Resource.getSetting, which
                    // writes into it. A fresh one is made for each call.
                    var info = new MeldanixStringReference();
                    // This runs before every lookup, even when the override ends up supplying the
                    // value.
                    MainController.Instance.EnsureProperCustomerVariant();

                    // An override key is consulted only when a caller passed one. A found
                    // override, even an empty one, stops the resource lookup below.
                    if (appStateOverrideKey != null)
                    {
                        var result = GetDataStoreValue(appStateOverrideKey);
                        settingFound = result.Item1;
                        settingValue = result.Item2;
                    }

                    // The resource is the fallback when there was no override key, when the key
                    // was absent, or when reading the data store threw.
                    if (!settingFound)
                    {
                        settingFound = Resource.getSetting(moduleName, settingKey, info);
                        if (settingFound)
                        {
                            // The text is copied only on success. On failure settingValue stays
                            // "", which is what the tuple carries.
                            settingValue = info.toString();
                        }
                    }

                    return new Tuple<bool, string>(settingFound, settingValue);
                });
        }

        /// <summary>
        /// Checks ContainsKey before GetValue so an absent key reports not-found instead of reading
        /// a value. Any exception from the data store is logged and treated as not-found, which
        /// lets GetSettingImp fall back to the resource.
        /// </summary>
        private static Tuple<bool, string> GetDataStoreValue(string settingKey)
        {
            try
            {
                if (!Core.Instance.DataStore.ContainsKey(settingKey))
                    return new Tuple<bool, string>(false, "");
                return new Tuple<bool, string>(true, Core.Instance.DataStore.GetValue(settingKey));
            }
            catch (Exception e)
            {
                LOG.Error("Exception when retrieving setting key '" + settingKey + "' from datastore:  " + e);
                return new Tuple<bool, string>(false, "");
            }
        }

        #endregion
    }
}
