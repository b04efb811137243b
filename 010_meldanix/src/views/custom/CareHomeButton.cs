/*
 * Builds a clickable tile: an image and an optional message with a link sit in a top-curved
 * container, and a bold caption sits in a bottom-curved one. The constructor runs the designer
 * setup first and then places the children into their tables. Each child's click handler calls the
 * base OnClick, which raises this control's own Click. A click anywhere on the tile therefore
 * reaches the one handler that passes Action to the main controller's action manager.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using meldanix.controllers;
using PelviMex.Actions;
using meldanix.views.helpers;
using meldanix.views.custom.utilities;

namespace meldanix.views.custom.controls {
    public partial class HomeImageButton : UserControl, ISingleActionContainer {
        public Image ButtonImage {
            get {
                return db.Image;
            }
            set {
                db.Image = value;
            }
        }
        /// <summary>
        /// Setting a non-empty message makes the message panel visible. A null or empty value
        /// leaves its visibility as it was, so the panel stays hidden until a message is set.
        /// </summary>
        public string ButtonMessage {
            get {
                return buttonMessage.Text;
            }
            set {
                buttonMessage.Text = value;
                if (!String.IsNullOrEmpty(value)) {
                    messagePanel.Visible = true;
                }
            }
        }
        public string ButtonLabel {
            get {
                return buttonLabel.Text;
            }
            set {
                buttonLabel.Text = value;
            }
        }

        /// <summary>
        /// Text of the fix link under the message.
        /// </summary>
        public string LinkLabel {
            get {
                return buttonLink.Text;
            }
            set {
                buttonLink.Text = value;
            }
        }

        /// <summary>
        /// This toggles only the link inside the message panel, so the link still cannot be seen
        /// while the panel itself is hidden.
        /// </summary>
        public bool ShowFixLink {
            get {
                return buttonLink.Visible;
            }
            set {
                buttonLink.Visible = value;
            }
        }

        /// <summary>
        /// Run when the tile is clicked.
        /// </summary>
        public IAction Action { get; set; }

        public HomeImageButton()
            : this(1) {
        }
        public HomeImageButton(int rowCount) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Add remaining controls
            //
            AddContainerTables();
            // Only the caption gets a bold font; the message and link keep their own font.
            buttonLabel.SmartFont = new SmartFont(SmartFontStyle.Bold);
            // Nothing happens when Action is null, so a tile without an action still shows the
            // hand cursor but does nothing when clicked.
            Click += delegate {
                if (Action != null) {
                    MainController.Instance.ActionManager.Execute(Action);
                }
            };
        }

        /// <summary>
        /// The first row of the upper table takes all remaining height for the centred image. The
        /// second row sizes to the message panel, which starts hidden. The filled tables are added
        /// to the curved panels last.
        /// </summary>
        private void AddContainerTables() {
            upperTable.RowCount = 2;
            upperTable.RowStyles.Clear();
            upperTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            upperTable.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            upperTable.ColumnCount = 1;
            db.Anchor = AnchorStyles.None;
            upperTable.Controls.Add(db, 0, 0);
            buttonMessage.AutoSize = true;
            messagePanel.Controls.Add(buttonMessage);
            // This is the default link text; setting LinkLabel replaces it.
            buttonLink.Text = "Click for details";
            buttonLink.AutoSize = true;
            messagePanel.Controls.Add(buttonLink);
            messagePanel.AutoSize = true;
            messagePanel.Visible = false;
            upperTable.Controls.Add(messagePanel, 0, 1);
            lowerTable.Controls.Add(buttonLabel, 0, 0);
            lowerContainer.CurvedPanel.Controls.Add(lowerTable);
            upperContainer.CurvedPanel.Controls.Add(upperTable);
        }

        /// <summary>
        /// Each of these handlers calls the base OnClick to raise this tile's Click, so a click on
        /// any child runs the Action handler from the constructor.
        /// </summary>
        private void upperContainer_Click(object sender, EventArgs e) {
            base.OnClick(e);
        }

        private void lowerContainer_Click(object sender, EventArgs e) {
            base.OnClick(e);
        }

        private void upperTable_Click(object sender, EventArgs e) {
            base.OnClick(e);
        }

        private void lowerTable_Click(object sender, EventArgs e) {
            base.OnClick(e);
        }

        private void db_Click(object sender, EventArgs e) {
            base.OnClick(e);
        }

        private void buttonLabel_Click(object sender, EventArgs e) {
            base.OnClick(e);
        }

        private void messagePanel_Click(object sender, EventArgs e) {
            base.OnClick(e);
        }

        private void buttonMessage_Click(object sender, EventArgs e) {
            base.OnClick(e);
        }

        private void buttonLink_Click(object sender, EventArgs e) {
            base.OnClick(e);
        }

    }
}
