/*
 * Describes a font by size, style and family categories and builds the matching
 * System.Drawing.Font once at construction. The static constructor replaces built-in sizes and
 * family names with values from app settings, then with a per-language family if one is set, so
 * every instance made afterwards uses those values. Instances are never changed: the Set methods
 * return a new SmartFont with one category replaced, and DefaultFont builds a fresh one on each
 * read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using meldanix.interfaces;
using meldanix.models.properties;

namespace meldanix.views.custom.utilities
{
    public class SmartFont
    {
        #region SmartFont properties / variables

        /// <summary>
        /// Used only to record exceptions swallowed while loading font settings.
        /// </summary>
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(SmartFont));

        /// <summary>
        /// Read-only; the attributes describe it for designer property grids, and changes go
        /// through SetSmartFontSize, which returns a new instance.
        /// </summary>
        [DefaultValue(SmartFontSize.Normal)]
        [EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public SmartFontSize SmartFontSize
        {
            get { return smartFontSize; }
        }
        /// <summary>
        /// Returns a new instance with only the size replaced; this one and its Font stay as they
        /// were. The parameter shadows the property, so the body uses the parameter.
        /// </summary>
        public SmartFont SetSmartFontSize(SmartFontSize SmartFontSize)
        {
            return new SmartFont(SmartFontSize, smartFontStyle, smartFontFamily);
        }

        [DefaultValue(SmartFontStyle.Regular)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public SmartFontStyle SmartFontStyle
        {
            get { return smartFontStyle; }
        }
        /// <summary>
        /// Same pattern as SetSmartFontSize, replacing only the style.
        /// </summary>
        public SmartFont SetSmartFontStyle(SmartFontStyle SmartFontStyle)
        {
            return new SmartFont(smartFontSize, SmartFontStyle, smartFontFamily);
        }

        [DefaultValue(SmartFontFamily.Normal)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [Category("Appearance")]
        public SmartFontFamily SmartFontFamily
        {
            get { return smartFontFamily; }
        }
        /// <summary>
        /// Same pattern, replacing only the family.
        /// </summary>
        public SmartFont SetSmartFontFamily(SmartFontFamily SmartFontFamily)
        {
            return new SmartFont(smartFontSize, smartFontStyle, SmartFontFamily);
        }

        /// <summary>
        /// Set once by the three-argument constructor from the categories and the static sizes and
        /// families.
        /// </summary>
        public Font Font { get; private set; }

        /// <summary>
        /// Built-in point sizes and family names, kept whenever the static constructor cannot read
        /// the settings.
        /// </summary>
        static readonly float header1Size = 18f;
        static readonly float header2Size = 14f;
        static readonly float header3Size = 12f;
        static readonly float header4Size = 11f;
        static readonly float normalSize = 10f;
        static readonly float small1Size = 9f;
        static readonly float small2Size = 8.25f;
        static readonly float small3Size = 6.75f;
        static readonly string normalFamily = @"Microsoft Sans Serif";
        static readonly string titleFamily = @"Arial";
        static readonly string impactFamily = @"Segoe UI";
        /// <summary>
        /// Runs once, before first use. The first block reads sizes, then families, in order; if
        /// one read throws, earlier ones keep their new values and later ones keep the defaults
        /// above. Exceptions are logged and swallowed so the type still loads.
        /// </summary>
        static SmartFont() 
        {
            try
            {
                header1Size = AppSetting.FONT_TEXT_SIZE_HEADER_1.FloatValue;
                header2Size = AppSetting.FONT_TEXT_SIZE_HEADER_2.FloatValue;
                header3Size = AppSetting.FONT_TEXT_SIZE_HEADER_3.FloatValue;
                header4Size = AppSetting.FONT_TEXT_SIZE_HEADER_4.FloatValue;
                normalSize = AppSetting.FONT_TEXT_SIZE_NORMAL.FloatValue;
                small1Size = AppSetting.FONT_TEXT_SIZE_SMALL_1.FloatValue;
                small2Size = AppSetting.FONT_TEXT_SIZE_SMALL_2.FloatValue;
                small3Size = AppSetting.FONT_TEXT_SIZE_SMALL_3.FloatValue;
                normalFamily = AppSetting.FONT_TEXT_FAMILY_NORMAL.StringValue;
                titleFamily = AppSetting.FONT_TEXT_FAMILY_TITLE.StringValue;
                impactFamily = AppSetting.FONT_TEXT_FAMILY_IMPACT.StringValue;
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
            try
            {
                // A per-language setting keyed by the language string with hyphens turned to
                // underscores, so "en-US" looks up font.text.family.en_US; when it exists, all
                // three families take its single value.
                Language lang = MELDANIXLocale.getGlobalLocale().getLanguage();

                AppSetting appSetting;
                if (AppSetting.TryGetAppSetting("font.text.family." + lang.stringValue().Replace("-", "_"), out appSetting))
                {
                    normalFamily = appSetting.StringValue;
                    titleFamily = appSetting.StringValue;
                    impactFamily = appSetting.StringValue;
                }
            }
            catch (Exception e)
            {
                LOG.Info("Swallowed exception: " + e);
            }
        } 

        /// <summary>
        /// Each read builds a new SmartFont and so a new Font from the current static values.
        /// </summary>
        public static Font DefaultFont
        {
            get { return new SmartFont().Font; }
        }

        /// <summary>
        /// Field initializers run before the constructor body. The main constructor then assigns
        /// them from its arguments.
        /// </summary>
        SmartFontSize smartFontSize = SmartFontSize.Normal;

        #endregion

        #region SmartFont constructors

        /// <summary>
        /// Generate default SmartFont: normal regular font size with normal font family. 
        /// </summary>
        public SmartFont()
            : this(SmartFontSize.Normal, SmartFontStyle.Regular, SmartFontFamily.Normal) { }

        /// <summary>
        /// Generate SmartFont with specified family.
        /// </summary>
        /// <param name="smartFontFamily">Font family.</param>
        public SmartFont(SmartFontFamily smartFontFamily)
            : this(SmartFontSize.Normal, SmartFontStyle.Regular, smartFontFamily) { }

        /// <summary>
        /// Generate SmartFont with specified font size.
        /// </summary>
        /// <param name="smartFontSize">Font size.</param>
        public SmartFont(SmartFontSize smartFontSize)
            : this(smartFontSize, SmartFontStyle.Regular, SmartFontFamily.Normal) { }

        /// <summary>
        /// Generate SmartFont with specified style.
        /// </summary>
        /// <param name="smartFontStyle">Font style.</param>
        public SmartFont(SmartFontStyle smartFontStyle)
            : this(SmartFontSize.Normal, smartFontStyle, SmartFontFamily.Normal) { }

        /// <summary>
        /// Generate SmartFont with specified font size and font family.
        /// </summary>
        /// <param name="smartFontSize">Font size.</param>
        /// <param name="smartFontFamily">Font family.</param>
        public SmartFont(SmartFontSize smartFontSize, SmartFontFamily smartFontFamily)
            : this(smartFontSize, SmartFontStyle.Regular, smartFontFamily) { }

        /// <summary>
        /// Generate SmartFont with specified font size and font style.
        /// </summary>
        /// <param name="smartFontSize">Font size.</param>
        /// <param name="smartFontStyle">Font style.</param>
        public SmartFont(SmartFontSize smartFontSize, SmartFontStyle smartFontStyle)
            : this(smartFontSize, smartFontStyle, SmartFontFamily.Normal) { }

        /// <summary>
        /// Generate SmartFont with specified font style and font family.
        /// </summary>
        /// <param name="smartFontStyle">Font style.</param>
        /// <param name="smartFontFamily">Font family.</param>
        public SmartFont(SmartFontStyle smartFontStyle, SmartFontFamily smartFontFamily)
            : this(SmartFontSize.Normal, smartFontStyle, smartFontFamily) { }

        /// <summary>
        /// Declared below the delegating constructors but still initialized before any constructor
        /// body runs; every constructor shown chains to the three-argument one, which overwrites
        /// both.
        /// </summary>
        SmartFontStyle smartFontStyle = SmartFontStyle.Regular;
        SmartFontFamily smartFontFamily = SmartFontFamily.Normal;

        /// <summary>
        /// Generate SmartFont with specified font size, font style and font family.
        /// </summary>
        /// <param name="smartFontSize">Font size.</param>
        /// <param name="smartFontStyle">Font style.</param>
        /// <param name="smartFontFamily">Font family.</param>
        public SmartFont(SmartFontSize smartFontSize, SmartFontStyle smartFontStyle, SmartFontFamily smartFontFamily)
        {
            // The categories are stored first so the getters and Set methods return what was asked
            // for, whatever Font is then built.
            this.smartFontSize = smartFontSize;
            this.smartFontStyle = smartFontStyle;
            this.smartFontFamily = smartFontFamily;
            float newFontSize;
            FontStyle newFontStyle = FontStyle.Regular;

            // Normal and any value not listed fall to the default branch and use normalSize.
            // Example: Header_2 gives 14 points unless the setting replaced that value.
            switch (smartFontSize)
            {
            case SmartFontSize.Header_1:
                    newFontSize = header1Size;
                    break;
                case SmartFontSize.Header_2:
                    newFontSize = header2Size;
                    break;
                case SmartFontSize.Header_3:
                    newFontSize = header3Size;
                    break;
                case SmartFontSize.Header_4:
                    newFontSize = header4Size;
                    break;
                
                case SmartFontSize.Small_1:
                    newFontSize = small1Size;
                    break;
                case SmartFontSize.Small_2:
                    newFontSize = small2Size;
                    break;
                case SmartFontSize.Small_3:
                    newFontSize = small3Size;
                    break;
                default:
                    newFontSize = normalSize;
                    break;
            }

            // Each style flag is tested by bitwise AND and a non-zero result counts as true.
            // Example: Bold | Italic yields FontStyle.Bold | FontStyle.Italic.
            if (Convert.ToBoolean((int)smartFontStyle & (int)SmartFontStyle.Bold))
            {
                newFontStyle = newFontStyle | FontStyle.Bold;
            }
            if (Convert.ToBoolean((int)smartFontStyle & (int)SmartFontStyle.Italic))
            {
                newFontStyle = newFontStyle | FontStyle.Italic;
            }
            if (Convert.ToBoolean((int)smartFontStyle & (int)SmartFontStyle.Strikeout))
            {
                newFontStyle = newFontStyle | FontStyle.Strikeout;
            }
            if (Convert.ToBoolean((int)smartFontStyle & (int)SmartFontStyle.Underline))
            {
                newFontStyle = newFontStyle | FontStyle.Underline;
            }

            // The family category picks one of the three static names; the size is given in
            // points.
            if (smartFontFamily == SmartFontFamily.Normal)
            {
                Font = new Font(normalFamily, newFontSize, newFontStyle, GraphicsUnit.Point);
            }
            else if (smartFontFamily == SmartFontFamily.Title)
            {
                Font = new Font(titleFamily, newFontSize, newFontStyle, GraphicsUnit.Point);
            }
            else if (smartFontFamily == SmartFontFamily.Impact)
            {
                Font = new Font(impactFamily, newFontSize, newFontStyle, GraphicsUnit.Point);
            }
        }
    
        #endregion


    }

}
